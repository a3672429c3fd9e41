/*
 * Edits a choice variable expression reached through a raw pointer. Init stores that pointer, and
 * InitControlsFromObject then fills the name, the export box and a drop-down list of the
 * expression's choice table. After loading, every edit saves back at once and refreshes the job's
 * variables node. Init must run before the controls are loaded, since every read and write goes
 * through the stored pointer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>Page for a choice variable: its name and the entry chosen in its choice table.</summary>
    public class Dlg_WU_ChoiceVariable : UserControl, IDlg_WU_VariableExpr
    {
        private GroupBox gbChoice;
        private Label lblName;
        private TextBox tbName;
        private Label lblValue;
        private ComboBox cbChoice;
        private CheckBox chkExportVariable;
        private unsafe H_VariableExpression* m_pVariableExpression;
        /// <summary>
        /// Stays false while the controls are being filled, so the change events raised by that
        /// filling neither save half-loaded values nor refresh the tree.
        /// </summary>
        private bool m_bCallRefreshNode;

        public Dlg_WU_ChoiceVariable()
        {
            InitializeComponent();
            using (HN_Translation tr = new HN_Translation("WU_CHOIVAR"))
            {
                chkExportVariable.Text = tr.InitTranslateTransStatic(chkExportVariable, 0, chkExportVariable.Text);
                lblValue.Text = tr.InitTranslateTransStatic(lblValue, 1, lblValue.Text);
                lblName.Text = tr.InitTranslateTransStatic(lblName, 2, lblName.Text);
                gbChoice.Text = tr.InitTranslateTransStatic(gbChoice, 3, gbChoice.Text);
                tr.InitEventOnTranslationControlsWU(Controls);
            }
        }

        private void InitializeComponent()
        {
            this.gbChoice = new GroupBox();
            this.lblName = new Label();
            this.tbName = new TextBox();
            this.lblValue = new Label();
            this.cbChoice = new ComboBox();
            this.chkExportVariable = new CheckBox();
            this.gbChoice.SuspendLayout();
            this.SuspendLayout();
            this.lblName.Text = "__Name";
            this.lblName.Location = new Point(8, 24);
            this.lblName.AutoSize = true;
            this.tbName.Location = new Point(106, 21);
            this.tbName.Width = 250;
            this.tbName.TextChanged += new EventHandler(this.OnChanged);
            this.lblValue.Text = "__Value";
            this.lblValue.Location = new Point(8, 54);
            this.lblValue.AutoSize = true;
            this.cbChoice.Location = new Point(106, 51);
            this.cbChoice.Width = 250;
            this.cbChoice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbChoice.SelectedIndexChanged += new EventHandler(this.OnChanged);
            this.chkExportVariable.Text = "__Export";
            this.chkExportVariable.Location = new Point(106, 81);
            this.chkExportVariable.AutoSize = true;
            this.chkExportVariable.Click += new EventHandler(this.OnChanged);
            this.gbChoice.Text = "__Choice";
            this.gbChoice.Dock = DockStyle.Fill;
            this.gbChoice.Controls.AddRange(new Control[] { this.lblName, this.tbName, this.lblValue, this.cbChoice, this.chkExportVariable });
            this.Controls.Add(this.gbChoice);
            this.Name = "Dlg_WU_ChoiceVariable";
            this.Size = new Size(390, 130);
            this.Tag = "Choice";
            this.gbChoice.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public virtual unsafe void Init(H_VariableExpression* AVarExpr)
        {
            m_pVariableExpression = AVarExpr;
        }

        public virtual unsafe H_VariableExpression* GetVarExpr()
        {
            return m_pVariableExpression;
        }

        public virtual void EnableData(bool enable)
        {
            Enabled = enable;
        }

        public virtual void EnableDefaultData(bool enable)
        {
            tbName.Enabled = enable;
        }

        public virtual void RefreshNode()
        {
            // This is skipped while loading; otherwise it asks the job form embedded in the main
            // manager to redraw its variables node.
            if (m_bCallRefreshNode)
            {
                ((Dlg_WU_Job)Dlg_WF_Main.Manager.EmbededForm).RefreshVariablesNode();
            }
        }

        public virtual bool DoValidation()
        {
            return true;
        }

        /// <summary>Lists the entries of the variable's choice table and selects its value.</summary>
        public virtual unsafe void InitControlsFromObject()
        {
            m_bCallRefreshNode = false;
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Show(expression, tbName, chkExportVariable);
            // The list's source table id is read from the expression's "choiceTable" field and is
            // given the NONE type.
            Module1.PopulateComboBoxWithChoice(cbChoice, new HN_DbId(VELRANEX_pt_type.NONE, global::Module1.VariableExpr_Value(expression, "choiceTable")));
            int value;
            // A value that does not parse as an integer skips the selection step instead of
            // throwing.
            if (int.TryParse(global::Module1.VariableExpr_Value(expression, "value"), out value))
            {
                Module1.SelectComboBoxItemByID(cbChoice, value);
            }
            m_bCallRefreshNode = true;
        }

        public virtual unsafe void SaveControlsToObjects()
        {
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Save(expression, tbName, chkExportVariable);
            // The stored value is the id of the selected entry, written as a decimal string.
            global::Module1.VariableExpr_SetValue(expression, "value", Module1.GetIDFromComboBox(cbChoice).ToString());
        }

        private void OnChanged(object sender, EventArgs e)
        {
            // After loading, each text, selection or export-box change saves the whole page at
            // once, so the expression keeps matching the controls.
            if (m_bCallRefreshNode)
            {
                SaveControlsToObjects();
                RefreshNode();
            }
        }
    }
}
