/*
 * Provides a Windows Forms editor panel for a yes/no variable. The constructor builds the controls
 * and relabels them through a translation object. The host passes in a native variable expression
 * pointer through Init and reads it back with GetVarExpr or GetVarBoolExpr. Edits to the name box
 * and clicks on the yes, no and export controls all go to RefreshNode. RefreshNode asks the
 * embedded job form to refresh its variables node, but only once AfterInitControlsFromObject has
 * set the flag that BeforeInitControlsFromObject clears.
 */
namespace Velranex
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Runtime.ExceptionServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	
	public partial class Dlg_WU_BoolVariable : UserControl, IDlg_WU_VariableExpr
	{
		private System.Windows.Forms.CheckBox chkExportVariable;

		private System.Windows.Forms.TextBox tbName;

		private System.Windows.Forms.Label lblValue;

		private System.Windows.Forms.Label lblName;

		private System.Windows.Forms.RadioButton rbNo;

		private System.Windows.Forms.RadioButton rbYes;

		private System.Windows.Forms.GroupBox gbYesNo;

		private System.Windows.Forms.GroupBox gbBoolean;

		private unsafe H_VariableExpression* m_pVariableExpression;

		private bool m_bCallRefreshNode;

		private System.ComponentModel.IContainer components;

		public Dlg_WU_BoolVariable()
		{
			// When construction fails partway, base.Dispose(true) in the finally block releases
			// whatever InitializeComponent created; reaching the last assignment of 2 skips that.
			int constructionStep = 0;
			try
			{
				HN_Translation hN_Translation = new HN_Translation("WU_BOOLVAR");
				InitializeComponent();
				// Each caption goes through the translation object with its own index, here 0 to
				// 5, and the designer text as the last argument.
				chkExportVariable.Text = hN_Translation.InitTranslateTransStatic(chkExportVariable, 0, chkExportVariable.Text);
				lblValue.Text = hN_Translation.InitTranslateTransStatic(lblValue, 1, lblValue.Text);
				lblName.Text = hN_Translation.InitTranslateTransStatic(lblName, 2, lblName.Text);
				rbNo.Text = hN_Translation.InitTranslateTransStatic(rbNo, 3, rbNo.Text);
				rbYes.Text = hN_Translation.InitTranslateTransStatic(rbYes, 4, rbYes.Text);
				gbBoolean.Text = hN_Translation.InitTranslateTransStatic(gbBoolean, 5, gbBoolean.Text);
				hN_Translation.InitEventOnTranslationControlsWU(Controls);
				// The translation object is only needed during construction and is released here,
				// before the final step is recorded.
				if (hN_Translation != null)
				{
					constructionStep = 1;
					hN_Translation.Dispose();
				}
				constructionStep = 2;
			}
			finally
			{
				if (constructionStep < 2)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Casts the pointer stored by Init without checking its type; the result is null if Init
		/// has not been called.
		/// </summary>
		public unsafe H_VariableBoolDefinition* GetVarBoolExpr()
		{
			return (H_VariableBoolDefinition*)GetVarExpr();
		}

		public virtual void EnableData([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			Enabled = enable;
		}

		public virtual void EnableDefaultData([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			tbName.Enabled = enable;
		}

		public unsafe virtual void Init(H_VariableExpression* AVarExpr)
		{
			m_pVariableExpression = AVarExpr;
		}

		public virtual void RefreshNode()
		{
			// The flag is false after construction, so handler calls made before
			// AfterInitControlsFromObject never reach the job form.
			if (m_bCallRefreshNode)
			{
				((Dlg_WU_Job)Dlg_WF_Main.Manager.EmbededForm).RefreshVariablesNode();
			}
		}

		/// <summary>
		/// Paired with AfterInitControlsFromObject around loading values into the controls, so the
		/// TextChanged and Click events raised by that loading do not refresh the variables node.
		/// </summary>
		public virtual void BeforeInitControlsFromObject()
		{
			m_bCallRefreshNode = false;
		}

		public virtual void AfterInitControlsFromObject()
		{
			m_bCallRefreshNode = true;
		}

		public virtual bool DoValidation()
		{
			return true;
		}

		public unsafe virtual H_VariableExpression* GetVarExpr()
		{
			return m_pVariableExpression;
		}

		private void DisposeManagedResources()
		{
			IContainer iContainer = components;
			if (iContainer != null)
			{
				iContainer.Dispose();
			}
			DisposeUnmanagedResources();
		}

		private void DisposeUnmanagedResources()
		{
		}

		private void InitializeComponent()
		{
			chkExportVariable = new System.Windows.Forms.CheckBox();
			tbName = new System.Windows.Forms.TextBox();
			lblValue = new System.Windows.Forms.Label();
			lblName = new System.Windows.Forms.Label();
			rbNo = new System.Windows.Forms.RadioButton();
			rbYes = new System.Windows.Forms.RadioButton();
			gbYesNo = new System.Windows.Forms.GroupBox();
			gbBoolean = new System.Windows.Forms.GroupBox();
			gbYesNo.SuspendLayout();
			gbBoolean.SuspendLayout();
			SuspendLayout();
			chkExportVariable.AutoSize = true;
			chkExportVariable.BackColor = Color.Transparent;
			chkExportVariable.Location = new Point(113, 119);
			chkExportVariable.Name = "chkExportVariable";
			chkExportVariable.Size = new Size(97, 17);
			chkExportVariable.TabIndex = 4;
			chkExportVariable.Text = "Export Variable";
			chkExportVariable.UseVisualStyleBackColor = false;
			chkExportVariable.Visible = false;
			chkExportVariable.Click += new System.EventHandler(tbName_TextChanged);
			tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbName.BackColor = SystemColors.Window;
			tbName.ForeColor = SystemColors.WindowText;
			tbName.Location = new Point(106, 33);
			tbName.MinimumSize = new Size(4, 20);
			tbName.Name = "tbName";
			tbName.Size = new Size(273, 20);
			tbName.TabIndex = 1;
			tbName.WordWrap = false;
			tbName.TextChanged += new System.EventHandler(tbName_TextChanged);
			lblValue.BackColor = Color.Transparent;
			lblValue.ForeColor = SystemColors.WindowText;
			lblValue.Location = new Point(8, 61);
			lblValue.Name = "lblValue";
			lblValue.Size = new Size(95, 15);
			lblValue.TabIndex = 24;
			lblValue.Text = "Value:";
			lblName.BackColor = Color.Transparent;
			lblName.ForeColor = SystemColors.WindowText;
			lblName.Location = new Point(8, 35);
			lblName.Name = "lblName";
			lblName.Size = new Size(95, 15);
			lblName.TabIndex = 23;
			lblName.Text = "Name :";
			rbNo.AutoSize = true;
			rbNo.BackColor = Color.Transparent;
			rbNo.Location = new Point(7, 31);
			rbNo.Name = "rbNo";
			rbNo.Size = new Size(39, 17);
			rbNo.TabIndex = 3;
			rbNo.Text = "No";
			rbNo.UseVisualStyleBackColor = false;
			rbNo.Click += new System.EventHandler(tbName_TextChanged);
			rbYes.AutoSize = true;
			rbYes.BackColor = Color.Transparent;
			rbYes.Checked = true;
			rbYes.Location = new Point(7, 10);
			rbYes.Name = "rbYes";
			rbYes.Size = new Size(43, 17);
			rbYes.TabIndex = 2;
			rbYes.TabStop = true;
			rbYes.Text = "Yes";
			rbYes.UseVisualStyleBackColor = false;
			rbYes.Click += new System.EventHandler(tbName_TextChanged);
			gbYesNo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gbYesNo.BackColor = SystemColors.Window;
			gbYesNo.Controls.Add(rbNo);
			gbYesNo.Controls.Add(rbYes);
			gbYesNo.Location = new Point(106, 59);
			gbYesNo.Name = "gbYesNo";
			gbYesNo.Size = new Size(273, 54);
			gbYesNo.TabIndex = 28;
			gbYesNo.TabStop = false;
			gbBoolean.BackColor = SystemColors.Window;
			gbBoolean.Controls.Add(gbYesNo);
			gbBoolean.Controls.Add(lblValue);
			gbBoolean.Controls.Add(tbName);
			gbBoolean.Controls.Add(lblName);
			gbBoolean.Controls.Add(chkExportVariable);
			gbBoolean.Dock = System.Windows.Forms.DockStyle.Fill;
			gbBoolean.Location = new Point(0, 0);
			gbBoolean.Name = "gbBoolean";
			gbBoolean.Size = new Size(390, 260);
			gbBoolean.TabIndex = 29;
			gbBoolean.TabStop = false;
			gbBoolean.Text = "Yes / No";
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Window;
			Controls.Add(gbBoolean);
			ForeColor = SystemColors.WindowText;
			MinimumSize = new Size(50, 50);
			Name = "Dlg_WU_BoolVariable";
			Size = new Size(390, 260);
			Tag = "Bool";
			gbYesNo.ResumeLayout(false);
			gbYesNo.PerformLayout();
			gbBoolean.ResumeLayout(false);
			gbBoolean.PerformLayout();
			ResumeLayout(false);
		}

		private void tbName_TextChanged(object sender, EventArgs e)
		{
			RefreshNode();
		}

		/// <summary>
		/// When disposing is true, components are released first and base.Dispose(true) still runs
		/// if that throws; otherwise only the unmanaged hook runs before base.Dispose(false).
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeManagedResources();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			try
			{
				DisposeUnmanagedResources();
			}
			finally
			{
				base.Dispose(false);
			}
		}
	}
}
