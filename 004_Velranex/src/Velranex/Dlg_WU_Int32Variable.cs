/*
 * Provides a Windows Forms editor panel for an integer variable, with a name box and an expression
 * box labelled through a translation object during construction. Init stores a native variable
 * expression pointer, which GetVarExpr returns and GetVarInt32Expr casts. Text changes in either
 * box, and clicks on the hidden export check box, call RefreshNode. RefreshNode refreshes the
 * embedded job form's variables node only while the flag is true; AfterInitControlsFromObject sets
 * it and BeforeInitControlsFromObject clears it.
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
	
	public partial class Dlg_WU_Int32Variable : UserControl, IDlg_WU_VariableExpr
	{
		private System.Windows.Forms.CheckBox chkExportVariable;

		private System.Windows.Forms.TextBox tbDescr;

		private System.Windows.Forms.TextBox tbName;

		private System.Windows.Forms.Label lblDescr;

		private System.Windows.Forms.Label lblName;

		private System.Windows.Forms.GroupBox gbInteger;

		private unsafe H_VariableExpression* m_pVariableExpression;

		private bool m_bCallRefreshNode;

		private System.ComponentModel.Container components;

		public Dlg_WU_Int32Variable()
		{
			// If construction throws before constructionStep reaches 2, the finally block disposes the partly
			// built control.
			int constructionStep = 0;
			try
			{
				HN_Translation hN_Translation = new HN_Translation("WU_INTVAR");
				InitializeComponent();
				// Translation indices run from 0 to 3 across the four captioned controls, and each
				// call is passed the designer text as its last argument.
				chkExportVariable.Text = hN_Translation.InitTranslateTransStatic(chkExportVariable, 0, chkExportVariable.Text);
				lblDescr.Text = hN_Translation.InitTranslateTransStatic(lblDescr, 1, lblDescr.Text);
				lblName.Text = hN_Translation.InitTranslateTransStatic(lblName, 2, lblName.Text);
				gbInteger.Text = hN_Translation.InitTranslateTransStatic(gbInteger, 3, gbInteger.Text);
				hN_Translation.InitEventOnTranslationControlsWU(Controls);
				if (hN_Translation != null)
				{
					constructionStep = 1;
					// The translation object serves only construction and is released before
					// constructionStep reaches 2.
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
		/// No type check is made on this cast; the result is null if Init has not been called.
		/// </summary>
		public unsafe H_VariableInt32Expression* GetVarInt32Expr()
		{
			return (H_VariableInt32Expression*)GetVarExpr();
		}

		public virtual void EnableData([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			Enabled = enable;
		}

		/// <summary>
		/// Only the name box follows this switch and the expression box is left as it is, whereas
		/// EnableData toggles the whole panel.
		/// </summary>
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
			// Reaches the job form through the main window manager's embedded form, cast to
			// Dlg_WU_Job.
			if (m_bCallRefreshNode)
			{
				((Dlg_WU_Job)Dlg_WF_Main.Manager.EmbededForm).RefreshVariablesNode();
			}
		}

		/// <summary>
		/// Suppresses refreshes while values are loaded into the boxes, because setting their text
		/// fires TextChanged, which calls RefreshNode.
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
			tbDescr = new System.Windows.Forms.TextBox();
			tbName = new System.Windows.Forms.TextBox();
			lblDescr = new System.Windows.Forms.Label();
			lblName = new System.Windows.Forms.Label();
			gbInteger = new System.Windows.Forms.GroupBox();
			gbInteger.SuspendLayout();
			SuspendLayout();
			chkExportVariable.AutoSize = true;
			chkExportVariable.Location = new Point(106, 75);
			chkExportVariable.Name = "chkExportVariable";
			chkExportVariable.Size = new Size(97, 17);
			chkExportVariable.TabIndex = 3;
			chkExportVariable.Text = "Export Variable";
			chkExportVariable.Visible = false;
			chkExportVariable.Click += new System.EventHandler(tbName_TextChanged);
			tbDescr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbDescr.BackColor = SystemColors.Window;
			tbDescr.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			tbDescr.ForeColor = SystemColors.WindowText;
			tbDescr.Location = new Point(106, 49);
			tbDescr.MinimumSize = new Size(4, 20);
			tbDescr.Name = "tbDescr";
			tbDescr.Size = new Size(273, 20);
			tbDescr.TabIndex = 2;
			tbDescr.WordWrap = false;
			tbDescr.TextChanged += new System.EventHandler(tbName_TextChanged);
			tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbName.BackColor = SystemColors.Window;
			tbName.ForeColor = SystemColors.WindowText;
			tbName.Location = new Point(106, 23);
			tbName.MinimumSize = new Size(4, 20);
			tbName.Name = "tbName";
			tbName.Size = new Size(273, 20);
			tbName.TabIndex = 1;
			tbName.WordWrap = false;
			tbName.TextChanged += new System.EventHandler(tbName_TextChanged);
			lblDescr.ForeColor = SystemColors.WindowText;
			lblDescr.Location = new Point(8, 51);
			lblDescr.Name = "lblDescr";
			lblDescr.Size = new Size(95, 15);
			lblDescr.TabIndex = 18;
			lblDescr.Text = "Expression:";
			lblName.ForeColor = SystemColors.WindowText;
			lblName.Location = new Point(8, 25);
			lblName.Name = "lblName";
			lblName.Size = new Size(95, 15);
			lblName.TabIndex = 17;
			lblName.Text = "Name :";
			gbInteger.BackColor = Color.Transparent;
			gbInteger.Controls.Add(chkExportVariable);
			gbInteger.Controls.Add(lblDescr);
			gbInteger.Controls.Add(tbDescr);
			gbInteger.Controls.Add(lblName);
			gbInteger.Controls.Add(tbName);
			gbInteger.Dock = System.Windows.Forms.DockStyle.Fill;
			gbInteger.Location = new Point(0, 0);
			gbInteger.Name = "gbInteger";
			gbInteger.Size = new Size(390, 260);
			gbInteger.TabIndex = 23;
			gbInteger.TabStop = false;
			gbInteger.Text = "Integer";
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Window;
			Controls.Add(gbInteger);
			ForeColor = SystemColors.WindowText;
			MinimumSize = new Size(50, 50);
			Name = "Dlg_WU_Int32Variable";
			Size = new Size(390, 260);
			Tag = "Integer";
			gbInteger.ResumeLayout(false);
			gbInteger.PerformLayout();
			ResumeLayout(false);
		}

		private void tbName_TextChanged(object sender, EventArgs e)
		{
			RefreshNode();
		}

		/// <summary>
		/// Both paths end in base.Dispose inside a finally block, so the base control is released
		/// even if disposing the component container throws.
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
