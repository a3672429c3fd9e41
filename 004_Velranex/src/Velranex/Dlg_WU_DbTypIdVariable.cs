/*
 * A WinForms editor panel for one database-code variable, bound to a native variable expression
 * through a pointer stored by Init. Edits to the name, value, expression, description text boxes
 * and clicks on the export check box all go through tbName_TextChanged, which writes the controls
 * back to that expression and then asks the job form to refresh its variables node. Callers
 * bracket control loading with BeforeInitControlsFromObject and AfterInitControlsFromObject so
 * that loading does not trigger those refreshes. Changing the type resets every text field and
 * re-applies the current entry mode.
 */
using EvnoroComponents;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Velranex
{
    public partial class Dlg_WU_DbTypIdVariable : UserControl, IDlg_WU_VariableExpr
    {
        private bool bExprValue;
        /// <summary>
        /// When true, the type and text-change handlers return without saving or refreshing.
        /// </summary>
        private bool bNoEvent;
        private Dlg_WU_DualColorCtrl m_DualColorCtrl;
        private TextBox TXT_SurfaceFinishOrderCode;
        private Panel PNL_Color;
        private Label lblV;
        private CheckBox chkExportVariable;
        private TextBox tbName;
        private Label lblValue;
        private Label lblType;
        private Label lblName;
        private TextBox tbValue;
        private VelranexComboBox cbType;
        private VelranexComboBox cbValue;
        private TextBox tbExpr;
        private Button btnSel;
        private CheckBox btnSwitch;
        private GroupBox gbDatabaseCode;
        private Label lblDescr;
        private TextBox tb_Description;
        private ToolTip toolTip1;
        /// <summary>
        /// Native expression set by Init and read through GetVarExpr; the dispose path never frees
        /// it.
        /// </summary>
        private unsafe H_VariableExpression* m_pVariableExpression;
        /// <summary>
        /// Stays false until AfterInitControlsFromObject, so RefreshNode does nothing while
        /// controls are being filled.
        /// </summary>
        private bool m_bCallRefreshNode = false;
        private IContainer components;

        public unsafe Dlg_WU_DbTypIdVariable()
        {
            try
            {
                // Kept open until all static labels are translated, then disposed below.
                HN_Translation hN_Translation = new HN_Translation("WU_DBTYVAR");
                this.InitializeComponent();
                this.bNoEvent = false;
                this.m_DualColorCtrl = null;
                this.lblV.Text = hN_Translation.InitTranslateTransStatic(this.lblV, 0, this.lblV.Text);
                this.chkExportVariable.Text = hN_Translation.InitTranslateTransStatic(this.chkExportVariable, 1, this.chkExportVariable.Text);
                this.lblValue.Text = hN_Translation.InitTranslateTransStatic(this.lblValue, 2, this.lblValue.Text);
                this.lblType.Text = hN_Translation.InitTranslateTransStatic(this.lblType, 3, this.lblType.Text);
                this.lblName.Text = hN_Translation.InitTranslateTransStatic(this.lblName, 4, this.lblName.Text);
                this.gbDatabaseCode.Text = hN_Translation.InitTranslateTransStatic(this.gbDatabaseCode, 5, this.gbDatabaseCode.Text);
                this.lblDescr.Text = hN_Translation.InitTranslateTransStatic(this.lblDescr, 6, this.lblDescr.Text);
                hN_Translation.InitEventOnTranslationControlsWU(base.Controls);
                this.bExprValue = false;
                this.btnSwitch.Image = Dlg_WF_Main.Manager.IconList22x20.op_Subscript(38);
                this.btnSel.Image = Dlg_WF_Main.Manager.IconList22x20.op_Subscript(37);
                HN_Translation jobTranslation = new HN_Translation("WU_JOB");
                if (jobTranslation != null)
                {
                    this.toolTip1.SetToolTip(this.btnSwitch, jobTranslation.TransMess(1027, "__Switch entry mode"));
                    this.toolTip1.SetToolTip(this.btnSel, jobTranslation.TransMess(1023, "__Select"));
                    ((IDisposable)jobTranslation).Dispose();
                }
                if (hN_Translation != null)
                {
                    ((IDisposable)hN_Translation).Dispose();
                }
                // Re-applies the limits already set in InitializeComponent: 50 characters for the
                // value box and 10 for the surface-finish code.
                this.tbValue.MaxLength = 50;
                this.TXT_SurfaceFinishOrderCode.MaxLength = 10;
            }
            catch
            {
                // A failed construction disposes the partially built control before rethrowing, so
                // its component container is released.
                base.Dispose(true);
                throw;
            }
        }

        public unsafe H_VariableDbTypIdExpression* GetVarDbTypIdExpr()
        {
            // Reinterprets the stored pointer with no type check; it is only valid if Init was
            // given a database-type expression.
            return (H_VariableDbTypIdExpression*)(void*)this.GetVarExpr();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The finally blocks make sure the base dispose runs even if releasing this control's
            // own resources throws.
            if (disposing)
            {
                try
                {
                    this.ReleaseManagedResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.ReleaseUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void ReleaseManagedResources()
        {
            IContainer components = this.components;
            if (components != null)
            {
                components.Dispose();
            }
            // Copied to a local and then nulled, so a second Dispose does not dispose the
            // dual-color control twice.
            Dlg_WU_DualColorCtrl m_DualColorCtrl = this.m_DualColorCtrl;
            if (m_DualColorCtrl != null)
            {
                m_DualColorCtrl.Dispose();
                this.m_DualColorCtrl = null;
            }
            this.ReleaseUnmanagedResources();
        }

        private void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// The value row holds several controls with overlapping bounds around y=81: cbValue,
        /// tbValue, tbExpr and TXT_SurfaceFinishOrderCode.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Dlg_WU_DbTypIdVariable));
            this.lblV = new Label();
            this.chkExportVariable = new CheckBox();
            this.tbName = new TextBox();
            this.lblValue = new Label();
            this.lblType = new Label();
            this.lblName = new Label();
            this.tbValue = new TextBox();
            this.cbType = new VelranexComboBox();
            this.cbValue = new VelranexComboBox();
            this.tbExpr = new TextBox();
            this.btnSel = new Button();
            this.btnSwitch = new CheckBox();
            this.gbDatabaseCode = new GroupBox();
            this.PNL_Color = new Panel();
            this.TXT_SurfaceFinishOrderCode = new TextBox();
            this.tb_Description = new TextBox();
            this.lblDescr = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.gbDatabaseCode.SuspendLayout();
            base.SuspendLayout();
            this.lblV.AutoSize = true;
            this.lblV.ForeColor = SystemColors.WindowText;
            this.lblV.Location = new Point(109, 84);
            this.lblV.Name = "lblV";
            this.lblV.Size = new Size(17, 13);
            this.lblV.TabIndex = 3;
            this.lblV.Text = "V:";
            this.chkExportVariable.AutoSize = true;
            this.chkExportVariable.Location = new Point(106, 132);
            this.chkExportVariable.Name = "chkExportVariable";
            this.chkExportVariable.Size = new Size(97, 17);
            this.chkExportVariable.TabIndex = 7;
            this.chkExportVariable.Text = "Export Variable";
            this.chkExportVariable.Visible = false;
            this.chkExportVariable.Click += this.tbName_TextChanged;
            this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.BackColor = SystemColors.Window;
            this.tbName.ForeColor = SystemColors.WindowText;
            this.tbName.Location = new Point(106, 28);
            this.tbName.MinimumSize = new Size(4, 20);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(273, 20);
            this.tbName.TabIndex = 1;
            this.tbName.WordWrap = false;
            this.tbName.TextChanged += this.tbName_TextChanged;
            this.lblValue.AutoSize = true;
            this.lblValue.ForeColor = SystemColors.WindowText;
            this.lblValue.Location = new Point(9, 80);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new Size(70, 15);
            this.lblValue.TabIndex = 21;
            this.lblValue.Text = "Value :";
            this.lblType.AutoSize = true;
            this.lblType.ForeColor = SystemColors.WindowText;
            this.lblType.Location = new Point(9, 54);
            this.lblType.Name = "lblType";
            this.lblType.Size = new Size(95, 15);
            this.lblType.TabIndex = 20;
            this.lblType.Text = "Type :";
            this.lblName.AutoSize = true;
            this.lblName.ForeColor = SystemColors.WindowText;
            this.lblName.Location = new Point(9, 28);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(94, 15);
            this.lblName.TabIndex = 19;
            this.lblName.Text = "Name :";
            this.tbValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbValue.BackColor = SystemColors.Window;
            this.tbValue.ForeColor = SystemColors.WindowText;
            this.tbValue.Location = new Point(165, 81);
            this.tbValue.MaxLength = 50;
            this.tbValue.MinimumSize = new Size(4, 20);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new Size(191, 20);
            this.tbValue.TabIndex = 4;
            this.tbValue.WordWrap = false;
            this.tbValue.TextChanged += this.tbName_TextChanged;
            this.cbType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbType.AutoSizeDropDown = true;
            this.cbType.DisabledBackColor = SystemColors.Window;
            this.cbType.DisabledForeColor = SystemColors.WindowText;
            this.cbType.DisplayMember = "Text";
            this.cbType.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbType.DropDownHeight = 200;
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.FlatStyle = FlatStyle.Popup;
            this.cbType.FocusHighlightColor = SystemColors.Window;
            this.cbType.ForeColor = Color.Black;
            this.cbType.FormattingEnabled = true;
            this.cbType.IntegralHeight = false;
            this.cbType.IsStandalone = false;
            this.cbType.ItemHeight = 15;
            this.cbType.Location = new Point(106, 54);
            this.cbType.MaxDropDownItems = 60;
            this.cbType.Name = "cbType";
            this.cbType.Size = new Size(273, 21);
            this.cbType.TabIndex = 2;
            this.cbType.SelectedIndexChanged += this.cbType_SelectedIndexChanged;
            this.cbValue.AutoSizeDropDown = true;
            this.cbValue.DisabledBackColor = SystemColors.Window;
            this.cbValue.DisabledForeColor = SystemColors.WindowText;
            this.cbValue.DisplayMember = "Text";
            this.cbValue.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbValue.DropDownHeight = 200;
            this.cbValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbValue.FlatStyle = FlatStyle.Popup;
            this.cbValue.FocusHighlightColor = SystemColors.Window;
            this.cbValue.ForeColor = Color.Black;
            this.cbValue.FormattingEnabled = true;
            this.cbValue.IntegralHeight = false;
            this.cbValue.IsStandalone = false;
            this.cbValue.ItemHeight = 15;
            this.cbValue.Location = new Point(107, 81);
            this.cbValue.MaxDropDownItems = 60;
            this.cbValue.Name = "cbValue";
            this.cbValue.Size = new Size(54, 21);
            this.cbValue.TabIndex = 3;
            this.tbExpr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbExpr.BackColor = SystemColors.Window;
            this.tbExpr.ForeColor = SystemColors.WindowText;
            this.tbExpr.Location = new Point(133, 81);
            this.tbExpr.MinimumSize = new Size(4, 20);
            this.tbExpr.Name = "tbExpr";
            this.tbExpr.Size = new Size(247, 20);
            this.tbExpr.TabIndex = 5;
            this.tbExpr.WordWrap = false;
            this.tbExpr.TextChanged += this.tbName_TextChanged;
            this.btnSel.AccessibleRole = AccessibleRole.PushButton;
            this.btnSel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSel.Image = (Image)componentResourceManager.GetObject("btnSel.Image");
            this.btnSel.Location = new Point(359, 80);
            this.btnSel.Name = "btnSel";
            this.btnSel.Size = new Size(20, 20);
            this.btnSel.TabIndex = 6;
            this.btnSel.TabStop = false;
            this.btnSel.Click += this.btnSel_Click;
            this.btnSwitch.AccessibleRole = AccessibleRole.PushButton;
            this.btnSwitch.Appearance = Appearance.Button;
            this.btnSwitch.Image = (Image)componentResourceManager.GetObject("btnSwitch.Image");
            this.btnSwitch.Location = new Point(82, 80);
            this.btnSwitch.Name = "btnSwitch";
            this.btnSwitch.Size = new Size(20, 20);
            this.btnSwitch.TabIndex = 2;
            this.btnSwitch.Click += this.btnSwitch_Click;
            this.gbDatabaseCode.BackColor = Color.Transparent;
            this.gbDatabaseCode.Controls.Add(this.PNL_Color);
            this.gbDatabaseCode.Controls.Add(this.TXT_SurfaceFinishOrderCode);
            this.gbDatabaseCode.Controls.Add(this.tb_Description);
            this.gbDatabaseCode.Controls.Add(this.lblDescr);
            this.gbDatabaseCode.Controls.Add(this.tbName);
            this.gbDatabaseCode.Controls.Add(this.cbType);
            this.gbDatabaseCode.Controls.Add(this.chkExportVariable);
            this.gbDatabaseCode.Controls.Add(this.btnSel);
            this.gbDatabaseCode.Controls.Add(this.btnSwitch);
            this.gbDatabaseCode.Controls.Add(this.lblValue);
            this.gbDatabaseCode.Controls.Add(this.lblName);
            this.gbDatabaseCode.Controls.Add(this.lblType);
            this.gbDatabaseCode.Controls.Add(this.tbValue);
            this.gbDatabaseCode.Controls.Add(this.lblV);
            this.gbDatabaseCode.Controls.Add(this.tbExpr);
            this.gbDatabaseCode.Controls.Add(this.cbValue);
            this.gbDatabaseCode.Dock = DockStyle.Fill;
            this.gbDatabaseCode.Location = new Point(0, 0);
            this.gbDatabaseCode.Name = "gbDatabaseCode";
            this.gbDatabaseCode.Size = new Size(390, 260);
            this.gbDatabaseCode.TabIndex = 41;
            this.gbDatabaseCode.TabStop = false;
            this.gbDatabaseCode.Text = "Database code";
            this.PNL_Color.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.PNL_Color.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.PNL_Color.Location = new Point(339, 106);
            this.PNL_Color.Margin = new Padding(0);
            this.PNL_Color.MaximumSize = new Size(41, 20);
            this.PNL_Color.MinimumSize = new Size(41, 20);
            this.PNL_Color.Name = "PNL_Color";
            this.PNL_Color.Size = new Size(41, 20);
            this.PNL_Color.TabIndex = 55;
            this.TXT_SurfaceFinishOrderCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TXT_SurfaceFinishOrderCode.BackColor = SystemColors.Window;
            this.TXT_SurfaceFinishOrderCode.ForeColor = SystemColors.WindowText;
            this.TXT_SurfaceFinishOrderCode.Location = new Point(106, 81);
            this.TXT_SurfaceFinishOrderCode.MaxLength = 10;
            this.TXT_SurfaceFinishOrderCode.MinimumSize = new Size(4, 20);
            this.TXT_SurfaceFinishOrderCode.Name = "TXT_SurfaceFinishOrderCode";
            this.TXT_SurfaceFinishOrderCode.Size = new Size(251, 20);
            this.TXT_SurfaceFinishOrderCode.TabIndex = 43;
            this.TXT_SurfaceFinishOrderCode.WordWrap = false;
            this.TXT_SurfaceFinishOrderCode.Leave += this.Text_Leave;
            this.tb_Description.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tb_Description.BackColor = SystemColors.Window;
            this.tb_Description.Enabled = false;
            this.tb_Description.ForeColor = SystemColors.WindowText;
            this.tb_Description.Location = new Point(106, 106);
            this.tb_Description.MinimumSize = new Size(4, 20);
            this.tb_Description.Name = "tb_Description";
            this.tb_Description.Size = new Size(230, 20);
            this.tb_Description.TabIndex = 41;
            this.tb_Description.WordWrap = false;
            this.tb_Description.TextChanged += this.tbName_TextChanged;
            this.lblDescr.AutoSize = true;
            this.lblDescr.ForeColor = SystemColors.WindowText;
            this.lblDescr.Location = new Point(9, 106);
            this.lblDescr.Name = "lblDescr";
            this.lblDescr.Size = new Size(95, 15);
            this.lblDescr.TabIndex = 40;
            this.lblDescr.Text = "Description :";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            base.Controls.Add(this.gbDatabaseCode);
            this.ForeColor = SystemColors.WindowText;
            this.MinimumSize = new Size(50, 50);
            base.Name = "Dlg_WU_DbTypIdVariable";
            base.Size = new Size(390, 260);
            base.Tag = "Database code";
            base.Load += this.Dlg_WU_DbTypIdVariable_Load;
            this.gbDatabaseCode.ResumeLayout(performLayout: false);
            this.gbDatabaseCode.PerformLayout();
            base.ResumeLayout(performLayout: false);
        }

        public unsafe virtual void EnableData([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            base.Enabled = enable;
        }

        /// <summary>
        /// Only the name box is affected, unlike EnableData, which enables or disables the whole
        /// control.
        /// </summary>
        public virtual void EnableDefaultData([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            this.tbName.Enabled = enable;
        }

        public void btnSwitch_Click(object sender, EventArgs e)
        {
            // The new mode is the negation of btnSel's current visibility; the type handler
            // instead passes that visibility unchanged to re-apply the current mode.
            bool valueMode = !this.btnSel.Visible;
            this.SwitchExprValue(valueMode);
            this.RefreshNode();
        }

        public void btnSel_Click(object sender, EventArgs e)
        {
            MFCallBack d = btnSel_DoClick;
            // BeginInvoke queues btnSel_DoClick on the message loop, so it runs only after this
            // click handler has returned.
            base.BeginInvoke(d);
        }

        public unsafe void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.bNoEvent)
            {
                H_VariableDbTypIdExpression* varDbTypIdExpr = this.GetVarDbTypIdExpr();
                // The selected combo-box ID is passed to the expression as a VELRANEX_pt_type.
                global::Module1.nac(global::Module1.mlg(varDbTypIdExpr), (VELRANEX_pt_type)Module1.GetIDFromComboBox(this.cbType));
                // Clearing a non-empty box raises its TextChanged handler, which saves and
                // refreshes again because bNoEvent is false here.
                this.tbName.Text = "";
                this.tbExpr.Text = "";
                this.tbValue.Text = "";
                this.tb_Description.Text = "";
                this.TXT_SurfaceFinishOrderCode.Text = "";
                this.SwitchExprValue(this.btnSel.Visible);
                this.RefreshNode();
                this.m_DualColorCtrl.InitDualColor();
            }
        }

        public virtual unsafe void Init(H_VariableExpression* AVarExpr)
        {
            this.m_pVariableExpression = AVarExpr;
        }

        public virtual void RefreshNode()
        {
            // The cast throws InvalidCastException if the embedded form is not a Dlg_WU_Job.
            if (this.m_bCallRefreshNode)
            {
                ((Dlg_WU_Job)(object)Dlg_WF_Main.Manager.EmbededForm).RefreshVariablesNode();
            }
        }

        public virtual void BeforeInitControlsFromObject()
        {
            this.m_bCallRefreshNode = false;
        }

        public virtual void AfterInitControlsFromObject()
        {
            this.m_bCallRefreshNode = true;
        }

        public virtual unsafe H_VariableExpression* GetVarExpr()
        {
            return this.m_pVariableExpression;
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            if (!this.bNoEvent)
            {
                // Runs on every keystroke in any wired box, so the native expression always
                // mirrors the controls.
                this.SaveControlsToObjects();
                this.RefreshNode();
            }
        }

        private void gbDatabaseCode_Validating(object sender, CancelEventArgs e)
        {
            // The result is also published on the manager so the host can tell whether the
            // embedded form's data passed validation; a failure cancels the event, keeping focus
            // here.
            if (this.DoValidation())
            {
                Dlg_WF_Main.Manager.IsEmbededFormDataValidated = true;
                return;
            }
            Dlg_WF_Main.Manager.IsEmbededFormDataValidated = false;
            e.Cancel = true;
        }
    }
}
