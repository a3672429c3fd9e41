/*
 * Keeps a product's report tables in two keyed sets, plus the report ids with their links. One set
 * holds the tables themselves; the other holds the wrappers that scripts write to. Scripts obtain
 * wrappers through GetScriptTable, and CreateTablesFromScriptTables copies the tables behind new
 * wrappers into the table set. NormalizeTables flattens every table and rewraps it for scripts.
 * PlaceProxyRow and FillProxyRows connect a parent's tables to its children's: each child table
 * fills the next empty proxy row of the parent table with the same id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class ReportContainer
    {
        /// <summary>
        /// Tables keyed by id; NormalizeTables replaces this dictionary as a whole.
        /// </summary>
        private Dictionary<string, Table> _tables = new Dictionary<string, Table>();
        private Dictionary<string, ScriptReportTable> _scriptTables = new Dictionary<string, ScriptReportTable>();

        public static readonly ReportContainer Instance = new ReportContainer();

        public IEnumerable<Table> Tables
        {
            get { return _tables.Values; }
        }

        public IEnumerable<KeyValuePair<string, ScriptReportTable>> ScriptTables
        {
            get { return _scriptTables; }
        }

        private Dictionary<string, string> _reportUrls = new Dictionary<string, string>();

        public IEnumerable<KeyValuePair<string, string>> ReportUrls
        {
            get { return _reportUrls; }
        }

        public Table GetTable(string id)
        {
            Table result = null;

            // TryGetValue leaves null in result when id is absent, so an unknown id yields null.
            _tables.TryGetValue(id, out result);

            return result;
        }

        public ScriptReportTable GetScriptTable(string id, IEnumerable<string> columnNames)
        {
            ScriptReportTable result = null;

            // The first call for an id fixes the columns; later calls return the same wrapper
            // whatever columnNames they pass.
            if (!_scriptTables.TryGetValue(id, out result))
            {
                result = new ScriptReportTable(id, columnNames);
                _scriptTables.Add(id, result);
            }

            return result;
        }

        public void PlaceProxyRow()
        {
            foreach (var scriptTable in _scriptTables.Values)
            {
                scriptTable.PlaceProxy();
            }
        }

        /// <summary>
        /// Each inner sequence holds the script tables of one child.
        /// </summary>
        public void FillProxyRows(IEnumerable<IEnumerable<KeyValuePair<string, ScriptReportTable>>> childScriptTables)
        {
            foreach (var dict in childScriptTables)
            {
                foreach (var kvp in dict)
                {
                    if (_tables.ContainsKey(kvp.Key))
                    {
                        // An existing parent table takes the child's table into its first empty
                        // proxy row, and throws if none is left.
                        _tables[kvp.Key].FillProxy(kvp.Value.__ExtractFrameworkObject() as Table);
                    }
                    else
                    {
                        // A table id the parent lacks gets a new table with the child's columns
                        // and a single proxy at position 0, which is filled straight away.
                        Table table = kvp.Value.__ExtractFrameworkObject() as Table;
                        Table newTable = new Table(new TableSchema(kvp.Key, table.Schema.Columns));
                        newTable.InsertProxyRowAfter(0);
                        newTable.FillProxy(table);
                        _tables.Add(newTable.Schema.Id, newTable);
                    }
                }
            }
        }

        /// <summary>
        /// The first url registered for an id wins; later ones are ignored.
        /// </summary>
        public void AddReportUrl(string id, string url)
        {
            if (!_reportUrls.ContainsKey(id))
            {
                _reportUrls.Add(id, url);
            }
        }

        public string GetReportUrl(string id)
        {
            string result = "";

            // On a missing id, TryGetValue sets result to null, so null is returned rather than
            // the empty string.
            _reportUrls.TryGetValue(id, out result);

            return result;
        }

        public void CreateTablesFromScriptTables()
        {
            // Only ids not already in the table set are added, so a script table never replaces an
            // existing table with the same key.
            foreach (var kvp in _scriptTables.Select(e => new KeyValuePair<string, Table>(e.Key, e.Value.__ExtractFrameworkObject() as Table)))
            {
                if (!_tables.ContainsKey(kvp.Key))
                {
                    _tables.Add(kvp.Key, kvp.Value);
                }
            }
        }

        public void NormalizeTables()
        {
            var normalizedTables = new Dictionary<string, Table>();

            foreach (var tableKey in _tables.Keys)
            {
                normalizedTables[tableKey] = _tables[tableKey].Normalize();
                // The script wrapper for each id is replaced by one around the normalized table;
                // wrappers with no matching table stay as they are.
                _scriptTables[tableKey] = normalizedTables[tableKey].ToScriptTable();
            }

            // Assigning the new dictionary after the loop avoids changing _tables while its keys
            // are being enumerated.
            _tables = normalizedTables;
        }
    }
}
