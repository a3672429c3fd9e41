/*
 * Writes a workbook as XML through XmlWriter in one forward pass: a processing instruction, an
 * optional Styles block, then for each sheet a Worksheet, Table, Row, Cell and Data element in the
 * order given. WriteStyle turns an ExcelCellFormat into a Style element, and Rgb normalises its
 * colours. Cells refer to styles by id only, so the ids in the cells and the keys of the styles
 * dictionary must match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Kernel.dotnet
{
    /// <summary>
    /// Writes worksheets of text cells as an Excel XML spreadsheet (the format Excel opens as
    /// .xls), with an optional style per cell.
    /// </summary>
    internal static class SpreadsheetXml
    {
        /// <summary>
        /// Every element and attribute uses this namespace. The Workbook makes it the default, and
        /// the explicit "ss" declaration gives the namespaced attributes the "ss:" prefix.
        /// </summary>
        private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>A cell: its text, whether it is a number, and its style id (or null).</summary>
        internal struct Cell
        {
            public string Text;
            public bool IsNumber;
            public string StyleId;
        }

        /// <summary>
        /// Writes the sheets (name, rows of cells); styles by id are written as the given XML
        /// fragments' attributes.
        /// </summary>
        internal static void Write(string path, IEnumerable<KeyValuePair<string, List<List<Cell>>>> sheets, IDictionary<string, ExcelCellFormat> styles)
        {
            // UTF8Encoding(false) writes the file without a byte order mark.
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter xml = XmlWriter.Create(path, settings))
            {
                // This processing instruction marks the XML as an Excel workbook, so the file
                // opens as a spreadsheet rather than as plain XML.
                xml.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                xml.WriteStartElement("Workbook", Ss);
                xml.WriteAttributeString("xmlns", "ss", null, Ss);
                // The Styles element is written only when at least one style exists. A cell's
                // StyleId is written as given, with no check that a style of that id exists.
                if (styles != null && styles.Count > 0)
                {
                    xml.WriteStartElement("Styles", Ss);
                    foreach (KeyValuePair<string, ExcelCellFormat> style in styles)
                        WriteStyle(xml, style.Key, style.Value);
                    xml.WriteEndElement();
                }
                foreach (KeyValuePair<string, List<List<Cell>>> sheet in sheets)
                {
                    xml.WriteStartElement("Worksheet", Ss);
                    // The sheet name drops the characters []:*?/\, falls back to "Sheet" when it
                    // is null or ends up empty, and is cut to 31 characters. For example, "Q1/Q2
                    // [cost]" becomes "Q1Q2 cost".
                    string name = new string((sheet.Key ?? "Sheet").Where(c => "[]:*?/\\".IndexOf(c) < 0).ToArray());
                    xml.WriteAttributeString("Name", Ss, name.Length == 0 ? "Sheet" : name.Length > 31 ? name.Substring(0, 31) : name);
                    xml.WriteStartElement("Table", Ss);
                    foreach (List<Cell> row in sheet.Value)
                    {
                        xml.WriteStartElement("Row", Ss);
                        foreach (Cell cell in row)
                        {
                            xml.WriteStartElement("Cell", Ss);
                            if (cell.StyleId != null)
                                xml.WriteAttributeString("StyleID", Ss, cell.StyleId);
                            xml.WriteStartElement("Data", Ss);
                            // IsNumber only chooses the Type attribute; the text is written
                            // unchanged, and null text gives an empty Data element.
                            xml.WriteAttributeString("Type", Ss, cell.IsNumber ? "Number" : "String");
                            xml.WriteString(cell.Text ?? string.Empty);
                            xml.WriteEndElement();
                            xml.WriteEndElement();
                        }
                        xml.WriteEndElement();
                    }
                    // This closes Table and then Worksheet; the element after the loop closes
                    // Workbook.
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
        }

        private static void WriteStyle(XmlWriter xml, string id, ExcelCellFormat format)
        {
            xml.WriteStartElement("Style", Ss);
            xml.WriteAttributeString("ID", Ss, id);
            xml.WriteStartElement("Alignment", Ss);
            // CENTER maps to Center, CENTER_RIGHT to Right and JUSTIFY to Justify; every other
            // alignment maps to Left.
            xml.WriteAttributeString("Horizontal", Ss, format.Alignment == HN_ContentAlignment.CENTER ? "Center" : format.Alignment == HN_ContentAlignment.CENTER_RIGHT ? "Right" : format.Alignment == HN_ContentAlignment.JUSTIFY ? "Justify" : "Left");
            xml.WriteEndElement();
            xml.WriteStartElement("Font", Ss);
            // The invariant culture keeps a '.' decimal separator whatever the machine's locale.
            xml.WriteAttributeString("Size", Ss, format.Size.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (format.Bold)
                xml.WriteAttributeString("Bold", Ss, "1");
            if (format.Italic)
                xml.WriteAttributeString("Italic", Ss, "1");
            xml.WriteAttributeString("Color", Ss, Rgb(format.Color));
            xml.WriteEndElement();
            xml.WriteStartElement("Interior", Ss);
            xml.WriteAttributeString("Color", Ss, Rgb(format.FillColor));
            // Every style gets a solid fill in the colour Rgb gives, which is #000000 when
            // FillColor is empty or lacks a leading '#'.
            xml.WriteAttributeString("Pattern", Ss, "Solid");
            xml.WriteEndElement();
            xml.WriteStartElement("NumberFormat", Ss);
            // 2 decimals give "0.00"; 0 or fewer give "0".
            xml.WriteAttributeString("Format", Ss, format.Decimals > 0 ? "0." + new string('0', format.Decimals) : "0");
            xml.WriteEndElement();
            xml.WriteEndElement();
        }

        /// <summary>"#RRGGBB" of a "#AARRGGBB" or "#RRGGBB" colour.</summary>
        private static string Rgb(string color)
        {
            if (string.IsNullOrEmpty(color) || color[0] != '#')
                return "#000000";
            // A 9-character value loses its alpha pair, e.g. "#FF336699" becomes "#336699". Any
            // other length starting with '#' is returned unchanged.
            return color.Length == 9 ? "#" + color.Substring(3) : color;
        }
    }
}
