using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// The sort order of a column of the sum list; ASCENDING and DESCENDING are the same values
    /// as ASC and DESC.
    /// </summary>
    public enum eOrderBy
    {
        NONE,
        ASC,
        DESC,
        ASCENDING = ASC,
        DESCENDING = DESC
    }

    /// <summary>
    /// What adding a part to the order list gave; a specificity (a job related change of the
    /// article) was made or could not be.
    /// </summary>
    public enum ePartAddResultType : short
    {
        eCalcResultSuccess = 0,
        eCalcResultFailure = 1,
        eCalcResultSpecificitySuccess = 2,
        eCalcResultSpecificityFailure = 3
    }
}

namespace Kernel.dotnet.SumList
{
    /// <summary>
    /// A column of the sum list (a column of the order list's table) as a category shows it: its
    /// place, whether it is shown, its sort order and the values it is filtered to.
    /// </summary>
    public class HN_SumListAttribute : HN_PropertyNotifier
    {
        private int _displayIndex;
        private bool _isChecked;
        private eOrderBy _orderBy;
        private bool _hasFilters;
        private bool _filtersChanged;
        private List<HN_SumListValue> _currentValues;

        public HN_SumListAttribute(string name, string displayedName, Type valuesType, bool isEditable, bool isInternal)
        {
            Name = name;
            DisplayedName = displayedName;
            ValuesType = valuesType;
            IsEditable = isEditable;
            IsInternal = isInternal;
        }

        /// <summary>
        /// A copy of the column; with its filters (withFilters) or as it comes from the table.
        /// </summary>
        public HN_SumListAttribute(HN_SumListAttribute source, bool withFilters)
            : this(source.Name, source.DisplayedName, source.ValuesType, source.IsEditable, source.IsInternal)
        {
            _displayIndex = source.DisplayIndex;
            _isChecked = source.IsChecked;
            if (withFilters)
            {
                _orderBy = source.OrderBy;
                _hasFilters = source.HasFilters;
                _filtersChanged = source.FiltersChanged;
                _currentValues = source.CurrentValues == null ? null : new List<HN_SumListValue>(source.CurrentValues);
            }
        }

        /// <summary>The column's name in the table.</summary>
        public string Name { get; private set; }
        /// <summary>The column's header, in the user's language.</summary>
        public string DisplayedName { get; private set; }
        /// <summary>The type of the column's values (string, Int64, Double).</summary>
        public Type ValuesType { get; private set; }
        public bool IsEditable { get; private set; }
        /// <summary>A column the program uses that is never shown.</summary>
        public bool IsInternal { get; private set; }

        public int DisplayIndex { get { return _displayIndex; } set { Set(ref _displayIndex, value); } }
        public bool IsChecked { get { return _isChecked; } set { Set(ref _isChecked, value); } }
        public eOrderBy OrderBy { get { return _orderBy; } set { Set(ref _orderBy, value); } }
        public bool HasFilters { get { return _hasFilters; } set { Set(ref _hasFilters, value); } }
        /// <summary>The filters or sort changed since the category was saved.</summary>
        public bool FiltersChanged { get { return _filtersChanged; } set { Set(ref _filtersChanged, value); } }
        /// <summary>The values the column is filtered to (the checked ones); null for all.</summary>
        public List<HN_SumListValue> CurrentValues { get { return _currentValues; } set { Set(ref _currentValues, value); } }
    }

    /// <summary>
    /// A value of a column, offered by the filter dialog.
    /// </summary>
    public class HN_SumListValue : HN_PropertyNotifier
    {
        private bool _isChecked;

        public string Value { get; set; }
        public string DisplayedValue { get; set; }
        /// <summary>The article of the row is in stock.</summary>
        public bool IsAvailable { get; set; }
        public bool IsChecked { get { return _isChecked; } set { Set(ref _isChecked, value); } }
    }

    /// <summary>
    /// A filter of a category: the column's values to keep (Operator "IN") or its sort order
    /// (Operator "ORDER BY", Values holding the eOrderBy name).
    /// </summary>
    public class HN_SumListFilter
    {
        public HN_SumListFilter()
        {
            Values = new List<string>();
        }

