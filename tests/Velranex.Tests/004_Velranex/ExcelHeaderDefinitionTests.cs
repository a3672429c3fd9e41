/*
 * Checks the Excel header dialog against native data built by hand. Native and the internal
 * delegates from FwkEditor3DTests allocate a calculation table and a header in the heap of
 * Dlg_WF_Main's assembly. The dialog is built on their pointers, driven through Find, and the
 * header's entries are read back after OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Velranex.Tests.FwkEditor3DPart.FwkEditor3DTests;
using static Velranex.Tests.VelranexPart.ExtrasCommandTests;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The dialog that chooses the cost lines and discounts an Excel header exports.</summary>
    public class ExcelHeaderDefinitionTests
    {
        [Fact]
        public unsafe void ACostLineAddedWithItsSubgroupsAfterAnEntryKeepsTheTreesOrder()
        {
            // A calculation table with one top line, two subgroups and a line under the first.
            void* calcTable = Native<Allocate>(typeof(Dlg_WF_Main), "NativeHeap", "Alloc")(8);
            // Each line holds its parent's code, its own code and its name; an empty parent marks
            // a top line.
            Native<SetValue<string[][]>>(typeof(Dlg_WF_Main), "NativeHeap", "Set", typeof(string[][]))(calcTable, "Lines", new[]
            {
                new[] { "", "AL", "Aluminium" },
                new[] { "AL", "PR", "Profiles" },
                new[] { "PR", "FR", "Frames" },
                new[] { "AL", "FI", "Fittings" },
            });
            // The header starts with two entries, each a code followed by a name.
            void* header = Native<Allocate>(typeof(Dlg_WF_Main), "NativeHeap", "Alloc")(8);
            Native<SetValue<List<string[]>>>(typeof(Dlg_WF_Main), "NativeHeap", "Set", typeof(List<string[]>))(header, "Entries", new List<string[]> { new[] { "T", "Total" }, new[] { "D", "Discount" } });

            // The dialog's single constructor takes the header and the table as pointers, so it is
            // invoked by reflection with IntPtr values.
            ConstructorInfo constructor = typeof(Dlg_WF_ExcelHeaderDefinition).GetConstructors().Single();
            using (var dialog = (Dlg_WF_ExcelHeaderDefinition)constructor.Invoke(new object[] { (IntPtr)header, (IntPtr)calcTable }))
            {
                dialog.Show();
                // With entry T selected and AL chosen in the tree, AL and its subtree are expected
                // right after T in tree order: AL, PR, FR, then FI, all before D.
                Find<ListView>(dialog, "lvExportEntries").Items[0].Selected = true;
                TreeView tree = Find<TreeView>(dialog, "tvCalcTable");
                tree.SelectedNode = tree.Nodes[0];
                Find<Button>(dialog, "mAddWithSubItemsButton").PerformClick();
                Find<Button>(dialog, "bOK").PerformClick();
            }

            Assert.Equal(new[] { "T", "AL", "PR", "FR", "FI", "D" }, Native<GetValue<List<string[]>>>(typeof(Dlg_WF_Main), "NativeHeap", "Get", typeof(List<string[]>))(header, "Entries").Select(e => e[0]));
        }
    }
}
