/*
 * Owns a GDI drawing database together with the user control built on it, and turns element styles
 * into graphics resources registered in a database.
 */
using System;
using System.Collections.Generic;
using GdiDrawingControl;
using VisualDrawing.Graphics;
using VisualDrawing;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ProductConfigurator.Drawing
{
    /// <summary>
    /// Styles are cached per database in a static map shared by every instance. A resource is
    /// created and added to each database the first time that database asks for a given style.
    /// </summary>
    public class GdiResourceCache : IDisposable
    {
		/// <summary>
		/// Holds the result of the latest lookup and is shared by all instances; GetResource
		/// returns it.
		/// </summary>
		private static VisualGraphicsResource _resource;
		private static Dictionary<VisualDrawingDatabase, Dictionary<ElementStyle, VisualGraphicsResource>> _databaseResources = new Dictionary<VisualDrawingDatabase, Dictionary<ElementStyle, VisualGraphicsResource>>();

		public GdiUserControl GdiControl { get; }
        public VisualDrawingDatabase Drawing { get; }

		public static VisualGraphicsResource GetResource(VisualDrawingDatabase database, ElementStyle style)
		{
			Dictionary<ElementStyle, VisualGraphicsResource> resources;
			if (!_databaseResources.TryGetValue(database, out resources)) {
				resources = new Dictionary<ElementStyle, VisualGraphicsResource>();
				_databaseResources.Add(database, resources);
			}

			if (!resources.TryGetValue(style, out _resource)) {
				_resource = database.Factory.GetGraphicsResource();

				// Hidden contours and fills become fully transparent instead of being left out:
				// ShowContour gives contour alpha 1 or 0, and ShowFill gives the style's
				// FillOpacity or 0.
				float contourOpacity = style.ShowContour ? 1.0f : 0.0f;
				float fillOpacity = style.ShowFill ? style.FillOpacity : 0.0f;

				Vect4 color = new Vect4(style.Color.x, style.Color.y, style.Color.z, contourOpacity);
				Vect4 fillColor = new Vect4(style.Color.x, style.Color.y, style.Color.z, fillOpacity);
				Vect4 dimColor = Vect4.Red;
				Vect4 hlColor = new Vect4(1, 0, 0, 0.2);

				// A NaN ContourColor or FillColor means no override, so that part keeps the base
				// Color. For example, Color (0,0,1) with ShowFill, FillOpacity 0.5 and a NaN
				// FillColor gives fill (0,0,1,0.5).
				if (!Vect3F.IsNaN(style.ContourColor)) {
					color = new Vect4(style.ContourColor.x, style.ContourColor.y, style.ContourColor.z, contourOpacity);
				}

				if (!Vect3F.IsNaN(style.FillColor)) {
					fillColor = new Vect4(style.FillColor.x, style.FillColor.y, style.FillColor.z, fillOpacity);
				}

				// The second pen and the second brush use fixed colours; the other slots use the
				// style's contour or fill colour and its line width.
				_resource.SetPens(
					new VisualPen(color, style.LineWidth, VisualPen.LineStyles.Solid),
					new VisualPen(dimColor, style.LineWidth, VisualPen.LineStyles.Solid),
					new VisualPen(color, style.LineWidth, VisualPen.LineStyles.Solid),
					new VisualPen(color, style.LineWidth, VisualPen.LineStyles.Solid));

				_resource.SetBrushes(
					new VisualBrush(fillColor, VisualBrush.FillStyles.Solid),
					new VisualBrush(hlColor, VisualBrush.FillStyles.Solid),
					new VisualBrush(fillColor, VisualBrush.FillStyles.Solid),
					new VisualBrush(fillColor, VisualBrush.FillStyles.Solid));

				VisualFont font = new VisualFont("Arial", 8.0, false, false, false);
				_resource.SetFont(font);

				// The resource is added to the database before it is cached, so every cached
				// resource is already registered there.
				database.AddResource(_resource);
				resources.Add(style, _resource);
			}

			return _resource;
		}
	
		public VisualDrawingDevice Device {
			get {
				return GdiControl.Device;
			}
		}

        /// <summary>
        /// The control is built on the new database, and Device is read back from that control.
        /// </summary>
        public GdiResourceCache()
        {
            Drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            GdiControl = new GdiUserControl(Drawing);
        }

        /// <summary>
        /// Disposes the resources of this instance's database and drops them from the shared static
        /// map, so later lookups for that database create new resources.
        /// </summary>
        public void Dispose()
        {
			Dictionary<ElementStyle, VisualGraphicsResource> resources;
 			if (_databaseResources.TryGetValue(Drawing, out resources)) {
				foreach (VisualGraphicsResource resource in resources.Values) {
					resource.Dispose();
				}
				_databaseResources.Remove(Drawing);
			}
       }
    }
}
