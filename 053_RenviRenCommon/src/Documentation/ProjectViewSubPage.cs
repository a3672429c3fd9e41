using System;
using System.Drawing;
using GdiDrawingControl;
using RenviRen.Common.DrawingTools;
using RenviRen.Common.ProjectViews;
using VisualDrawing;
using VisualDrawing.Graphics;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation.UI;

namespace RenviRen.Common.Documentation
{
    /// <summary>
    /// A documentation page showing the model from a stored project view: the view is rendered
    /// offscreen and the picture is the page's content, one pixel a drawing unit.
    /// </summary>
    public class ProjectViewSubPage : DocumentSubPage
    {
        protected readonly ProjectView _view;
        protected readonly DocumentationContext _context;

        public ProjectViewSubPage(Guid id, ProjectView view, TextTool textTool, VisualDrawingDatabase drawing,
            GdiUserControl gdiControl, DocumentData documentData, ContentApplication application,
            Localization localization, DocumentationContext context)
            : base(id, textTool, drawing, gdiControl, application, documentData, localization)
        {
            _view = view;
            _context = context;
        }

        /// <summary>
        /// A picture has no drawing scale.
        /// </summary>
        protected override bool NeedCalcScale { get { return false; } }

        protected override bool NeedRescale { get { return false; } }

        protected override void CreateContent(GraphicsControl xnaControl)
        {
            Bitmap bitmap = CreateViewBitmap(xnaControl);
            _gapSize = bitmap.Width * 0.05;
            int height = bitmap.Height;

            VisualGraphicsResource rsc = _drawing.Factory.GetGraphicsResource();
            rsc.SetPen(new VisualPen(Vect4.Zero, 1));
            rsc.SetBrush(new GdiImageBrush(bitmap));
            _allocatedResources.Add(rsc);
            bitmap.Dispose();

            // The picture is placed by its upper left corner.
            var position = new Vect2(0, height);
            var picture = _drawing.Factory.GetVisualPicture(_layerId, 0, rsc, position, 1.0);
            picture.IsSelectable = false;
            _drawing.AddElement(picture);
            AddPdfImage(1.0, rsc, position, false);
        }

        /// <summary>
        /// The model seen by the view's camera; the control's camera is put back afterwards.
        /// </summary>
        protected virtual Bitmap CreateViewBitmap(GraphicsControl xnaControl)
        {
            var camera = xnaControl.Camera;
            xnaControl.Camera = _view.Camera;
            try
            {
                return Render(xnaControl);
            }
            finally
            {
                xnaControl.Camera = camera;
            }
        }
    }
}
