using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Kernel.dotnet
{
    /// <summary>
    /// The horizontal alignment of a cell's text.
    /// </summary>
    public enum HN_ContentAlignment
    {
        CENTER_LEFT,
        CENTER,
        CENTER_RIGHT,
        JUSTIFY
    }

    /// <summary>
    /// The look of a cell: font size, bold, italic, alignment, colours ("#AARRGGBB") and the
    /// decimal places of a number.
    /// </summary>
    public class ExcelCellFormat
    {
        public int Size = 11;
        public bool Bold;
        public bool Italic;
        public HN_ContentAlignment Alignment = HN_ContentAlignment.CENTER_LEFT;
        public string Color = "#FF000000";
        public string FillColor = "#FFFFFFFF";
        public int Decimals = 2;

        public ExcelCellFormat Copy()
        {
            return (ExcelCellFormat)MemberwiseClone();
        }
    }

    /// <summary>
    /// A cell of a price details document: its text (a label or a number) and its look.
    /// </summary>
    public class HN_ExcelCellPtr : HN_PropertyNotifier
    {
        private readonly double? _number;
        private string _value;
        private bool _visible = true;

        public HN_ExcelCellPtr(string text, ExcelCellFormat format)
        {
            _value = text ?? string.Empty;
            Format = format ?? new ExcelCellFormat();
        }

        public HN_ExcelCellPtr(double number, ExcelCellFormat format)
            : this(null, format)
        {
            _number = number;
            _value = Text();
        }

        internal ExcelCellFormat Format { get; private set; }

        internal double? Number { get { return _number; } }

        /// <summary>The text shown: a number with the cell's decimal places.</summary>
        public string Value
        {
            get { return _value; }
        }

        public bool Visible { get { return _visible; } set { _visible = value; Changed(); } }
        public int Size { get { return Format.Size; } set { Format.Size = value; Changed(); } }
        public bool Bold { get { return Format.Bold; } set { Format.Bold = value; Changed(); } }
        public bool Italic { get { return Format.Italic; } set { Format.Italic = value; Changed(); } }
        public HN_ContentAlignment Alignment { get { return Format.Alignment; } set { Format.Alignment = value; Changed(); } }
        public string Color { get { return Format.Color; } set { Format.Color = value; Changed(); } }
        public string FillColor { get { return Format.FillColor; } set { Format.FillColor = value; Changed(); } }

        public void AddDecimalPlace()
        {
            Format.Decimals++;
            Renumber();
        }

        public void RemoveDecimalPlace()
        {
            if (Format.Decimals > 0)
                Format.Decimals--;
            Renumber();
        }

        private void Renumber()
        {
            if (_number.HasValue)
                _value = Text();
            Changed(nameof(Value));
        }

        private string Text()
        {
            return _number.Value.ToString("N" + Format.Decimals, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// A row (or, permuted, a column) of a price details document: the label at index 0, then one
    /// cell per column.
    /// </summary>
    public class ObservableVectorCellCS : ObservableCollection<HN_ExcelCellPtr>
    {
        public ObservableVectorCellCS()
        {
        }

        public ObservableVectorCellCS(IEnumerable<HN_ExcelCellPtr> cells) : base(cells)
        {
        }
    }

    /// <summary>
    /// A price details document: Cells[0] holds the column headers and index 0 of every row its
    /// label; in column layout the last column holds the sums, permuted the last row does.
    /// </summary>
    public class HN_ExcelDocumentPtr
    {
        public HN_ExcelDocumentPtr(string title)
        {
            Title = title;
            Cells = new List<ObservableVectorCellCS>();
        }

        public string Title { get; private set; }

        public List<ObservableVectorCellCS> Cells { get; private set; }

        /// <summary>Rows become columns and columns rows.</summary>
        public void Permute()
        {
            int width = Cells.Count == 0 ? 0 : Cells.Max(r => r.Count);
            List<ObservableVectorCellCS> permuted = new List<ObservableVectorCellCS>();
            for (int column = 0; column < width; column++)
                permuted.Add(new ObservableVectorCellCS(Cells.Where(r => column < r.Count).Select(r => r[column])));
            Cells = permuted;
        }

        public void DeleteRow(ulong index)
        {
            if (index < (ulong)Cells.Count)
                Cells.RemoveAt((int)index);
        }

        public void DeleteColumn(ulong index)
        {
            foreach (ObservableVectorCellCS row in Cells)
            {
                if (index < (ulong)row.Count)
                    row.RemoveAt((int)index);
            }
        }

        /// <summary>
        /// The look of each column (of each row when permuted is not known here: of each index of
        /// the first row), for the header's entries: text, number and sum style.
        /// </summary>
        public unsafe List<HN_ExcelEntryStyle> GetExcelStyles(bool showSum)
        {
            List<HN_ExcelEntryStyle> styles = new List<HN_ExcelEntryStyle>();
            if (Cells.Count == 0)
                return styles;
            for (int column = 0; column < Cells[0].Count; column++)
            {
                HN_ExcelCellPtr header = Cells[0][column];
                HN_ExcelCellPtr number = Cells.Count > 1 && column < Cells[1].Count ? Cells[1][column] : header;
                HN_ExcelCellPtr sum = showSum && column < Cells[Cells.Count - 1].Count ? Cells[Cells.Count - 1][column] : number;
                styles.Add(new HN_ExcelEntryStyle
                {
                    name = header.Value,
                    TextStyle = NewStyle(header.Format),
                    NumberStyle = NewStyle(number.Format),
                    SumStyle = NewStyle(sum.Format)
                });
            }
            return styles;
        }

        private static unsafe HN_ExcelCellStylePtr NewStyle(ExcelCellFormat format)
        {
            H_ExcelCellStyle* style = (H_ExcelCellStyle*)Module1.@new(280ul);
            Module1.ExcelCellStyle_SetFormat(style, format.Copy());
            return new HN_ExcelCellStylePtr(style);
        }

        /// <summary>Writes the visible cells as an Excel spreadsheet; false when the file cannot be written.</summary>
        public bool Export(string path)
        {
            Dictionary<string, ExcelCellFormat> styles = new Dictionary<string, ExcelCellFormat>();
            List<List<SpreadsheetXml.Cell>> rows = new List<List<SpreadsheetXml.Cell>>();
            foreach (ObservableVectorCellCS row in Cells)
            {
                List<SpreadsheetXml.Cell> cells = new List<SpreadsheetXml.Cell>();
                foreach (HN_ExcelCellPtr cell in row.Where(c => c.Visible))
                {
                    string id = "s" + styles.Count;
                    styles[id] = cell.Format;
                    cells.Add(new SpreadsheetXml.Cell
                    {
                        Text = cell.Number.HasValue ? cell.Number.Value.ToString("R", CultureInfo.InvariantCulture) : cell.Value,
                        IsNumber = cell.Number.HasValue,
                        StyleId = id
                    });
                }
                rows.Add(cells);
            }
            try
            {
                SpreadsheetXml.Write(path, new[] { new KeyValuePair<string, List<List<SpreadsheetXml.Cell>>>(Title, rows) }, styles);
                return true;
            }
            catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Lets go of the cells.</summary>
        public void Release()
        {
            Cells.Clear();
        }
    }

    /// <summary>
    /// Makes the price details document of a job for a layout (an Excel header): one column per
    /// entry of the header (the labels first, the sums last), one row per job item, then the sums.
    /// </summary>
    public static unsafe class HN_H_ExcelDocumentBuilder
    {
        public enum Layout
        {
            /// <summary>One row per job item.</summary>
            DETAILED,
            /// <summary>The sums only.</summary>
            SUMMARY
        }

        public static HN_ExcelDocumentPtr BuildExcelDocument(HN_JobPtr job, HN_CostListPtr costList, HN_ExcelHeaderPtr header, Layout layout)
        {
            HN_ExcelDocumentPtr document = new HN_ExcelDocumentPtr(header.Title);
            List<HN_ExcelHeaderEntryPtr> entries = header.Entries;
            // The value columns: the entries between the labels and the sums.
            List<HN_ExcelHeaderEntryPtr> values = entries.Where(e => e.EntryType <= 1).ToList();

            ObservableVectorCellCS titles = new ObservableVectorCellCS();
            titles.Add(new HN_ExcelCellPtr(string.Empty, Style(entries.FirstOrDefault(), 0)));
            foreach (HN_ExcelHeaderEntryPtr entry in values)
                titles.Add(new HN_ExcelCellPtr(entry.Description, Style(entry, 0)));
            titles.Add(new HN_ExcelCellPtr(HN_Localization.Translate("PRICE_DETA", 47, "__Sum"), Style(entries.LastOrDefault(), 0)));
            document.Cells.Add(titles);

            List<string> items = Module1.ExcelDocument_Items(job.ToPointer());
            double[] sums = new double[values.Count];
            for (int item = 0; item < items.Count; item++)
            {
                ObservableVectorCellCS row = new ObservableVectorCellCS();
                row.Add(new HN_ExcelCellPtr(items[item], Style(entries.FirstOrDefault(), 0)));
                double total = 0.0;
                for (int column = 0; column < values.Count; column++)
                {
                    double value = Module1.ExcelDocument_Value(job.ToPointer(), costList.ToPointer(), item, values[column].ToPointer());
                    sums[column] += value;
                    total += value;
                    row.Add(new HN_ExcelCellPtr(value, Style(values[column], 1)));
                }
                row.Add(new HN_ExcelCellPtr(total, Style(entries.LastOrDefault(), 2)));
                if (layout == Layout.DETAILED)
                    document.Cells.Add(row);
            }

            ObservableVectorCellCS sumRow = new ObservableVectorCellCS();
            sumRow.Add(new HN_ExcelCellPtr(HN_Localization.Translate("PRICE_DETA", 47, "__Sum"), Style(entries.FirstOrDefault(), 2)));
            for (int column = 0; column < values.Count; column++)
                sumRow.Add(new HN_ExcelCellPtr(sums[column], Style(values[column], 2)));
            sumRow.Add(new HN_ExcelCellPtr(sums.Sum(), Style(entries.LastOrDefault(), 2)));
            document.Cells.Add(sumRow);
            return document;
        }

        /// <summary>The entry's text (0), number (1) or sum (2) style as set, or the default look.</summary>
        private static ExcelCellFormat Style(HN_ExcelHeaderEntryPtr entry, int kind)
        {
            if (entry == null)
                return new ExcelCellFormat();
            ExcelCellFormat format = Module1.ExcelHeaderEntry_Format(entry.ToPointer(), kind);
            return format == null ? new ExcelCellFormat { Bold = kind != 1 } : format.Copy();
        }
    }
}