        public string Column { get; set; }
        public string Operator { get; set; }
        public List<string> Values { get; private set; }
    }

    /// <summary>
    /// A category of the sum list: a named view of the order list with its columns, filters and
    /// sort, its id in the permanent data and the report it is printed with.
    /// </summary>
    public class HN_SumListCategory : HN_PropertyNotifier
    {
        private string _name = string.Empty;
        private string _description = string.Empty;
        private int _displayIndex;
        private bool _isChecked;
        private bool _isReference;
        private bool _isSaveNeeded;
        private string _categoryIdCode = "K";
        private string _categoryIdName = string.Empty;
        private string _asciiReportId = string.Empty;
        private string _asciiReportName = string.Empty;

        public HN_SumListCategory()
        {
            Attributes = new List<HN_SumListAttribute>();
            Filters = new List<HN_SumListFilter>();
        }

        /// <summary>A copy of the category, its columns and filters.</summary>
        public HN_SumListCategory(HN_SumListCategory source)
            : this()
        {
            CopyFrom(source);
        }

        public string Name { get { return _name; } set { Set(ref _name, value ?? string.Empty); } }
        public string Description { get { return _description; } set { Set(ref _description, value ?? string.Empty); } }
        public int DisplayIndex { get { return _displayIndex; } set { Set(ref _displayIndex, value); } }
        /// <summary>Checked in the list (for printing or export).</summary>
        public bool IsChecked { get { return _isChecked; } set { Set(ref _isChecked, value); } }
        /// <summary>A category of the supplier's data (not the customer's "K"), changed only with special rights.</summary>
        public bool IsReference { get { return _isReference; } set { Set(ref _isReference, value); } }
        /// <summary>The columns, filters or sort changed since the category was saved.</summary>
        public bool IsSaveNeeded { get { return _isSaveNeeded; } set { Set(ref _isSaveNeeded, value); } }
        /// <summary>The prefix of the category's id in the permanent data.</summary>
        public string CategoryIdCode { get { return _categoryIdCode; } set { Set(ref _categoryIdCode, value ?? string.Empty); } }
        public string CategoryIdName { get { return _categoryIdName; } set { Set(ref _categoryIdName, value ?? string.Empty); } }
        /// <summary>The prefix of the id of the report the category is printed with.</summary>
        public string AsciiReportId { get { return _asciiReportId; } set { Set(ref _asciiReportId, value ?? string.Empty); } }
        public string AsciiReportName { get { return _asciiReportName; } set { Set(ref _asciiReportName, value ?? string.Empty); } }
        /// <summary>The request of the category as it was saved.</summary>
        public string BaseSQLRequest { get; set; }

        public List<HN_SumListAttribute> Attributes { get; private set; }

        /// <summary>The rows a report over the category prints (set by printSingleCategory).</summary>
        public List<List<KeyValuePair<string, string>>> PrintedRows { get; set; }

        /// <summary>The filters the category was saved with.</summary>
        public List<HN_SumListFilter> Filters { get; private set; }

        public HN_SumListAttribute getAttributeByName(string name)
        {
            return Attributes.FirstOrDefault(a => a.Name == name);
        }

        /// <summary>Takes the other category's values, columns and filters.</summary>
        public void CopyFrom(HN_SumListCategory source)
        {
            Name = source.Name;
            Description = source.Description;
            DisplayIndex = source.DisplayIndex;
            IsChecked = source.IsChecked;
            IsReference = source.IsReference;
            IsSaveNeeded = source.IsSaveNeeded;
            CategoryIdCode = source.CategoryIdCode;
            CategoryIdName = source.CategoryIdName;
            AsciiReportId = source.AsciiReportId;
            AsciiReportName = source.AsciiReportName;
            BaseSQLRequest = source.BaseSQLRequest;
            Attributes.Clear();
            Attributes.AddRange(source.Attributes.Select(a => new HN_SumListAttribute(a, true)));
            Filters.Clear();
            foreach (HN_SumListFilter filter in source.Filters)
            {
                HN_SumListFilter copy = new HN_SumListFilter { Column = filter.Column, Operator = filter.Operator };
                copy.Values.AddRange(filter.Values);
                Filters.Add(copy);
            }
        }
    }
}
