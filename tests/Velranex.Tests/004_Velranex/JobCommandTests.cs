using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The Job tab's commands on the job shown in the job mode.</summary>
    public class JobCommandTests
    {
        private static BaseItem Command(Dlg_WF_Main window, string name)
        {
            BaseItem item = StartTests.FindItem(window, name);
            ContextMenuBar popup = (ContextMenuBar)window.Controls.Find("contextMenuBar1", true).Single();
            Stack<BaseItem> open = new Stack<BaseItem>(popup.Items.Cast<BaseItem>());
            while (item == null && open.Count > 0)
            {
                BaseItem next = open.Pop();
                item = next.Name == name ? next : null;
                foreach (BaseItem sub in next.SubItems)
                {
                    open.Push(sub);
                }
            }
            return item;
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control below in Descendants(child))
                {
                    yield return below;
                }
            }
        }

        /// <summary>A new job, shown in the job mode with its editor.</summary>
        private static HN_EditedObject NewJobInJobMode(Dlg_WF_Main window)
        {
            Command(window, "MI_NewJob").RaiseClick();
            Command(window, "MI_EditJob").RaiseClick();
            return Dlg_WF_Main.Manager.CurrentEditedJob;
        }

        [Fact]
        public void SpreadingAndEnforcementShowTheJobsTotalsAndPrintAllDocumentsOffersItsDocuments()
        {
            string code = null;
            bool jobRow = false, documents = false;
            StartTests.RunMainWindow(window =>
            {
                code = NewJobInJobMode(window).Code;
                using (StartTests.WhenShown<Dlg_WF_SpreadEnforcement>(spreading =>
                {
                    jobRow = Descendants(spreading.Controls.Find("PNL_JobFooterReceptor", true).Single()).Any(c => c.Text == code);
                    ((Button)spreading.Controls.Find("BT_Ok", true).Single()).PerformClick();
                }))
                {
                    StartTests.FindItem(window, "MI_JobSpreadingEnforcement").RaiseClick();
                }
                using (StartTests.WhenShown<Dlg_WF_PrintAllDocuments>(print =>
                {
                    documents = print.Controls.Find("clbDocuments", true).Single() is CheckedListBox;
                    print.Close();
                }))
                {
                    StartTests.FindItem(window, "BTN_PrintAllDocuments").RaiseClick();
                }
            });

            Assert.True(jobRow);
            Assert.True(documents);
        }
    }
}
