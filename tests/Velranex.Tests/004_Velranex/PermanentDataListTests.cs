/*
 * Checks that the action list hands back the very action object it was given, and that the order
 * picker's column provider first adds its columns to a grid and a table and then fills a row of
 * that table with an order's creation date and supplier address name and code.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The lists of permanent data and the columns a picker shows of them.</summary>
    public class PermanentDataListTests
    {
        [Fact]
        public void TheActionListGivesTheActionAtAnIndex()
        {
            HN_Action action = new HN_Action { Code = "K/Drill" };
            HN_ActionList actions = new HN_ActionList(null);
            actions.AddItem(action);

            // Assert.Same checks object identity, so the indexer must return the stored instance
            // and not a copy.
            Assert.Same(action, actions.op_Subscript(0));
        }

        [Fact]
        public void TheOrderPickerShowsTheCreationDateAndSupplierOfTheSelectedOrder()
        {
            HN_OrderPickerColumnProvider provider = new HN_OrderPickerColumnProvider();
            HN_Order order = new HN_Order("K/O-1", "Windows", null) { SupplierAddressName = "Glasbau Berg" };
            // The code is set on the order's SupplierAddress object after construction, and the
            // row's Addr_dbid column is expected to carry it.
            order.SupplierAddress.Code = "K/A-7";
            using (DataGridView grid = new DataGridView { AllowUserToAddRows = false })
            using (DataTable table = new DataTable())
            {
                // The columns must exist before the row is filled: reading row["Created"] on a
                // table without that column throws.
                provider.AppendTranslatedColumnsTo(grid, table);
                DataRow row = table.NewRow();
                provider.UpdateDataObject(row, order);

                Assert.Equal(order.CreationDate, row["Created"]);
                Assert.Equal("Glasbau Berg", row["Addr_Name"]);
                Assert.Equal("K/A-7", row["Addr_dbid"]);
            }
        }
    }
}
