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
    /// Styles are cached in a static map shared by every instance and database. A resource is
    /// created and added to the database only for the first database that asks for a given style.
    /// </summary>
    public class GdiResourceCache : IDisposable
    {
		private static Dictionary<ElementStyle, VisualGraphicsResource> _resources = new Dictionary<ElementStyle, VisualGraphicsResource>();
		private static VisualGraphicsResource _resource;

		public GdiUserControl GdiControl { get; }
        public VisualDrawingDatabase Drawing { get; }

		public static VisualGraphicsResource GetResource(VisualDrawingDatabase database, ElementStyle style)
		{
			// The result goes into a static field, so concurrent calls can race.
			if (!_resources.TryGetValue(style, out _resource)) {
				_resource = database.Factory.GetGraphicsResource();

				float contourOpacity = style.ShowContour ? 1.0f : 0.0f;
				float fillOpacity = style.ShowFill ? style.FillOpacity : 0.0f;

				Vect4 color = new Vect4(style.Color.x, style.Color.y, style.Color.z, contourOpacity);
				Vect4 fillColor = new Vect4(style.Color.x, style.Color.y, style.Color.z, fillOpacity);
				Vect4 dimColor = Vect4.Red;
				Vect4 hlColor = new Vect4(1, 0, 0, 0.2);

				// A NaN colour means "unset" and falls back to the main Color.
				if (!Vect3F.IsNaN(style.ContourColor)) {
					color = new Vect4(style.ContourColor.x, style.ContourColor.y, style.ContourColor.z, contourOpacity);
				}

				if (!Vect3F.IsNaN(style.FillColor)) {
					fillColor = new Vect4(style.FillColor.x, style.FillColor.y, style.FillColor.z, fillOpacity);
				}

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

				database.AddResource(_resource);
				_resources.Add(style, _resource);
			}

			return _resource;
		}
	
		public VisualDrawingDevice Device {
			get {
				return GdiControl.Device;
			}
		}

        public GdiResourceCache()
        {
            Drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            GdiControl = new GdiUserControl(Drawing);
        }

        /// <summary>
        /// Disposes resources in the shared static map but does not clear it, so later lookups can
        /// still return disposed resources.
        /// </summary>
        public void Dispose()
        {
 			foreach (VisualGraphicsResource resource in _resources.Values) {
				resource.Dispose();
			}
       }
    }
}
