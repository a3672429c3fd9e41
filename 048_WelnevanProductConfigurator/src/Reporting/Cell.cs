/*
 * Holds one report value together with the column it belongs to, and writes it as a Cell element
 * whose Value attribute is the value's string form.
 */
using System.Xml.Linq;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class Cell : IXmlExportable
    {
        public ColumnSchema Schema { get; private set; }

        public object Value { get; private set; }

        public Cell(object value, ColumnSchema schema)
        {
            this.Value = value;
            this.Schema = schema;
        }

        /// <summary>
        /// Only the value goes into the XML; column names are written once per table by
        /// Table.GetXml, not per cell.
        /// </summary>
        public XElement GetXml()
        {
            var elem = new XElement("Cell");
            // A null value is written as an empty string.
            elem.SetAttributeValue("Value", Value == null ? string.Empty : Value.ToString());

            return elem;
        }
    }
}
