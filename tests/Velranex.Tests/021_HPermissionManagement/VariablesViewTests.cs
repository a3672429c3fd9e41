/*
 * Drives the HVariablesView editor for one dialog permission that holds a single variable entry.
 * The grid's first row is ticked in column 1 and OK is clicked, and the stored HVariablePermission
 * is then expected to be both editable and visible.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HPermissionManagement.Base;
using HPermissionManagement.EditPermission;
using Xunit;

namespace Velranex.Tests.PermissionManagement
{
    public class VariablesViewTests
    {
        [Fact]
        public void TickingAllowEditOnALoadedTypeRowAlsoAllowsView()
        {
            // The view translates its texts through the engine the program installs.
            if (Presentation.Winforms.Translation.Translation.syrotecTranslationInterface == null)
                Presentation.Winforms.Translation.Translation.syrotecTranslationInterface = new Presentation.Winforms.Translation.Translation();
            var dialog = new HDialogPermission("Velranex.Dlg_WF_Order, Velranex", "Order");
            // The entry starts with both flags false, so Visible being true afterwards can only
            // come from the view when edit is ticked.
            dialog.VariablesPermission.Add(new HVariablePermission("", 0, false, false));
            var selected = new HDialogPermissionViewModel(new HPermission { DialogPermissions = new List<HDialogPermission> { dialog } },
                new HApplicationDialog("Velranex.Dlg_WF_Order, Velranex", "Order", true, PermControlType.Form));

            using (var view = new HVariablesView(selected, selected.DialogPermission.Name))
            {
                // Show is called before the grid is read, so its rows are filled by then.
                view.Show();
                var grid = (DataGridView)view.Controls.Find("dataTypesGridView", true).Single();
                // Column 1 of the only row is the cell the test ticks as allow-edit.
                grid.Rows[0].Cells[1].Value = true;
                ((Button)view.Controls.Find("OK_BTN", true).Single()).PerformClick();
            }

            // Single also checks that OK neither added nor dropped an entry.
            HVariablePermission saved = dialog.VariablesPermission.Single();
            Assert.True(saved.Editable);
            Assert.True(saved.Visible);
        }
    }
}
