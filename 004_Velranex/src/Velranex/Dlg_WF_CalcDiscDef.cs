/*
 * Modal dialog that collects a calculation discount code and its description. In create mode the
 * code must be 2 to 5 characters long, must not start with 3, 6 or 8, and must not already be in
 * the user list or the system list passed to the constructor. In edit mode the code box is
 * disabled and only the description is taken. Validation runs when the form closes: an OK close
 * checks the code, then the description, and cancels the close if either check fails. After the
 * dialog closes, callers read the result through AlphaDiscount and Description.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
	public class Dlg_WF_CalcDiscDef : Form
	{
		private global::HN_Manager		m_pManager;
		private string					m_AlphaCode = "";
		private string					m_Description = "";
		private HN_SelectItemList		CalcDiscSelectItemList = null;
		private HN_SelectItemList		CalcDiscSystemSelectItemList = null;
		private bool					m_bCreateMode = true;
		/// <summary>
		/// Result of the latest validation; FormClosing negates it into e.Cancel.
		/// </summary>
		private bool					m_bValidationAccepted = false;
		/// <summary>
		/// Set by the OK button's Click and by the form's Enter event, and cleared at the end of
		/// every FormClosing, so it marks only the close that follows it.
		/// </summary>
		private bool					m_bOkClick = false;
		
		
		#region Designer Variables
		private System.Windows.Forms.Panel velranexPanel1;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox tbCode;
		private System.Windows.Forms.Label lblAlphaCode;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button BT_Ok;
		private System.Windows.Forms.Button BT_Cancel;
		private System.Windows.Forms.TextBox tbDescription;

		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components;
		
		
		#region Validation information management
		private bool tbCode_Validating()
		{
			HN_Translation	trans = new HN_Translation("WF_SELITEM");
			string text = tbCode.Text;

			// Starts as rejected, so every failure branch below leaves the close cancelled.
			m_bValidationAccepted = false;
			// In edit mode the code box is disabled and the code stays as loaded, so no checks
			// run.
			if(m_bCreateMode == false)
			{
				m_bValidationAccepted = true;
			}
			else if(!IsDiscountOrMargin(text))
			{
				// Checks run in order and only the first failure is reported; for example, "3AB"
				// fails this format check before either list is searched.
				MessageBox.Show(trans.TransStatic(23, "Incorrect calculation discount name"), trans.TransStatic(13, "Incorrect name"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else if(!IsNotInSelectList(text, CalcDiscSelectItemList))
			{
				MessageBox.Show(trans.TransStatic(14, "Calculation discount already exists in user calculation discounts."), trans.TransStatic(15, "Non unique calculation discount"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else if(!IsNotInSelectList(text, CalcDiscSystemSelectItemList))
			{
				MessageBox.Show(trans.TransStatic(16, "Calculation discount already exists in system calculation discounts."), trans.TransStatic(15, "Non unique calculation discount"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				// The code is stored only after every check passes, so a rejected entry leaves
				// AlphaDiscount unchanged.
				m_AlphaCode = text;
				m_bValidationAccepted = true;
			}
			if(trans != null)
			{
				trans.Dispose();
			}
			return m_bValidationAccepted;
		}
		private bool tbDescription_Validating()
		{
			// The description is copied without checks in every mode, so this method always
			// reports success.
			m_Description = tbDescription.Text;
			if(m_bCreateMode)
			{
				m_bValidationAccepted = true;
			}
			return true;
		}
		private void Dlg_WF_CalcDiscDef_Load(object sender, EventArgs e)
		{
			HN_Translation	trans = new HN_Translation("WF_SELITEM");
			HN_Translation	butt_trans = new HN_Translation("BUTT_TXT");
			

			if(butt_trans != null)
			{
				BT_Ok.Text = butt_trans.TransMess(1, "__Ok");
				BT_Cancel.Text = butt_trans.TransMess(2, "__Cancel");
				butt_trans.Dispose();	
			}
			m_bValidationAccepted = false;
			trans.TranslateLabel(this.lblAlphaCode, 7);
			trans.TranslateLabel(this.lblDescription, 8);
			
			// Edit mode shows the code set through AlphaDiscount read-only and moves focus to the
			// description.
			if(m_bCreateMode)
			{
				tbCode.Enabled = true;
				tbDescription.Enabled = true;
				this.Text = trans.TransStatic(5, "New calculation discount");
				tbCode.Focus();
			}
			else
			{
				this.Text = trans.TransStatic(6, "Edit calculation discount");
				tbCode.Text = m_AlphaCode;
				tbCode.Enabled = false;
				tbDescription.Enabled = true;
				tbDescription.Text = m_Description;
				tbDescription.Focus();
			}
			
			trans.InitEventOnTranslationControls(this.Controls);
			if(trans != null)
			{
				trans.Dispose();	
			}
		}

	#endregion

		
		public bool IsDiscountOrMargin(string Code)
		{
			bool result = true;
			// For example, "AB" and "ABCDE" pass while "A" and "ABCDEF" fail; the prefix check
			// below can still reject a code of valid length.
			if(Code.Length < 2 || Code.Length > 5)
			{
				result = false;
			}
			// A code whose first character is 3, 6 or 8 is rejected, for example "8A".
			if(Code.StartsWith("3") || Code.StartsWith("6") || Code.StartsWith("8"))
			{
				result = false;
			}
			return result;
		}
		
		public bool IsNotInSelectList(string Code, HN_SelectItemList selectItemList)
		{
			bool result = true;
			// Each item is cast to HN_SelectCalcVar, and the string comparison is ordinal and
			// case-sensitive, so "ab" does not match "AB".
			foreach(HN_SelectCalcVar current in selectItemList)
			{
				if(current.AlphaCode == Code)
				{
					result = false;
					break;
				}
			}
			return result;
		}

		#region Dispose
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// base.Dispose runs in finally, so the form is still released if disposing the
				// components throws.
				try
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose( disposing );
				}
			}
			else
			{
				try
				{
				}
				finally
				{
					base.Dispose( disposing );
				}
			}
		}
		#endregion

		#region Designer generated code
		
		/// <summary>
		/// A new one is created: its code is checked against the user's and the system's (the
		/// lists the kernel holds).
		/// </summary>
		public Dlg_WF_CalcDiscDef(global::HN_Manager manager, HN_SelectItemList userList, HN_SelectItemList systemList)
		{
			m_pManager = manager;
			m_bCreateMode = true;
			CalcDiscSelectItemList = userList;
			CalcDiscSystemSelectItemList = systemList;
			InitializeComponent();
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WF_CalcDiscDef));
			this.velranexPanel1 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.BT_Cancel = new System.Windows.Forms.Button();
			this.BT_Ok = new System.Windows.Forms.Button();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblAlphaCode = new System.Windows.Forms.Label();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.tbCode = new System.Windows.Forms.TextBox();
			this.velranexPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();

			this.velranexPanel1.BackColor = System.Drawing.SystemColors.Window;
			this.velranexPanel1.Controls.Add(this.panel1);
			this.velranexPanel1.Controls.Add(this.lblDescription);
			this.velranexPanel1.Controls.Add(this.lblAlphaCode);
			this.velranexPanel1.Controls.Add(this.tbDescription);
			this.velranexPanel1.Controls.Add(this.tbCode);
			this.velranexPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.velranexPanel1.Location = new System.Drawing.Point(0, 0);
			this.velranexPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.velranexPanel1.Name = "velranexPanel1";
			this.velranexPanel1.Size = new System.Drawing.Size(413, 108);
			this.velranexPanel1.TabIndex = 5;

			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.BT_Cancel);
			this.panel1.Controls.Add(this.BT_Ok);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 73);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(413, 35);
			this.panel1.TabIndex = 10;

			this.BT_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BT_Cancel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.BT_Cancel.BackColor = System.Drawing.Color.Transparent;
			this.BT_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BT_Cancel.Location = new System.Drawing.Point(332, 6);
			this.BT_Cancel.Name = "BT_Cancel";
			this.BT_Cancel.Size = new System.Drawing.Size(75, 23);
			this.BT_Cancel.TabIndex = 1;
			this.BT_Cancel.Text = "Cancel";
			this.BT_Cancel.UseVisualStyleBackColor = false;

			this.BT_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BT_Ok.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.BT_Ok.BackColor = System.Drawing.Color.Transparent;
			this.BT_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.BT_Ok.Location = new System.Drawing.Point(250, 6);
			this.BT_Ok.Name = "BT_Ok";
			this.BT_Ok.Size = new System.Drawing.Size(75, 23);
			this.BT_Ok.TabIndex = 0;
			this.BT_Ok.Text = "Ok";
			this.BT_Ok.UseVisualStyleBackColor = false;
			this.BT_Ok.Click += new System.EventHandler(this.BT_Ok_Click);

			this.lblDescription.AutoSize = true;
			this.lblDescription.BackColor = System.Drawing.Color.Transparent;
			this.lblDescription.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblDescription.Location = new System.Drawing.Point(12, 42);
			this.lblDescription.MinimumSize = new System.Drawing.Size(0, 15);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(60, 15);
			this.lblDescription.TabIndex = 9;
			this.lblDescription.Text = "Description";

			this.lblAlphaCode.AutoSize = true;
			this.lblAlphaCode.BackColor = System.Drawing.Color.Transparent;
			this.lblAlphaCode.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblAlphaCode.Location = new System.Drawing.Point(12, 16);
			this.lblAlphaCode.MinimumSize = new System.Drawing.Size(0, 15);
			this.lblAlphaCode.Name = "lblAlphaCode";
			this.lblAlphaCode.Size = new System.Drawing.Size(32, 15);
			this.lblAlphaCode.TabIndex = 8;
			this.lblAlphaCode.Text = "Code";

			this.tbDescription.BackColor = System.Drawing.SystemColors.Window;
			this.tbDescription.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tbDescription.Location = new System.Drawing.Point(162, 39);
			this.tbDescription.MinimumSize = new System.Drawing.Size(4, 20);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(244, 20);
			this.tbDescription.TabIndex = 7;
			this.tbDescription.Text = "VelranexTextBox";
			this.tbDescription.WordWrap = false;

			this.tbCode.BackColor = System.Drawing.SystemColors.Window;
			this.tbCode.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tbCode.Location = new System.Drawing.Point(162, 13);
			this.tbCode.MinimumSize = new System.Drawing.Size(4, 20);
			this.tbCode.Name = "tbCode";
			this.tbCode.Size = new System.Drawing.Size(50, 20);
			this.tbCode.TabIndex = 6;
			this.tbCode.Text = "VelranexTextBox";
			this.tbCode.WordWrap = false;

			this.AcceptButton = this.BT_Ok;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.BT_Cancel;
			this.ClientSize = new System.Drawing.Size(413, 108);
			this.Controls.Add(this.velranexPanel1);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Dlg_WF_CalcDiscDef";
			this.Text = "New Calculation Discount";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg_WF_CalcDiscDef_FormClosing);
			this.Load += new System.EventHandler(this.Dlg_WF_CalcDiscDef_Load);
			this.Enter += new System.EventHandler(this.Dlg_WF_CalcDiscDef_Enter);
			this.velranexPanel1.ResumeLayout(false);
			this.velranexPanel1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
		/// <summary>
		/// Set by the caller before the dialog is shown in edit mode; after an accepted create it
		/// holds the validated code.
		/// </summary>
		public string AlphaDiscount
		{
			get
			{
				return m_AlphaCode;
			}
			set
			{
				m_AlphaCode = value;
			}
		}
		
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
			}
		}


		/// <summary>
		/// Entering the form sets the same flag that clicking OK sets.
		/// </summary>
		private void Dlg_WF_CalcDiscDef_Enter(object sender, System.EventArgs e)
		{
			BT_Ok_Click(sender, e);
		}
		
		private void BT_Ok_Click(object sender, System.EventArgs e)
		{
			m_bOkClick = true;
		}

		/// <summary>
		/// Runs for every close. Only a close that follows the OK click is validated; any other
		/// close (Cancel, Escape, the window's close box) sets the result to accepted and always
		/// lets the dialog close. Mono closes a dialog whose OK button sets its result before the
		/// button's Click runs (and the Click then sets the flag again): the result OK is the OK click,
		/// Cancel never is.
		/// </summary>
		private void Dlg_WF_CalcDiscDef_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A close counts as OK when the result is already OK, or when the flag is set and the
			// result is not Cancel.
			if (DialogResult == DialogResult.OK || (m_bOkClick && DialogResult != DialogResult.Cancel))
			{
				if (this.tbCode_Validating() == true)
				{
					if (this.tbDescription_Validating() == true)
					{
						m_bValidationAccepted = true;
					}
					else
					{
						this.tbDescription.Focus();
						m_bValidationAccepted = false;
					}
				}
				else
				{
					// Focus returns to the field that failed, and the close is cancelled below.
					this.tbCode.Focus();
					m_bValidationAccepted = false;
				}
			}
			else
			{
				m_bValidationAccepted = true;
			}
			// Clearing the flag keeps a later Cancel or close-box close from being validated as
			// though OK had been clicked.
			m_bOkClick = false;
			e.Cancel = !m_bValidationAccepted;
		}
	}
}
