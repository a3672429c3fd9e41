using System;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Velranex
{
    /// <summary>The list's search and its context menu.</summary>
    public partial class Dlg_WU_FormLanguageTextList
    {
        /// <summary>
        /// Selects the first row, in the view's order, whose code (or sorted field) starts with the
        /// text (or, with isCompleteCode, equals it; without isStartBeging, contains it). The row
        /// found is kept in SaveLastRecord; with nothing found the selection is cleared.
        /// </summary>
        private bool FindRecordInList(string code, bool isStartBeging, DataSet dataSet, DataGridView dataGridView, bool isCompleteCode, bool select, bool isSearchByCode)
        {
            DataView view = dataSet.Tables[0].DefaultView;
            for (int element = 0; element < view.Count && element < dataGridView.Rows.Count; element++)
            {
                string value = isSearchByCode || string.IsNullOrEmpty(SortedFied)
                    ? ((HN_EditedObject)dataGridView.Rows[element].Cells[0].Value).Code
                    : Convert.ToString(view[element][SortedFied]);
                value = value.Trim();
                bool found = isCompleteCode ? value == code
                    : isStartBeging ? value.StartsWith(code, StringComparison.CurrentCulture)
                    : value.IndexOf(code, StringComparison.CurrentCulture) >= 0;
                if (found)
                {
                    SaveLastRecord = element;
                    LastRecord = element;
                    if (select)
                    {
                        bool noEventOnList = _noEventOnList;
                        _noEventOnList = true;
                        UnSelectRows();
                        dataGridView.Rows[element].Selected = true;
                        dataGridView.FirstDisplayedScrollingRowIndex = element;
                        _noEventOnList = noEventOnList;
                    }
                    return true;
                }
            }
            UnSelectRows();
            return false;
        }

        /// <summary>
        /// Builds the context menu for the selection: editing needs one row; copying a reference,
        /// cutting and selecting the list's objects in the tree need at least one.
        /// </summary>
        private void CheckMenu()
        {
            int selected = _dataGridView.SelectedRows.Count;
            using (HN_Translation tr = new HN_Translation("WU_FORMLANGLIST"))
            {
                _contextMenuButton.SubItems.Clear();
                _contextMenuButton.SubItems.AddRange(new BaseItem[]
                {
                    MenuItem("edit", tr.TransStatic(1, "__Edit"), selected == 1, OnEditMenuItemClick),
                    MenuItem("copyReference", tr.TransStatic(2, "__Copy reference"), selected > 0, OnCopyReferenceMenuItemClick),
                    MenuItem("cut", tr.TransStatic(3, "__Cut"), selected > 0, OnCutObjectMenuItemClick),
                    MenuItem("checkSelection", tr.TransStatic(4, "__Select in the tree"), selected > 0, OnCheckSelectionToEditMenuItemClick),
                });
            }
        }

        private static ButtonItem MenuItem(string name, string text, bool enabled, EventHandler click)
        {
            ButtonItem item = new ButtonItem { Name = name, Text = text, Enabled = enabled };
            item.Click += click;
            return item;
        }
    }
}
