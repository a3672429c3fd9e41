/*
 * Builds report tables whose rows may be plain rows or proxies that later receive a whole child
 * table. Normalize flattens proxies into a new table of plain rows, while Rows flattens on each
 * read. GetXml writes the columns and then each row collection, nesting the tables held by
 * proxies. FillProxy and InsertProxyRowAfter manage proxies by their position in the row order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class Table : IXmlExportable, IRowCollection
    {
        public TableSchema Schema { get; private set; }

        /// <summary>
        /// Row collections in order: Row objects, ProxyRow placeholders or whole tables.
        /// </summary>
        private List<IRowCollection> _rows = new List<IRowCollection>();

        public IEnumerable<IRowCollection> RowCollections
        {
            get { return _rows; }
        }

        public bool IsNormalized { get; private set; }

        public Table(TableSchema schema)
        {
            this.Schema = schema;
        }

        public ScriptReportTable ToScriptTable()
        {
            return new ScriptReportTable(this);
        }

        internal void AddRow(IEnumerable<object> rowItems)
        {
            _rows.Add(new Row(this.Schema.Columns, rowItems));
        }

        /// <summary>
        /// Calls the IRowCollection overload for each row, so every Row is stored as is.
        /// </summary>
        void AddRow(IEnumerable<Row> rows)
        {
            foreach (var row in rows)
            {
                AddRow(row);
            }
        }

        internal void AddRow(IRowCollection row)
        {
            _rows.Add(row);
        }

        /// <summary>
        /// Copies the rows of each collection into a fresh table with the same schema and leaves
        /// the source unchanged. For example, a table with row A, a proxy holding rows B and C, and
        /// an empty proxy becomes A, B, C.
        /// </summary>
        public Table Normalize()
        {
            var result = new Table(Schema);
            foreach (var row in this.RowCollections)
            {
                result.AddRow(row.Rows);
            }
            result.IsNormalized = true;
            return result;
        }

        /// <summary>
        /// Fills the first empty proxy in row order; First throws InvalidOperationException when no
        /// empty proxy remains.
        /// </summary>
        internal void FillProxy(Table table)
        {
                var proxy = _rows.Where(e => e is ProxyRow).First(e => (e as ProxyRow).Empty) as ProxyRow;
                proxy.SetTable(table);
        }

        public XElement GetXml()
        {
            var elem = new XElement("Table");
            elem.SetAttributeValue("Name", Schema.Id);

            var xelemColumns = new XElement("Columns");
            xelemColumns.SetAttributeValue("Count", Schema.ColumnCount);

            xelemColumns.Add(from e in Schema.Columns select e.GetXml());
            elem.Add(xelemColumns);

            foreach (var row in RowCollections)
            {
                elem.Add(row.GetXml());
            }

            return elem;
        }
        #region Handling proxy rows

        /// <summary>
        /// List.Insert puts the proxy at position idx, before the element already there; an idx of
        /// 0 makes it the first collection.
        /// </summary>
        internal void InsertProxyRowAfter(int idx)
        {
            _rows.Insert(idx, new ProxyRow());
        }
        #endregion

        #region IRowCollection Members

        /// <summary>
        /// Builds a new list on each read and walks nested collections through their own Rows.
        /// </summary>
        public IEnumerable<Row> Rows
        {
            get
            {
                var result = new List<Row>();

                foreach (var rowCollection in _rows)
                {
                    result.AddRange(rowCollection.Rows);
                }

                return result;
            }
        }

        #endregion
    }
}
