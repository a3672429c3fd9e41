/*
 * Renders PDFs through the XSL-FO report path and inspects the results with PdfSharp. Stylesheet
 * writes an XSLT that wraps a given FO body in one A4 page sequence, binding the drw prefix to the
 * namespace whose functions the generators provide. Pictures opens the first page and returns the
 * decoded content of its XObjects of one subtype. One test checks that the stylesheet's calls to
 * the generator's functions pull in an image; the other checks that a product's SVG drawing
 * becomes vector content in the PDF.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using Welnevan.ProductConfigurator.Drawing;
using Welnevan.ProductConfigurator.Reporting;
using Welnevan.ProductConfigurator.Reporting.NewMillenium;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorDrawingTests
{
    public class PdfReportTests : IDisposable
    {
        /// <summary>
        /// The folder is created in the constructor and removed with its contents by Dispose; the
        /// stylesheet and its images live in it.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pdfreport" + Guid.NewGuid().ToString("N"));

        public PdfReportTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// One page master, A4 at 21 by 29.7 cm with a 2 cm margin, which the page sequence refers
        /// to by name.
        /// </summary>
        private const string FoPage = "<fo:layout-master-set><fo:simple-page-master master-name=\"A4\" page-width=\"21cm\" page-height=\"29.7cm\" margin=\"2cm\">"
            + "<fo:region-body/></fo:simple-page-master></fo:layout-master-set>";

        private string Stylesheet(string body)
        {
            // The file name is always the same, so each call overwrites the previous stylesheet.
            string xslt = Path.Combine(_dir, "report.xslt");
            File.WriteAllText(xslt, "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" "
                + "xmlns:fo=\"http://www.w3.org/1999/XSL/Format\" xmlns:drw=\"urn:DrawingDatabase\"><xsl:template match=\"/\">"
                + "<fo:root>" + FoPage + "<fo:page-sequence master-reference=\"A4\"><fo:flow flow-name=\"xsl-region-body\">"
                + body + "</fo:flow></fo:page-sequence></fo:root></xsl:template></xsl:stylesheet>");
            return xslt;
        }

        /// <summary>The content streams of the page's pictures of the kind (/Form: the SVG drawings on it).</summary>
        private static string[] Pictures(MemoryStream pdf, string kind)
        {
            // The PDF is reopened from a copy of its bytes, so the caller's stream and its
            // position are left as they were.
            PdfDocument document = PdfReader.Open(new MemoryStream(pdf.ToArray()), PdfDocumentOpenMode.Import);
            PdfDictionary objects = document.Pages[0].Resources.Elements.GetDictionary("/XObject");
            // A page without an XObject dictionary yields an empty array rather than null.
            return objects == null ? new string[0] : objects.Elements.Values
                .Select(r => (PdfDictionary)((PdfReference)r).Value)
                .Where(x => x.Elements.GetName("/Subtype") == kind)
                .Select(x => Encoding.ASCII.GetString(x.Stream.UnfilteredValue)).ToArray();
        }

        [Fact]
        public void TheReportStylesheetCallsTheGeneratorsFunctions()
        {
            string xslt = Stylesheet("<fo:block><xsl:value-of select=\"drw:Localize('Total')\"/></fo:block>"
                + "<fo:block><fo:external-graphic src=\"url({drw:GetFileUrl('logo.png')})\"/></fo:block>");
            // The 4 by 4 logo is written under images beside the stylesheet; the single /Image
            // check below shows that GetFileUrl resolved it.
            Directory.CreateDirectory(Path.Combine(_dir, "images"));
            using (var logo = new Bitmap(4, 4))
                logo.Save(Path.Combine(_dir, "images", "logo.png"), ImageFormat.Png);
            // The report XML as a complex report hands it over.
            var report = new XDocument(new XElement("Report", new XElement("Frame"), new XElement("Tables")));

            MemoryStream pdf = new ReportGenerator(xslt, report).Generate();

            Assert.Single(Pictures(pdf, "/Image"));
        }

        [Fact]
        public void TheSvgDrawingOfAProductIsDrawnInItsPdf()
        {
            // The product drawing of the drawing tests: a line, a circle and a dimension.
            GdiResourceCache gdi = new DrawingTests()._gdi;
            string svg = new SvgRenderer(gdi).RenderSvg();

            string xslt = Stylesheet("<xsl:for-each select=\"drw:GetDrawings()/item\"><fo:block>"
                + "<fo:external-graphic src=\"url({@path})\" content-width=\"15cm\"/></fo:block></xsl:for-each>");
            MemoryStream pdf = new PdfWriter(svg, xslt).Generate();
            // The SVG file is removed only after the PDF has been built from it.
            File.Delete(svg);

            // The drawing, 100 wide with y running down: the line across it and the dimension's two
            // closed arrows, stroked.
            string drawing = Pictures(pdf, "/Form").Single();
            // In PDF content, m moves, l draws a line and S strokes: this is the line from (0, 50)
            // to (100, 50).
            Assert.Contains("0 50 m\n100 50 l\nS", drawing);
            // h closes a subpath before S strokes it; the two matches are the dimension's two
            // arrowheads.
            Assert.Equal(2, Regex.Matches(drawing, "\nh\nS").Count);
        }
    }
}
