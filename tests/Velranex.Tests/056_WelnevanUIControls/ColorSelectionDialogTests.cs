/*
 * Opens the colour selection dialog on the ColorUI.xml beside the UIControls assembly and drives
 * it as a user would: a combo box of colour systems, one tab per colour group, and a grid of
 * colours in each tab. Clicking Set closes the dialog with OK and exposes the chosen colour's id,
 * name, RGB value and group. The expected values come from that file: one system, five groups, and
 * Red as the second group with three colours.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welnevan.UIControls;
using Xunit;

namespace Velranex.Tests.UIControlsTests
{
    public class ColorSelectionDialogTests
    {
        [Fact]
        public void TheDialogListsTheColoursOfColorUiXmlAndReturnsTheOneSet()
        {
            // The button texts passed here are how the tests find the Set button later.
            using (var dialog = new ColorSelectionDialog(Path.Combine(Path.GetDirectoryName(typeof(ColorSelectionDialog).Assembly.Location), "ColorUI.xml"), "Colour", "RAL system:", "Set", "Cancel"))
            {
                // Show does not block, so the test keeps running while the dialog's controls
                // exist.
                dialog.Show();
                var systems = dialog.Controls.OfType<ComboBox>().Single();
                Assert.Equal(new object[] { "RAL Classic" }, systems.Items.Cast<object>().ToArray());

                var groups = dialog.Controls.OfType<TabControl>().Single();
                Assert.Equal(5, groups.TabCount);
                // Index 1 is the Red group's tab.
                groups.SelectedIndex = 1;
                var red = (DataGridView)groups.SelectedTab.Controls[0];
                // Column 1 of each row holds the colour's id.
                Assert.Equal(new[] { "RAL 3000", "RAL 3003", "RAL 3020" }, red.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray());

                // The third row, RAL 3020, is selected before Set is clicked.
                red.Rows[2].Selected = true;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Set").PerformClick();

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal("RAL 3020", dialog.SelectedColorId);
                Assert.Equal("Traffic red", dialog.SelectedColorName);
                Assert.Equal(Color.FromArgb(204, 6, 5), dialog.SelectedColor);
                Assert.Equal("Red", dialog.SelectedColorGroupName);
            }
        }

        [Fact]
        public void SetWithNoColourRowSelectedClosesTheDialog()
        {
            using (var dialog = new ColorSelectionDialog(Path.Combine(Path.GetDirectoryName(typeof(ColorSelectionDialog).Assembly.Location), "ColorUI.xml"), "Colour", "RAL system:", "Set", "Cancel"))
            {
                dialog.Show();
                var groups = dialog.Controls.OfType<TabControl>().Single();
                groups.SelectedIndex = 1;
                ((DataGridView)groups.SelectedTab.Controls[0]).ClearSelection();

                dialog.Controls.OfType<Button>().Single(b => b.Text == "Set").PerformClick();

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal("Red", dialog.SelectedColorGroupName);
            }
        }
    }
}
