// Replacement for the XSL-FO to PDF library's xslfo.FODocument: reads an XSL-FO document, lays out its
// pages, blocks, tables, lists and images (FoLayout) and hands the PDF writing on to PDFsharp.
using System.IO;
using System.Xml;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace xslfo
{
    public class FODocument
    {
        static FODocument()
        {
            // PDFsharp's platform-neutral build needs a font resolver; the fail-safe one always finds a font.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        /// <summary>Renders the FO read from <paramref name="fo"/> into <paramref name="pdf"/> and closes it.</summary>
        public void generate(Stream fo, Stream pdf)
        {
            generate(fo, pdf, true);
        }

        /// <summary>Renders the FO read from <paramref name="fo"/> into <paramref name="pdf"/>;
        /// the output stream stays open unless <paramref name="closeOutput"/> is set.</summary>
        public void generate(Stream fo, Stream pdf, bool closeOutput)
        {
            var xml = new XmlDocument();
            xml.Load(fo);
            PdfDocument document = new FoLayout().Render(xml);
            document.Save(pdf, closeOutput);
        }
    }
}
