/*
 * Turns a report XML document into a PDF in two stages. First, the stylesheet in XsltFile
 * transforms the document into XSL-FO in memory; then the PDF library renders that result into a
 * stream or a file. Both rendering overloads of Generate run GenerateStyleSheet first; the
 * overload that takes a stream only copies an existing PDF to a file. Calls to the methods marked
 * Conditional("DEBUG") are dropped in builds without that symbol.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
using System.Diagnostics;
using System.Xml.Linq;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class ReportGenerator
    {
        public string XsltFile { get; private set; }

        public XDocument XDocument { get; private set; }

        public ReportGenerator(string xsltFile, XDocument xmlDocument)
        {
            this.XsltFile = xsltFile;
            this.XDocument = xmlDocument;
        }

        /// <summary>
        /// Helper object with formatting and path functions for stylesheets, which reach it through
        /// the namespace URI "urn:DrawingDatabase".
        /// </summary>
        private class ExtensionObject
        {
            private readonly ReportGenerator Parent;
            /// <summary>
            /// Scrap-book document that starts with only an empty report root; Document and
            /// GetDrawings read from it.
            /// </summary>
            private XmlDocument _scrapBook;
            private XmlNode _rootNode;

            public ExtensionObject(ReportGenerator p_parent)
            {
                Parent = p_parent;
                _scrapBook = new XmlDocument();
                _rootNode = _scrapBook.CreateElement("report");
                _scrapBook.AppendChild(_rootNode);
            }

            /// <summary>
            /// Uses the local clock and the current culture's short date format, so the output
            /// depends on machine settings.
            /// </summary>
            public string GetDate()
            {
                DateTime date = DateTime.Now;
                return date.ToShortDateString();
            }

            /// <summary>
            /// Uses the invariant culture and at most two decimals: 3.14159 gives "3.14", and 2.0
            /// gives "2".
            /// </summary>
            private string PrintNumber(double p_value)
            {
                return p_value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// Groups digits with spaces using en-US group sizes: 1234567.891 gives "1 234 567.89".
            /// </summary>
            private string PrintThousandsNumber(double p_value)
            {
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
                nfi.NumberGroupSeparator = " ";
                return p_value.ToString("#,####.##", nfi);
            }

            public XmlDocument Document
            {
                get { return _scrapBook; }
            }

            /// <summary>
            /// Selects the drawings elements under the scrap-book root for the stylesheet to
            /// iterate.
            /// </summary>
            public XPathNodeIterator GetDrawings()
            {
                return _scrapBook.CreateNavigator().Select("/report/drawings");
            }

            /// <summary>
            /// Returns the tag unchanged.
            /// </summary>
            public string Localize(string tag)
            {
                return tag;
            }

            /// <summary>
            /// Resolves a name against an images folder beside the stylesheet: data/report.xslt and
            /// logo.png give data/images/logo.png.
            /// </summary>
            public string GetFileUrl(string pFileName)
            {
                return Path.Combine(Path.Combine(Path.GetDirectoryName(this.Parent.XsltFile), "images"), pFileName);
            }

        }

        /// <summary>
        /// Rewinds the stream and writes its whole content to a fixed file; any error is swallowed,
        /// so the dump never interrupts report generation.
        /// </summary>
        [Conditional("DEBUG")]
        void PrintStream(Stream p_stream)
        {
            try
            {
                Byte[] buffer = new byte[p_stream.Length];
                p_stream.Seek(0, SeekOrigin.Begin);
                p_stream.Read(buffer, 0, (int)p_stream.Length);
                FileStream file = new FileStream(@"d:\temp.xml", FileMode.Create);
                file.Write(buffer, 0, buffer.Length);
                file.Close();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Both overloads write the document to the same fixed file, overwriting earlier output,
        /// and ignore any error.
        /// </summary>
        [Conditional("DEBUG")]
        void PrintXmlDocument(XmlDocument p_doc)
        {
            try
            {
                FileStream file = new FileStream(@"d:\input.xml", FileMode.Create);
                XmlWriter writer = XmlWriter.Create(file);
                p_doc.WriteTo(writer);
                writer.Flush();
                file.Close();
            }
            catch (Exception e)
            { }
        }

        [Conditional("DEBUG")]
        void PrintXmlDocument(XDocument p_doc)
        {
            try
            {

                FileStream file = new FileStream(@"d:\input.xml", FileMode.Create);
                XmlWriter writer = XmlWriter.Create(file);
                p_doc.WriteTo(writer);
                writer.Flush();
                file.Close();

            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Applies the same images-folder rule as ExtensionObject.GetFileUrl.
        /// </summary>
        public string GetResourceFullPath(string p_fileName)
        {
            return Path.Combine(Path.Combine(Path.GetDirectoryName(XsltFile), "images"), p_fileName);
        }

        /// <summary>
        /// Runs the XSLT transform and returns the XSL-FO output rewound to position 0, so the
        /// renderer reads it from the start.
        /// </summary>
        private MemoryStream GenerateStyleSheet()
        {
            XmlDocument docScrapBook = new XmlDocument();
            XmlNode nodeRoot = docScrapBook.CreateElement("report");
            docScrapBook.AppendChild(nodeRoot);

            ExtensionObject extObj = new ExtensionObject(this);

            bool enableDocumentFunction = false;
            var result = new MemoryStream();

            // The constructor's bool is its enableDebug flag, so false compiles without debug
            // information. Load with a path uses the default settings, which leave document() and
            // embedded script off.
            XslCompiledTransform transformer = new XslCompiledTransform(enableDocumentFunction);
            XsltArgumentList arglist = new XsltArgumentList();
            // The stylesheet reaches the helper's public methods only by binding this exact
            // namespace URI.
            arglist.AddExtensionObject("urn:DrawingDatabase", extObj);
            transformer.Load(XsltFile);
            transformer.Transform(XDocument.CreateNavigator(), arglist, result);
            result.Seek(0, SeekOrigin.Begin);

            // Registers the PDF library's runtime licence before any rendering starts.
            xmlpdf.licensing.Generator.setRuntimeKey("YOUR-IBEX-RUNTIME-KEY");
            return result;

        }

        /// <summary>
        /// Renders into memory and returns the PDF stream.
        /// </summary>
        public MemoryStream Generate()
        {
            MemoryStream sheet = GenerateStyleSheet();
            MemoryStream pdf = new MemoryStream();
            xslfo.FODocument f = new xslfo.FODocument();
            f.generate(sheet, pdf, false);
            return pdf;
        }

        /// <summary>
        /// Renders straight into a newly created file, overwriting any file of that name.
        /// </summary>
        public void Generate(string p_fileName)
        {
            MemoryStream sheet = GenerateStyleSheet();
            xslfo.FODocument f = new xslfo.FODocument();
            f.generate(sheet, new FileStream(p_fileName, FileMode.Create));
        }

        /// <summary>
        /// ToArray copies the whole buffer regardless of the stream's position, so the full PDF is
        /// written.
        /// </summary>
        public void Generate(MemoryStream pdfStream, string p_fileName)
        {
            using (FileStream file = new FileStream(p_fileName, FileMode.Create))
            {
                byte[] buffer = pdfStream.ToArray();
                file.Write(buffer, 0, buffer.Length);
            }

        }
    }
}
