/*
 * Drives the main window's data-integrator button for edge types. A timer closes the plain
 * code-picker form and records its caption. The test then calls HN_DataIntegrator.Compare on two
 * identical zero-filled records, while the merge view is answered with OK. It asserts the picker's
 * caption, the top node of the current tree, a differences label starting with "0 ", and that
 * Compare returns false.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevComponents.AdvTree;
using Xunit;

namespace Velranex.Tests.VelranexPart
{
    public class DataIntegratorCommandTests
    {
        private static IntPtr ZeroedRecord()
        {
            // AllocHGlobal does not clear the memory it returns, so all 256 bytes are written with
            // zero. The two records are then byte for byte the same.
            IntPtr record = Marshal.AllocHGlobal(256);
            for (int i = 0; i < 256; i++)
            {
                Marshal.WriteByte(record, i, 0);
            }
            return record;
        }

        [Fact]
        public void TheEdgeTypeButtonOffersTheEdgeTypesToIntegrateAndTheirRecordsAreComparedAsEdges()
        {
            string picker = null, top = null, differences = null;
            bool merged = true;
            StartTests.RunMainWindow(window =>
            {
                // The code picker is a plain form.
                using (Timer timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) =>
                    {
                        // Only a form whose exact type is Form matches, so the main window and the
                        // derived dialogs are passed over.
                        Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == typeof(Form) && f.Visible);
                        if (form != null)
                        {
                            // The timer stops on the first match, so only the picker is closed.
                            timer.Stop();
                            picker = form.Text;
                            form.Close();
                        }
                    };
                    timer.Start();
                    // The click is raised inside the timer's using block, so the timer is still
                    // running while the picker is up.
                    StartTests.FindItem(window, "_RB_Btn_PermanentDataIntegrator_EdgeType").RaiseClick();
                }
            }, window =>
            {
                using (StartTests.WhenShown<Dlg_WF_MergePermanentData>(view =>
                {
                    // The first node of TRV_Current is read before OK is clicked.
                    top = ((AdvTree)view.Controls.Find("TRV_Current", true).Single()).Nodes[0].Text;
                    differences = view.Controls.Find("LBL_Differences", true).Single().Text;
                    ((Button)view.Controls.Find("BT_Ok", true).Single()).PerformClick();
                }))
                {
                    // Compare is called inside the WhenShown block, so the handler is already in
                    // place when the merge view appears.
                    merged = HN_DataIntegrator.Compare(window, "EdgeType", ZeroedRecord(), ZeroedRecord(), "Edge type");
                }
            });

            Assert.Equal("__Edge Type", picker);
            Assert.Equal("Edge", top);
            Assert.StartsWith("0 ", differences);
            // 027's edge type mapper reads a record only: nothing is written back.
            Assert.False(merged);
        }
    }
}
