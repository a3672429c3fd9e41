/*
 * Converts drawing elements into VisualDrawing elements made by one GDI database's factory, using
 * the resource GdiResourceCache holds for each element's style. Every created element, including
 * each segment inside a shape or polyline, takes the next value of a priority counter that starts
 * at 1000, so later conversions get higher numbers. Imported files are loaded once per file name
 * into the object cache and cloned for each use.
 */
using VisualDrawing;
using VisualDrawing.CADInterop;
using VisualDrawing.CADInterop.Import.Forms;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;

using System.Collections.Generic;
using System.Linq;

using GdiDrawingControl;

namespace Welnevan.ProductConfigurator.Drawing
{
 	public class ElementConverter
	{
		/// <summary>
		/// Incremented by every factory call; it belongs to this instance, so a new converter
		/// starts again at 1000.
		/// </summary>
		private int DrawingPriority { get; set; }
		private VisualDrawingDatabase Database { get; set; }
		private VisualDrawingDevice Device { get; set; }
		private IObjectCache ObjectCache { get; set; }
		private bool _isMetric;

		/// <summary>
		/// Database and device come from the resource cache; isMetric only reaches dimensions.
		/// </summary>
		public ElementConverter(GdiResourceCache resourceCache, IObjectCache objectCache, bool isMetric = true)
		{
			Database = resourceCache.Drawing;
			Device = resourceCache.Device;
			ObjectCache = objectCache;
			_isMetric = isMetric;

			DrawingPriority = 1000;
		}

		private VisualGraphicsResource GetResource(VisualDrawingDatabase drawing, ElementStyle style)
		{
			return GdiResourceCache.GetResource(drawing, style);
		}

		public VisualDrawingElement CreateVisualLine(DrawingLine element)
		{
			return Database.Factory.GetVisualLine(element.Layer.Id, DrawingPriority++, null, Matrix3x3.Identity,
				GetResource(Database, element.Style), element.Start, element.End);
		}

		public VisualDrawingElement CreateVisualPolyCurve(DrawingPolyline element)
		{
			// A closed outline becomes a filled shape. Ring 0 is the main contour and each later
			// ring is a hole. Every ring is closed by a wrap-around segment, e.g. three points
			// give segments 0-1, 1-2 and 2-0.
			if (element.IsClosed) {
				VisualShape shape = Database.Factory.GetVisualShape(element.Layer.Id, DrawingPriority++, null, Matrix3x3.Identity, GetResource(Database, element.Style));
				shape.Filled = true;

				int count = element.Vertices[0].Length;
				List<VisualCurve> mainContour = new List<VisualCurve>(count);
 				for (int i = 0; i < count; i++) {
					VisualCurve curve = CreateVisualLine(element, element.Vertices[0][i % count], element.Vertices[0][(i + 1) % count], shape, GetResource(Database, element.Style));
					mainContour.Add(curve);
				}
				shape.SetMainContour(mainContour);

				// Hole rings are read until the array ends or a slot is null.
				for (int j = 1; j < element.Vertices.Length && element.Vertices[j] != null; j++) {
					List<VisualCurve> hole = new List<VisualCurve>(count);
					count = element.Vertices[j].Length;
					for (int i = 0; i < count; i++) {
						VisualCurve curve = CreateVisualLine(element, element.Vertices[j][i % count], element.Vertices[j][(i + 1) % count], shape, GetResource(Database, element.Style));
						hole.Add(curve);
					}
					shape.AddHole(hole);
				}
				return shape;
			}
			else {
				// The open curve takes the next drawing priority. For n points it draws n-1 segments
				// with no closing edge.
				VisualPolyCurve pCurve = Database.Factory.GetVisualPolyCurve(element.Layer.Id, DrawingPriority++, null, Matrix3x3.Identity, GetResource(Database, element.Style));
				int count = element.Vertices[0].Length; // only main contour is used

				for (int i = 0; i < count; i++) {
					if (i == (count - 1)) break;
					// Segments are passed a null resource, so the private overload falls back to
					// the resource for the element's style.
					VisualCurve curve = CreateVisualLine(element, element.Vertices[0][i % count], element.Vertices[0][(i + 1) % count], pCurve, null);
					pCurve.AddEndingCurve(curve);
				}
				return pCurve;
			}
		}

		/// <summary>
		/// Builds one segment as a child of parent, widening the float endpoints to Vect2; without
		/// an explicit resource it looks one up for the element's style.
		/// </summary>
		private VisualLine CreateVisualLine(
			PrimitiveElement element, Vect2F start, Vect2F end, VisualDrawingElement parent, VisualGraphicsResource rsc = null)
		{
			return Database.Factory.GetVisualLine(
				element.Layer.Id,
				DrawingPriority++,
				parent,
				Matrix3x3.Identity,
				rsc ?? GetResource(Database, element.Style),
				new Vect2(start.x, start.y),
				new Vect2(end.x, end.y));
		}

		public VisualDrawingElement CreateVisualDimension(DrawingDimension element)
		{
			// Endings are fixed outward arrows, while offset, text size and arrow size come from
			// the element.
			return Database.Factory.GetVisualDimension(element.Layer.Id, DrawingPriority++, null, Matrix3x3.Identity,
				GetResource(Database, element.Style), element.Start, element.End, VisualDimension.EndingTypes.OutwardArrow,
				element.Offset, element.TextSize, element.ArrowSize, 45.0, 1, " ", "{0:0.}", Device, _isMetric);
		}

		public VisualDrawingElement CreateVisualArc(DrawingArc element)
		{
			return Database.Factory.GetVisualSimpleArc(element.Layer.Id, DrawingPriority++, null, Matrix3x3.Identity,
				GetResource(Database, element.Style), element.Start, element.End, element.Drag);
		}

		public VisualDrawingElement CreateVisualCircle(DrawingCircle element)
		{
			// A circle is an elliptical arc with equal radii, running from angle 0 to 359.999.
			return Database.Factory.GetVisualEllipticalArc(element.Layer.Id, DrawingPriority++, null, Matrix3x3.Identity,
				GetResource(Database, element.Style), element.Center, element.Radius, element.Radius, 0, 359.999);
		}

		public VisualDrawingElement CreateVisualSymbol(PrimitiveElement element)
		{
			return Database.Factory.GetVisualSymbol(element.Layer.Id, DrawingPriority++, null, Matrix3x3.Identity, GetResource(Database, element.Style));
		}

		public VisualDrawingElement CreateImportElement(ImportElement element)
		{
			// if object already stored in cache we can load it from there
			ImportElementList importElementList = ObjectCache.GetObject<ImportElementList>(element.FileName);

			if (importElementList == null) {
				// create new ImportForm
				ImportForm importForm = new ImportForm(element.FileName, Database, Device);

				// create symbol with import elements
				VisualSymbol symbol = CreateVisualSymbol(element) as VisualSymbol;
				symbol.Collection.AddElements(importForm.ImportAsCollection(true, symbol));

				// store symbol in cache
				importElementList = new ImportElementList(symbol);
				// The key is only the file name, so imports of the same file with different styles
				// share one entry; styling is applied only to the clones below.
				ObjectCache.StoreObject(importElementList, element.FileName);
			}

			// clone object, important to create copies of VisualDrawingElements
			ImportElementList importElementListClone = importElementList.Clone();

			// must be applied before collection is added, otherwise contained showstate can't be changed
			if (element.UseStyle) {
				importElementListClone.ApplyRsc(GetResource(Database, element.Style));
			}

			return importElementListClone.Element;
		}
	}
}
