/*
 * Checks how report rows turn into XML cells. A null field becomes an empty Value attribute, and a
 * row added through the script-facing table appears in the framework table it yields, with the
 * number written as text.
 */
using System.Linq;
using Welnevan.ProductConfigurator.Reporting;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorDrawingTests
{
    public class ReportTableTests
    {
        /// <summary>A report row with an empty (nil) field is exported with an empty value.</summary>
        [Fact]
        public void ARowWithANilFieldIsExported()
        {
            var schema = new TableSchema("parts", new[] { "name", "note" });
            // The row takes the schema's columns and one value per column, here null for note.
            var row = new Row(schema.Columns, new object[] { "frame", null });

            var xml = row.GetXml();

            Assert.Equal(new[] { "frame", "" }, xml.Elements("Cell").Select(c => (string)c.Attribute("Value")));
        }

        [Fact]
        public void ARowAddedByTheScriptIsInTheExtractedTable()
        {
            var scriptTable = new ScriptReportTable("parts", new[] { "name", "count" });
            scriptTable.add("frame", 2);

            // The extraction returns a loosely typed object, which is cast to Table.
            var table = (Table)scriptTable.__ExtractFrameworkObject();

            // The integer 2 is written as the text "2".
            Assert.Equal(new[] { "frame", "2" }, table.Rows.Single().GetXml().Elements("Cell").Select(c => (string)c.Attribute("Value")));
        }
    }
}
