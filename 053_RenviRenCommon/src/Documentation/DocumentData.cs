/*
 * Holds the project details and paper size for an exported document, keeps a dictionary of PdfPage
 * objects and an XML document with Frame and Pages nodes in step, and turns that XML into a PDF
 * file. Pages are added and removed through this class, so each dictionary change is paired with
 * the matching change to the Pages node. ExportPdf rewrites the Frame node from the current
 * PaperSize, runs an XSLT stylesheet over the XML and feeds the result to an XSL-FO generator.
 * Serialization callbacks let each page build its user elements before saving and restore
 * PaperSize from its stored name after loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Serialization;
using System.Xml;
using RenviRen.Common.Documentation.PdfExport;
using Welnevan.Serialization.Attributes;
using Welnevan.Serialization.Serializers;
using Welnevan.Utils;
using System.Xml.Xsl;
using Welnevan.Utils.Obsolete;
using System.Globalization;
using VisualDrawing.Elements;
using System.IO;

namespace RenviRen.Common.Documentation
{
    /// <summary>
    /// Dispose only disposes the pages held here; the XML document is left as it is.
    /// </summary>
    public class DocumentData : SerializationCallbackAdapter, IDisposable
    {
        internal const string TempImageDir = "TempPdfImages";

        public string LogoPath { get; set; }
        public string ProjectName { get; set; }
        public string ProjectAddress { get; set; }
        public string ProjectNumber { get; set; }
        public string Designer { get; set; }
        public double SurfaceArea { get; set; }
        public double Scale { get; set; }
        /// <summary>
        /// PaperSize itself is skipped during serialization, so this name is the stored form that
        /// AfterFullDeserializationImpl turns back into a PaperSize.
        /// </summary>
        private string _paperSizeName = PaperSize.A4.Name;
        [Skip]
        public PaperSize PaperSize
        {
            get
            {
                return _paperSize;
            }
            set
            {
                // The name is updated in the same setter so that the serialized name and the live
                // PaperSize cannot drift apart.
                _paperSize = value;
                _paperSizeName = value.Name;
            }
        }
        [Skip]
        public XmlDocument Document { get; private set; }
        public Guid DrawingPageId { get; private set; }
        [Skip]
        private XmlNode _rootNode;
        [Skip]
        private XmlNode _frameNode;
        [Skip]
        private XmlNode _pagesNode;

        private Dictionary<Guid, PdfPage> _pages = new Dictionary<Guid, PdfPage>();
        [Skip]
        private PaperSize _paperSize = PaperSize.A4;
        private bool mIsDisposed;

        /// <summary>
        /// Builds the skeleton root, then Frame, then Pages; the root takes the runtime type name,
        /// so a subclass gets a differently named root element.
        /// </summary>
        public DocumentData()
        {
            SurfaceArea = 0;
            Scale = 0;
            // Set through the property rather than the field so that _paperSizeName is written
            // too.
            PaperSize = PaperSize.A4;
            DrawingPageId = Guid.NewGuid();
            Document = new XmlDocument();
            _rootNode = Document.CreateElement(GetType().Name);
            Document.AppendChild(_rootNode);
            _frameNode = Document.CreateElement("Frame");
            _rootNode.AppendChild(_frameNode);
            _pagesNode = Document.CreateElement("Pages");
            _rootNode.AppendChild(_pagesNode);
        }

        /// <summary>
        /// Registers the PDF generator runtime key once per type, before any instance can export.
        /// </summary>
        static DocumentData()
        {
            xmlpdf.licensing.Generator.setRuntimeKey("YOUR_PDF_RUNTIME_KEY");
        }

        public IEnumerable<PdfPage> Pages
        {
            get
            {
                return _pages.Values;
            }
        }

        /// <summary>
        /// PdfPage.Create runs first, so a duplicate id makes Dictionary.Add throw after the page
        /// is built but before its node is appended to Pages.
        /// </summary>
        public PdfPage AddNewPage(Guid pPageId, Func<IEnumerable<VisualDrawingElement>> getUserDefinedElements)
        {
            var page = PdfPage.Create(pPageId, this, getUserDefinedElements);
            _pages.Add(pPageId, page);
            _pagesNode.AppendChild(page.Node);
            return page;
        }
        /// <summary>
        /// Returns null rather than throwing when no page has the given id.
        /// </summary>
        public PdfPage GetPdfPage(Guid pId)
        {
            PdfPage result;
            if (_pages.TryGetValue(pId, out result))
                return result;
            return null;
        }

        public void ClearPages()
        {
            _pages.Clear();
            _pagesNode.RemoveAll();
        }

        public void ClearPagesExcept(IEnumerable<Guid> pExceptions)
        {
            // The exceptions are copied once, so a lazy sequence is enumerated only a single time.
            var list = new List<Guid>(pExceptions);
            var removeList = new List<Guid>(_pages.Count);
            // Ids are gathered first and removed in a second loop, because removing from the
            // dictionary while enumerating its Values would throw.
            foreach (var page in _pages.Values)
            {
                if (!list.Contains(page.Id))
                    removeList.Add(page.Id);
            }
            foreach (var id in removeList)
            {
                _pagesNode.RemoveChild(_pages[id].Node);
                _pages.Remove(id);
            }
        }

        /// <summary>
        /// Values are formatted with the invariant culture, so 210.5 always becomes "210.5mm" with
        /// a dot, whatever the machine locale.
        /// </summary>
        private void ResetFrameNode()
        {
            // Existing attributes are cleared first, so the Frame node reflects only the current
            // PaperSize on each export.
            _frameNode.Attributes.RemoveAll();
            var pw = string.Format(CultureInfo.InvariantCulture, "{0}mm", PaperSize.PaperWidth);
            var ph = string.Format(CultureInfo.InvariantCulture, "{0}mm", PaperSize.PaperHeight);
            var fw = string.Format(CultureInfo.InvariantCulture, "{0}mm", PaperSize.FrameWidth);
            var fh = string.Format(CultureInfo.InvariantCulture, "{0}mm", PaperSize.FrameHeight);

            XmlHelper.AddAttribute(_frameNode, "paperWidth", pw);
            XmlHelper.AddAttribute(_frameNode, "paperHeight", ph);
            XmlHelper.AddAttribute(_frameNode, "frameWidth", fw);
            XmlHelper.AddAttribute(_frameNode, "frameHeight", fh);

            // The margin and box offsets are fixed at 20 mm and do not depend on the paper size.
            var margin = string.Format(CultureInfo.InvariantCulture, "{0}mm", 20d);
            XmlHelper.AddAttribute(_frameNode, "margin", margin);

            double boxTop = 20;
            double boxLeft = 20;
            var boxTopValue = string.Format(CultureInfo.InvariantCulture, "{0}mm", boxTop);
            var boxLeftValue = string.Format(CultureInfo.InvariantCulture, "{0}mm", boxLeft);
            XmlHelper.AddAttribute(_frameNode, "boxTop", boxTopValue);
            XmlHelper.AddAttribute(_frameNode, "boxLeft", boxLeftValue);
        }

        public void ExportPdf(string pPath, string xsltPath)
        {
            // The Frame node must be refreshed before the transform, because the stylesheet reads
            // the paper and frame sizes from it.
            ResetFrameNode();
            using (var stream = new MemoryStream())
            {
                var xslt = new XslCompiledTransform(false);
                xslt.Load(xsltPath);
                var args = new XsltArgumentList();
                
                xslt.Transform(Document.CreateNavigator(), args, stream);
                // Rewinds the buffer the transform just wrote to, so the generator reads the FO
                // output from its start.
                stream.Seek(0, SeekOrigin.Begin);
                var foDoc = new xslfo.FODocument();
                try
                {
                    // FileMode.Create makes a new file or truncates an existing one at pPath.
                    using (var output = new FileStream(pPath, FileMode.Create))
                    {
                        foDoc.generate(stream, output);
                    }
                }
                catch
                {
                    // Any failure while opening the file or generating the PDF is replaced by this
                    // exception, without the original one as inner exception.
                    throw new Exception("Probalby can not access file!");
                }
                
                // Reached only when generation succeeds; a thrown export leaves the temporary
                // image folder as it is.
                AppData.Local.ClearTemporalDir(TempImageDir);
            }
            
        }

        public void Dispose()
        {
            // The flag makes repeated calls dispose the pages only once.
            if (!mIsDisposed)
            {
                foreach (var page in _pages.Values)
                {
                    page.Dispose();
                }
                mIsDisposed = true;
            }
        }

        #region ISerializationCallback Members

        protected override void AfterFullDeserializationImpl(DeserializationContext ctx)
        {
            base.AfterFullDeserializationImpl(ctx);
            PaperSize = PaperSize.FromName(_paperSizeName);
        }

        /// <summary>
        /// Each page builds its user elements before the base serialization step runs, so those
        /// elements exist when the pages are written.
        /// </summary>
        protected override bool BeforeSerializationImpl(SerializationContext context)
        {
            foreach (var page in _pages.Values)
            {
                page.CreateUserElements();
            }
            return base.BeforeSerializationImpl(context);
        }
        #endregion

        /// <summary>
        /// Zero is also the value the constructor gives Scale.
        /// </summary>
        internal void ResetScale()
        {
            Scale = 0;
        }

        public void RemoveClonedElementsFromPages()
        {
            foreach (var page in Pages)
            {
                page.RemoveClonedElements();
            }
        }
    }
}
