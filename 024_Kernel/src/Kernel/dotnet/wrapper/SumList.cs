using System.Collections.Generic;
using System.Linq;
using Kernel.dotnet.SumList;

namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// A category of the sum list, as a report prints it: its name and its rows (the ones
    /// HN_SumListManagement.printSingleCategory made), each with its cells.
    /// </summary>
    [ContextClass(TranslateID = 1010, DefaultLabel = "Sum list")]
    public class SumList : IEntryPoint
    {
        private readonly HN_SumListCategory _category;

        public SumList(HN_SumListCategory category)
        {
            _category = category;
        }

        [ContextProperty(TranslateID = 1011, DefaultLabel = "Name")]
        public string Name
        {
            get { return _category == null ? string.Empty : _category.Name; }
        }

        [ContextProperty(TranslateID = 1012, DefaultLabel = "Description")]
        public string Description
        {
            get { return _category == null ? string.Empty : _category.Description; }
        }

        [ContextProperty(TranslateID = 1013, DefaultLabel = "Lines")]
        public List<SumListLine> Lines
        {
            get
            {
                if (_category == null || _category.PrintedRows == null)
                    return new List<SumListLine>();
                return _category.PrintedRows.Select(row => new SumListLine(row)).ToList();
            }
        }

        public void ReleaseComponents()
        {
        }
    }

    /// <summary>
    /// A row of a sum list category.
    /// </summary>
    [ContextClass(TranslateID = 1014, DefaultLabel = "Sum list line")]
    public class SumListLine
    {
        private readonly List<KeyValuePair<string, string>> _cells;

        public SumListLine(List<KeyValuePair<string, string>> cells)
        {
            _cells = cells;
        }

        [ContextProperty(TranslateID = 1015, DefaultLabel = "Cells")]
        public List<SumListCell> Cells
        {
            get { return _cells.Select(c => new SumListCell(c.Key, c.Value)).ToList(); }
        }

        /// <summary>The text of the cell of the column with the header, or "".</summary>
        public string this[string column]
        {
            get { return _cells.FirstOrDefault(c => c.Key == column).Value ?? string.Empty; }
        }
    }

    /// <summary>
    /// A cell of a sum list row: its column's header and its text.
    /// </summary>
    [ContextClass(TranslateID = 1016, DefaultLabel = "Sum list cell")]
    public class SumListCell
    {
        public SumListCell(string column, string value)
        {
            Column = column;
            Value = value;
        }

        [ContextProperty(TranslateID = 1017, DefaultLabel = "Column")]
        public string Column { get; private set; }

        [ContextProperty(TranslateID = 1018, DefaultLabel = "Value")]
        public string Value { get; private set; }
    }
}
