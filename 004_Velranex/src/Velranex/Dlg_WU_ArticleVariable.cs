/*
 * A WinForms panel for an article variable that keeps a native H_VariableExpression pointer and
 * returns it through GetVarExpr, or cast to the article type through GetVarArticleExpr. Typing in
 * the name, expression or value boxes, or clicking the export box or either article radio button,
 * goes through tbName_TextChanged to RefreshNode. RefreshNode then asks the embedded job form to
 * refresh its variables node. The refresh only happens between AfterInitControlsFromObject and the
 * next BeforeInitControlsFromObject, so loading controls from the object triggers no refreshes.
 * The two button clicks are queued with BeginInvoke rather than run inline.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Velranex
{
	public partial class Dlg_WU_ArticleVariable : UserControl, IDlg_WU_VariableExpr
	{
		private CheckBox chkExportVariable;

		private Button btnHelp;

		private Button btnType;

		private TextBox tbExpression;

		private TextBox tbName;

		private Label lblValue;

		private Label lblType;

		private Label lblName;

		private TextBox tbValue;

		private Label lblExpr;

		private RadioButton rbPieceArticle;

		private RadioButton rbLengthArticle;

		private GroupBox gbArticle;

		private GroupBox gbArticleChoice;

		private ToolTip toolTip1;

		private IContainer components;

		/// <summary>
		/// Set only by Init and returned as is; Dispose does not release it.
		/// </summary>
		private unsafe global::H_VariableExpression* m_pVariableExpression;

		/// <summary>
		/// Starts false, so RefreshNode does nothing until AfterInitControlsFromObject has been
		/// called.
		/// </summary>
		private bool m_bCallRefreshNode;

		public Dlg_WU_ArticleVariable()
		{
			// Stays false if any setup step throws, so the finally block disposes the base control
			// before the exception propagates.
			bool constructed = default(bool);
			try
			{
				HN_Translation hN_Translation = new HN_Translation("WU_ARTIVAR");
				this.InitializeComponent();
				this.chkExportVariable.Text = hN_Translation.InitTranslateTransStatic(this.chkExportVariable, 0, this.chkExportVariable.Text);
				this.gbArticle.Text = hN_Translation.InitTranslateTransStatic(this.gbArticle, 1, this.gbArticle.Text);
				this.lblValue.Text = hN_Translation.InitTranslateTransStatic(this.lblValue, 2, this.lblValue.Text);
				this.lblType.Text = hN_Translation.InitTranslateTransStatic(this.lblType, 3, this.lblType.Text);
				this.lblName.Text = hN_Translation.InitTranslateTransStatic(this.lblName, 4, this.lblName.Text);
				this.lblExpr.Text = hN_Translation.InitTranslateTransStatic(this.lblExpr, 5, this.lblExpr.Text);
				this.rbPieceArticle.Text = hN_Translation.TransRadioButton(this.rbPieceArticle, 6, this.rbPieceArticle.Text);
				this.rbLengthArticle.Text = hN_Translation.TransRadioButton(this.rbLengthArticle, 7, this.rbLengthArticle.Text);
				hN_Translation.InitEventOnTranslationControlsWU(base.Controls);
				this.btnType.Image = Dlg_WF_Main.Manager.IconList22x20[37];
				this.btnHelp.Image = Dlg_WF_Main.Manager.PermanentDataIconList[18];
				HN_Translation jobTranslation = new HN_Translation("WU_JOB");
				if (jobTranslation != null)
				{
					this.toolTip1.SetToolTip(this.btnType, jobTranslation.TransMess(1023, "__Select"));
					this.toolTip1.SetToolTip(this.btnHelp, jobTranslation.TransMess(1022, "__Information"));
					jobTranslation.Dispose();
				}
				if (hN_Translation != null)
				{
					hN_Translation.Dispose();
				}
				// Replaces the designer's limit of 55 because it runs after InitializeComponent.
				this.tbExpression.MaxLength = 54;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Reinterprets the stored pointer without any check, so the result is only meaningful if
		/// Init received an article expression.
		/// </summary>
		public unsafe global::H_VariableArticleExpression* GetVarArticleExpr()
		{
			return (global::H_VariableArticleExpression*)this.GetVarExpr();
		}

		public virtual unsafe void Init(global::H_VariableExpression* AVarExpr)
		{
			this.m_pVariableExpression = AVarExpr;
		}

		public virtual void EnableData( [MarshalAs(UnmanagedType.U1)] bool enable)
		{
			this.Enabled = enable;
		}

		/// <summary>
		/// Only the name box is toggled; the other fields follow EnableData.
		/// </summary>
		public virtual void EnableDefaultData( [MarshalAs(UnmanagedType.U1)] bool enable)
		{
			((Control)(object)this.tbName).Enabled = enable;
		}

		public virtual void RefreshNode()
		{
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

		/// <summary>
		/// Accepts every input; this control never blocks validation.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool DoValidation()
		{
			return true;
		}

		public virtual unsafe global::H_VariableExpression* GetVarExpr()
		{
			return this.m_pVariableExpression;
		}

		protected VELRANEX_pt_type GetPermanentDataTypeDialog()
		{
			int permanentDataType;
			// Length article checked gives 5; Piece article, the only other choice, gives 6.
			if (!this.rbLengthArticle.Checked)
			{
				permanentDataType = 6;
			}
			else
			{
				permanentDataType = 5;
			}
			return (VELRANEX_pt_type)permanentDataType;
		}

		/// <summary>
		/// The finally block makes base.Dispose run even if disposing the component container
		/// throws.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			try
			{
				if (disposing)
				{
					IContainer container = this.components;
					if (container != null)
					{
						container.Dispose();
					}
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Dlg_WU_ArticleVariable));
			this.chkExportVariable = new System.Windows.Forms.CheckBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnType = new System.Windows.Forms.Button();
			this.tbExpression = new System.Windows.Forms.TextBox();
			this.tbName = new System.Windows.Forms.TextBox();
			this.lblValue = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.lblExpr = new System.Windows.Forms.Label();
			this.rbPieceArticle = new System.Windows.Forms.RadioButton();
			this.rbLengthArticle = new System.Windows.Forms.RadioButton();
			this.gbArticle = new System.Windows.Forms.GroupBox();
			this.gbArticleChoice = new System.Windows.Forms.GroupBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(components);
			this.gbArticle.SuspendLayout();
			this.gbArticleChoice.SuspendLayout();
			SuspendLayout();
			this.chkExportVariable.AutoSize = true;
			this.chkExportVariable.Location = new System.Drawing.Point(106, 168);
			this.chkExportVariable.Name = "chkExportVariable";
			this.chkExportVariable.Size = new System.Drawing.Size(97, 17);
			this.chkExportVariable.TabIndex = 5;
			this.chkExportVariable.Text = "Export Variable";
			this.chkExportVariable.Visible = false;
			this.chkExportVariable.Click += new System.EventHandler(tbName_TextChanged);
			this.btnHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnHelp.Image = (System.Drawing.Image)componentResourceManager.GetObject("btnHelp.Image");
			this.btnHelp.Location = new System.Drawing.Point(359, 116);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(20, 20);
			this.btnHelp.TabIndex = 3;
			this.btnHelp.TabStop = false;
			this.btnHelp.Click += new System.EventHandler(btnHelp_Click);
			this.btnType.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnType.Image = (System.Drawing.Image)componentResourceManager.GetObject("btnType.Image");
			this.btnType.Location = new System.Drawing.Point(333, 116);
			this.btnType.Name = "btnType";
			this.btnType.Size = new System.Drawing.Size(20, 20);
			this.btnType.TabIndex = 2;
			this.btnType.TabStop = false;
			this.btnType.Click += new System.EventHandler(btnType_Click);
			this.tbExpression.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tbExpression.BackColor = System.Drawing.SystemColors.Window;
			this.tbExpression.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
			this.tbExpression.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tbExpression.Location = new System.Drawing.Point(106, 116);
			this.tbExpression.MaxLength = 55;
			this.tbExpression.MinimumSize = new System.Drawing.Size(4, 20);
			this.tbExpression.Name = "tbExpression";
			this.tbExpression.Size = new System.Drawing.Size(220, 20);
			this.tbExpression.TabIndex = 3;
			this.tbExpression.WordWrap = false;
			this.tbExpression.TextChanged += new System.EventHandler(tbName_TextChanged);
			this.tbName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tbName.BackColor = System.Drawing.SystemColors.Window;
			this.tbName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
			this.tbName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tbName.Location = new System.Drawing.Point(106, 31);
			this.tbName.MinimumSize = new System.Drawing.Size(4, 20);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(273, 20);
			this.tbName.TabIndex = 1;
			this.tbName.WordWrap = false;
			this.tbName.TextChanged += new System.EventHandler(tbName_TextChanged);
			this.lblValue.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblValue.Location = new System.Drawing.Point(8, 144);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(95, 15);
			this.lblValue.TabIndex = 21;
			this.lblValue.Text = "Value :";
			this.lblValue.Visible = false;
			this.lblType.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblType.Location = new System.Drawing.Point(8, 59);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(84, 15);
			this.lblType.TabIndex = 20;
			this.lblType.Text = "Type :";
			this.lblName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblName.Location = new System.Drawing.Point(8, 33);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(95, 15);
			this.lblName.TabIndex = 19;
			this.lblName.Text = "Name :";
			this.tbValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tbValue.BackColor = System.Drawing.SystemColors.Window;
			this.tbValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
			this.tbValue.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tbValue.Location = new System.Drawing.Point(106, 142);
			this.tbValue.MinimumSize = new System.Drawing.Size(4, 20);
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(273, 20);
			this.tbValue.TabIndex = 4;
			this.tbValue.Visible = false;
			this.tbValue.WordWrap = false;
			this.tbValue.TextChanged += new System.EventHandler(tbName_TextChanged);
			this.lblExpr.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblExpr.Location = new System.Drawing.Point(8, 118);
			this.lblExpr.Name = "lblExpr";
			this.lblExpr.Size = new System.Drawing.Size(94, 15);
			this.lblExpr.TabIndex = 34;
			this.lblExpr.Text = "Expression:";
			this.rbPieceArticle.AutoSize = true;
			this.rbPieceArticle.Location = new System.Drawing.Point(10, 29);
			this.rbPieceArticle.Name = "rbPieceArticle";
			this.rbPieceArticle.Size = new System.Drawing.Size(84, 17);
			this.rbPieceArticle.TabIndex = 2;
			this.rbPieceArticle.Text = "Piece Article";
			this.rbPieceArticle.Click += new System.EventHandler(tbName_TextChanged);
			this.rbLengthArticle.AutoSize = true;
			this.rbLengthArticle.Checked = true;
			this.rbLengthArticle.Location = new System.Drawing.Point(10, 8);
			this.rbLengthArticle.Name = "rbLengthArticle";
			this.rbLengthArticle.Size = new System.Drawing.Size(90, 17);
			this.rbLengthArticle.TabIndex = 1;
			this.rbLengthArticle.TabStop = true;
			this.rbLengthArticle.Text = "Length Article";
			this.rbLengthArticle.Click += new System.EventHandler(tbName_TextChanged);
			this.gbArticle.BackColor = System.Drawing.Color.Transparent;
			this.gbArticle.Controls.Add(this.gbArticleChoice);
			this.gbArticle.Controls.Add(this.tbName);
			this.gbArticle.Controls.Add(this.tbExpression);
			this.gbArticle.Controls.Add(this.lblExpr);
			this.gbArticle.Controls.Add(this.lblValue);
			this.gbArticle.Controls.Add(this.tbValue);
			this.gbArticle.Controls.Add(this.btnType);
			this.gbArticle.Controls.Add(this.chkExportVariable);
			this.gbArticle.Controls.Add(this.lblType);
			this.gbArticle.Controls.Add(this.lblName);
			this.gbArticle.Controls.Add(this.btnHelp);
			this.gbArticle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbArticle.Location = new System.Drawing.Point(0, 0);
			this.gbArticle.Name = "gbArticle";
			this.gbArticle.Size = new System.Drawing.Size(390, 260);
			this.gbArticle.TabIndex = 37;
			this.gbArticle.TabStop = false;
			this.gbArticle.Text = "Article";
			this.gbArticleChoice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gbArticleChoice.BackColor = System.Drawing.Color.Transparent;
			this.gbArticleChoice.Controls.Add(this.rbPieceArticle);
			this.gbArticleChoice.Controls.Add(this.rbLengthArticle);
			this.gbArticleChoice.Location = new System.Drawing.Point(106, 57);
			this.gbArticleChoice.Name = "gbArticleChoice";
			this.gbArticleChoice.Size = new System.Drawing.Size(273, 53);
			this.gbArticleChoice.TabIndex = 2;
			this.gbArticleChoice.TabStop = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			base.Controls.Add(this.gbArticle);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.MinimumSize = new System.Drawing.Size(50, 50);
			base.Name = "Dlg_WU_ArticleVariable";
			base.Size = new System.Drawing.Size(390, 260);
			base.Tag = "Article";
			this.gbArticle.ResumeLayout(false);
			this.gbArticle.PerformLayout();
			this.gbArticleChoice.ResumeLayout(false);
			this.gbArticleChoice.PerformLayout();
			ResumeLayout(false);
		}

		/// <summary>
		/// Posting through BeginInvoke runs btnType_DoClick after the click event has returned, not
		/// inside it.
		/// </summary>
		private void btnType_Click(object sender, EventArgs e)
		{
			MFCallBack method = new MFCallBack(btnType_DoClick);
			base.BeginInvoke(method);
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			MFCallBack method = new MFCallBack(btnHelp_DoClick);
			base.BeginInvoke(method);
		}

		/// <summary>
		/// Shared by the text boxes, the export check box and both radio buttons; each change ends
		/// in RefreshNode, which respects the init guard.
		/// </summary>
		private void tbName_TextChanged(object sender, EventArgs e)
		{
			RefreshNode();
		}
	}
}
