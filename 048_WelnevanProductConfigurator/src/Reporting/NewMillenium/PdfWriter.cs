/*
 * Turns an SVG drawing file into a PDF by way of an XSLT stylesheet. GenerateStyleSheet loads the
 * XSLT file and runs it over a small XML document built by the nested ExtensionObject. That
 * document lists the SVG path under /report/drawings, and the same object is exposed to the
 * stylesheet under the urn:DrawingDatabase namespace for helper calls. The XSL-FO output, rewound
 * to its start, goes to the FO document generator, which writes the PDF into a memory stream or a
 * file. The two debug helpers dump intermediate data to disk and are compiled out of non-DEBUG
 * builds.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
using System.Globalization;
using System.Xml.Schema;
using System.Diagnostics;

using xslfo;
using xmlpdf.licensing;

namespace Welnevan.ProductConfigurator.Reporting.NewMillenium
{
    public class PdfWriter
    {
        public string SvgFile { get; private set; }
        public string XsltFile { get; private set; }

        public PdfWriter(string svgFile, string xsltFile)
        {
            SvgFile = svgFile;
            XsltFile = xsltFile;
        }

        /// <summary>
        /// Because of Conditional, calls to this method vanish unless DEBUG is defined, and any
        /// exception raised while dumping is swallowed.
        /// </summary>
        [Conditional("DEBUG")]
        private void PrintStream(Stream p_stream)
        {
            try
            {
                // Buffers the whole stream, so the stream must support Length and Seek, before
                // copying it into a file.
                var nBytes = new Byte[p_stream.Length];
                var numBytesToRead = (int)p_stream.Length;

                // Read may return anything from 0 to numBytesToRead.
                p_stream.Seek(0, SeekOrigin.Begin);
                p_stream.Read(nBytes, 0, numBytesToRead);

                // Create a file stream for output.
                FileStream outFile = new FileStream(@"d:\temp.xml",
                                                    FileMode.Create);

                // Write the requested number of bytes to the file
                outFile.Write(nBytes, 0, nBytes.Length);

                // Close the file stream.
                outFile.Close();
            }
            catch
            {
            }
        }

        [Conditional("DEBUG")]
        private void PrintXmlDocument(XmlDocument p_doc)
        {
            try
            {
                // open a stream  
                FileStream s = new FileStream(@"d:\input.xml", System.IO.FileMode.Create);
                XmlWriter writer = XmlWriter.Create(s);  // Create a writer object  
                p_doc.WriteTo(writer);                // Write to the file  
                writer.Flush();
                s.Close();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Resolves a file name against an images folder that sits beside the XSLT file; for an
        /// XsltFile of reports/a.xslt and logo.png, the result is reports/images/logo.png with the
        /// platform separator.
        /// </summary>
        public string GetResourceFullPath(string p_fileName)
        {
            return Path.Combine(Path.Combine(Path.GetDirectoryName(XsltFile), "images"), p_fileName);
        }

        private MemoryStream GenerateStyleSheet()
        {
            XmlDocument scrapBook = new XmlDocument();
            XmlNode rootNode = scrapBook.CreateElement("report");
            scrapBook.AppendChild(rootNode);

            // Building the extension object also builds the input document, so the XSLT walks the
            // same data that its extension functions read.
            ExtensionObject extensionObject = new ExtensionObject(this);
            bool enableDebugging = false;
            MemoryStream stylesheetStream = new MemoryStream();
            XslCompiledTransform foConvertor = new XslCompiledTransform(enableDebugging);
            XsltArgumentList argList = new XsltArgumentList();
            // Stylesheet functions in the urn:DrawingDatabase namespace call the public methods of
            // ExtensionObject, such as GetDrawings, GetFileUrl or Localize.
            argList.AddExtensionObject("urn:DrawingDatabase", extensionObject);

            foConvertor.Load(XsltFile);
            foConvertor.Transform(extensionObject.Document.CreateNavigator(), argList, stylesheetStream);
            // Rewinds the stream so the generator reads the FO output from its first byte.
            stylesheetStream.Seek(0, SeekOrigin.Begin);

            Generator.setRuntimeKey("YOUR_IBEX_RUNTIME_KEY");

            return stylesheetStream;
        }


        /// <summary>
        /// Each call reloads the XSLT and rebuilds the input document, so repeated calls run the
        /// whole pipeline again and return the PDF in a new MemoryStream.
        /// </summary>
        public MemoryStream Generate()
        {
            MemoryStream stylesheetStream = GenerateStyleSheet();
            MemoryStream pdfStream = new MemoryStream();

            FODocument foDoc = new FODocument();
            foDoc.generate(stylesheetStream, pdfStream, false);

            return pdfStream;
        }

        public void Generate(string p_fileName)
        {
            MemoryStream stylesheetStream = GenerateStyleSheet();
            FODocument foDoc = new FODocument();
            // Writes the PDF straight into the named file, creating it or overwriting an existing
            // one.
            foDoc.generate(stylesheetStream, new FileStream(p_fileName, FileMode.Create));
        }

        /// <summary>
        /// Only copies a PDF stream that was already generated into a file. ToArray takes the whole
        /// buffer regardless of the stream position, and FileMode.Create overwrites any existing
        /// file.
        /// </summary>
        public void Generate(MemoryStream pdfStream, string p_fileName)
        {
            using (FileStream file = new FileStream(p_fileName, FileMode.Create))
            {
                byte[] bytes = pdfStream.ToArray();
                file.Write(bytes, 0, bytes.Length);
            }
        }


        /// <summary>
        /// Serves as both input document and XSLT helper: its public methods are callable from the
        /// stylesheet, and Document is the node tree the transform walks.
        /// </summary>
        private class ExtensionObject
        {
            private readonly PdfWriter Parent;

            private XmlDocument _scrapBook;
            private XmlNode _rootNode;

            public ExtensionObject(PdfWriter p_parent)
            {
                Parent = p_parent;

                _scrapBook = new XmlDocument();
                _rootNode = _scrapBook.CreateElement("report");
                _scrapBook.AppendChild(_rootNode);

                _rootNode.AppendChild(GetDrawingsNode());
            }

            public string GetDate()
            {
                return DateTime.Now.ToShortDateString();
            }

            /// <summary>
            /// Formats with at most two decimals in the invariant culture; 3.456 gives 3.46 and 2.0
            /// gives 2.
            /// </summary>
            private string PrintNumber(double p_value)
            {
                return p_value.ToString("0.##", CultureInfo.InvariantCulture);
            }

            private string PrintThousandsNumber(double p_value)
            {
                // The false argument ignores user overrides of the en-US culture, and the group
                // separator is then replaced by a space.
                NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
                nfi.NumberGroupSeparator = " ";

                // Grouping follows the en-US group size of three, not the #### in the pattern, so
                // 1234567.891 prints as 1 234 567.89.
                return p_value.ToString("#,####.##", nfi);
            }


            /// <summary>
            /// Builds a drawings element holding one item whose path attribute is SvgFile; the
            /// constructor appends it under the report root.
            /// </summary>
            private XmlNode GetDrawingsNode()
            {
                XmlElement drawingsNode = _scrapBook.CreateElement("drawings");
                XmlElement drwElement = _scrapBook.CreateElement("item");

                drwElement.SetAttribute("path", Parent.SvgFile);
                drawingsNode.AppendChild(drwElement);
                return drawingsNode;
            }

            public XPathNodeIterator GetDrawings()
            {
                // Hands the stylesheet an iterator over the single drawings node.
                return _scrapBook.CreateNavigator().Select("/report/drawings");
            }

            public string Localize(string tag)
            {
                // Returns the tag unchanged, so no translation takes place.
                return tag;
            }

            public string GetFileUrl(string pFileName)
            {
                // Resolves names into the same images folder as PdfWriter.GetResourceFullPath, for
                // use from the stylesheet.
                return Path.Combine(Path.Combine(Path.GetDirectoryName(Parent.XsltFile), "images"), pFileName);
            }



            public XmlDocument Document
            {
                get
                {
                    return _scrapBook;
                }
            }
        }
    }
}
