/*
 * Stands in a table's row list for rows that arrive later from another table. It stays empty until
 * SetTable fills it; its Rows then yield that table's rows, and its XML nests the table's XML.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class ProxyRow : IRowCollection, IXmlExportable
    {
        public bool Empty { get; private set; }

        public Table Table { get; private set; }

        public ProxyRow()
        {
            this.Empty = true;
        }

        public XElement GetXml()
        {
            var elem = new XElement("ProxyRow");
            if (Table != null)
            {
                elem.Add(Table.GetXml());
            }

            return elem;
        }

        /// <summary>
        /// Marks the proxy as filled even when table is null, so Table.FillProxy never selects it
        /// again.
        /// </summary>
        public void SetTable(Table table)
        {
            Table = table;
            Empty = false;
        }


        public IEnumerable<Row> Rows
        {
            get
            {
                if (Table == null)
                {
                    return new Row[] { };
                }

                return Table.Rows;
            }
        }
    }
}
