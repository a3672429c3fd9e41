/*
 * Builds the job's sum list from the columns, rows and categories the native module gives the
 * constructor, and turns each category into SQL text for the dialog or into filtered, sorted rows
 * in memory. getSQLScript has to run before the other requests so the OrderList table exists,
 * after getSqlDropTables when rebuilding. All category requests share Conditions, so the data and
 * pointer queries agree. GetRows repeats the same filter and sort in C# for export and printing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Kernel.dotnet.SumList
{
    /// <summary>
    /// The sum list of the current job: its order list as one SQL table (OrderList, one row per
    /// part, the column OrderListPointer holding the part's address) and the user's categories,
    /// each a view of the table with its columns, filters and sort. The dialog runs the requests
    /// made here on its own in-memory database.
    /// </summary>
    public unsafe class HN_SumListManagement
    {
        private const string Table = "OrderList";
        private const string PointerColumn = "OrderListPointer";

        /// <summary>
        /// Taken from the module once, in the constructor; the script, the updates and GetRows all
        /// read these same lists.
        /// </summary>
        private readonly List<HN_SumListAttribute> _columns;
        /// <summary>
        /// Each row maps column names to values; a column missing from a row is left out of its
        /// INSERT and reads as empty text in GetRows.
        /// </summary>
        private readonly List<Dictionary<string, object>> _rows;

        public HN_SumListManagement()
        {
            _columns = Module1.SumList_Columns();
            _rows = Module1.SumList_Rows();
            Categories = new ObservableCollection<HN_SumListCategory>(Module1.SumList_Categories().OrderBy(c => c.DisplayIndex));
        }

        public ObservableCollection<HN_SumListCategory> Categories { get; private set; }

        /// <summary>Every column of the table, unchecked and without filters.</summary>
        public List<HN_SumListAttribute> getAllColumns()
        {
            return _columns.Select(c => new HN_SumListAttribute(c, false)).ToList();
        }

        #region SQL

        private static string Quote(string name)
        {
            // Doubles any quote inside a name, so a"b becomes "a""b" and stays one identifier.
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Null or DBNull gives NULL, and floating values use round-trip format with a dot, so 1.5
        /// stays 1.5 in any culture. Integers and bools become whole numbers, with true giving 1.
        /// Anything else is quoted with inner quotes doubled, so O'Neil gives 'O''Neil'.
        /// </summary>
        private static string Literal(object value)
        {
            if (value == null || value is DBNull)
                return "NULL";
            if (value is double || value is float || value is decimal)
                return Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture);
            if (value is int || value is long || value is short || value is bool)
                return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
            return "'" + value.ToString().Replace("'", "''") + "'";
        }

        private static string SqlType(Type type)
        {
            // Only long, int and bool map to INTEGER, and only double to REAL; every other type,
            // float and decimal included, is declared TEXT.
            if (type == typeof(long) || type == typeof(int) || type == typeof(bool))
                return "INTEGER";
            if (type == typeof(double))
                return "REAL";
            return "TEXT";
        }

        /// <summary>Creates the table and fills it with the order list.</summary>
        public string getSQLScript()
        {
            StringBuilder sql = new StringBuilder();
            // The pointer column is written first and skipped in the loop, so it appears once even
            // when the module's columns include it.
            sql.Append("CREATE TABLE ").Append(Quote(Table)).Append(" (").Append(Quote(PointerColumn)).Append(" TEXT");
            foreach (HN_SumListAttribute column in _columns.Where(c => c.Name != PointerColumn))
                sql.Append(", ").Append(Quote(column.Name)).Append(' ').Append(SqlType(column.ValuesType));
            sql.AppendLine(");");
            // Each row inserts only its own keys, in their order, so the columns a row lacks stay
            // NULL in the table.
            foreach (Dictionary<string, object> row in _rows)
            {
                List<string> names = row.Keys.ToList();
                sql.Append("INSERT INTO ").Append(Quote(Table)).Append(" (").Append(string.Join(", ", names.Select(Quote)))
                   .Append(") VALUES (").Append(string.Join(", ", names.Select(n => Literal(row[n])))).AppendLine(");");
            }
            return sql.ToString();
        }

        public string getSqlDropTables()
        {
            return "DROP TABLE IF EXISTS " + Quote(Table) + ";";
        }

        /// <summary>The WHERE and ORDER BY of the category's current filters and sort.</summary>
        private static string Conditions(HN_SumListCategory category)
        {
            // Example: Color filtered to Red and Blue and Length sorted descending give WHERE
            // IFNULL("Color", '') IN ('Red', 'Blue') ORDER BY "Length" DESC, rowid.
            StringBuilder sql = new StringBuilder();
            List<string> where = new List<string>();
            // Only attributes with HasFilters and a value list filter; NULL cells compare as empty
            // text, so checking the empty value keeps them, and all filters are joined with AND.
            foreach (HN_SumListAttribute attribute in category.Attributes.Where(a => a.HasFilters && a.CurrentValues != null))
            {
                IEnumerable<string> values = attribute.CurrentValues.Where(v => v.IsChecked).Select(v => Literal(v.Value));
                where.Add("IFNULL(" + Quote(attribute.Name) + ", '') IN (" + string.Join(", ", values) + ")");
            }
            if (where.Count > 0)
                sql.Append(" WHERE ").Append(string.Join(" AND ", where));
            // Sorts come from attributes with HasFilters and a direction, ranked by the column's
            // DisplayIndex.
            List<string> order = category.Attributes.Where(a => a.HasFilters && a.OrderBy != eOrderBy.NONE)
                .OrderBy(a => a.DisplayIndex)
                .Select(a => Quote(a.Name) + (a.OrderBy == eOrderBy.DESC ? " DESC" : " ASC")).ToList();
            // rowid is always the last key, so ties keep insert order and the data and pointer
            // queries list rows identically.
            order.Add("rowid");
            sql.Append(" ORDER BY ").Append(string.Join(", ", order));
            return sql.ToString();
        }

        /// <summary>The shown columns of the category, in their order, with its filters and sort.</summary>
        public string getSQLCategoryData(HN_SumListCategory category)
        {
            List<string> columns = category.Attributes.Where(a => a.IsChecked && !a.IsInternal)
                .OrderBy(a => a.DisplayIndex).Select(a => Quote(a.Name)).ToList();
            // With no column shown, the pointer column is selected so the statement stays valid.
            if (columns.Count == 0)
                columns.Add(Quote(PointerColumn));
            return "SELECT " + string.Join(", ", columns) + " FROM " + Quote(Table) + Conditions(category) + ";";
        }

        /// <summary>The parts' addresses of the category's rows, in the same order as its data.</summary>
        public string getSQLOrderPointer(HN_SumListCategory category)
        {
            // Uses the same Conditions as getSQLCategoryData, so row n here is the part of row n
            // there.
            return "SELECT " + Quote(PointerColumn) + " FROM " + Quote(Table) + Conditions(category) + ";";
        }

        /// <summary>
        /// The values of a column for its filter: the value, then a non-null second column when it
        /// is checked.
        /// </summary>
        public string getSQLCategoryColumnData(HN_SumListCategory category, string columnName)
        {
            HN_SumListAttribute attribute = category.getAttributeByName(columnName);
            string column = Quote(columnName);
            // Without an attribute or its value list, every distinct value is listed as text, with
            // NULL shown as empty; ORDER BY 1 sorts on that text.
            if (attribute == null || attribute.CurrentValues == null)
                return "SELECT DISTINCT CAST(IFNULL(" + column + ", '') AS TEXT) AS " + column + " FROM " + Quote(Table) + " ORDER BY 1;";
            // Otherwise a second column, IsChecked, is 1 when the value is among the checked ones
            // and NULL when it is not.
            IEnumerable<string> checkedValues = attribute.CurrentValues.Where(v => v.IsChecked).Select(v => Literal(v.Value));
            return "SELECT DISTINCT CAST(IFNULL(" + column + ", '') AS TEXT) AS " + column + ", CASE WHEN IFNULL(" + column + ", '') IN (" + string.Join(", ", checkedValues)
                + ") THEN 1 ELSE NULL END AS IsChecked FROM " + Quote(Table) + " ORDER BY 1;";
        }

        /// <summary>Stores the availability codes (by part address) in the Availability column.</summary>
        public string getSQLUpdateAvailabilities(Dictionary<string, string> availabilities)
        {
            // With nothing to store or no Availability column, SELECT 0 is returned, so the caller
            // always gets a statement it can run.
            if (availabilities.Count == 0 || !_columns.Any(c => c.Name == "Availability"))
                return "SELECT 0;";
            // Example: p1 to A and p2 to B give CASE "OrderListPointer" WHEN 'p1' THEN 'A' WHEN
            // 'p2' THEN 'B' END; the WHERE keeps unlisted rows out, since the CASE would set them
            // to NULL.
            StringBuilder sql = new StringBuilder("UPDATE " + Quote(Table) + " SET " + Quote("Availability") + " = CASE " + Quote(PointerColumn));
            foreach (KeyValuePair<string, string> availability in availabilities)
                sql.Append(" WHEN ").Append(Literal(availability.Key)).Append(" THEN ").Append(Literal(availability.Value));
            sql.Append(" END WHERE ").Append(Quote(PointerColumn)).Append(" IN (").Append(string.Join(", ", availabilities.Keys.Select(Literal))).Append(");");
            return sql.ToString();
        }

        #endregion

        #region Categories

        public bool categoryExists(string name)
        {
            return Categories.Any(c => c.Name == name);
        }

        public bool categoryExistsByID(H_DbIdPtr id)
        {
            string text = id.AsText();
            return Categories.Any(c => c.CategoryIdCode + "/" + c.CategoryIdName == text);
        }

        public HN_SumListCategory getCategory(string name)
        {
            return Categories.FirstOrDefault(c => c.Name == name);
        }

        /// <summary>Adds the category at the end and stores it; false when its name is taken.</summary>
        public bool createSumListCategory(HN_SumListCategory category)
        {
            // An empty or taken name is refused before anything changes; the new category gets the
            // next DisplayIndex, so it lists last, and its base request is built before it is
            // stored.
            if (string.IsNullOrEmpty(category.Name) || categoryExists(category.Name))
                return false;
            category.DisplayIndex = Categories.Count;
            category.BaseSQLRequest = getSQLCategoryData(category);
            Categories.Add(category);
            Module1.SumList_StoreCategory(null, new HN_SumListCategory(category));
            return true;
        }

        /// <summary>Stores the edited category under its new name.</summary>
        public void editSumListCategory(string formerName, HN_SumListCategory category)
        {
            // Only stores: Categories and BaseSQLRequest are not touched here, so the caller edits
            // the held category itself.
            Module1.SumList_StoreCategory(formerName, new HN_SumListCategory(category));
        }

        public void deleteSumListCategory(HN_SumListCategory category)
        {
            // Removal goes by reference, but the stored category is deleted by name even when the
            // object was not in the collection.
            Categories.Remove(category);
            Module1.SumList_DeleteCategory(category.Name);
        }

        /// <summary>Stores the category with its current columns, filters and sort.</summary>
        public bool saveSumListCategory(HN_SumListCategory category)
        {
            // The base request is rebuilt first, so the stored category matches its current
            // columns, filters and sort; the result is always true.
            category.BaseSQLRequest = getSQLCategoryData(category);
            Module1.SumList_StoreCategory(category.Name, new HN_SumListCategory(category));
            return true;
        }

        public void setCategoryDisplayIndex(string name, int displayIndex)
        {
            HN_SumListCategory category = getCategory(name);
            if (category != null)
                category.DisplayIndex = displayIndex;
            Module1.SumList_SetCategoryDisplayIndex(name, displayIndex);
        }

        /// <summary>Renumbers the shown columns of the category in their order.</summary>
        public void setAttributeDisplayIndexes(HN_SumListCategory category)
        {
            int index = 0;
            // Only shown columns are renumbered, so indexes 2, 5 and 9 become 0, 1 and 2; hidden
            // columns keep theirs.
            foreach (HN_SumListAttribute attribute in category.Attributes.Where(a => a.IsChecked).OrderBy(a => a.DisplayIndex).ToList())
                attribute.DisplayIndex = index++;
        }

        /// <summary>The column is no longer shown: its filters and sort go.</summary>
        public void removeAttribute(HN_SumListCategory category, HN_SumListAttribute attribute)
        {
            // The category's filters on the column go first; setting HasFilters to false then
            // keeps Conditions and GetRows from reading the column. IsChecked is left to the
            // caller.
            removeAllFiltersOnColumn(category.Name, attribute.Name);
            attribute.CurrentValues = null;
            attribute.OrderBy = eOrderBy.NONE;
            attribute.HasFilters = false;
        }

        public void addFilterOnColumn(string categoryName, HN_SumListFilter filter)
        {
            // An unknown category name does nothing.
            getCategory(categoryName)?.Filters.Add(filter);
        }

        public void removeAllFiltersOnColumn(string categoryName, string columnName)
        {
            getCategory(categoryName)?.Filters.RemoveAll(f => f.Column == columnName);
        }

        /// <summary>Lets the user pick the report the category is printed with.</summary>
        public void setAsciiReport(HN_SumListCategory category)
        {
            // The current choice is rebuilt from id and name only when a name is set; a null
            // selection leaves the category as it was.
            H_DbIdPtr current = string.IsNullOrEmpty(category.AsciiReportName) ? null : H_DbIdPtr.Create(category.AsciiReportId + "/" + category.AsciiReportName);
            H_DbIdPtr selected = H_DbIdPtr.Select(ePermanentData.REPORTFORM, current);
            if (selected == null)
                return;
            // Splitting into at most two parts keeps slashes inside the name, so 12/Sum/A gives id
            // 12 and name Sum/A.
            string[] parts = selected.AsText().Split(new[] { '/' }, 2);
            category.AsciiReportId = parts[0];
            category.AsciiReportName = parts.Length > 1 ? parts[1] : string.Empty;
            selected.Release();
        }

        #endregion

        #region Rows, export and printing

        /// <summary>The rows of the category: the shown columns' texts, filtered and sorted as the category says.</summary>
        public List<List<KeyValuePair<string, string>>> GetRows(HN_SumListCategory category)
        {
            // The filters apply in turn, each keeping rows whose text is among the checked values,
            // with null on either side read as empty text, as IFNULL does in SQL.
            IEnumerable<Dictionary<string, object>> rows = _rows;
            foreach (HN_SumListAttribute attribute in category.Attributes.Where(a => a.HasFilters && a.CurrentValues != null))
            {
                HashSet<string> kept = new HashSet<string>(attribute.CurrentValues.Where(v => v.IsChecked).Select(v => v.Value ?? string.Empty));
                rows = rows.Where(r => kept.Contains(Text(r, attribute.Name))).ToList();
            }
            // OrderBy is stable, so ties keep the order of _rows, as the rowid key does in SQL.
            IOrderedEnumerable<Dictionary<string, object>> ordered = null;
            // The first sort key starts the ordering and later keys refine it; raw values are
            // compared, so a column's values must be comparable with each other, and missing ones
            // sort as null.
            foreach (HN_SumListAttribute attribute in category.Attributes.Where(a => a.HasFilters && a.OrderBy != eOrderBy.NONE).OrderBy(a => a.DisplayIndex))
            {
                string name = attribute.Name;
                Func<Dictionary<string, object>, object> key = r => r.TryGetValue(name, out object v) ? v : null;
                if (ordered == null)
                    ordered = attribute.OrderBy == eOrderBy.DESC ? rows.OrderByDescending(key) : rows.OrderBy(key);
                else
                    ordered = attribute.OrderBy == eOrderBy.DESC ? ordered.ThenByDescending(key) : ordered.ThenBy(key);
            }
            List<HN_SumListAttribute> shown = category.Attributes.Where(a => a.IsChecked && !a.IsInternal).OrderBy(a => a.DisplayIndex).ToList();
            // Without a sort, the filtered order is kept; each row becomes pairs of displayed name
            // and text, in the shown columns' order.
            return (ordered ?? rows).Select(r => shown.Select(a => new KeyValuePair<string, string>(a.DisplayedName, Text(r, a.Name))).ToList()).ToList();
        }

        private static string Text(Dictionary<string, object> row, string column)
        {
            object value;
            // A missing or null cell gives empty text; other values are formatted with the
            // invariant culture, so 1.5 never becomes 1,5.
            return row.TryGetValue(column, out value) && value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// Writes the categories, one worksheet each, as an Excel XML spreadsheet; false when the
        /// file cannot be written.
        /// </summary>
        public bool exportToExcel(List<HN_SumListCategory> categories, string path)
        {
            try
            {
                // Each category becomes a sheet named after it: a header row of displayed names,
                // then the same rows GetRows returns.
                SpreadsheetXml.Write(path, categories.Select(category =>
                {
                    List<List<SpreadsheetXml.Cell>> rows = new List<List<SpreadsheetXml.Cell>>();
                    rows.Add(category.Attributes.Where(a => a.IsChecked && !a.IsInternal).OrderBy(a => a.DisplayIndex)
                        .Select(a => new SpreadsheetXml.Cell { Text = a.DisplayedName }).ToList());
                    rows.AddRange(GetRows(category).Select(row => row.Select(c => new SpreadsheetXml.Cell { Text = c.Value }).ToList()));
                    return new KeyValuePair<string, List<List<SpreadsheetXml.Cell>>>(category.Name, rows);
                }), null);
                return true;
            }
            catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException)
            {
                // Only write and access failures are caught; any other exception leaves this
                // method.
                return false;
            }
        }

        /// <summary>
        /// Makes the category's rows the ones a report over the sum list prints.
        /// </summary>
        public void printSingleCategory(HN_SumListCategory category)
        {
            // The rows are computed now; later changes to the category reach the print only after
            // another call.
            category.PrintedRows = GetRows(category);
        }

        public string translateArticleType(int articleType)
        {
            return new string(Module1.SumList_ArticleTypeName(articleType));
        }

        public string translateCalculationVariable(string variable)
        {
            // A null variable is sent as empty text, so the native call always gets a valid
            // pointer.
            fixed (char* name = variable ?? string.Empty)
            {
                return new string(Module1.SumList_CalculationVariableName(name));
            }
        }

        #endregion
    }
}
