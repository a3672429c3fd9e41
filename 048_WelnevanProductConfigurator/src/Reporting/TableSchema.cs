/*
 * Names a table and fixes its ordered columns and their count at construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class TableSchema
    {
        public string Id { get; private set; }

        List<ColumnSchema> _columns;
        public IEnumerable<ColumnSchema> Columns
        {
            get { return _columns; }
        }

        public int ColumnCount { get; private set; }

        public TableSchema(string id, IEnumerable<string> columnNames)
        {
            Id = id;
            int tmpIndex=0;
            // ToList runs the selector at once, so the captured counter numbers the columns 0, 1,
            // 2 in name order. For example, Name and Qty give Name 0 and Qty 1.
            _columns = columnNames.Select(e=>new ColumnSchema(e, tmpIndex++)).ToList();
            ColumnCount = _columns.Count;
        }

        /// <summary>
        /// Copies the list but keeps each column's original Index.
        /// </summary>
        public TableSchema(string id, IEnumerable<ColumnSchema> columns)
        {
            Id = id;
            _columns = new List<ColumnSchema>(columns);
            ColumnCount = _columns.Count;
        }
    }
}
