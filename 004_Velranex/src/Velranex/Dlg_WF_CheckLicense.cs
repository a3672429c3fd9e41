using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
	/// <summary>
	/// Shown at the start: the state of the licence installed on this computer. Without a valid
	/// licence it offers the activation dialog; the program ends when none is activated.
	/// </summary>
	public partial class Dlg_WF_CheckLicense : Form
	{
		private Label lState;
		private Button btn_Activate;
		private Button btn_Exit;
		private FlowLayoutPanel flpButtons;
		private int m_iState;

		public Dlg_WF_CheckLicense()
		{
			InitializeComponent();
			RefreshState();
		}

		private void InitializeComponent()
		{
			this.lState = new Label();
			this.btn_Activate = new Button();
			this.btn_Exit = new Button();
			this.flpButtons = new FlowLayoutPanel();
			this.flpButtons.SuspendLayout();
			this.SuspendLayout();
			this.lState.Name = "lState";
			this.lState.Dock = DockStyle.Fill;
			this.lState.Padding = new Padding(12);
			this.lState.TextAlign = ContentAlignment.MiddleLeft;
			this.btn_Activate.Name = "btn_Activate";
			this.btn_Activate.Text = "__Activate";
			this.btn_Activate.AutoSize = true;
			this.btn_Activate.Click += new EventHandler(this.OnActivateClicked);
			this.btn_Exit.Name = "btn_Exit";
			this.btn_Exit.Text = "__Exit";
			this.btn_Exit.AutoSize = true;
			this.btn_Exit.DialogResult = DialogResult.Cancel;
			this.flpButtons.Name = "flpButtons";
			this.flpButtons.Dock = DockStyle.Bottom;
			this.flpButtons.AutoSize = true;
			this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
			this.flpButtons.Controls.Add(this.btn_Exit);
			this.flpButtons.Controls.Add(this.btn_Activate);
			this.AcceptButton = this.btn_Activate;
			this.CancelButton = this.btn_Exit;
			this.ClientSize = new Size(420, 140);
			this.Controls.Add(this.lState);
			this.Controls.Add(this.flpButtons);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Dlg_WF_CheckLicense";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "__License";
			this.Load += new EventHandler(this.OnWindowLoad);
			this.flpButtons.ResumeLayout(false);
			this.flpButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>The licence state: 0 when a valid licence is installed, else its error code.</summary>
		public int LicenseState => m_iState;

		/// <summary>True when no valid licence is installed, so the program must end.</summary>
		public bool ShouldExitProgram()
		{
			return m_iState != 0;
		}

		private unsafe void RefreshState()
		{
			m_iState = HLicenseManager.GetLicenseState(HLicenseManager.GetLicenseManagerPtr());
			using (HN_Translation tl = new HN_Translation("LIC_DLG"))
			{
				if (m_iState == 0)
				{
					lState.Text = tl.TransStatic(58, "__The license is valid");
				}
				else if (m_iState == HLicenseManager.LicenseNotActivated)
				{
					lState.Text = tl.TransStatic(9, "__The license is not activated");
				}
				else
				{
					lState.Text = string.Format(tl.TransStatic(57, "__The license is not valid (err: {0})"), m_iState);
				}
			}
		}

		private void OnWindowLoad(object sender, EventArgs e)
		{
			using (HN_Translation tl = new HN_Translation("LIC_DLG"))
			{
				btn_Activate.Text = tl.TransStatic(1, "__Activate");
				btn_Exit.Text = tl.TransStatic(2, "__Exit");
			}
			// A valid licence needs no answer from the user.
			if (m_iState == 0)
			{
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>Opens the activation dialog with the current error; closes once a licence is valid.</summary>
		private void OnActivateClicked(object sender, EventArgs e)
		{
			using (Dlg_WF_ActivateLicense dlg = new Dlg_WF_ActivateLicense())
			{
				dlg.SetErrorCode(m_iState);
				dlg.ShowDialog(this);
			}
			RefreshState();
			if (m_iState == 0)
			{
				DialogResult = DialogResult.OK;
			}
		}
	}
}
