/*
 * Provides a WinForms user control for editing a real-number variable, with a name box, an
 * expression box and a hidden export checkbox. The caller passes an unmanaged H_VariableExpression
 * pointer to Init, and GetVarExpr or GetVarDoubleExpr return it. Editing either text box, or
 * clicking the checkbox, calls RefreshNode. RefreshNode asks the main manager's embedded job form
 * to refresh its variables node, but only while m_bCallRefreshNode is set.
 * BeforeInitControlsFromObject and AfterInitControlsFromObject bracket the filling of the
 * controls, so that filling them triggers no refreshes.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Velranex
{
    public partial class Dlg_WU_DoubleVariable : UserControl, IDlg_WU_VariableExpr
    {
        private System.Windows.Forms.CheckBox chkExportVariable;
        private System.Windows.Forms.TextBox tbExpression;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lblExpr;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.GroupBox gbDoubleVariable;
        /// <summary>
        /// Stored by Init and returned unchanged by GetVarExpr; GetVarDoubleExpr returns it cast.
        /// </summary>
        private unsafe H_VariableExpression* m_pVariableExpression;
        /// <summary>
        /// Defaults to false, so RefreshNode does nothing until AfterInitControlsFromObject has run
        /// once.
        /// </summary>
        private bool m_bCallRefreshNode;
        private Container components;

        public Dlg_WU_DoubleVariable()
        {
            var hN_Translation = new HN_Translation("WU_DBLEVAR");
            // The controls must exist before the translation lines below, because those lines read
            // and overwrite their Text.
            InitializeComponent();
            chkExportVariable.Text = hN_Translation.InitTranslateTransStatic(chkExportVariable, 0, chkExportVariable.Text);
            lblExpr.Text = hN_Translation.InitTranslateTransStatic(lblExpr, 1, lblExpr.Text);
            lblName.Text = hN_Translation.InitTranslateTransStatic(lblName, 2, lblName.Text);
            gbDoubleVariable.Text = hN_Translation.InitTranslateTransStatic(gbDoubleVariable, 3, gbDoubleVariable.Text);
            hN_Translation.InitEventOnTranslationControlsWU(Controls);
            hN_Translation?.Dispose();
        }

        public unsafe H_VariableDoubleExpression* GetVarDoubleExpr()
        {
            // Reinterprets the stored pointer without checking it, so the result is only usable if
            // Init received a double expression.
            return (H_VariableDoubleExpression*)GetVarExpr();
        }

        public virtual void EnableData([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            Enabled = enable;
        }

        public virtual void EnableDefaultData([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            tbName.Enabled = enable;
        }

        public virtual unsafe void Init(H_VariableExpression* AVarExpr)
        {
            m_pVariableExpression = AVarExpr;
        }

        public virtual void RefreshNode()
        {
            // While controls are being filled from the object, this guard stops every text change
            // from rebuilding the variables node.
            if (m_bCallRefreshNode)
            {
                ((Dlg_WU_Job)Dlg_WF_Main.Manager.EmbededForm).RefreshVariablesNode();
            }
        }

        public virtual void BeforeInitControlsFromObject()
        {
            m_bCallRefreshNode = false;
        }

        public virtual void AfterInitControlsFromObject()
        {
            m_bCallRefreshNode = true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool DoValidation()
        {
            return true;
        }

        public virtual unsafe H_VariableExpression* GetVarExpr()
        {
            return m_pVariableExpression;
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The return still runs the finally, so base.Dispose is also called exactly
                    // once on this path.
                    ReleaseManaged();
                    return;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            try
            {
                ReleaseUnmanaged();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void ReleaseManaged()
        {
            Container container = components;
            if (container != null)
            {
                container.Dispose();
            }
            ReleaseUnmanaged();
        }

        private void ReleaseUnmanaged()
        {
        }

        private void InitializeComponent()
        {
            chkExportVariable = new System.Windows.Forms.CheckBox();
            tbExpression = new System.Windows.Forms.TextBox();
            tbName = new System.Windows.Forms.TextBox();
            lblExpr = new System.Windows.Forms.Label();
            lblName = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox = new System.Windows.Forms.GroupBox();
            gbDoubleVariable = groupBox;
            groupBox.SuspendLayout();
            SuspendLayout();
            chkExportVariable.AutoSize = true;
            chkExportVariable.Location = new System.Drawing.Point(107, 83);
            chkExportVariable.Name = "chkExportVariable";
            chkExportVariable.Size = new System.Drawing.Size(97, 17);
            chkExportVariable.TabIndex = 3;
            chkExportVariable.Text = "Export Variable";
            chkExportVariable.Visible = false;
            chkExportVariable.Click += new System.EventHandler(tbName_TextChanged);
            tbExpression.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbExpression.BackColor = System.Drawing.SystemColors.Window;
            tbExpression.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            tbExpression.ForeColor = System.Drawing.SystemColors.WindowText;
            tbExpression.Location = new System.Drawing.Point(106, 54);
            tbExpression.MinimumSize = new System.Drawing.Size(4, 20);
            tbExpression.Name = "tbExpression";
            tbExpression.Size = new System.Drawing.Size(273, 20);
            tbExpression.TabIndex = 2;
            tbExpression.WordWrap = false;
            tbExpression.TextChanged += new System.EventHandler(tbName_TextChanged);
            tbName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbName.BackColor = System.Drawing.SystemColors.Window;
            tbName.ForeColor = System.Drawing.SystemColors.WindowText;
            tbName.Location = new System.Drawing.Point(106, 28);
            tbName.MinimumSize = new System.Drawing.Size(4, 20);
            tbName.Name = "tbName";
            tbName.Size = new System.Drawing.Size(273, 20);
            tbName.TabIndex = 1;
            tbName.WordWrap = false;
            tbName.TextChanged += new System.EventHandler(tbName_TextChanged);
            lblExpr.ForeColor = System.Drawing.SystemColors.WindowText;
            lblExpr.Location = new System.Drawing.Point(8, 56);
            lblExpr.Name = "lblExpr";
            lblExpr.Size = new System.Drawing.Size(95, 15);
            lblExpr.TabIndex = 24;
            lblExpr.Text = "Expression:";
            lblName.ForeColor = System.Drawing.SystemColors.WindowText;
            lblName.Location = new System.Drawing.Point(8, 30);
            lblName.Name = "lblName";
            lblName.Size = new System.Drawing.Size(95, 15);
            lblName.TabIndex = 23;
            lblName.Text = "Name :";
            gbDoubleVariable.BackColor = System.Drawing.Color.Transparent;
            gbDoubleVariable.Controls.Add(chkExportVariable);
            gbDoubleVariable.Controls.Add(tbExpression);
            gbDoubleVariable.Controls.Add(tbName);
            gbDoubleVariable.Controls.Add(lblExpr);
            gbDoubleVariable.Controls.Add(lblName);
            gbDoubleVariable.Dock = System.Windows.Forms.DockStyle.Fill;
            gbDoubleVariable.Location = new System.Drawing.Point(0, 0);
            gbDoubleVariable.Name = "gbDoubleVariable";
            gbDoubleVariable.Size = new System.Drawing.Size(390, 260);
            gbDoubleVariable.TabIndex = 29;
            groupBox.TabStop = false;
            groupBox.Text = "Real number";
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(gbDoubleVariable);
            ForeColor = System.Drawing.SystemColors.WindowText;
            MinimumSize = new System.Drawing.Size(50, 50);
            Name = "Dlg_WU_DoubleVariable";
            Size = new System.Drawing.Size(390, 260);
            Tag = "Real";
            gbDoubleVariable.ResumeLayout(performLayout: false);
            gbDoubleVariable.PerformLayout();
            ResumeLayout(performLayout: false);
        }

        /// <summary>
        /// One handler serves both text boxes' TextChanged events and the checkbox's Click event.
        /// </summary>
        private void tbName_TextChanged(object sender, EventArgs e)
        {
            RefreshNode();
        }
    }
}
