/*
 * Describes one report column by name and position, and exports it as a Column element that
 * carries only the name.
 */
using System;
using System.Xml.Linq;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class ColumnSchema : IXmlExportable
    {
        public string Name { get; private set; }

        /// <summary>
        /// Zero-based position of this column's value in the value list passed to the Row
        /// constructor.
        /// </summary>
        public int Index { get; private set; }

        public ColumnSchema(string name, int index)
        {
            this.Name = name;
            this.Index = index;
        }

        public XElement GetXml()
        {
            var elem = new XElement("Column");
            elem.SetAttributeValue("Name", this.Name);

            return elem;
        }
    }
}
