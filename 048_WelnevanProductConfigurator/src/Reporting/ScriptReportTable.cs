/*
 * Collects rows for a report table, either from a Ruby script through add or from an existing
 * Table, and turns them back into a framework Table. Rows are kept as a RubyArray of RubyArrays.
 * PlaceProxy records the current row count so that __ExtractFrameworkObject can insert proxy rows
 * at those positions once all rows are converted. Extraction checks that each row is flat and
 * converts its cells to doubles or strings where possible. When the source table was normalized,
 * extraction returns null instead of a table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductConfigurator;
using IronRuby.Builtins;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Utils;
using System.Diagnostics;
using IronRuby.Runtime;

namespace Welnevan.ProductConfigurator.Reporting
{
    /// <summary>
    /// Basistabelle zum Zusammenstellen eines Berichts.
    /// </summary>
    public class ScriptReportTable
    {
        /// <summary>
        /// Becomes the schema id of the extracted table.
        /// </summary>
        private string _id;
        private List<string> _columnNames;
        private RubyArray _rubyTable = new RubyArray();
        /// <summary>
        /// Only the Table constructor sets this flag; a normalized table extracts to null.
        /// </summary>
        private bool _isNormalized;
        /// <summary>
        /// Holds the row counts captured by PlaceProxy; duplicates are kept, and each one yields
        /// its own proxy row.
        /// </summary>
        private List<int> _placeProxiesAfter = new List<int>();
        internal IEnumerable<string> ColumnNames { get { return _columnNames; } }


        /// <summary>
        /// Der 'id'-Parameter gruppiert zusammenhaengende Tabellen.
        /// In 'columnNames' werden die Spaltennamen der Tabelle codiert.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="columnNames"></param>
        public ScriptReportTable(string id, IEnumerable<string> columnNames)
        {
            _id = id;
            _columnNames = new List<string>(columnNames);
        }

        /// <summary>
        /// Konstruktor fuer den internen (ruby->script) Gebrauch.
        /// </summary>
        /// <param name="table"></param>
        public ScriptReportTable(Table table)
        {
            _isNormalized = table.IsNormalized;
            _id = table.Schema.Id;
            // Takes the column names from the schema in schema order, then flattens every row
            // collection into one list of rows, copying each cell value as it is.
            _columnNames = new List<string>(table.Schema.Columns.Select(e => e.Name));

            _rubyTable = new RubyArray();

            foreach (IRowCollection cellRow in table.Rows)
            {
                foreach (Row row in cellRow.Rows)
                {
                    RubyArray rowArray = new RubyArray();

                    foreach (Cell cell in row.Cells)
                    {
                        rowArray.Add(cell.Value);
                    }

                    _rubyTable.Add(rowArray);
                }
            }
        }


        /// <summary>
        /// Bezugsquelle fuer Ruby-Skripte.
        /// </summary>
        public RubyArray table
        {
            get
            {
                // The assertion runs only in DEBUG builds; release builds return the array even
                // for a normalized table.
                Debug.Assert(_isNormalized == false);
                return _rubyTable;
            }
        }

        /// <summary>
        /// Fuegt der Basistabelle eine Zeile hinzu.
        /// </summary>
        /// <param name="values"></param>
        public void add(object value, params object[] values)
        {
            // The first value plus the rest must match the column count: with three columns,
            // add(1, 2, 3) passes and add(1, 2) throws. Rows appended directly to table skip this
            // check.
            if ((values.Length + 1) != _columnNames.Count)
            {
                throw new Exception("ScriptReportTable: invalid number of arguments !");
            }

            List<object> tempRow = new List<object>();

            tempRow.Add(value);
            tempRow.AddRange(values);

            _rubyTable.Add(new RubyArray(tempRow));
        }

        /// <summary>
        /// Merkt eine Proxy-Zeile nach der aktuell letzten Zeile vor.
        /// </summary>
        internal void PlaceProxy()
        {
            // Stores the number of rows added so far; with 4 rows present, the value 4 is later
            // passed to InsertProxyRowAfter.
            _placeProxiesAfter.Add(_rubyTable.Count);
        }


        /// <summary>
        /// Intern vom Framework benutzt.
        /// </summary>
        /// <returns></returns>
        public object __ExtractFrameworkObject()
        {
            if (_isNormalized == true)
            {
                return null;
            }

            Table table = new Table(new TableSchema(_id, _columnNames));

            // Sorting lets the reverse loop below visit the recorded positions from highest to
            // lowest.
            _placeProxiesAfter.Sort();

            int rubyRowCount = _rubyTable.Count;

            for (int r = 0; r < rubyRowCount; r++)
            {
                // Each row must be flat, so any nesting, meaning a non-zero depth, aborts the
                // extraction.
                if (ScriptUtils.GetArrayDepth(_rubyTable[r] as RubyArray) != 0)
                {
                    throw new Exception("Invalid array content !");
                }

                RubyArray convertedArray;

                ArrayType.TryConvertToRubyArray(_rubyTable[r], out convertedArray);

                List<object> convertedRow = new List<object>();

                foreach (object item in convertedArray)
                {
                    // Every cell goes through ConvertArrayItem before the row reaches the table.
                    convertedRow.Add(ConvertArrayItem(item));
                }

                table.AddRow(convertedRow);
            }


            // *******************
            // proxe-platzhalter !
            // *******************
            // weiter hinten anfangen, damit Indexverschiebung nix macht
            //
            for (int index = _placeProxiesAfter.Count - 1; index >= 0; index--)
            {
                // With positions 2 and 5, inserting at 5 first leaves the rows up to position 2
                // where they were, so the second insertion still lands correctly.
                table.InsertProxyRowAfter(_placeProxiesAfter[index]);
            }

            return table;
        }


        /// <summary>
        /// Typisiert einen Array-Eintrag bzw. behandelt ggf. die speziellen
        /// Sonderfaelle. 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private object ConvertArrayItem(object item)
        {
            // The order matters: empty strings and the markers - and + are returned as strings
            // before numeric conversion is tried, so they never turn into numbers.
            object result = item;

            string thatString = ScriptUtils.TryGetString(result);

            if (thatString != null)
            {
                if (thatString.Equals(string.Empty) == true)
                {
                    return thatString;
                }

                if (IsSpecialString(thatString) == true)
                {
                    return thatString;
                }
            }

            double thatDouble;

            // Any value that NumericType can read as a number is replaced by a double.
            if (NumericType.TryConvertToDouble(result, out thatDouble) == true)
            {
                result = thatDouble;
            }

            // The probe runs again on the possibly converted value; whatever it can read as a
            // string is returned as a .NET string, and anything else is returned as it stands.
            thatString = ScriptUtils.TryGetString(result);

            if (thatString != null)
            {
                result = thatString;
            }

            return result;
        }

        /// <summary>
        /// Only the single characters - and + count as special.
        /// </summary>
        private bool IsSpecialString(string str)
        {
            if (str == "-" || str == "+")
            {
                return true;
            }

            return false;
        }

        internal void NormalizeRubyObject()
        {
        }
    }
}
