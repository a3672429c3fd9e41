using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Xml;
using GdiDrawingControl;
using RenviRen.Common.DrawingElements;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Utils.Obsolete;

namespace RenviRen.Common.Documentation.PdfExport
{
    /// <summary>
    /// One page of the documentation PDF. It keeps the user's texts and dimensions (saved with the
    /// document) and the pictures placed on it; RenderDrawing draws them and the page's layers into
    /// an image that its "Page" node of the document names for the XSLT.
    /// </summary>
    public class PdfPage : SerializationCallbackAdapter, IDisposable
    {
        /// <summary>
        /// Pixels per millimetre of the rendered page (150 dpi).
        /// </summary>
        private const double PixelsPerMillimetre = 150 / 25.4;

        [Ref]
        private DocumentData _documentData;
        private List<PdfUserElement> _userElements = new List<PdfUserElement>();
        [Skip]
        private readonly List<PdfImage> _images = new List<PdfImage>();
        [Skip]
        private Func<IEnumerable<VisualDrawingElement>> _getUserDefinedElements;

        public Guid Id { get; private set; }

        [Skip]
        public XmlElement Node { get; private set; }

        public IEnumerable<PdfUserElement> UserElements { get { return _userElements; } }

        public IEnumerable<PdfImage> Images { get { return _images; } }

        protected PdfPage() { }

        public static PdfPage Create(Guid id, DocumentData documentData, Func<IEnumerable<VisualDrawingElement>> getUserDefinedElements)
        {
            var page = new PdfPage { Id = id, _documentData = documentData, _getUserDefinedElements = getUserDefinedElements };
            page.CreateNode();
            return page;
        }

        private void CreateNode()
        {
            Node = _documentData.Document.CreateElement("Page");
            Node.SetAttribute("id", Id.ToString());
        }

        public void RestoreUserDefinedElementsFunc(Func<IEnumerable<VisualDrawingElement>> getUserDefinedElements)
        {
            _getUserDefinedElements = getUserDefinedElements;
        }

        public void CreateUserElements()
        {
            if (_getUserDefinedElements != null)
                CreateUserElements(_getUserDefinedElements());
        }

        /// <summary>
        /// Takes the texts and dimensions of the page's user layer as its user elements.
        /// </summary>
        public void CreateUserElements(IEnumerable<VisualDrawingElement> elements)
        {
            var userElements = new List<PdfUserElement>();
            foreach (var element in elements)
            {
                var text = element as DrawingText;
                var dimension = element as DrawingDimension;
                if (text != null)
                    userElements.Add(new PdfText { Text = text.Text, Position = text.Position, Transform = text.Transform, Size = text.TextSize, IsClonedElement = text.IsClonedElement });
                else if (dimension != null)
                    userElements.Add(new PdfDimension { Start = dimension.Start, End = dimension.End, StartOffset = dimension.StartOffset, EndOffset = dimension.EndOffset, Size = dimension.TextSize });
            }
            // Cloned texts are not user elements; the ones kept so far stay.
            userElements.AddRange(_userElements.OfType<PdfText>().Where(t => t.IsClonedElement));
            _userElements = userElements;
        }

        public void RemoveClonedElements()
        {
            _userElements.RemoveAll(e => e is PdfText && ((PdfText)e).IsClonedElement);
        }

        /// <summary>
        /// The bitmap's upper left corner is at the position; one pixel is scale model units.
        /// </summary>
        public PdfImage AddImage(Bitmap bitmap, Vect2 position, double scale)
        {
            var image = new PdfImage(bitmap, position, scale);
            _images.Add(image);
            return image;
        }

        public void RemoveImage(PdfImage image)
        {
            if (_images.Remove(image))
                image.Dispose();
        }

        public void ClearPdfImages()
        {
            foreach (var image in _images)
                image.Dispose();
            _images.Clear();
        }

        /// <summary>
        /// Draws the frame of the page at the paper's resolution: the pictures first, then the
        /// other elements of the layers (their pictures are the page's pictures), and names the
        /// image in the page node.
        /// </summary>
        public void RenderDrawing(VisualDrawingDatabase drawing, AABB2 frameBB, VisualDrawingDevice device, IEnumerable<Guid> layers, double headerScaleFactor)
        {
            PaperSize paper = _documentData.PaperSize;
            int width = (int)(paper.FrameWidth * PixelsPerMillimetre);
            int height = (int)(paper.FrameHeight * PixelsPerMillimetre);
            var target = new BitmapDrawingDevice(width, height, frameBB);
            using (var graphics = Graphics.FromImage(target.Bitmap))
            {
                Matrix3x3 toDevice = target.TransformToDevice;
                foreach (var image in _images.Where(i => i.Bitmap != null))
                {
                    Vect2 corner = Vect2.Transform(image.Position, toDevice);
                    double pixel = image.Scale * width / frameBB.Width;
                    graphics.DrawImage(image.Bitmap, (float)corner.x, (float)corner.y,
                        (float)(image.Bitmap.Width * pixel), (float)(image.Bitmap.Height * pixel));
                }
            }
            var elements = layers.SelectMany(drawing.GetElementsFromLayer)
                .Where(e => e.IsVisible && !(e is VisualPicture))
                .OrderBy(e => e.DrawingPriority);
            foreach (var element in elements)
                element.Draw(target);

            string file = AppData.Local.NewTemporal(DocumentData.TempImageDir, "png");
            target.Bitmap.Save(file, ImageFormat.Png);
            target.Bitmap.Dispose();

            Node.RemoveAll();
            Node.SetAttribute("id", Id.ToString());
            Node.SetAttribute("image", new Uri(file).AbsoluteUri);
            Node.SetAttribute("width", string.Format(CultureInfo.InvariantCulture, "{0}mm", paper.FrameWidth));
            Node.SetAttribute("height", string.Format(CultureInfo.InvariantCulture, "{0}mm", paper.FrameHeight));
        }

        public void Dispose()
        {
            ClearPdfImages();
        }

        protected override void AfterFullDeserializationImpl(DeserializationContext ctx)
        {
            base.AfterFullDeserializationImpl(ctx);
            // The document of the data is built anew on loading: the page joins its Pages node.
            CreateNode();
            _documentData.Document.DocumentElement.SelectSingleNode("Pages").AppendChild(Node);
        }
    }
}
