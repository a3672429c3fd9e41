using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Presentation.Winforms.CustomControls;
using Presentation.Winforms.UserControls;

namespace Velranex
{
    /// <summary>
    /// The job editor embedded in the main window: the job's data, its variables, its calculation
    /// table and the shortcut buttons of its sections.
    /// </summary>
    public partial class Dlg_WU_Job
    {
        private HN_Job fCurrentJob;
        private unsafe H_JobResultHandler* jobResult;
        private string calcVarChoiceNameUser = "";
        private string calcVarChoiceNameSystem = "";
        private HN_SelectItemList currenciesList = new HN_SelectItemList();
        private bool m_bCalcTableFromDb;
        private bool m_bDeactivateCheckChange;
        private string m_sWarningCaption;
        private string m_sWarningInfo;
        private Panel m_psplitContainer;
        private Panel pnlVariable;

        /// <summary>Also the constructor that the permission editor of 021 calls to read the dialog's name.</summary>
        public Dlg_WU_Job()
        {
            InitializeComponent();
            Translate();
            InitExpandablePanels();
            InitVariables();
        }

        public HN_Manager Manager => Dlg_WF_Main.Manager;

        /// <summary>The spreading and enforcement of prices works on the job's calculation table.</summary>
        public bool EnableSpreadEnforcement => CBX_CalcTableCode.SelectedIndex >= 0;

        #region IDlg_WU_ManagedAncestorEdit, HIPermission

        public virtual string GetDialogName()
        {
            return "Job";
        }

        public virtual bool HasVariables()
        {
            return true;
        }

        public virtual void InitializeEditPermissionMode()
        {
        }

        public virtual void ClearLanguageText()
        {
        }

        public virtual void InsertFormInPanel()
        {
            Panel panel = Manager.PanelEditListContainer;
            if (panel != m_psplitContainer && m_psplitContainer != null)
            {
                m_psplitContainer.Controls.Clear();
            }
            m_psplitContainer = panel;
            if (m_psplitContainer != null)
            {
                m_psplitContainer.Controls.Clear();
                m_psplitContainer.Controls.Add(this);
                Dock = DockStyle.Fill;
            }
        }

        public virtual void InitControlsFromObject()
        {
            if (CurrentJob == null)
            {
                return;
            }
            lJobSubCode.Text = CurrentJob.Code;
            setJobDescription(CurrentJob.Description);
            tbCustomerID.Text = CurrentJob.CustomerAddressName ?? "";
            InitComboBoxCalcTable();
            FillVariables();
            RefreshExpandablePanelShortcuts(null);
            Dis_EnableCalcTableFields();
        }

        public virtual void SaveControlsToObjects()
        {
            if (CurrentJob == null)
            {
                return;
            }
            // The job code stands in the box, in italics, while the job has no description: what
            // else the box holds is the description typed.
            if (!tbDescription.Font.Italic || tbDescription.Text != CurrentJob.Code)
            {
                CurrentJob.Description = tbDescription.Text;
            }
            CurrentJob.CustomerAddressName = tbCustomerID.Text;
            SaveCalcTableToObjects();
            (tvVariables.SelectedNode as HN_VariableTreeNode)?.GetExprDialog().SaveControlsToObjects();
        }

        // The job editor is not a list: the list members give fixed empty answers.
        public virtual bool FindRecord(string aCode, bool bStartBeging, bool bCompleteCode, bool bSearchByCode)
        {
            return false;
        }

        public virtual void RebuildList(HN_List pCurrentList)
        {
        }

        public virtual void RefreshList(HN_EditedObject selectedObject)
        {
        }

        public virtual void InsertObject(HN_EditedObject currentObject)
        {
        }

        public virtual void DeleteRow(HN_EditedObject selectedObject)
        {
        }

        public virtual int SelectedRowCount()
        {
            return 0;
        }

        public virtual DataGridViewSelectedRowCollection SelectedRow()
        {
            return null;
        }

        public virtual DataGridView GetListView()
        {
            return null;
        }

        public virtual bool CheckValidityOfDialogInputData()
        {
            return true;
        }

        public virtual bool IsList => false;

        public virtual bool NoEventOnList { get; set; }

        #endregion

        #region Variables

        /// <summary>Shows the variable's current name and whether it is struck out.</summary>
        public void RefreshNode(HN_VariableTreeNode node)
        {
            node.RefreshText();
            node.NodeFont = node.Strikeout ? new Font(tvVariables.Font, FontStyle.Strikeout) : null;
        }

        /// <summary>A fixed glazing variable names its glazing: its node is shown again.</summary>
        public void UpdateGlassNode(HN_VariableTreeNode node)
        {
            RefreshNode(node);
        }

        /// <summary>
        /// The variable chosen in the tree shows its page beside the tree; the page of the one
        /// left writes its input back first. Insert adds a variable of the kind chosen.
        /// </summary>
        private void InitVariables()
        {
            pnlVariable = new Panel { Name = "pnlVariable", Dock = DockStyle.Right, Width = 420 };
            GBX_Parameters.Controls.Add(pnlVariable);
            tvVariables.BeforeSelect += (s, e) => (tvVariables.SelectedNode as HN_VariableTreeNode)?.GetExprDialog().SaveControlsToObjects();
            tvVariables.AfterSelect += (s, e) => ShowVariable((HN_VariableTreeNode)e.Node);
            E_ExpressionType[] kinds = { E_ExpressionType.ET_INT32, E_ExpressionType.ET_DOUBLE, E_ExpressionType.ET_BOOL, E_ExpressionType.ET_CHOICE, E_ExpressionType.ET_DATABASEOBJECT_TYPE_ID, E_ExpressionType.ET_DOUBLE_ARRAY, E_ExpressionType.ET_VE_LIST, E_ExpressionType.ET_ARTICLE, E_ExpressionType.ET_FIXED_GLAZING };
            for (int i = 0; i < kinds.Length; i++)
            {
                E_ExpressionType kind = kinds[i];
                ItemInsert.DropDownItems[i].Click += (s, e) => InsertVariable(kind);
            }
        }

