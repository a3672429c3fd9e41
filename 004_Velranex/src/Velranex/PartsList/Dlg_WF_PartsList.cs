/*
 * Implements the parts list view as a WinForms dialog: a parts tree and an article types tree on
 * the left, and the table list, the accumulated check box and the output grid on the right. The
 * presenter pushes state in through the Update and Fill methods, and the dialog reports user
 * actions back through the interface events. Both directions share the m_bUpdating flag: every
 * push runs inside Quietly, so the check and selection changes it makes do not echo back as
 * events. When the form closes, viewClosedEvent reports whether it ended with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The parts list dialog: the parts tree and the article types tree (a checked entry is in
    /// the output), the output tables (a checked table is shown), the accumulated mode and the
    /// output grid of the chosen table, whose rows can be taken out. OK keeps what was changed.
    /// </summary>
    public unsafe class Dlg_WF_PartsList : Form, IHN_PartsListView
    {
        private readonly TreeView tvParts = new TreeView { Name = "tvParts", CheckBoxes = true, Dock = DockStyle.Fill, HideSelection = false };
        private readonly TreeView tvArticleTypes = new TreeView { Name = "tvArticleTypes", CheckBoxes = true, Dock = DockStyle.Fill, HideSelection = false };
        private readonly CheckedListBox lbTypes = new CheckedListBox { Name = "lbTypes", Dock = DockStyle.Top, Height = 60 };
        private readonly CheckBox cbAccumulated = new CheckBox { Name = "cbAccumulated", Text = "__Accumulated", Dock = DockStyle.Top };
        private readonly DataGridView dgvOutput = new DataGridView { Name = "dgvOutput", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        /// <summary>
        /// Holds the bound items of rows the user is deleting until the grid reports the deletion
        /// as done.
        /// </summary>
        private readonly List<object> m_RemovedRows = new List<object>();
        /// <summary>
        /// True while the presenter's state is being shown; user events are dropped while it is
        /// set.
        /// </summary>
        private bool m_bUpdating;

        public Dlg_WF_PartsList()
        {
            Name = "Dlg_WF_PartsList";
            Text = "__Parts list";
            ClientSize = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // With RightToLeft flow the first button added is the rightmost, so Cancel sits at the
            // right edge and Select all at the left.
            buttons.Controls.AddRange(new Control[]
            {
                NewButton("btnCancel", "__Cancel", (s, e) => DialogResult = DialogResult.Cancel),
                NewButton("btnOK", "__OK", (s, e) => DialogResult = DialogResult.OK),
                NewButton("btnConfiguration", "__Configuration", (s, e) => editConfiguration?.Invoke()),
                NewButton("btnDeselectAll", "__Deselect all", (s, e) => deselectAll?.Invoke()),
                NewButton("btnSelectAll", "__Select all", (s, e) => selectAll?.Invoke()),
            });
            SplitContainer trees = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            trees.Panel1.Controls.Add(tvParts);
            trees.Panel2.Controls.Add(tvArticleTypes);
            SplitContainer main = new SplitContainer { Dock = DockStyle.Fill };
            main.Panel1.Controls.Add(trees);
            // Docking is laid out from the last control added to the first, so lbTypes takes the
            // top, cbAccumulated goes below it and dgvOutput fills what is left; the same holds
            // for buttons and main below.
            main.Panel2.Controls.AddRange(new Control[] { dgvOutput, cbAccumulated, lbTypes });
            Controls.AddRange(new Control[] { main, buttons });

            // Every check change reports the whole set of checked parts, not just the node that
            // changed.
            tvParts.AfterCheck += (s, e) => Raise(partsListTreeSelectionChanged, CheckedTags<HN_PL_Part>(tvParts.Nodes));
            tvArticleTypes.AfterCheck += (s, e) => Raise(partListArticleTypeTreeSelectionChanged, CheckedTags<HN_PL_PartTypeContainer>(tvArticleTypes.Nodes));
            lbTypes.SelectedIndexChanged += (s, e) => Raise(typeSelectionChanged, ((TableEntry)lbTypes.SelectedItem).Type);
            // ItemCheck passes two values, so it tests the flag itself instead of going through
            // Raise; e.NewValue is used because the item's checked state has not changed yet while
            // this event runs.
            lbTypes.ItemCheck += (s, e) =>
            {
                if (!m_bUpdating)
                {
                    typeVisibilityChanged?.Invoke(((TableEntry)lbTypes.Items[e.Index]).Type, e.NewValue == CheckState.Checked);
                }
            };
            cbAccumulated.CheckedChanged += (s, e) => Raise(acumulatedModeChanged, cbAccumulated.Checked);
            // The bound item is taken while the row is still in the grid and then collected.
            dgvOutput.UserDeletingRow += (s, e) => m_RemovedRows.Add(e.Row.DataBoundItem);
            dgvOutput.UserDeletedRow += (s, e) =>
            {
                // The collected items are copied and the list is emptied before the handler runs,
                // so the handler gets a list this view no longer changes.
                List<object> removed = new List<object>(m_RemovedRows);
                m_RemovedRows.Clear();
                itemsOnOutputGridWasRemoved?.Invoke(removed);
            };
            // Only a close with DialogResult OK reports true; Cancel and the window's close box
            // report false.
            FormClosed += (s, e) => viewClosedEvent?.Invoke(DialogResult == DialogResult.OK);
            // The splitter is set on Load, once the form has its size: with a client width of 900
            // the left side gets 300.
            Load += (s, e) => main.SplitterDistance = ClientSize.Width / 3;
        }

        #region IHN_PartsListView

        public event Action<List<HN_PL_Part>> partsListTreeSelectionChanged;

        public event Action<List<HN_PL_PartTypeContainer>> partListArticleTypeTreeSelectionChanged;

        /// <summary>The construction's graphic objects are the kernel's: this dialog shows none.</summary>
        public event Action<List<IntPtr>> constructionViewSelectionChanged { add { } remove { } }

        public event Action<bool> viewClosedEvent;

        public event Action editConfiguration;

        public event Action selectAll;

        public event Action deselectAll;

        public event Action<E_PartListTable> typeSelectionChanged;

        public event Action<E_PartListTable, bool> typeVisibilityChanged;

        public event Action<bool> acumulatedModeChanged;

        public event Action<List<object>> itemsOnOutputGridWasRemoved;

        /// <summary>
        /// The whole tree is rebuilt from the root part, recursively through PartNode, and fully
        /// expanded.
        /// </summary>
        public void FillCompletePartsListTree(HN_PL_Part completePartsList)
        {
            Quietly(() =>
            {
                tvParts.Nodes.Clear();
                tvParts.Nodes.Add(PartNode(completePartsList));
                tvParts.ExpandAll();
            });
        }

        public void FillArticlesTypeTree(HN_PL_PartsTypesContainer partsTypesContainer)
        {
            Quietly(() =>
            {
                tvArticleTypes.Nodes.Clear();
                foreach (HN_PL_PartTypeContainer container in partsTypesContainer.Containers)
                {
                    // An empty or null article type gets its own caption;
                    // CreatePartsListWithArticleTypes puts parts with no article type into a
                    // container whose type is "".
                    tvArticleTypes.Nodes.Add(new TreeNode(string.IsNullOrEmpty(container.ArticleType) ? "__Without article type" : container.ArticleType) { Tag = container });
                }
            });
        }

        /// <summary>
        /// Each node's check is set from whether its tag is in the list, so nodes not listed are
        /// unchecked.
        /// </summary>
        public void UpdateSelectionOnPartListTree(List<HN_PL_Part> selectedParts)
        {
            Quietly(() => Check(tvParts.Nodes, selectedParts));
        }

        public void UpdateSelectionOnArticleTypesTree(List<HN_PL_PartTypeContainer> selectedContainers)
        {
            Quietly(() => Check(tvArticleTypes.Nodes, selectedContainers));
        }

        /// <summary>
        /// Left empty: this dialog draws no construction view.
        /// </summary>
        public void UpdateSelectionOnConstructionView(List<HN_PL_GraphicRepresentation> graphicRepresentations)
        {
        }

        public void UpdateAccumulatedMode(bool accumulatedMode)
        {
            Quietly(() => cbAccumulated.Checked = accumulatedMode);
        }

        public void UpdateTypes(List<IHN_PartList_Table> tables, E_PartListTable selectedType)
        {
            Quietly(() =>
            {
                lbTypes.Items.Clear();
                foreach (IHN_PartList_Table table in tables)
                {
                    // The table is added with its Visible flag as the check state; the entry whose
                    // type equals selectedType becomes the selection, and if none matches nothing
                    // is selected.
                    int index = lbTypes.Items.Add(new TableEntry(table.Type), table.Visible);
                    if (table.Type == selectedType)
                    {
                        lbTypes.SelectedIndex = index;
                    }
                }
            });
        }

        public void UpdateGridContent(IHN_PartList_Table table)
        {
            // A null table sets the data source to null, which empties the grid.
            Quietly(() => dgvOutput.DataSource = table?.GetRows());
        }

        /// <summary>
        /// The configuration pointer is passed straight to Module1.PartsListConfiguration_Edit, and
        /// its result is returned as is.
        /// </summary>
        public bool EditConfiguration(H_PartsListInDGConfiguration* configuration)
        {
            return global::Module1.PartsListConfiguration_Edit(configuration);
        }

        #endregion

        private static Button NewButton(string name, string text, EventHandler click)
        {
            Button button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        private static TreeNode PartNode(HN_PL_Part part)
        {
            TreeNode node = new TreeNode(part.Name ?? "") { Tag = part };
            foreach (HN_PL_Part child in part.GetChildrenParts())
            {
                node.Nodes.Add(PartNode(child));
            }
            return node;
        }

        /// <summary>Changes made here to show the presenter's state raise no event back.</summary>
        private void Quietly(Action change)
        {
            bool updating = m_bUpdating;
            m_bUpdating = true;
            try
            {
                change();
            }
            finally
            {
                m_bUpdating = updating;
            }
        }

        /// <summary>
        /// Forwards a user event to the presenter unless the change came from an update the
        /// presenter pushed.
        /// </summary>
        private void Raise<T>(Action<T> handler, T value)
        {
            if (!m_bUpdating)
            {
                handler?.Invoke(value);
            }
        }

        /// <summary>
        /// Walks the tree depth first with each parent ahead of its children; children are searched
        /// even when their parent is unchecked, and every tag is cast to T.
        /// </summary>
        private static List<T> CheckedTags<T>(TreeNodeCollection nodes)
        {
            List<T> tags = new List<T>();
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    tags.Add((T)node.Tag);
                }
                tags.AddRange(CheckedTags<T>(node.Nodes));
            }
            return tags;
        }

        /// <summary>
        /// Contains compares tags with Equals; setting Checked raises AfterCheck, which the callers
        /// suppress by running this inside Quietly.
        /// </summary>
        private static void Check(TreeNodeCollection nodes, IList selected)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = selected.Contains(node.Tag);
                Check(node.Nodes, selected);
            }
        }

        /// <summary>An output table in the list of tables.</summary>
        private sealed class TableEntry
        {
            public TableEntry(E_PartListTable type)
            {
                Type = type;
            }

            public E_PartListTable Type { get; }

            /// <summary>
            /// This text is what the CheckedListBox shows; leading underscores of the enum name are
            /// dropped before the "__" prefix, so "_Parts" and "Parts" both show as "__Parts".
            /// </summary>
            public override string ToString()
            {
                return "__" + Type.ToString().TrimStart('_');
            }
        }
    }
}
