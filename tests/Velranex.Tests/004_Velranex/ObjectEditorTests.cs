/*
 * Selects objects in the main window's tree and inspects the editor that the edit panel then
 * holds. Editor always re-reads the panel's single control, so each read sees whatever the latest
 * selection put there. Several tests select another node and then the object again before reading,
 * so a value only passes if it survived the editor being rebuilt. Dialogs opened from an editor
 * are handled with WhenShown, registered before RunMainWindow starts.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Velranex.Tests.VelranexPart.StartTests;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The editors an object chosen in the main tree shows: jobs and their variables, orders, roles, group lists.</summary>
    public class ObjectEditorTests
    {
        /// <summary>
        /// Single throws if the panel holds no control or several.
        /// </summary>
        private static Control Editor => Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Cast<Control>().Single();

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>The entry of the object in the tree.</summary>
        private static HN_TreeNode EntryOf(Dlg_WF_Main window, HN_EditedObject anObject)
        {
            // The object's first entry in the tree.
            return anObject.TreeNodeList[0];
        }

        [Fact]
        public void AJobChosenInTheTreeShowsItsEditor()
        {
            HN_EditedObject job = null;
            Control shown = null;
            string code = null;
            RunMainWindow(window =>
            {
                MainWindowCommands.Command(window, "MI_NewJob").RaiseClick();
                job = Dlg_WF_Main.Manager.CurrentEditedObject;
                // The job's group shows its list; the job chosen again shows the job's editor.
                window.TreeViewGroup.SelectedNode = EntryOf(window, job).Parent;
                window.TreeViewGroup.SelectedNode = EntryOf(window, job);
                shown = Editor;
                code = Find<Label>(shown, "lJobSubCode").Text;
            });

            Assert.IsType<Dlg_WU_Job>(shown);
            Assert.Equal(job.Code, code);
        }

        [Fact]
        public void AnIntegerVariableInsertedInTheJobShowsItsPageAndKeepsTheValueTyped()
        {
            Control page = null;
            string kept = null;
            RunMainWindow(window =>
            {
                MainWindowCommands.Command(window, "MI_NewJob").RaiseClick();
                // The settings tab is selected first, because the variable tree and its insert
                // menu belong to it.
                TabPage settings = Find<TabPage>(Editor, "tabItemDefaultSetting");
                ((TabControl)settings.Parent).SelectedTab = settings;
                TreeView variables = Find<TreeView>(Editor, "tvVariables");
                ToolStripMenuItem insert = (ToolStripMenuItem)variables.ContextMenuStrip.Items["ItemInsert"];
                insert.DropDownItems["integerToolStripMenuItem"].PerformClick();
                // The variable's page is the panel's single control. The text typed into it is
                // expected to survive a round trip through another selection.
                page = Find<Panel>(Editor, "pnlVariable").Controls.Cast<Control>().Single();
                Find<TextBox>(page, "tbDescr").Text = "12";
                // Another variable chosen (the root), then this one again.
                TreeNode variable = variables.SelectedNode;
                variables.SelectedNode = variables.Nodes[0];
                variables.SelectedNode = variable;
                // Looked up again from Editor instead of reusing the page, so the value is read
                // from whatever the editor shows now.
                kept = Find<TextBox>(Find<Panel>(Editor, "pnlVariable"), "tbDescr").Text;
            });

            Assert.IsType<Dlg_WU_Int32Variable>(page);
            Assert.Equal("12", kept);
        }

        [Fact]
        public void AListOfRealNumbersInsertedInTheJobKeepsTheNumberTypedInALine()
        {
            string index = null, kept = null;
            RunMainWindow(window =>
            {
                MainWindowCommands.Command(window, "MI_NewJob").RaiseClick();
                TabPage settings = Find<TabPage>(Editor, "tabItemDefaultSetting");
                ((TabControl)settings.Parent).SelectedTab = settings;
                TreeView variables = Find<TreeView>(Editor, "tvVariables");
                ToolStripMenuItem insert = (ToolStripMenuItem)variables.ContextMenuStrip.Items["ItemInsert"];
                insert.DropDownItems["listRealNumbersToolStripMenuItem"].PerformClick();
                Control page = Find<Panel>(Editor, "pnlVariable").Controls.Cast<Control>().Single();
                DevComponents.DotNetBar.ContextMenuBar lineMenu = Find<DevComponents.DotNetBar.ContextMenuBar>(page, "contextMenuBar1");
                // Appends one line through the page's own context menu bar, which gives the grid a
                // first row.
                lineMenu.Items["MI_DoubleArray"].SubItems["cmiAppendLine"].RaiseClick();
                DataGridView lines = Find<DataGridView>(page, "dataGridViewDoubleArray");
                lines.CurrentCell = lines.Rows[0].Cells["Value"];
                // Writing through BeginEdit, the editing control and EndEdit commits the value the
                // way a typed edit would.
                lines.BeginEdit(true);
                lines.EditingControl.Text = "2.5";
                lines.EndEdit();
                // Another variable chosen (the root), then this one again.
                TreeNode variable = variables.SelectedNode;
                variables.SelectedNode = variables.Nodes[0];
                variables.SelectedNode = variable;
                // Taken again after the reselection, for the same reason as the page above.
                lines = Find<DataGridView>(Find<Panel>(Editor, "pnlVariable"), "dataGridViewDoubleArray");
                index = lines.Rows[0].Cells["Index"].FormattedValue.ToString();
                kept = lines.Rows[0].Cells["Value"].FormattedValue.ToString();
            });

            // The first line is expected to show index 0 and value 2.5 in their formatted text.
            Assert.Equal("0", index);
            Assert.Equal("2.5", kept);
        }

        [Fact]
        public void ANewOrderShowsItsEditorWithItsArticleListAndKeepsTheSupplierChosenAmongTheAddresses()
        {
            Control shown = null, articles = null;
            string[] suppliers = null, made = new string[2];
            string kept = null;
            System.Collections.Generic.List<string> messages = null;
            // The handler is registered around the whole run. It reads made[1] only when the
            // dialog opens, by which time both addresses exist.
            using (WhenShown<Dlg_WF_SupplierSelection>(selection =>
            {
                ComboBox choice = Find<ComboBox>(selection, "cbSupplier");
                // Cast<string> throws unless every item is a string.
                suppliers = choice.Items.Cast<string>().ToArray();
                choice.SelectedItem = made[1];
                Find<Button>(selection, "BT_Ok").PerformClick();
            }))
            {
                messages = RunMainWindow(window =>
                {
                    // Two supplier companies made among the addresses.
                    MainWindowCommands.Click(window, "_RB_Btn_PermanentData_Address");
                    MainWindowCommands.Click(window, "MI_New");
                    // Each MI_New on addresses creates one more address and makes it current, so
                    // its code is read right away.
                    made[0] = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                    MainWindowCommands.Click(window, "MI_New");
                    made[1] = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                    MainWindowCommands.Click(window, "_RB_Btn_PermanentData_Order");
                    MainWindowCommands.Click(window, "MI_New");
                    HN_EditedObject order = Dlg_WF_Main.Manager.CurrentEditedObject;
                    shown = Editor;
                    // The article list is found as a child control named "Dlg_WU_OrderArticleList"
                    // inside the order's editor.
                    articles = Find<Control>(shown, "Dlg_WU_OrderArticleList");
                    Find<Button>(shown, "BTN_SelectSupplierAddress").PerformClick();
                    // The order's group, then the order chosen again.
                    window.TreeViewGroup.SelectedNode = EntryOf(window, order).Parent;
                    window.TreeViewGroup.SelectedNode = EntryOf(window, order);
                    kept = Find<TextBox>(Editor, "TXT_SupplierAddressDesc").Text;
                });
            }

            Assert.IsType<Dlg_WU_Order>(shown);
            Assert.IsType<Dlg_WU_OrderArticleList>(articles);
            Assert.Empty(messages);
            Assert.Contains(made[0], suppliers);
            Assert.Contains(made[1], suppliers);
            // The supplier chosen in the dialog, the second address, must still show after the
            // order is selected again.
            Assert.Equal(made[1], kept);
        }

        [Fact]
        public void AGroupChosenInTheTreeShowsTheListOfWhatItHoldsInPlaceOfTheEditor()
        {
            Control shown = null;
            string job = null;
            string[] listed = null;
            RunMainWindow(window =>
            {
                MainWindowCommands.Command(window, "MI_NewJob").RaiseClick();
                job = Dlg_WF_Main.Manager.CurrentEditedObject.Code;
                // Selects the group that holds the new job. The editor is then expected to be a
                // list whose rows carry the edited objects in their first cell.
                window.TreeViewGroup.SelectedNode = EntryOf(window, Dlg_WF_Main.Manager.CurrentEditedObject).Parent;
                shown = Editor;
                listed = Find<DataGridView>(shown, "DGV_List").Rows.Cast<DataGridViewRow>().Select(r => ((HN_EditedObject)r.Cells[0].Value).Code).ToArray();
            });

            Assert.IsType<Dlg_WU_PermanentDataList>(shown);
            Assert.Contains(job, listed);
        }

        [Fact]
        public void TheJobsPartsListShowsARowForEachItemOfTheJob()
        {
            string[] items = null, rows = null;
            using (WhenShown<Dlg_WF_PartsList>(view =>
            {
                // Picks the first type before reading the output grid. Each row becomes "code
                // quantity".
                Find<CheckedListBox>(view, "lbTypes").SelectedIndex = 0;
                rows = Find<DataGridView>(view, "dgvOutput").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Code"].Value + " " + r.Cells["Quantity"].Value).ToArray();
                // Setting DialogResult to OK ends the view.
                view.DialogResult = DialogResult.OK;
            }))
            {
                RunMainWindow(window =>
                {
                    MainWindowCommands.Command(window, "MI_NewJob").RaiseClick();
                    MainWindowCommands.Command(window, "MI_EditJob").RaiseClick();
                    // Two empty items are appended, so the parts list should have two rows.
                    MainWindowCommands.Command(window, "MI_AppendJobItemEmpty").RaiseClick();
                    MainWindowCommands.Command(window, "MI_AppendJobItemEmpty").RaiseClick();
                    HN_JobItemList list = Dlg_WF_Main.Manager.CurrentEditedJob.JobItemList;
                    // Reads the job's item codes in list order, which the rows are expected to
                    // follow.
                    items = Enumerable.Range(0, list.Count).Select(i => list[i].Code).ToArray();
                    MainWindowCommands.Command(window, "MI_JobPartList").RaiseClick();
                });
            }

            Assert.Equal(2, items.Length);
            // A new item is one piece.
            Assert.Equal(items.Select(code => code + " 1"), rows);
        }
    }
}
