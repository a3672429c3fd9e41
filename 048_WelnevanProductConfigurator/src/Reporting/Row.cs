/*
 * Holds one row of cells, one per column, and acts as a row collection that contains only itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class Row : IRowCollection, IXmlExportable
    {
        public IEnumerable<Cell> Cells { get; private set; }

        public ProductInstance Product { get; private set; }

        /// <summary>
        /// Each column picks the value at its Index, and ToList builds the cells once. For example,
        /// columns at 0 and 1 with values x, y, z give cells x and y. With too few values for an
        /// index, ElementAt throws.
        /// </summary>
        public Row(IEnumerable<ColumnSchema> columns, IEnumerable<object> values)
        {
            Cells = (from e in columns select new Cell(values.ElementAt(e.Index), e)).ToList();
        }

        public XElement GetXml()
        {
            var elem = new XElement("Row");
            foreach (var cell in Cells)
            {
                elem.Add(cell.GetXml());
            }

            return elem;
        }

        public IEnumerable<Row> Rows
        {
            get
            {
                yield return this;
            }	
        }
    }
}