        /// <summary>The job's variables under the tree's root.</summary>
        private unsafe void FillVariables()
        {
            foreach (TreeNode node in tvVariables.Nodes)
            {
                ((HN_VariableTreeNode)node).Dispose();
            }
            tvVariables.Nodes.Clear();
            pnlVariable.Controls.Clear();
            HN_VariableTreeNode root = new HN_VariableTreeNode(null) { Text = GBX_Parameters.Text };
            H_Job* job = CurrentJob.GetJob();
            int count = job == null ? 0 : global::Module1.H_Job_VariableCount(job);
            for (int i = 0; i < count; i++)
            {
                root.Nodes.Add(new HN_VariableTreeNode(global::Module1.H_Job_Variable(job, i)));
            }
            tvVariables.Nodes.Add(root);
            root.Expand();
        }

        private void ShowVariable(HN_VariableTreeNode node)
        {
            IDlg_WU_VariableExpr page = node.GetExprDialog();
            pnlVariable.Controls.Clear();
            if (page is Control control)
            {
                control.Dock = DockStyle.Fill;
                pnlVariable.Controls.Add(control);
                page.InitControlsFromObject();
            }
        }

        /// <summary>A new variable after the one chosen (first when the root is chosen), chosen in turn.</summary>
        private unsafe void InsertVariable(E_ExpressionType kind)
        {
            H_Job* job = CurrentJob?.GetJob();
            if (job == null)
            {
                return;
            }
            HN_VariableTreeNode root = (HN_VariableTreeNode)tvVariables.Nodes[0];
            TreeNode selected = tvVariables.SelectedNode;
            int index = selected == null || selected == root ? 0 : selected.Index + 1;
            HN_VariableTreeNode node = new HN_VariableTreeNode(global::Module1.H_Job_InsertVariable(job, index, kind));
            root.Nodes.Insert(index, node);
            tvVariables.SelectedNode = node;
        }

        #endregion

        #region Calculation table

        /// <summary>The calculation tables of the permanent data, as "prefix/code" with their descriptions.</summary>
        public List<VelranexAutoCompleteComboboxItem> GetAllCalcTabePrefixAndCode()
        {
            List<VelranexAutoCompleteComboboxItem> items = new List<VelranexAutoCompleteComboboxItem>();
            foreach (string[] table in global::Module1.CalculationTable_List())
            {
                items.Add(new VelranexAutoCompleteComboboxItem(table[0], table[0] + " " + table[1]));
            }
            return items;
        }

        /// <summary>Writes the chosen calculation table to the job.</summary>
        public unsafe void SaveCalcTableToObjects()
        {
            VelranexAutoCompleteComboboxItem table = CBX_CalcTableCode.SelectedItem as VelranexAutoCompleteComboboxItem;
            string prefix = "";
            string code = table == null ? null : GetPrefixAndSubCode(table.Id, ref prefix);
            if (CurrentJob != null && CurrentJob.GetJob() != null)
            {
                global::Module1.H_Job_CalculationTable_set(CurrentJob.GetJob(), prefix, code ?? "");
            }
            TXT_CalculTableDescription.Text = table == null ? "" : table.Text;
        }

        /// <summary>The currency of the job's prices is the currency of its calculation table.</summary>
        private unsafe void CheckCurrencyFromCalculationTable()
        {
            if (CurrentJob != null && CurrentJob.GetJob() != null)
            {
                lblCurrency.Text = global::Module1.H_Job_Currency_get(CurrentJob.GetJob());
            }
        }

        #endregion

        #region Shortcuts and sections

        /// <summary>A section's shortcut button is enabled when the section holds data.</summary>
        private void SwitchButtonEnableDisable(Button button, bool isSet)
        {
            button.Enabled = isSet;
        }

        /// <summary>Restores a section as the user left it: the key holds "1" for an expanded one.</summary>
        private void collapseExpandPanels(RegistryKey key, ExpandablePanel panel)
        {
            if (Convert.ToString(key.GetValue(panel.Name)) == "1")
            {
                panel.Expand();
            }
            else
            {
                panel.Collapse();
            }
        }

        #endregion

        #region Reports of the job

        /// <summary>The job's price details, a report of the kernel.</summary>
        public unsafe void MI_JobPriceDetails_Click(object sender, EventArgs e)
        {
            global::Module1.Job_ShowPriceDetails(CurrentJob.GetJob());
        }

        /// <summary>The job's carbon footprint, a report of the kernel.</summary>
        public unsafe void MI_JobCarbonFootprint_Click(object sender, EventArgs e)
        {
            global::Module1.Job_ShowCarbonFootprint(CurrentJob.GetJob());
        }

        #endregion

        private void ReleaseManagedResources()
        {
            components?.Dispose();
            currenciesList?.Dispose();
            currenciesList = null;
        }

        private void ReleaseUnmanagedResources()
        {
        }
    }
}
