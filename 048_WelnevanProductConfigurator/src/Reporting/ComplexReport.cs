/*
 * Produces a PDF report for one configured product by combining its reporting tables with a script
 * and an XSLT stylesheet named in the library's report files. CreateReport takes the product's
 * reporting functionality, normalizes its tables and takes the first registered report id.
 * GetDrawingReport then scans the reports folder for a ProductReport element with that id; it
 * returns the stylesheet path and passes the script text back through its ref parameter. The
 * script runs against the functionality so it can fill tables. GenerateReport then gathers every
 * table into a Report XML document and hands that document to ReportGenerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Welnevan.ProductConfigurator.Configuration;
using System.Xml.Linq;
using Welnevan.RubyScripting;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class ComplexReport : ReportDefinition
    {
        public ProductInstance Product { get; private set; }

        /// <summary>
        /// Fails early with ReportException when product is null, so CreateReport can rely on
        /// Product.
        /// </summary>
        public ComplexReport(ProductInstance product)
        {
            if (product == null)
                throw new ReportException("product is not created yet");

            this.Product = product;
        }

        public List<Table> _reportTables = new List<Table>();

        public List<string> _drawingRefs = new List<string>();

        public override MemoryStream CreateReport()
        {
            // A product with no reporting functionality, or with one that is not a
            // ReportFunctionality, gives null here and stops with ReportException.
            var func = Product.TryGetFunctionality(FunctionalityFlags.Reporting) as ReportFunctionality;
            if(func == null)
                throw new ReportException("Reporting functionality is not supported in this product");

            // Normalizing before the script runs also replaces the script tables with wrappers of
            // the flattened tables, so the script sees the current rows.
            func.ReportContainer.NormalizeTables();

            // The loop returns on its first pass, so only the first report id enumerated is used;
            // with no ids registered, null is returned.
            foreach (var id in func.ReportContainer.ReportUrls.Select(e => e.Key))
            {
                string code = "";
                string xslt = GetDrawingReport(Product.Library.Settings.LibraryRoots, id, ref code);
                SimpleScript script = new SimpleScript(id, Product.Library.ScriptInterpreter, code, typeof(ProductReportScriptInterface));
                // The inner array lines up with the ProductReportScriptInterface constructor: the
                // functionality and a null update context.
                script.Execute(new[] { new object[] { func, null } });

                return GenerateReport(func, xslt);
            }

            return null;
        }

        private MemoryStream GenerateReport(ReportFunctionality func, string xsltPath)
        {
            // Script tables that the script created are first added to the table set; then
            // everything is flattened again, so proxy rows become plain rows in the XML.
            func.ReportContainer.CreateTablesFromScriptTables();
            func.ReportContainer.NormalizeTables();

            var tables = from e in func.ReportContainer.Tables select e.GetXml();

            XDocument doc = new XDocument(new XDeclaration("1.0", "", ""));
            XElement elemReport = new XElement("Report");

            // The frame sets A4 paper, 21.0 by 29.7 cm, with 3 cm margins, as attributes the
            // stylesheet can read.
            var frameNode = new XElement("Frame");
            frameNode.SetAttributeValue("paperWidth", "21.0cm");
            frameNode.SetAttributeValue("paperHeight", "29.7cm");
            frameNode.SetAttributeValue("margin", "3cm");

            doc.Add(elemReport);
            elemReport.Add(frameNode);

            var xelemTables = new XElement("Tables");
            xelemTables.Add(tables);
   
            elemReport.Add(xelemTables);
            ReportGenerator reportGen = new ReportGenerator(xsltPath, doc);
            return reportGen.Generate();
        }

        /// <summary>
        /// Returns the stylesheet path under DataFull and sets code to the script text. When the
        /// reports folder is missing or no file matches, it returns null and code keeps its value.
        /// </summary>
        private string GetDrawingReport(LibraryRoots libraryRoots, string id, ref string code)
        {
            DirectoryInfo dir = new DirectoryInfo(libraryRoots.ReportsFull);

            if (dir.Exists)
            {
                string searchPatterns = "*.xml";
                FileInfo[] files = GetFiles(dir, searchPatterns, ',');

                foreach (var fileInfo in files)
                {
                    // Only the first ProductReport element in each file is considered; its Value
                    // joins all of its text, which is trimmed into the script code.
                    var doc = XDocument.Load(fileInfo.FullName).Descendants("ProductReport").FirstOrDefault();
                    if (doc != null)
                    {
                        // The file's ID is lower-cased before the comparison, so id must already
                        // be in lower case to match.
                        if (doc.HasAttributes && doc.Attribute("ID").Value.ToLower() == id)
                        {
                            code = doc.Value.Trim();
                            return Path.Combine(libraryRoots.DataFull, doc.Attribute("Xslt").Value);
                        }
                    }
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Splits searchPatterns on the separators and gathers the matches for each pattern. For
        /// example, "*.xml,*.rpt" with ',' runs two searches, and a file matching both appears
        /// twice. Empty patterns, as produced by "*.xml,", are skipped.
        /// </summary>
        FileInfo[] GetFiles(DirectoryInfo dir, string searchPatterns, params char[] separator)
        {
            ArrayList files = new ArrayList();
            foreach (string pattern in searchPatterns.Split(separator))
            {
                if (pattern.Length != 0)
                    files.AddRange(dir.GetFiles(pattern));
            }
            return (FileInfo[])files.ToArray(typeof(FileInfo));
        }
    }
}
