using System;
using System.Drawing;
using GdiDrawingControl;
using RenviRen.Common.DrawingTools;
using RenviRen.Common.PhotoMatch;
using VisualDrawing;
using Welnevan.VisualModeler3.Presentation.UI;

namespace RenviRen.Common.Documentation
{
    /// <summary>
    /// A documentation page showing a photo view: the photo with the model matched into it, as
    /// retouched by the user.
    /// </summary>
    public class PhotoViewSubPage : ProjectViewSubPage
    {
        public PhotoViewSubPage(Guid id, PhotoView view, TextTool textTool, VisualDrawingDatabase drawing,
            GdiUserControl gdiControl, DocumentData documentData, ContentApplication application,
            Localization localization, DocumentationContext context)
            : base(id, view, textTool, drawing, gdiControl, documentData, application, localization, context)
        {
        }

        private PhotoView PhotoView { get { return (PhotoView)_view; } }

        /// <summary>
        /// The retouched picture; the photo itself before any was made.
        /// </summary>
        protected override Bitmap CreateViewBitmap(GraphicsControl xnaControl)
        {
            return new Bitmap(PhotoView.RetouchedBitmap ?? PhotoView.BackgroundBitmap);
        }
    }
}
