using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The entries an Excel header exports: cost lines of the calculation table (as its tree) and
    /// discounts are added to the header's list, ordered, removed; Ok writes the list to the
    /// header.
    /// </summary>
    public partial class Dlg_WF_ExcelHeaderDefinition
    {
        public unsafe Dlg_WF_ExcelHeaderDefinition(H_ExcelHeader* excelHeader, H_CostList* calcTable)
        {
            InitializeComponent();
            m_excel_header = excelHeader;
            m_pCalcTable = calcTable;
            m_Discounts = new List<ListViewItem>();
            m_CalcTableParents = new List<TreeNode>();
            m_CalcTableNodes = new List<TreeNode>();
            Translate();
            foreach (string[] costLine in global::Module1.CostList_Lines(calcTable))
            {
                // A cost line names its parent line (empty for a top line) before its own code and text.
                TreeNode node = new TreeNode(costLine[2]) { Tag = costLine[1] };
                TreeNode parent = m_CalcTableNodes.Find(n => (string)n.Tag == costLine[0]);
                if (parent == null)
                {
                    m_CalcTableParents.Add(node);
                    tvCalcTable.Nodes.Add(node);
                }
                else
                {
                    parent.Nodes.Add(node);
                }
                m_CalcTableNodes.Add(node);
            }
            foreach (string[] discount in global::Module1.CostList_Discounts(calcTable))
            {
                ListViewItem item = new ListViewItem(discount[1]) { Tag = discount[0] };
                m_Discounts.Add(item);
                lvDiscounts.Items.Add(item);
            }
            foreach (string[] entry in global::Module1.ExcelHeader_Entries(excelHeader))
            {
                lvExportEntries.Items.Add(new ListViewItem(entry[1]) { Tag = entry[0] });
            }
            lvExportEntries_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>The order buttons follow the entries, which are about to change.</summary>
        private void FillAddButtonUpWithItems()
        {
            lvExportEntries_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void bRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in new List<ListViewItem>(Cast(lvExportEntries.SelectedItems)))
            {
                lvExportEntries.Items.Remove(item);
            }
        }

        private void bUp_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void bDown_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        /// <summary>Moves the selected entries one place up (-1) or down (1), keeping them selected.</summary>
        private void MoveSelected(int step)
        {
            List<ListViewItem> selected = new List<ListViewItem>(Cast(lvExportEntries.SelectedItems));
            if (step > 0)
            {
                selected.Reverse();
            }
            foreach (ListViewItem item in selected)
            {
                int index = item.Index + step;
                if (index < 0 || index >= lvExportEntries.Items.Count)
                {
                    return;
                }
                lvExportEntries.Items.Remove(item);
                lvExportEntries.Items.Insert(index, item);
                item.Selected = true;
            }
            lvExportEntries_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private static IEnumerable<ListViewItem> Cast(ListView.SelectedListViewItemCollection items)
        {
            foreach (ListViewItem item in items)
            {
                yield return item;
            }
        }

        private unsafe void bOK_Click(object sender, EventArgs e)
        {
            List<string[]> entries = new List<string[]>();
            foreach (ListViewItem item in lvExportEntries.Items)
            {
                entries.Add(new[] { Convert.ToString(item.Tag), item.Text });
            }
            global::Module1.ExcelHeader_SetEntries(m_excel_header, entries);
            DialogResult = DialogResult.OK;
        }

        /// <summary>The header and the calculation table belong to the caller; the dialog only lets them go.</summary>
        private unsafe void ReleaseNativeData()
        {
            m_excel_header = null;
            m_pCalcTable = null;
        }
    }
}
