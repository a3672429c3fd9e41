/*
 * A WinForms dialog for creating or editing a calculation variable's code and description. The
 * constructor stores the user and system lists and turns on create mode. Load translates the texts
 * and sets up the fields for that mode. The OK Click and the form's Enter handler set a flag that
 * FormClosing reads. FormClosing then runs the code check and the description check in order, and
 * cancels the close if either fails. The accepted values are read back through AlphaCode and
 * Description.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
	/// <summary>
	///	Permet la création ou la modification d'une variable de calcul 
	/// </summary>
	public class Dlg_WF_CalcVarDef : System.Windows.Forms.Form
	{
		#region UI definition
		private global::HN_Manager m_pManager;
		private System.Windows.Forms.Panel velranexPanel1;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox tbCode;
		private System.Windows.Forms.Label lblAlphaCode;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button BT_Ok;
		private System.Windows.Forms.Button BT_Cancel;
		private System.Windows.Forms.TextBox tbDescription;
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		protected System.ComponentModel.Container components = null;
        #endregion UI definition
        #region Private members
        /// <summary>
        /// Holds the accepted code. In create mode it changes only when every code check passes, so
        /// a rejected entry leaves the earlier value in place.
        /// </summary>
        private String		m_AlphaCode;
		private String		m_Description;
		private bool		m_bCreateMode;
		private bool		m_bOkClick;
		private HN_SelectItemList calcVarSelectItemList;
		private HN_SelectItemList calcVarSystemSelectItemList;
		/// <summary>
		/// The validators and FormClosing all write this; FormClosing turns it into e.Cancel.
		/// </summary>
		private bool		m_bValidationAccepted;
		#endregion Private members

		/// <summary>
		/// Outside create mode the code box is disabled, so the code is accepted as is. In create
		/// mode the checks run in order and only the first failure shows a warning.
		/// </summary>
		bool tbCode_Validating()
		{
			HN_Translation oTrans		= new HN_Translation("WF_SELITEM");
			string codeToAdd			= tbCode.Text;
			m_bValidationAccepted			= false;
			if ( m_bCreateMode == false )
			{
				m_bValidationAccepted		= true;
				oTrans.Dispose();
				return m_bValidationAccepted;
			}
			// check that code is starting by 41 or 42 and its length is at 4
			if(!IsCostOrHours(codeToAdd))
			{
				MessageBox.Show(oTrans.TransStatic(12, "Incorrect calculation variable name"), oTrans.TransStatic(13, "Incorrect name"), MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
				// check that the code we want to add is not already in the select item list of calculation variables
			else if(!IsNotInSelectList(codeToAdd, calcVarSelectItemList))
			{
				MessageBox.Show(oTrans.TransStatic(14, "Calculation variable already exists in user calculation variables."), oTrans.TransStatic(15, "Non unique calculation variable"), MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			// check that the code we want to add is not already in the select item list of system calculation variables
			else if(!IsNotInSelectList(codeToAdd, calcVarSystemSelectItemList))
			{
				MessageBox.Show(oTrans.TransStatic(16, "Calculation variable already exists in system calculation variables."), oTrans.TransStatic(15, "Non unique calculation variable"), MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			else
			{
				m_AlphaCode				= codeToAdd;
				m_bValidationAccepted		= true;
			}
			
			oTrans.Dispose();
			return m_bValidationAccepted;
		}

		/// <summary>
		/// Copies the text into m_Description and always returns true, so an empty description is
		/// accepted.
		/// </summary>
		bool tbDescription_Validating()
		{
			m_Description						= tbDescription.Text;
			if ( m_bCreateMode == true )
			{
				m_bValidationAccepted		= true;
			}
			return true;
		}

		private void Dlg_WF_CalcVarDef_Load(object sender, System.EventArgs e)
		{
			// initialize the translation
			HN_Translation oTrans	= new HN_Translation("WF_SELITEM");
			m_bValidationAccepted	= false;
			// set buttons translation
			HN_Translation oTransButtonText	= new HN_Translation( "BUTT_TXT" );
			{
				BT_Ok.Text				= oTransButtonText.TransMess( 1, "__Ok" );
				BT_Cancel.Text				= oTransButtonText.TransMess( 2, "__Cancel" );
				
				oTransButtonText.Dispose();
			}

			// set labels translation
			oTrans.TranslateLabel( lblAlphaCode, 7 );
			oTrans.TranslateLabel( lblDescription, 8 );

			// Create mode starts from an editable, empty code. Edit mode shows the stored code
			// read-only and puts focus on the description.
			if ( m_bCreateMode == true )
			{
				tbCode.Enabled				= true;
				tbDescription.Enabled		= true;

				this.Text					= oTrans.TransStatic(5, "New calculation variable");
				// set cursor
				tbCode.Focus();
			}
			else
			{
				this.Text					= oTrans.TransStatic(6, "Edit calculation variable");
				// fill form labels
				tbCode.Text					= m_AlphaCode;
				tbCode.Enabled				= false;
				tbDescription.Enabled		= true;
				tbDescription.Text			= m_Description;
				// set cursor
				tbDescription.Focus();
			}
			// init Event 
			oTrans.InitEventOnTranslationControls( this.Controls );

			oTrans.Dispose();
		}

		/// <summary>
		/// The code must be exactly four characters and start with "41" or "42". For example,
		/// "4201" passes, "420" fails on length and "4301" fails on prefix. A null Code throws on
		/// Length.
		/// </summary>
		public bool IsCostOrHours(string Code)
		{
			Boolean correct = true;

			if (Code.Length != 4)
			{
				correct = false;
			}

			else if(!Code.StartsWith("42") && !Code.StartsWith("41"))
			{
				correct = false;
			}
			return correct;

		}
		/// <summary>
		/// Scans the list in order and stops at the first item whose AlphaCode equals Code. The
		/// comparison is exact and case-sensitive, and an empty list returns true.
		/// </summary>
		public bool IsNotInSelectList(string Code, HN_SelectItemList selectItemList)
		{
			Boolean Unique = true;
			foreach (HN_SelectCalcVar item in selectItemList)
			{
				if (item.AlphaCode == Code)
				{
					Unique = false;
					break;
				}
			}
			return Unique;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A new one is created: its code is checked against the user's and the system's (the
		/// lists the kernel holds).
		/// </summary>
		public Dlg_WF_CalcVarDef(global::HN_Manager manager, HN_SelectItemList userList, HN_SelectItemList systemList)
		{
			// Create mode must be set before Load runs, because Load and tbCode_Validating both
			// branch on it.
			m_pManager = manager;
			m_bCreateMode = true;
			calcVarSelectItemList = userList;
			calcVarSystemSelectItemList = systemList;
			InitializeComponent();
		}

		protected void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WF_CalcVarDef));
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
            // 
            // velranexPanel1
            // 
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
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.BT_Cancel);
            this.panel1.Controls.Add(this.BT_Ok);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(413, 35);
            this.panel1.TabIndex = 10;
            // 
            // BT_Cancel
            // 
            this.BT_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BT_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.BT_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BT_Cancel.Location = new System.Drawing.Point(332, 6);
            this.BT_Cancel.Name = "BT_Cancel";
            this.BT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BT_Cancel.TabIndex = 1;
            this.BT_Cancel.Text = "Cancel";
            this.BT_Cancel.UseVisualStyleBackColor = false;
            // 
            // BT_Ok
            // 
            this.BT_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BT_Ok.BackColor = System.Drawing.Color.Transparent;
            this.BT_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BT_Ok.Location = new System.Drawing.Point(250, 6);
            this.BT_Ok.Name = "BT_Ok";
            this.BT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BT_Ok.TabIndex = 0;
            this.BT_Ok.Text = "Ok";
            this.BT_Ok.UseVisualStyleBackColor = false;
            this.BT_Ok.Click += new System.EventHandler(this.BT_Ok_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblDescription.Location = new System.Drawing.Point(12, 41);
            this.lblDescription.MinimumSize = new System.Drawing.Size(0, 15);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(60, 15);
            this.lblDescription.TabIndex = 9;
            this.lblDescription.Text = "Description";
            // 
            // lblAlphaCode
            // 
            this.lblAlphaCode.AutoSize = true;
            this.lblAlphaCode.BackColor = System.Drawing.Color.Transparent;
            this.lblAlphaCode.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblAlphaCode.Location = new System.Drawing.Point(12, 15);
            this.lblAlphaCode.MinimumSize = new System.Drawing.Size(0, 15);
            this.lblAlphaCode.Name = "lblAlphaCode";
            this.lblAlphaCode.Size = new System.Drawing.Size(32, 15);
            this.lblAlphaCode.TabIndex = 8;
            this.lblAlphaCode.Text = "Code";
            // 
            // tbDescription
            // 
            this.tbDescription.BackColor = System.Drawing.SystemColors.Window;
            this.tbDescription.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tbDescription.Location = new System.Drawing.Point(162, 39);
            this.tbDescription.MinimumSize = new System.Drawing.Size(4, 20);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(244, 20);
            this.tbDescription.TabIndex = 7;
            this.tbDescription.Text = "VelranexTextBox";
            this.tbDescription.WordWrap = false;
            // 
            // tbCode
            // 
            this.tbCode.BackColor = System.Drawing.SystemColors.Window;
            this.tbCode.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tbCode.Location = new System.Drawing.Point(162, 13);
            this.tbCode.MinimumSize = new System.Drawing.Size(4, 20);
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(50, 20);
            this.tbCode.TabIndex = 6;
            this.tbCode.Text = "VelranexTextBox";
            this.tbCode.WordWrap = false;
            // 
            // Dlg_WF_CalcVarDef
            // 
            this.AcceptButton = this.BT_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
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
            this.Name = "Dlg_WF_CalcVarDef";
            this.Text = "New Calculation Variable";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg_WF_CalcVarDef_FormClosing);
            this.Load += new System.EventHandler(this.Dlg_WF_CalcVarDef_Load);
            this.Enter += new System.EventHandler(this.Dlg_WF_CalcVarDef_Enter);
            this.velranexPanel1.ResumeLayout(false);
            this.velranexPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		/// <summary>
		/// In edit mode this value fills tbCode during Load. After an accepted create, it returns
		/// the checked code.
		/// </summary>
		public String	AlphaCode
		{
			get { return m_AlphaCode; }
			set { m_AlphaCode = value; }
		}
		/// <summary>
		/// Load copies this into tbDescription in edit mode, and it returns the description text
		/// after an accepted close.
		/// </summary>
		public String	Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		/// <summary>
		/// Reuses the OK handler, so focus entering the form counts as an OK click for the next
		/// close.
		/// </summary>
		private void Dlg_WF_CalcVarDef_Enter(object sender, System.EventArgs e)
		{
			BT_Ok_Click(sender, e);
		}

		private void BT_Ok_Click(object sender, System.EventArgs e)
		{
			m_bOkClick = true;
		}

		/// <summary>
		/// OK and the Enter handler set m_bOkClick, so only those closes are validated. Cancel or
		/// the close box skips the checks. Setting e.Cancel keeps the dialog open after a failed
		/// check. Mono closes a dialog whose OK button sets its result before the button's Click
		/// runs (and the Click then sets the flag again): the result OK is the OK click, Cancel never
		/// is.
		/// </summary>
		private void Dlg_WF_CalcVarDef_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// With DialogResult OK the checks always run. With the flag set they run unless the
			// result is Cancel.
			if (DialogResult == DialogResult.OK || (m_bOkClick == true && DialogResult != DialogResult.Cancel))
			{
				// The code is checked first, so a code error always moves focus to tbCode before
				// the description is looked at.
				if(tbCode_Validating() == true )
				{
					if(tbDescription_Validating() == true )
					{
						m_bValidationAccepted = true;
					}
					else
					{
						tbDescription.Focus();
						m_bValidationAccepted = false;
					}
				}
				else
				{
					tbCode.Focus();
					m_bValidationAccepted = false;
				}
			}
			else
			{
				// Cancel and other non-OK closes are let through without any check.
				m_bValidationAccepted = true;;
			}
			// The flag is cleared after each close attempt, so a later Cancel or close-box close
			// isn't treated as OK.
			m_bOkClick = false;
			e.Cancel = !m_bValidationAccepted;
		}
	}
}
