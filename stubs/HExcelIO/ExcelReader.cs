// Replacement for HExcelIO's ExcelReader, written from its caller (part 043; not the library's
// code): reads the first sheet of an .xlsx file (a zip of XML parts) into rows of cell texts.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace HExcelIO
{
    public class ExcelReader
    {
        private static readonly XNamespace Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

        /// <summary>
        /// The rows of the first sheet, each a dictionary of its cells in column order. With
        /// firstRowIsHeader the first row gives the keys and is not returned; else the keys are the
        /// column letters.
        /// </summary>
        public static List<Dictionary<string, string>> ParseFile(string path, bool firstRowIsHeader)
        {
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                List<string> shared = new List<string>();
                ZipArchiveEntry strings = zip.GetEntry("xl/sharedStrings.xml");
                if (strings != null)
                {
                    using (Stream stream = strings.Open())
                        shared.AddRange(XDocument.Load(stream).Root.Elements(Main + "si").Select(si => string.Concat(si.Descendants(Main + "t").Select(t => t.Value))));
                }

                ZipArchiveEntry sheet = zip.GetEntry("xl/worksheets/sheet1.xml");
                if (sheet == null)
                    throw new InvalidDataException("No sheet in " + path);

                List<SortedDictionary<int, string>> cells = new List<SortedDictionary<int, string>>();
                using (Stream stream = sheet.Open())
                {
                    foreach (XElement row in XDocument.Load(stream).Descendants(Main + "row"))
                    {
                        SortedDictionary<int, string> values = new SortedDictionary<int, string>();
                        foreach (XElement cell in row.Elements(Main + "c"))
                        {
                            string value = (string)cell.Element(Main + "v") ?? string.Concat(cell.Descendants(Main + "t").Select(t => t.Value));
                            if ((string)cell.Attribute("t") == "s")
                                value = shared[int.Parse(value)];
                            values[ColumnIndex((string)cell.Attribute("r"))] = value;
                        }
                        cells.Add(values);
                    }
                }

                Dictionary<int, string> keys = null;
                if (firstRowIsHeader && cells.Count > 0)
                {
                    keys = cells[0].ToDictionary(c => c.Key, c => c.Value);
                    cells.RemoveAt(0);
                }
                return cells.Select(row => row.ToDictionary(c => keys != null && keys.ContainsKey(c.Key) ? keys[c.Key] : ColumnName(c.Key), c => c.Value)).ToList();
            }
        }

        private static int ColumnIndex(string reference)
        {
            int index = 0;
            foreach (char c in reference.TakeWhile(char.IsLetter))
                index = index * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            return index - 1;
        }

        private static string ColumnName(int index)
        {
            string name = string.Empty;
            for (index++; index > 0; index = (index - 1) / 26)
                name = (char)('A' + (index - 1) % 26) + name;
            return name;
        }
    }
}
