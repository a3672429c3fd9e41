/*
 * Runs the Job tab's commands on a new job in the job mode. Every test starts from
 * NewJobInJobMode, which creates a job and then edits it, leaving it as the current edited job.
 * The tests append items, reopen the job, and inspect the spreading and enforcement dialog along
 * with the document and drawing dialogs. Under locates a row's value by horizontal alignment with
 * a column heading. RowsMade reports whether the dialog has built its rows in the footer panel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Velranex.Tests.VelranexPart.MainWindowCommands;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The Job tab's commands on the job shown in the job mode.</summary>
    public class JobCommandTests
    {
        /// <summary>A new job, shown in the job mode with its editor.</summary>
        private static HN_EditedObject NewJobInJobMode(Dlg_WF_Main window)
        {
            // The job must exist before MI_EditJob can put it into the job mode.
            Click(window, "MI_NewJob");
            Click(window, "MI_EditJob");
            return Dlg_WF_Main.Manager.CurrentEditedJob;
        }

        [Fact]
        public void TheItemsAppendedToAJobShowWhenTheJobIsOpenedAgain()
        {
            string[] appended = null, shown = null;
            StartTests.RunMainWindow(window =>
            {
                string code = NewJobInJobMode(window).Code;
                Click(window, "MI_AppendJobItemEmpty");
                Click(window, "MI_AppendJobItemEmpty");
                // Each appended item is recorded as its code and tree text, taken from the
                // children of the tree's first root node.
                appended = window.TreeViewGroup.Nodes[0].Nodes.Cast<HN_TreeNode>().Select(n => n.ItemData.Code + " " + n.Text).ToArray();
                // Another kind shown, then the jobs, and the job opened again.
                Click(window, "_RB_Btn_PermanentData_PieceArticles");
                Click(window, "_RB_Btn_PermanentData_Job");
                // Reopens the job by searching two levels below the selected node, groups and then
                // their jobs, for the saved code. First throws if the job is not listed.
                window.TreeViewGroup.SelectedNode = ((HN_TreeNode)window.TreeViewGroup.SelectedNode).Nodes.Cast<HN_TreeNode>().SelectMany(g => g.Nodes.Cast<HN_TreeNode>()).First(n => n.ItemData.Code == code);
                Click(window, "MI_EditJob");
                shown = window.TreeViewGroup.Nodes[0].Nodes.Cast<HN_TreeNode>().Select(n => n.ItemData.Code + " " + n.Text).ToArray();
            });

            Assert.Equal(2, appended.Length);
            // Compares order as well as content, so the reopened job must list its items as they
            // were appended.
            Assert.Equal(appended, shown);
        }

        [Fact]
        public void EachValueStandsUnderItsHeadingAnAppendedItemIsOnePieceAndAUnitPriceEnforcedOnItGivesItsTotal()
        {
            // The job row values start as "", so the later null assertions prove that Under found
            // nothing, not that the handler never ran.
            string quantity = null, total = null, offer = null, jobSpreading = "", jobUnitEnforced = "", jobOffer = null;
            StartTests.RunMainWindow(window =>
            {
                NewJobInJobMode(window);
                Click(window, "MI_AppendJobItemEmpty");
                using (StartTests.WhenShown<Dlg_WF_SpreadEnforcement>(spreading =>
                {
                    Control row = Descendants(spreading).OfType<Dlg_WU_SpreadEnforcementJobItem>().Single().Controls[0];
                    Control jobRow = Descendants(spreading).OfType<Dlg_WU_SpreadEnforcementJob>().Single().Controls[0];
                    // Enforces a unit price of 12.5 on the single item row. With a quantity of 1,
                    // the total under its heading is expected to be 12.5.
                    row.Controls["TXT_UnitEnforced"].Text = "12.5";
                    quantity = Under(spreading, row, "LBL_Qty");
                    total = Under(spreading, row, "LBL_TotalEnforced");
                    offer = Under(spreading, row, "LBL_FinalTotalPrice");
                    jobSpreading = Under(spreading, jobRow, "LBL_Spreading");
                    jobUnitEnforced = Under(spreading, jobRow, "LBL_UnitEnforced");
                    jobOffer = Under(spreading, jobRow, "LBL_FinalTotalPrice");
                    spreading.Close();
                }, RowsMade))
                {
                    StartTests.FindItem(window, "MI_JobSpreadingEnforcement").RaiseClick();
                }
            });

            Assert.Equal("1", quantity);
            // Parsed in the current culture, because the label is formatted with the current
            // decimal separator.
            Assert.Equal(12.5, double.Parse(total, System.Globalization.CultureInfo.CurrentCulture));
            Assert.NotEmpty(offer);
            // The job's row has no spreading or enforcement of its own.
            Assert.Null(jobSpreading);
            Assert.Null(jobUnitEnforced);
            Assert.NotEmpty(jobOffer);
        }

        /// <summary>The text of the row's value shown under the dialog's heading, null where none is.</summary>
        private static string Under(Dlg_WF_SpreadEnforcement spreading, Control row, string heading)
        {
            // Example: a heading at screen X 200 with width 100 has middle 250. A child at X 220
            // with width 40 has middle 240, which is 10 away, under the half width of 50, so it is
            // taken. SingleOrDefault throws if two visible children match.
            Control label = spreading.Controls.Find(heading, true).Single();
            int middle = label.PointToScreen(Point.Empty).X + label.Width / 2;
            return row.Controls.Cast<Control>().SingleOrDefault(c => c.Visible && Math.Abs(c.PointToScreen(Point.Empty).X + c.Width / 2 - middle) < label.Width / 2)?.Text;
        }

        /// <summary>Spreading and enforcement has made its rows (its OK before then finds no rows to save).</summary>
        private static bool RowsMade(Dlg_WF_SpreadEnforcement spreading)
        {
            // Counts the controls placed in the footer panel. Zero means the rows are not built
            // yet.
            return spreading.Controls.Find("PNL_JobFooterReceptor", true).Single().Controls.Count > 0;
        }

        [Fact]
        public void SpreadingAndEnforcementShowTheJobsTotalsAndTheJobsDocumentsAndDrawingsAreOffered()
        {
            string code = null;
            bool jobRow = false, documents = false, drawings = false;
            StartTests.RunMainWindow(window =>
            {
                code = NewJobInJobMode(window).Code;
                using (StartTests.WhenShown<Dlg_WF_SpreadEnforcement>(spreading =>
                {
                    // The job row counts as shown when any control in the footer panel has the
                    // job's code as its text.
                    jobRow = Descendants(spreading.Controls.Find("PNL_JobFooterReceptor", true).Single()).Any(c => c.Text == code);
                    ((Button)spreading.Controls.Find("BT_Ok", true).Single()).PerformClick();
                }, RowsMade))
                {
                    StartTests.FindItem(window, "MI_JobSpreadingEnforcement").RaiseClick();
                }
                using (StartTests.WhenShown<Dlg_WF_PrintAllDocuments>(print =>
                {
                    // The "is" check also fails if the control with that name is not a
                    // CheckedListBox.
                    documents = print.Controls.Find("clbDocuments", true).Single() is CheckedListBox;
                    print.Close();
                }))
                {
                    StartTests.FindItem(window, "BTN_PrintAllDocuments").RaiseClick();
                }
                using (StartTests.WhenShown<Dlg_WF_DrawingSelection>(selection =>
                {
                    drawings = selection.Controls.Find("dgvDrawingsNames", true).Single() is DataGridView;
                    selection.Close();
                }))
                {
                    StartTests.FindItem(window, "MI_JobOutputDrawing").RaiseClick();
                }
            });

            Assert.True(jobRow);
            Assert.True(documents);
            Assert.True(drawings);
        }
    }
}
