/*
 * Converts DXF entities into VisualDrawing elements by visiting them. Supported geometry (arc,
 * line, circle, ellipse, point, both polyline kinds, hatch, insert) goes to Dxf2VDConverter with
 * the entity transform reduced to a 3x3 matrix, and the result is recorded by Store. Every other
 * visited type only adds a message to Warnings. BeginImport must run before any Visit, because it
 * creates Elements and Layers and sets point defaults from the model header. An insert temporarily
 * swaps in a fresh Elements list, a child mapping node and the converter's parent element while
 * its block is visited, then restores them, so nested blocks build a matching tree of symbols and
 * mapping nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.InventorDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace VisualDrawing.CADInterop.Import.Dxf2
{
	public class DxfEntityVisitor : IEntityVisitor
	{
		/// <summary>
		/// When set, every visitor constructed afterwards uses this provider instead of building a
		/// new VisualDrawingResourceProvider from the factory.
		/// </summary>
		public static IVisualDrawingResourceProvider DefaultResourceProvider { get; set; }

		/// <summary>
		/// Holds the elements of the current nesting level. It is null until BeginImport runs, and
		/// Visit(DxfInsert) replaces it while a block's entities are converted.
		/// </summary>
		internal IList<VisualDrawingElement> Elements { get; private set; }

		/// <summary>
		/// Collects the layer ids of stored elements and symbols; being a set, repeated layers
		/// appear once.
		/// </summary>
		public ISet<Guid> Layers { get; private set; }

		public Dxf2VDConverter Converter { get; }

		/// <summary>
		/// Runs once, before the first use of the type; it loads hatch patterns from the .pat file
		/// in the current working directory when that file exists, and does nothing otherwise.
		/// </summary>
		static DxfEntityVisitor()
		{
			if (File.Exists("Dorretec.pat"))
			{
				DxfPatternStore.Add(WW.Cad.IO.PatternReader.ReadPatterns("Dorretec.pat"));
			}
		}

		public DxfEntityVisitor(VisualDrawingFactory factory, VisualDrawingMappingNode root = null)
			: this(factory, new DxfLayerProvider(null), root)
		{
		}

		/// <summary>
		/// A null root gives a new empty mapping node, and assigning it through EntityMapping also
		/// makes it the current node.
		/// </summary>
		public DxfEntityVisitor(VisualDrawingFactory factory, IVisualDrawingLayerProvider layerProvider, VisualDrawingMappingNode root = null)
		{
			Converter = new Dxf2VDConverter(layerProvider, DefaultResourceProvider ?? new VisualDrawingResourceProvider(factory));
			Warnings = new List<string>();
			EntityMapping = root ?? new VisualDrawingMappingNode(null, null);

		}

		private VisualDrawingMappingNode _visualDrawingMappingRoot;
		/// <summary>
		/// One message per unsupported entity, in visit order. BeginImport does not clear it, so
		/// messages pile up across imports with the same visitor.
		/// </summary>
		public List<string> Warnings;

		public VisualDrawingMappingNode EntityMapping
		{
			get { return _visualDrawingMappingRoot; }
			// Null is ignored and the old root kept; any other value also resets the current node
			// to the new root.
			set 
			{
				if (value == null)
				{
					return;
				}
				_visualDrawingMappingRoot = value;
				_currentVisualDrawingMappingNode = _visualDrawingMappingRoot;
			}
		}

		/// <summary>
		/// Node that receives the handle-to-id pairs from Store; during an insert it points at that
		/// insert's child node.
		/// </summary>
		private VisualDrawingMappingNode _currentVisualDrawingMappingNode;

		/// <summary>
		/// Replaces Elements and Layers, so results of an earlier import are no longer reachable
		/// through them. Handles are checked before visiting because they are the mapping keys.
		/// </summary>
		public void BeginImport(DxfModel model, bool performClean = false)
		{
			Elements = new List<VisualDrawingElement>();
			Layers = new HashSet<Guid>();
			Configuration.DefaultPointType = Converter.Convert(model.Header.PointDisplayMode);
			// Point size is clamped to at least 1, so a header value of 0 or 0.5 becomes 1.
			Configuration.DefaultPointSize = Math.Max(1d, model.Header.PointDisplaySize);
			model.CheckAndSetHandles();
			if (performClean)
			{
				DxfCleaner.CleanInvalidEntites(model);
			}
		}

		public void EndImport() { }

		/// <summary>
		/// Returns the stored elements for one entity: none for an unsupported type, one element
		/// for plain geometry, one symbol per array cell for an insert.
		/// </summary>
		public IEnumerable<VisualDrawingElement> VisitSingleElement(DxfModel model, DxfEntity entity)
		{
			BeginImport(model);
			entity.Accept(this);
			EndImport();
			return Elements;
		}

		/// <summary>
		/// Besides recording the element, it advances the converter's drawing priority by one, e.g.
		/// from 5 to 6, so the next converted element gets a higher priority.
		/// </summary>
		private void Store(ulong handle, VisualDrawingElement element)
		{
			Elements.Add(element);
			Layers.Add(element.LayerId);
			_currentVisualDrawingMappingNode.AddKeyPair(handle, element.Id);
			ActualDrawingPriority = Converter.CurrentDrawingPriority + 1;
		}

		public void Visit(DxfArc arc)
		{
			// The matrix is passed by ref to the converter; the same convert-then-Store pattern is
			// used by all plain geometry visits.
			var transformation = arc.Transform.ToMatrix3x3();
			var element = Converter.Convert(arc, ref transformation);
			Store(arc.Handle, element);
		}

		public void Visit(DxfAttributeDefinition attributeDefinition)
		{
			// Unsupported types only produce a warning naming the entity type; nothing enters
			// Elements, Layers or the mapping.
			Warnings.Add("The following entity could not be imported: " + attributeDefinition.EntityType);
		}

		public void Visit(DxfDimension.Aligned dimension)
		{
			Warnings.Add("The following entity could not be imported: " + dimension.EntityType);
		}

		public void Visit(DxfDimension.Angular4Point dimension)
		{
			Warnings.Add("The following entity could not be imported: " + dimension.EntityType);
		}

		public void Visit(DxfDimension.Linear dimension)
		{
			Warnings.Add("The following entity could not be imported: " + dimension.EntityType);
		}

		public void Visit(DxfDimension.Radial dimension)
		{
			Warnings.Add("The following entity could not be imported: " + dimension.EntityType);
		}

		public void Visit(DxfHatch hatch)
		{
			// A hatch whose only boundary is a single circle or ellipse is not converted as a
			// hatch; that shape is filled with the hatch's resource instead.
			if (hatch.BoundaryPaths.Count == 1 && hatch.BoundaryPaths[0].BoundaryObjects.Count == 1)
			{
				var resource = Converter.ResourceProvider.GetResource(hatch);
				var element = hatch.BoundaryPaths[0].BoundaryObjects[0] as DxfCircle;
				if (element != null)
				{
					Guid result;
					VisualDrawingElement visualDrawingElement;
					// If the boundary circle was already imported, that existing element is reused
					// and filled. Otherwise it is imported now. Single throws if the mapped id is
					// not in the current Elements list.
					if(_currentVisualDrawingMappingNode.TryGetGuid(element.Handle, out result))
					{
						visualDrawingElement = Elements.Single(e => e.Id == result);
					}
					else
					{
						Visit(element);
						// Visit appends through Store, so the last element is the circle just
						// converted.
						visualDrawingElement = Elements.Last();
					}
					visualDrawingElement.GraphicsResource = resource;
					// The resource is assigned whatever the element type; Filled is set only when
					// the result is a VisualCircle.
					var visualElement = visualDrawingElement as VisualCircle;
					if (visualElement != null)
					{
						visualElement.Filled = true;
					}
					return;
				}
				var element2 = hatch.BoundaryPaths[0].BoundaryObjects[0] as DxfEllipse;
				if (element2 != null)
				{
					Guid result;
					VisualDrawingElement visualDrawingElement;
					// Same reuse-or-import steps as the circle branch, for an ellipse boundary.
					if (_currentVisualDrawingMappingNode.TryGetGuid(element2.Handle, out result))
					{
						visualDrawingElement = Elements.Single(e => e.Id == result);
					}
					else
					{
						Visit(element2);
						visualDrawingElement = Elements.Last();
					}
					visualDrawingElement.GraphicsResource = resource;
					var visualElement = visualDrawingElement as VisualEllipse;
					if (visualElement != null)
					{
						visualElement.Filled = true;
					}
					return;
				}
			}
			// Reached for hatches with several paths or objects, or with a single object that is
			// neither circle nor ellipse.
			var transformation = hatch.Transform.ToMatrix3x3();
			var element3 = Converter.Convert(hatch, ref transformation);
			Store(hatch.Handle, element3);
		}

		public void Visit(DxfProxyEntity proxyEntity)
		{
			Warnings.Add("The following entity could not be imported: " + proxyEntity.EntityType);
		}

		public void Visit(DxfInsert insert)
		{
			// Outer state is saved here and restored after the loops, so nested inserts unwind
			// correctly.
			var elements = Elements;
			var parentNode = _currentVisualDrawingMappingNode;
			var oldParent = Converter.CurrentParentElement;
			var drawingPriority = Converter.CurrentDrawingPriority;

			// BlockInsertionTransformations is a two-dimensional array walked between its actual
			// bounds; each cell yields one symbol, e.g. a 2x3 array gives six symbols, each with
			// its own converted copy of the block entities.
			for (int i = insert.BlockInsertionTransformations.GetLowerBound(0); i <= insert.BlockInsertionTransformations.GetUpperBound(0); i++)
			{
				for (int j = insert.BlockInsertionTransformations.GetLowerBound(1); j <= insert.BlockInsertionTransformations.GetUpperBound(1); j++)
				{
					// The cell transformation is combined with the block's base transformation
					// before being reduced to 3x3.
					var transformation = (insert.BlockInsertionTransformations[i, j] * insert.Block.BaseTransformation).ToMatrix3x3();
					var symbol = Converter.Convert(insert, ref transformation);

					// Block entities record their handles in this child node, so the same block
					// entity handle maps to a different element id under each symbol.
					_currentVisualDrawingMappingNode = new VisualDrawingMappingNode(parentNode, new Tuple<ulong, Guid>(insert.Handle, symbol.Id));

					Converter.CurrentParentElement = symbol;
					// A fresh list collects only this cell's block elements, which then become the
					// symbol's contents.
					Elements = new List<VisualDrawingElement>();
					foreach (var symbolEntity in insert.Block.Entities)
					{
						symbolEntity.Accept(this);
					}

                    symbol.Collection.AddElements(Elements);
					symbol.BlockName = insert.Block.Name;

					// Without a Name or CompositionMode attribute, the block name becomes the tag.
					if (!Hack(insert, symbol))
					{
						symbol.Tag = symbol.BlockName;
					}
					// The symbol goes into the saved outer list, not the block-level list.
					elements.Add(symbol);
					Layers.Add(symbol.LayerId);

					// Priority is reset to the value before the insert, so each cell's contents
					// start from the same priority.
					ActualDrawingPriority = drawingPriority;
				}
			}
			Elements = elements;
			Converter.CurrentParentElement = oldParent;
			_currentVisualDrawingMappingNode = parentNode;
			// After all cells, priority advances by one, as Store does for a single element.
			ActualDrawingPriority = Converter.CurrentDrawingPriority + 1;
		}

		/// <summary>
		/// Sets the tag from the first attribute whose tag string is exactly "Name" (ordinal,
		/// case-sensitive), then appends the "CompositionMode" text in brackets, e.g. "Pump" and
		/// "Overlay" give "Pump [Overlay]". With only CompositionMode present, the text is appended
		/// to whatever tag the symbol already had. Returns true if either attribute was found.
		/// </summary>
		private static bool Hack(DxfInsertBase insert, VisualSymbol symbol)
		{
			bool result = false;
			var attribute = insert.Attributes.FirstOrDefault(a => a.TagString.Equals("Name"));
			if (attribute != null)
			{
				symbol.Tag = attribute.Text;
				result = true;
			}
			var attribute2 = insert.Attributes.FirstOrDefault(a => a.TagString.Equals("CompositionMode"));
			if (attribute2 != null)
			{
				symbol.Tag += " [" + attribute2.Text + "]";
				result = true;
			}
			return result;
		}

		public void Visit(DxfLeader leader)
		{
			Warnings.Add("The following entity could not be imported: " + leader.EntityType);
		}

		public void Visit(DxfLwPolyline polyline)
		{
			var transformation = polyline.Transform.ToMatrix3x3();
			var element = Converter.Convert(polyline, ref transformation);
			Store(polyline.Handle, element);
		}

		public void Visit(DxfMLeader mleader)
		{
			Warnings.Add("The following entity could not be imported: " + mleader.EntityType);
		}

		public void Visit(DxfMLine mline)
		{
			Warnings.Add("The following entity could not be imported: " + mline.EntityType);
		}

		public void Visit(DxfPoint point)
		{
			var transformation = point.Transform.ToMatrix3x3();
			var element = Converter.Convert(point, ref transformation);
			Store(point.Handle, element);
		}

		public void Visit(DxfPolygonMesh mesh)
		{
			Warnings.Add("The following entity could not be imported: " + mesh.EntityType);
		}

		public void Visit(DxfPolyline2D polyline)
		{
			var transformation = polyline.Transform.ToMatrix3x3();
			var element = Converter.Convert(polyline, ref transformation);
			Store(polyline.Handle, element);
		}

		public void Visit(DxfPolyline3D polyline)
		{
			Warnings.Add("The following entity could not be imported: " + polyline.EntityType);
		}

		public void Visit(DxfRay ray)
		{
			Warnings.Add("The following entity could not be imported: " + ray.EntityType);
		}

		public void Visit(DxfRegion region)
		{
			Warnings.Add("The following entity could not be imported: " + region.EntityType);
		}

		public void Visit(DxfSequenceEnd sequenceEnd)
		{
			Warnings.Add("The following entity could not be imported: " + sequenceEnd.EntityType);
		}

		public void Visit(DxfSpline spline)
		{
			Warnings.Add("The following entity could not be imported: " + spline.EntityType);
		}

		public void Visit(DxfText text)
		{
			Warnings.Add("The following entity could not be imported: " + text.EntityType);
		}

		public void Visit(DxfVertex2D vertex)
		{
			Warnings.Add("The following entity could not be imported: " + vertex.EntityType);
		}

		public void Visit(DxfViewport viewport)
		{
			Warnings.Add("The following entity could not be imported: " + viewport.EntityType);
		}

		public void Visit(DxfOle ole)
		{
			Warnings.Add("The following entity could not be imported: " + ole.EntityType);
		}

		public void Visit(DxfXLine xline)
		{
			Warnings.Add("The following entity could not be imported: " + xline.EntityType);
		}

		public void Visit(DxfVertex3D vertex)
		{
			Warnings.Add("The following entity could not be imported: " + vertex.EntityType);
		}

		public void Visit(DxfTolerance tolerance)
		{
			Warnings.Add("The following entity could not be imported: " + tolerance.EntityType);
		}

		public void Visit(DxfTable table)
		{
			Warnings.Add("The following entity could not be imported: " + table.EntityType);
		}

		public void Visit(DxfSolid solid)
		{
			Warnings.Add("The following entity could not be imported: " + solid.EntityType);
		}

		public void Visit(DxfBody body)
		{
			Warnings.Add("The following entity could not be imported: " + body.EntityType);
		}

		public void Visit(DxfShape shape)
		{
			Warnings.Add("The following entity could not be imported: " + shape.EntityType);
		}

		public void Visit(DxfPolyline3DSpline polyline)
		{
			Warnings.Add("The following entity could not be imported: " + polyline.EntityType);
		}

		public void Visit(DxfPolyline2DSpline polyline)
		{
			Warnings.Add("The following entity could not be imported: " + polyline.EntityType);
		}

		public void Visit(DxfPolygonSplineMesh mesh)
		{
			Warnings.Add("The following entity could not be imported: " + mesh.EntityType);
		}

		public void Visit(DxfPolyfaceMesh mesh)
		{
			Warnings.Add("The following entity could not be imported: " + mesh.EntityType);
		}

		public void Visit(DxfMText mtext)
		{
			Warnings.Add("The following entity could not be imported: " + mtext.EntityType);
		}

		public void Visit(DxfMeshFace meshFace)
		{
			Warnings.Add("The following entity could not be imported: " + meshFace.EntityType);
		}

		public void Visit(DxfLine line)
		{
			var transformation = line.Transform.ToMatrix3x3();
			var element = Converter.Convert(line, ref transformation);
			Store(line.Handle, element);
		}

		public void Visit(DxfIDBlockReference insert)
		{
			Warnings.Add("The following entity could not be imported: " + insert.EntityType);
		}

		public void Visit(DxfWipeout image)
		{
			Warnings.Add("The following entity could not be imported: " + image.EntityType);
		}

		public void Visit(DxfImage image)
		{
			Warnings.Add("The following entity could not be imported: " + image.EntityType);
		}

		public void Visit(DxfEllipse ellipse)
		{
			var transformation = ellipse.Transform.ToMatrix3x3();
			var element = Converter.Convert(ellipse, ref transformation);
			Store(ellipse.Handle, element);
		}

		public void Visit(DxfDimension.Arc dimension)
		{
			Warnings.Add("The following entity could not be imported: " + dimension.EntityType);
		}

		public void Visit(DxfDimension.Ordinate dimension)
		{
			Warnings.Add("The following entity could not be imported: " + dimension.EntityType);
		}

		public void Visit(DxfDimension.Diametric dimension)
		{
			Warnings.Add("The following entity could not be imported: " + dimension.EntityType);
		}

		public void Visit(DxfDimension.Angular3Point dimension)
		{
			Warnings.Add("The following entity could not be imported: " + dimension.EntityType);
		}

		public void Visit(DxfCircle circle)
		{
			var transformation = circle.Transform.ToMatrix3x3();
			var element = Converter.Convert(circle, ref transformation);
			Store(circle.Handle, element);
		}

		public void Visit(DxfAttribute attribute)
		{
			Warnings.Add("The following entity could not be imported: " + attribute.EntityType);
		}

		public void Visit(Dxf3DSolid solid)
		{
			Warnings.Add("The following entity could not be imported: " + solid.EntityType);
		}

		public void Visit(Dxf3DFace face)
		{
			Warnings.Add("The following entity could not be imported: " + face.EntityType);
		}

		public int ActualDrawingPriority
		{
			// Write-only; it forwards to the converter, which owns the priority value.
			set { Converter.CurrentDrawingPriority = value; }
		}

		public ImportConfiguration Configuration
		{
			// The converter's configuration; BeginImport writes the point defaults into it.
			get { return Converter.Configuration; }
		}

		public VisualDrawingFactory Factory
		{
			get { return Converter.Factory; }
		}
	}
}
