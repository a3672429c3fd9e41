/*
 * Lets the user build an ordered list of export entries by copying cost lines from a
 * calculation-table tree and discount lines from a list into a right-hand list view. Each copy
 * carries the source's Text and Tag. The add handlers insert after the first selected export
 * entry, or append when nothing is selected. Two search boxes rebuild the tree and the discount
 * list from the stored full sets, so m_CalcTableParents and m_Discounts must be filled before
 * searching. Selection handlers enable the add, remove and move buttons, and tab-page clicks swap
 * tooltips and show or hide the tree-only add buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Velranex
{
    public partial class Dlg_WF_ExcelHeaderDefinition : Form
    {
        unsafe private H_CostList* m_pCalcTable;
        unsafe private H_ExcelHeader* m_excel_header;
        /// <summary>
        /// Full discount list. The search handler clears lvDiscounts and re-adds the matching items
        /// from here, so items that don't match are held only in this list.
        /// </summary>
        private List<ListViewItem> m_Discounts;
        /// <summary>
        /// Unfiltered root nodes of the cost tree. With an empty search they are put back into
        /// tvCalcTable as they are; otherwise filtered copies are built from them.
        /// </summary>
        private List<TreeNode> m_CalcTableParents;
        private List<TreeNode> m_CalcTableNodes;
        /// <summary>
        /// Entries that the add under way has put after the selected export entry, so the next one
        /// goes after them and a cost line and its subgroups keep the tree's order.
        /// </summary>
        private int m_AddedEntries;

        /// <summary>
        /// Tooltip texts set in Translate and reapplied to bAdd and bRemove by the tab-page click
        /// handlers, so the two buttons' hints follow the tab that was clicked.
        /// </summary>
        private string mpAddCostButTooltipTxt;
        private string mpRemoveCostButTooltipTxt;
        private string mpAddDiscButTooltipTxt;
        private string mpRemoveDiscButTooltipTxt;
        private IContainer components;
        private ListView lvDiscounts;
        private TreeView tvCalcTable;
        private ListView lvExportEntries;
        private ColumnHeader chDiscounts;
        private ColumnHeader chEntries;
        private Button bAdd;
        private Button bRemove;
        private Button bUp;
        private Button bDown;
        private Button bOK;
        private Button bCancel;
        private Panel panelMain;
        private Label lChooseDescription;
        private Label lEntriesDescription;
        private Label lSearchCalcTable;
        private Panel panelBar;
        private TextBox tbSearchDiscounts;
        private TextBox tbSearchCalcTable;
        private SplitContainer leftSplitContainer;
        private SplitContainer middleAndRightSplitContainer;
        private Panel addRemPanel;
        private Button mAddAllItemsButton;
        private Button mAddWithSubItemsButton;
        private TabControl tcCalcAndDiscounts;
        private TabPage tiCalculationTable;
        private TabPage tiDiscounts;
        private ToolTip toolTip1;
        private Label lSeachDiscounts;

        /// <summary>
        /// Reads texts from two translation tables and disposes both at the end. One table supplies
        /// button captions and tooltips, the other this dialog's labels, tab captions and title.
        /// The cost and discount tooltip texts are kept in fields because the tab handlers switch
        /// between them later.
        /// </summary>
        private void Translate()
        {
            HN_Translation aTranslationSpecial = new HN_Translation("WF_EXCELDE");
            HN_Translation aTranslationButton = new HN_Translation("BUTT_TXT");
            if (aTranslationButton != null)
            {
                this.bOK.Text = aTranslationButton.TransMess(1, "__OK");
                this.bCancel.Text = aTranslationButton.TransMess(2, "__Cancel");

                toolTip1.SetToolTip(this.mAddAllItemsButton, aTranslationButton.TransMess(102, "_Add all cost lines"));
                toolTip1.SetToolTip(this.mAddWithSubItemsButton, aTranslationButton.TransMess(103, "_Add selected cost line with all subgroups"));

                mpAddCostButTooltipTxt = aTranslationButton.TransMess(98, "_Add selected cost line");
                mpAddDiscButTooltipTxt = aTranslationButton.TransMess(99, "_Add selected discount line(s)");
                mpRemoveCostButTooltipTxt = aTranslationButton.TransMess(100, "_Remove selected cost line");
                mpRemoveDiscButTooltipTxt = aTranslationButton.TransMess(101, "_Remove selected discount line(s)");

                toolTip1.SetToolTip(this.bAdd, mpAddCostButTooltipTxt);
                toolTip1.SetToolTip(this.bRemove, mpRemoveCostButTooltipTxt);
            }

            aTranslationSpecial.SafeSetLabelText(this.lChooseDescription, 0);
            aTranslationSpecial.SafeSetLabelText(this.lEntriesDescription, 4);
            aTranslationSpecial.SafeSetLabelText(this.lSeachDiscounts, 3);
            aTranslationSpecial.SafeSetLabelText(this.lSearchCalcTable, 3);

            aTranslationSpecial.SafeSetTabPageText(this.tcCalcAndDiscounts.TabPages[0], 1);
            aTranslationSpecial.SafeSetTabPageText(this.tcCalcAndDiscounts.TabPages[1], 2);

            aTranslationSpecial.SafeSetFormText(this, 5);

            if (aTranslationButton != null)
                aTranslationButton.Dispose();

            if (aTranslationSpecial != null)
                aTranslationSpecial.Dispose();
        }

        /// <summary>
        /// Builds a filtered copy of a subtree under parentCopy and returns whether anything
        /// matched. A child is copied, with its Tag, when its own text contains the search text
        /// ignoring case, or when one of its descendants does. Under it, only the matching branches
        /// are kept. Example: searching "oil" below a root A with child B "Oil pump" and grandchild
        /// C keeps B and drops C unless C matches. The search text is read from tbSearchCalcTable
        /// directly.
        /// </summary>
        private bool SearchNodeChildren(TreeNodeCollection children, TreeNode parentCopy)
        {
            bool lFoundInChildren = false;
            foreach (TreeNode child in children)
            {
                TreeNode childCopy = new TreeNode(child.Text);
                childCopy.Tag = child.Tag;
                // Recursing first fills childCopy with its matching descendants before deciding
                // whether childCopy itself is kept.
                bool lFound = SearchNodeChildren(child.Nodes, childCopy);
                bool lFoundDirectly = childCopy.Text.IndexOf(tbSearchCalcTable.Text, StringComparison.OrdinalIgnoreCase) >= 0;

                if (lFound || lFoundDirectly)
                {
                    parentCopy.Nodes.Add(childCopy);
                    lFoundInChildren = true;
                }
            }

            return lFoundInChildren;
        }

        /// <summary>
        /// Copies one tree node's Text and Tag to a new export entry. When an export entry is
        /// selected, m_AddedEntries is used and then increased, so repeated calls within one add
        /// operation form a run after the selection; callers reset it to 0 before a run. With
        /// nothing selected, entries are appended and the counter stays unchanged.
        /// </summary>
        private void AddNode(TreeNode ipFromNode)
        {
            if (ipFromNode != null)
            {
                FillAddButtonUpWithItems();

                ListViewItem lpListItem = new ListViewItem(ipFromNode.Text);
                lpListItem.Tag = ipFromNode.Tag;

                if (lvExportEntries.SelectedItems.Count > 0)
                {
                    // A new entry goes after the first selected export entry and the entries this add
                    // put there before it, or at the end when nothing is selected. With index 2
                    // selected, a line and its two subgroups are inserted at 3, 4 and 5.
                    int lListIndex = lvExportEntries.SelectedItems[0].Index + 1 + m_AddedEntries++;
                    lvExportEntries.Items.Insert(lListIndex, lpListItem);
                }
                else
                    lvExportEntries.Items.Add(lpListItem);  

                lpListItem.EnsureVisible();
            }
        }

        /// <summary>
        /// Adds the node, then its children depth first. A null node adds nothing, which covers a
        /// click with no tree selection.
        /// </summary>
        private void AddNodeWithRecursiveChildren(TreeNode ipFromNode)
        {
            if (ipFromNode != null)
            {
                AddNode(ipFromNode);
                // Each call inserts after the entry added by the previous call, so subgroups follow
                // their line in the tree's order.
                for(int i = 0, size = ipFromNode.Nodes.Count; i < size; i++)
                    AddNodeWithRecursiveChildren(ipFromNode.Nodes[i]);
            }
        }

        /// <summary>
        /// On the calculation tab this hands off to OnAddItemOnlyClick. On the discount tab all
        /// selected discount lines are copied. When an export entry is selected, they are inserted
        /// one after another starting right after it, so they keep their order from lvDiscounts;
        /// otherwise they are appended.
        /// </summary>
        private void bAdd_Click(object sender, EventArgs e)
        {
            if(tcCalcAndDiscounts.SelectedIndex == 0)
            {
                OnAddItemOnlyClick(sender, e);
                return;
            }
            else if (tcCalcAndDiscounts.SelectedIndex == 1 && lvDiscounts.SelectedItems.Count > 0)
            {
                if (lvExportEntries.SelectedItems.Count > 0)
                {
                    int lListIndex = lvExportEntries.SelectedItems[0].Index + 1;
                    foreach (ListViewItem lpListItemFrom in lvDiscounts.SelectedItems)
                    {
                        ListViewItem lpListItem = new ListViewItem(lpListItemFrom.Text);
                        lpListItem.Tag = lpListItemFrom.Tag;
                        lvExportEntries.Items.Insert(lListIndex++, lpListItem);
                        lpListItem.EnsureVisible();
                    }
                }    
                else
                {
                    foreach (ListViewItem lpListItemFrom in lvDiscounts.SelectedItems)
                    {
                        ListViewItem lpListItem = new ListViewItem(lpListItemFrom.Text);
                        lpListItem.Tag = lpListItemFrom.Tag;
                        lvExportEntries.Items.Add(lpListItem);
                        lpListItem.EnsureVisible();
                    }
                }            
            }
        }

        /// <summary>
        /// Rebuilds the tree between BeginUpdate and EndUpdate so it repaints once. A non-empty
        /// search adds filtered copies of each root that matches or has a matching descendant, then
        /// expands them all and scrolls to the first. An empty search puts back the stored root
        /// nodes themselves, so the unfiltered tree holds the stored objects, not copies.
        /// </summary>
        private void tbSearchCalcTable_TextChanged(object sender, EventArgs e)
        {
            tvCalcTable.BeginUpdate();
            tvCalcTable.Nodes.Clear();

            string lSearchedString = tbSearchCalcTable.Text;
            if(lSearchedString.Length > 0)
            {
                foreach (TreeNode ipFromNode in m_CalcTableParents)
                {
                    TreeNode ipToNode = new TreeNode(ipFromNode.Text);
                    ipToNode.Tag = ipFromNode.Tag;
                    bool lFound = SearchNodeChildren(ipFromNode.Nodes, ipToNode);
                    bool lDirectFound = ipToNode.Text.IndexOf(lSearchedString, StringComparison.OrdinalIgnoreCase) >= 0;
                    if(lFound || lDirectFound)
                        tvCalcTable.Nodes.Add(ipToNode);
                }
                tvCalcTable.ExpandAll();

                // The check avoids indexing an empty tree when nothing matches.
                if (tvCalcTable.Nodes.Count > 0)
                    tvCalcTable.Nodes[0].EnsureVisible();
            }
            else
            {
                foreach (var ipCopy in m_CalcTableParents)
                    tvCalcTable.Nodes.Add(ipCopy);
            }

            tvCalcTable.EndUpdate();
        }

        /// <summary>
        /// Same filtering as the tree, on a flat list: a case-insensitive substring test on each
        /// stored item's Text. After the list is cleared, the stored items themselves are added,
        /// not copies.
        /// </summary>
        private void tbSearchDiscounts_TextChanged(object sender, EventArgs e)
        {
            lvDiscounts.BeginUpdate();
            lvDiscounts.Items.Clear();

            string lSearchedString = tbSearchDiscounts.Text;
            if (lSearchedString.Length > 0)
            {
                foreach (ListViewItem ipFromNode in m_Discounts)
                {
                    if(ipFromNode.Text.IndexOf(lSearchedString, StringComparison.OrdinalIgnoreCase) >= 0)
                        lvDiscounts.Items.Add(ipFromNode);
                }
            }
            else
            {
                foreach (var ipCopy in m_Discounts)
                    lvDiscounts.Items.Add(ipCopy);
            }

            lvDiscounts.EndUpdate();
        }

        /// <summary>
        /// Up is enabled unless the entry at SelectedIndices[0] is at the top. Down is enabled
        /// unless the entry at the last position of SelectedIndices is at the bottom. Example: with
        /// 5 entries and SelectedIndices holding 1 and 4, Up is on and Down is off.
        /// </summary>
        private void lvExportEntries_SelectedIndexChanged(object sender, EventArgs e)
        {
            int lSelectedCount = lvExportEntries.SelectedItems.Count;
            if(lSelectedCount > 0)
            {
                int lLastSelectedIndex = lvExportEntries.SelectedIndices[0];
                int lLastEntryIndex = lvExportEntries.SelectedIndices[lSelectedCount - 1];
                bUp.Enabled = (lLastSelectedIndex != 0) ? true : false;
                bDown.Enabled = (lLastEntryIndex != lvExportEntries.Items.Count - 1) ? true : false;
                bRemove.Enabled = true;
            }
            else
            {
                bUp.Enabled = false;
                bDown.Enabled = false;
                bRemove.Enabled = false;
            }
        }

        /// <summary>
        /// Only the discount selection drives bAdd here; tvCalcTable_AfterSelect sets it for the
        /// tree.
        /// </summary>
        private void lvDiscounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvDiscounts.SelectedItems.Count > 0)
                this.bAdd.Enabled = true;
            else
                this.bAdd.Enabled = false;
        }

        /// <summary>
        /// Selecting a tree node enables all three add buttons.
        /// </summary>
        private void tvCalcTable_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvCalcTable.SelectedNode != null)
            {
                this.bAdd.Enabled = true;
                this.mAddWithSubItemsButton.Enabled = true;
                this.mAddAllItemsButton.Enabled = true;
            }
            else
            {
                mAddWithSubItemsButton.Enabled = false;
                mAddAllItemsButton.Enabled = false;
            }
        }

        /// <summary>
        /// Escape and Return are routed to the Cancel and OK buttons' clicks, so the same handlers
        /// and DialogResult apply.
        /// </summary>
        private void Dlg_WF_ExcelHeaderDefinition_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                bCancel.PerformClick();
            else if (e.KeyCode == Keys.Return)
                bOK.PerformClick();
        }

        /// <summary>
        /// Adds every root currently shown in tvCalcTable with all its descendants, so while a
        /// search is active only the filtered copies are added. Resetting m_AddedEntries starts a
        /// new run: with index 2 selected and roots R1 (child c) and R2, the entries go to 3, 4 and
        /// 5 in that order.
        /// </summary>
        void OnAddAllClick(Object sender, EventArgs e)
        {
            if (tcCalcAndDiscounts.SelectedIndex == 0)
            {
                FillAddButtonUpWithItems();
                m_AddedEntries = 0;
                for (int i = 0, size = tvCalcTable.Nodes.Count; i < size; i++)
                    AddNodeWithRecursiveChildren(tvCalcTable.Nodes[i]);
            }
        }

        /// <summary>
        /// Adds only the selected tree node, without subgroups, right after the first selected
        /// export entry or at the end; it does not use m_AddedEntries. The discount branch matches
        /// the one in bAdd_Click.
        /// </summary>
        void OnAddItemOnlyClick(Object sender, EventArgs e)
        {
            if (tcCalcAndDiscounts.SelectedIndex == 0 &&
                tvCalcTable.SelectedNode != null)
            {
                FillAddButtonUpWithItems();

                ListViewItem lpListItem = new ListViewItem(tvCalcTable.SelectedNode.Text);
                lpListItem.Tag = tvCalcTable.SelectedNode.Tag;

                if (lvExportEntries.SelectedItems.Count > 0)
                {
                    int lListIndex = lvExportEntries.SelectedItems[0].Index + 1;
                    lvExportEntries.Items.Insert(lListIndex, lpListItem);
                }
                else
                    lvExportEntries.Items.Add(lpListItem);                 

                lpListItem.EnsureVisible();
            }
            else if (tcCalcAndDiscounts.SelectedIndex == 1 &&
                    lvDiscounts.SelectedItems.Count > 0)
            {
                if (lvExportEntries.SelectedItems.Count > 0)
                {
                    int lListIndex = lvExportEntries.SelectedItems[0].Index + 1;
                    foreach (ListViewItem lpListItemFrom in lvDiscounts.SelectedItems)
                    {
                        ListViewItem lpListItem = new ListViewItem(lpListItemFrom.Text);
                        lpListItem.Tag = lpListItemFrom.Tag;
                        lvExportEntries.Items.Insert(lListIndex++, lpListItem);
                        lpListItem.EnsureVisible();
                    }
                }    
                else
                {
                    foreach (ListViewItem lpListItemFrom in lvDiscounts.SelectedItems)
                    {
                        ListViewItem lpListItem = new ListViewItem(lpListItemFrom.Text);
                        lpListItem.Tag = lpListItemFrom.Tag;
                        lvExportEntries.Items.Add(lpListItem);
                        lpListItem.EnsureVisible();
                    }
                }                               
            }
        }

        /// <summary>
        /// Resets the run counter, then adds the selected node and all its subgroups. A null
        /// selection adds nothing.
        /// </summary>
        void OnAddAllChildrenClick(Object sender, EventArgs e)
        {
            if (tcCalcAndDiscounts.SelectedIndex == 0)
            {
                FillAddButtonUpWithItems();
                m_AddedEntries = 0;
                AddNodeWithRecursiveChildren(tvCalcTable.SelectedNode);
            }
        }

        /// <summary>
        /// Wired to the calculation tab page's Click. Restores the cost tooltips and shows the two
        /// tree-only add buttons, enabled only when a node is selected.
        /// </summary>
        void OnCalcSchemaTabClick(Object sender, EventArgs e)
        {
            toolTip1.SetToolTip(this.bAdd, mpAddCostButTooltipTxt);
            toolTip1.SetToolTip(this.bRemove, mpRemoveCostButTooltipTxt);

            if (tvCalcTable.SelectedNode == null)
            {
                this.mAddWithSubItemsButton.Enabled = false;
                this.mAddAllItemsButton.Enabled = false;
            }
            else
            {
                this.mAddWithSubItemsButton.Enabled = true;
                this.mAddAllItemsButton.Enabled = true;
            }

            this.mAddAllItemsButton.Visible = true;
            this.mAddWithSubItemsButton.Visible = true;
        }

        /// <summary>
        /// Wired to the discount tab page's Click. Switches to the discount tooltips and hides the
        /// tree-only add buttons, whose handlers act only on tab 0.
        /// </summary>
        void OnDiscListTabClick(Object sender, EventArgs e)
        {
            toolTip1.SetToolTip(this.bAdd, mpAddDiscButTooltipTxt);
            toolTip1.SetToolTip(this.bRemove, mpRemoveDiscButTooltipTxt);

            this.mAddAllItemsButton.Visible = false;
            this.mAddWithSubItemsButton.Visible = false;
        }

        // Follow code is from designer and shouldn't be edited

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Dlg_WF_ExcelHeaderDefinition));
            this.tvCalcTable = new TreeView();
            this.lvDiscounts = new ListView();
            this.chDiscounts = new ColumnHeader();
            this.lvExportEntries = new ListView();
            this.chEntries = new ColumnHeader();
            this.bAdd = new Button();
            this.bRemove = new Button();
            this.bUp = new Button();
            this.bDown = new Button();
            this.bOK = new Button();
            this.bCancel = new Button();
            this.panelMain = new Panel();
            this.leftSplitContainer = new SplitContainer();
            this.tcCalcAndDiscounts = new TabControl();
            this.tiCalculationTable = new TabPage();
            this.tbSearchCalcTable = new TextBox();
            this.lSearchCalcTable = new Label();
            this.tiDiscounts = new TabPage();
            this.tbSearchDiscounts = new TextBox();
            this.lSeachDiscounts = new Label();
            this.lChooseDescription = new Label();
            this.middleAndRightSplitContainer = new SplitContainer();
            this.addRemPanel = new Panel();
            this.mAddAllItemsButton = new Button();
            this.mAddWithSubItemsButton = new Button();
            this.lEntriesDescription = new Label();
            this.panelBar = new Panel();
            this.toolTip1 = new ToolTip(this.components);
            this.panelMain.SuspendLayout();
            ((ISupportInitialize) (this.leftSplitContainer)).BeginInit();
            this.leftSplitContainer.Panel1.SuspendLayout();
            this.leftSplitContainer.Panel2.SuspendLayout();
            this.leftSplitContainer.SuspendLayout();
            this.tcCalcAndDiscounts.SuspendLayout();
            this.tiCalculationTable.SuspendLayout();
            this.tiDiscounts.SuspendLayout();
            ((ISupportInitialize) (this.middleAndRightSplitContainer)).BeginInit();
            this.middleAndRightSplitContainer.Panel1.SuspendLayout();
            this.middleAndRightSplitContainer.Panel2.SuspendLayout();
            this.middleAndRightSplitContainer.SuspendLayout();
            this.addRemPanel.SuspendLayout();
            this.panelBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvCalcTable
            // 
            this.tvCalcTable.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right));
            this.tvCalcTable.ForeColor = SystemColors.WindowText;
            this.tvCalcTable.FullRowSelect = true;
            this.tvCalcTable.HideSelection = false;
            this.tvCalcTable.Location = new System.Drawing.Point(0, 44);
            this.tvCalcTable.Name = "tvCalcTable";
            this.tvCalcTable.Size = new System.Drawing.Size(302, 487);
            this.tvCalcTable.TabIndex = 0;
            this.tvCalcTable.AfterSelect += new TreeViewEventHandler(this.tvCalcTable_AfterSelect);
            // 
            // lvDiscounts
            // 
            this.lvDiscounts.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right));
            this.lvDiscounts.Columns.AddRange(new[] {
            this.chDiscounts});
            this.lvDiscounts.ForeColor = SystemColors.WindowText;
            this.lvDiscounts.FullRowSelect = true;
            this.lvDiscounts.HeaderStyle = ColumnHeaderStyle.None;
            this.lvDiscounts.HideSelection = false;
            this.lvDiscounts.Location = new System.Drawing.Point(6, 44);
            this.lvDiscounts.Name = "lvDiscounts";
            this.lvDiscounts.Size = new System.Drawing.Size(298, 481);
            this.lvDiscounts.TabIndex = 1;
            this.lvDiscounts.UseCompatibleStateImageBehavior = false;
            this.lvDiscounts.View = View.Details;
            this.lvDiscounts.SelectedIndexChanged += new EventHandler(this.lvDiscounts_SelectedIndexChanged);
            // 
            // chDiscounts
            // 
            this.chDiscounts.Text = "_Discounts";
            this.chDiscounts.Width = 310;
            // 
            // lvExportEntries
            // 
            this.lvExportEntries.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right));
            this.lvExportEntries.Columns.AddRange(new[] {
            this.chEntries});
            this.lvExportEntries.ForeColor = SystemColors.WindowText;
            this.lvExportEntries.FullRowSelect = true;
            this.lvExportEntries.HeaderStyle = ColumnHeaderStyle.None;
            this.lvExportEntries.HideSelection = false;
            this.lvExportEntries.Location = new System.Drawing.Point(3, 30);
            this.lvExportEntries.Name = "lvExportEntries";
            this.lvExportEntries.RightToLeftLayout = true;
            this.lvExportEntries.Size = new System.Drawing.Size(329, 557);
            this.lvExportEntries.TabIndex = 23;
            this.lvExportEntries.UseCompatibleStateImageBehavior = false;
            this.lvExportEntries.View = View.Details;
            this.lvExportEntries.SelectedIndexChanged += new EventHandler(this.lvExportEntries_SelectedIndexChanged);
            // 
            // chEntries
            // 
            this.chEntries.Text = "_Exported Entries";
            this.chEntries.Width = 284;
            // 
            // bAdd
            // 
            this.bAdd.AccessibleRole = AccessibleRole.PushButton;
            this.bAdd.BackColor = System.Drawing.Color.Transparent;
            this.bAdd.Enabled = false;
            this.bAdd.Image = ((System.Drawing.Image) (resources.GetObject("bAdd.Image")));
            this.bAdd.Location = new System.Drawing.Point(0, 76);
            this.bAdd.Name = "bAdd";
            this.bAdd.Padding = new Padding(2);
            this.bAdd.Size = new System.Drawing.Size(90, 32);
            this.bAdd.TabIndex = 29;
            this.bAdd.Text = ">>";
            this.bAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bAdd.UseVisualStyleBackColor = false;
            this.bAdd.Click += new EventHandler(this.bAdd_Click);
            // 
            // bRemove
            // 
            this.bRemove.AccessibleRole = AccessibleRole.PushButton;
            this.bRemove.BackColor = System.Drawing.Color.Transparent;
            this.bRemove.Enabled = false;
            this.bRemove.Location = new System.Drawing.Point(0, 137);
            this.bRemove.Name = "bRemove";
            this.bRemove.Padding = new Padding(2, 0, 2, 0);
            this.bRemove.Size = new System.Drawing.Size(90, 32);
            this.bRemove.TabIndex = 30;
            this.bRemove.Text = "<<";
            this.bRemove.UseVisualStyleBackColor = false;
            this.bRemove.Click += new EventHandler(this.bRemove_Click);
            // 
            // bUp
            // 
            this.bUp.AccessibleRole = AccessibleRole.PushButton;
            this.bUp.Anchor = AnchorStyles.Right;
            this.bUp.BackColor = System.Drawing.Color.Transparent;
            this.bUp.Enabled = false;
            this.bUp.Location = new System.Drawing.Point(338, 271);
            this.bUp.Name = "bUp";
            this.bUp.Size = new System.Drawing.Size(30, 30);
            this.bUp.TabIndex = 31;
            this.bUp.Text = " ▲";
            this.bUp.TextImageRelation = TextImageRelation.ImageAboveText;
            this.bUp.UseVisualStyleBackColor = false;
            this.bUp.Click += new EventHandler(this.bUp_Click);
            // 
            // bDown
            // 
            this.bDown.AccessibleRole = AccessibleRole.PushButton;
            this.bDown.Anchor = AnchorStyles.Right;
            this.bDown.BackColor = System.Drawing.Color.Transparent;
            this.bDown.Enabled = false;
            this.bDown.Location = new System.Drawing.Point(338, 307);
            this.bDown.Name = "bDown";
            this.bDown.Size = new System.Drawing.Size(30, 30);
            this.bDown.TabIndex = 32;
            this.bDown.Text = " ▼";
            this.bDown.TextImageRelation = TextImageRelation.ImageAboveText;
            this.bDown.UseVisualStyleBackColor = false;
            this.bDown.Click += new EventHandler(this.bDown_Click);
            // 
            // bOK
            // 
            this.bOK.AccessibleRole = AccessibleRole.PushButton;
            this.bOK.Anchor = AnchorStyles.Right;
            this.bOK.BackColor = System.Drawing.Color.Transparent;
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(634, 6);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(77, 23);
            this.bOK.TabIndex = 33;
            this.bOK.Text = "_OK";
            this.bOK.UseVisualStyleBackColor = false;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.AccessibleRole = AccessibleRole.PushButton;
            this.bCancel.Anchor = AnchorStyles.Right;
            this.bCancel.BackColor = System.Drawing.Color.Transparent;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(718, 6);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(77, 23);
            this.bCancel.TabIndex = 34;
            this.bCancel.Text = "_Cancel";
            this.bCancel.UseVisualStyleBackColor = false;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.leftSplitContainer);
            this.panelMain.Controls.Add(this.panelBar);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(804, 625);
            this.panelMain.TabIndex = 35;
            // 
            // leftSplitContainer
            // 
            this.leftSplitContainer.Dock = DockStyle.Fill;
            this.leftSplitContainer.IsSplitterFixed = true;
            this.leftSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.leftSplitContainer.Name = "leftSplitContainer";
            // 
            // leftSplitContainer.Panel1
            // 
            this.leftSplitContainer.Panel1.Controls.Add(this.tcCalcAndDiscounts);
            this.leftSplitContainer.Panel1.Controls.Add(this.lChooseDescription);
            // 
            // leftSplitContainer.Panel2
            // 
            this.leftSplitContainer.Panel2.Controls.Add(this.middleAndRightSplitContainer);
            this.leftSplitContainer.Size = new System.Drawing.Size(804, 590);
            this.leftSplitContainer.SplitterDistance = 321;
            this.leftSplitContainer.SplitterWidth = 1;
            this.leftSplitContainer.TabIndex = 48;
            // 
            // tcCalcAndDiscounts
            // 
            this.tcCalcAndDiscounts.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right));
            this.tcCalcAndDiscounts.Controls.Add(this.tiCalculationTable);
            this.tcCalcAndDiscounts.Controls.Add(this.tiDiscounts);
            this.tcCalcAndDiscounts.Location = new System.Drawing.Point(3, 30);
            this.tcCalcAndDiscounts.Name = "tcCalcAndDiscounts";
            this.tcCalcAndDiscounts.SelectedIndex = 0;
            this.tcCalcAndDiscounts.Size = new System.Drawing.Size(313, 557);
            this.tcCalcAndDiscounts.TabIndex = 38;
            // 
            // tiCalculationTable
            // 
            this.tiCalculationTable.Controls.Add(this.tbSearchCalcTable);
            this.tiCalculationTable.Controls.Add(this.lSearchCalcTable);
            this.tiCalculationTable.Controls.Add(this.tvCalcTable);
            this.tiCalculationTable.Location = new System.Drawing.Point(4, 22);
            this.tiCalculationTable.Name = "tiCalculationTable";
            this.tiCalculationTable.Padding = new Padding(3);
            this.tiCalculationTable.Size = new System.Drawing.Size(305, 531);
            this.tiCalculationTable.TabIndex = 0;
            this.tiCalculationTable.Text = "_Calculation Table";
            this.tiCalculationTable.UseVisualStyleBackColor = true;
            this.tiCalculationTable.Click += new EventHandler(this.OnCalcSchemaTabClick);
            // 
            // tbSearchCalcTable
            // 
            this.tbSearchCalcTable.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right));
            this.tbSearchCalcTable.BackColor = SystemColors.Window;
            this.tbSearchCalcTable.ForeColor = SystemColors.WindowText;
            this.tbSearchCalcTable.Location = new System.Drawing.Point(3, 21);
            this.tbSearchCalcTable.Name = "tbSearchCalcTable";
            this.tbSearchCalcTable.Size = new System.Drawing.Size(299, 20);
            this.tbSearchCalcTable.TabIndex = 45;
            this.tbSearchCalcTable.TextChanged += new EventHandler(this.tbSearchCalcTable_TextChanged);
            // 
            // lSearchCalcTable
            // 
            this.lSearchCalcTable.BackColor = System.Drawing.Color.Transparent;
            this.lSearchCalcTable.ForeColor = SystemColors.WindowText;
            this.lSearchCalcTable.Location = new System.Drawing.Point(6, 3);
            this.lSearchCalcTable.Name = "lSearchCalcTable";
            this.lSearchCalcTable.RightToLeft = RightToLeft.No;
            this.lSearchCalcTable.Size = new System.Drawing.Size(314, 11);
            this.lSearchCalcTable.TabIndex = 39;
            this.lSearchCalcTable.Text = "_Search:";
            // 
            // tiDiscounts
            // 
            this.tiDiscounts.Controls.Add(this.tbSearchDiscounts);
            this.tiDiscounts.Controls.Add(this.lSeachDiscounts);
            this.tiDiscounts.Controls.Add(this.lvDiscounts);
            this.tiDiscounts.Location = new System.Drawing.Point(4, 22);
            this.tiDiscounts.Name = "tiDiscounts";
            this.tiDiscounts.Padding = new Padding(3);
            this.tiDiscounts.Size = new System.Drawing.Size(305, 531);
            this.tiDiscounts.TabIndex = 1;
            this.tiDiscounts.Text = "_Discounts";
            this.tiDiscounts.UseVisualStyleBackColor = true;
            this.tiDiscounts.Click += new EventHandler(this.OnDiscListTabClick);
            // 
            // tbSearchDiscounts
            // 
            this.tbSearchDiscounts.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right));
            this.tbSearchDiscounts.BackColor = SystemColors.Window;
            this.tbSearchDiscounts.ForeColor = SystemColors.WindowText;
            this.tbSearchDiscounts.Location = new System.Drawing.Point(6, 20);
            this.tbSearchDiscounts.Name = "tbSearchDiscounts";
            this.tbSearchDiscounts.Size = new System.Drawing.Size(298, 20);
            this.tbSearchDiscounts.TabIndex = 45;
            this.tbSearchDiscounts.TextChanged += new EventHandler(this.tbSearchDiscounts_TextChanged);
            // 
            // lSeachDiscounts
            // 
            this.lSeachDiscounts.BackColor = System.Drawing.Color.Transparent;
            this.lSeachDiscounts.ForeColor = SystemColors.WindowText;
            this.lSeachDiscounts.Location = new System.Drawing.Point(6, 3);
            this.lSeachDiscounts.Name = "lSeachDiscounts";
            this.lSeachDiscounts.RightToLeft = RightToLeft.No;
            this.lSeachDiscounts.Size = new System.Drawing.Size(314, 11);
            this.lSeachDiscounts.TabIndex = 38;
            this.lSeachDiscounts.Text = "_Search:";
            // 
            // lChooseDescription
            // 
            this.lChooseDescription.BackColor = System.Drawing.Color.Transparent;
            this.lChooseDescription.Dock = DockStyle.Top;
            this.lChooseDescription.ForeColor = SystemColors.WindowText;
            this.lChooseDescription.Location = new System.Drawing.Point(0, 0);
            this.lChooseDescription.Name = "lChooseDescription";
            this.lChooseDescription.Size = new System.Drawing.Size(321, 27);
            this.lChooseDescription.TabIndex = 36;
            this.lChooseDescription.Text = "_Choose which entries you what to export from the calculation table and discounts" +
                ":";
            // 
            // middleAndRightSplitContainer
            // 
            this.middleAndRightSplitContainer.BackColor = SystemColors.Control;
            this.middleAndRightSplitContainer.Dock = DockStyle.Fill;
            this.middleAndRightSplitContainer.FixedPanel = FixedPanel.Panel1;
            this.middleAndRightSplitContainer.IsSplitterFixed = true;
            this.middleAndRightSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.middleAndRightSplitContainer.Name = "middleAndRightSplitContainer";
            // 
            // middleAndRightSplitContainer.Panel1
            // 
            this.middleAndRightSplitContainer.Panel1.BackColor = SystemColors.Window;
            this.middleAndRightSplitContainer.Panel1.Controls.Add(this.addRemPanel);
            // 
            // middleAndRightSplitContainer.Panel2
            // 
            this.middleAndRightSplitContainer.Panel2.BackColor = SystemColors.Window;
            this.middleAndRightSplitContainer.Panel2.Controls.Add(this.lEntriesDescription);
            this.middleAndRightSplitContainer.Panel2.Controls.Add(this.bDown);
            this.middleAndRightSplitContainer.Panel2.Controls.Add(this.lvExportEntries);
            this.middleAndRightSplitContainer.Panel2.Controls.Add(this.bUp);
            this.middleAndRightSplitContainer.Size = new System.Drawing.Size(482, 590);
            this.middleAndRightSplitContainer.SplitterDistance = 110;
            this.middleAndRightSplitContainer.SplitterWidth = 1;
            this.middleAndRightSplitContainer.TabIndex = 0;
            // 
            // addRemPanel
            // 
            this.addRemPanel.Anchor = ((AnchorStyles) (AnchorStyles.Left | AnchorStyles.Right));
            this.addRemPanel.Controls.Add(this.mAddAllItemsButton);
            this.addRemPanel.Controls.Add(this.bAdd);
            this.addRemPanel.Controls.Add(this.mAddWithSubItemsButton);
            this.addRemPanel.Controls.Add(this.bRemove);
            this.addRemPanel.Location = new System.Drawing.Point(9, 182);
            this.addRemPanel.Name = "addRemPanel";
            this.addRemPanel.Size = new System.Drawing.Size(90, 171);
            this.addRemPanel.TabIndex = 31;
            // 
            // mAddAllItemsButton
            // 
            this.mAddAllItemsButton.AccessibleRole = AccessibleRole.PushButton;
            this.mAddAllItemsButton.BackColor = System.Drawing.Color.Transparent;
            this.mAddAllItemsButton.Image = ((System.Drawing.Image) (resources.GetObject("mAddAllItemsButton.Image")));
            this.mAddAllItemsButton.Location = new System.Drawing.Point(0, 0);
            this.mAddAllItemsButton.Name = "mAddAllItemsButton";
            this.mAddAllItemsButton.Padding = new Padding(2, 0, 2, 0);
            this.mAddAllItemsButton.Size = new System.Drawing.Size(90, 32);
            this.mAddAllItemsButton.TabIndex = 33;
            this.mAddAllItemsButton.Text = ">>";
            this.mAddAllItemsButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mAddAllItemsButton.UseVisualStyleBackColor = false;
            this.mAddAllItemsButton.Click += new EventHandler(this.OnAddAllClick);
            // 
            // mAddWithSubItemsButton
            // 
            this.mAddWithSubItemsButton.AccessibleRole = AccessibleRole.PushButton;
            this.mAddWithSubItemsButton.BackColor = System.Drawing.Color.Transparent;
            this.mAddWithSubItemsButton.Enabled = false;
            this.mAddWithSubItemsButton.Image = ((System.Drawing.Image) (resources.GetObject("mAddWithSubItemsButton.Image")));
            this.mAddWithSubItemsButton.Location = new System.Drawing.Point(0, 38);
            this.mAddWithSubItemsButton.Name = "mAddWithSubItemsButton";
            this.mAddWithSubItemsButton.Padding = new Padding(2, 0, 2, 0);
            this.mAddWithSubItemsButton.Size = new System.Drawing.Size(90, 32);
            this.mAddWithSubItemsButton.TabIndex = 32;
            this.mAddWithSubItemsButton.Text = ">>";
            this.mAddWithSubItemsButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mAddWithSubItemsButton.UseVisualStyleBackColor = false;
            this.mAddWithSubItemsButton.Click += new EventHandler(this.OnAddAllChildrenClick);
            // 
            // lEntriesDescription
            // 
            this.lEntriesDescription.BackColor = System.Drawing.Color.Transparent;
            this.lEntriesDescription.Dock = DockStyle.Top;
            this.lEntriesDescription.ForeColor = SystemColors.WindowText;
            this.lEntriesDescription.Location = new System.Drawing.Point(0, 0);
            this.lEntriesDescription.Name = "lEntriesDescription";
            this.lEntriesDescription.RightToLeft = RightToLeft.No;
            this.lEntriesDescription.Size = new System.Drawing.Size(371, 27);
            this.lEntriesDescription.TabIndex = 35;
            this.lEntriesDescription.Text = "_Entries to be exported:";
            // 
            // panelBar
            // 
            this.panelBar.BackColor = SystemColors.Control;
            this.panelBar.Controls.Add(this.bOK);
            this.panelBar.Controls.Add(this.bCancel);
            this.panelBar.Dock = DockStyle.Bottom;
            this.panelBar.Location = new System.Drawing.Point(0, 590);
            this.panelBar.Name = "panelBar";
            this.panelBar.Size = new System.Drawing.Size(804, 35);
            this.panelBar.TabIndex = 47;
            // 
            // Dlg_WF_ExcelHeaderDefinition
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(804, 625);
            this.Controls.Add(this.panelMain);
            this.ForeColor = SystemColors.WindowText;
            this.Name = "Dlg_WF_ExcelHeaderDefinition";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "_Excel Header Definition";
            this.KeyDown += new KeyEventHandler(this.Dlg_WF_ExcelHeaderDefinition_KeyDown);
            this.panelMain.ResumeLayout(false);
            this.leftSplitContainer.Panel1.ResumeLayout(false);
            this.leftSplitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize) (this.leftSplitContainer)).EndInit();
            this.leftSplitContainer.ResumeLayout(false);
            this.tcCalcAndDiscounts.ResumeLayout(false);
            this.tiCalculationTable.ResumeLayout(false);
            this.tiCalculationTable.PerformLayout();
            this.tiDiscounts.ResumeLayout(false);
            this.tiDiscounts.PerformLayout();
            this.middleAndRightSplitContainer.Panel1.ResumeLayout(false);
            this.middleAndRightSplitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize) (this.middleAndRightSplitContainer)).EndInit();
            this.middleAndRightSplitContainer.ResumeLayout(false);
            this.addRemPanel.ResumeLayout(false);
            this.panelBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// When disposing, ReleaseNativeData runs first, and base.Dispose(true) sits in finally so
        /// the form's controls are still released if it throws. The other path only calls
        /// base.Dispose(false).
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ReleaseNativeData();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
