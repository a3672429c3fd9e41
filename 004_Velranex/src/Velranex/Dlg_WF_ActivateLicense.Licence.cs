using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Velranex
{
	/// <summary>
	/// The activation dialog's construction and its talk with the kernel's licence manager: the
	/// user's data kept in the registry, activation when the dialog is confirmed, unlinking and
	/// refreshing the licence file.
	/// </summary>
	public partial class Dlg_WF_ActivateLicense
	{
		public Dlg_WF_ActivateLicense()
		{
			InitializeComponent();
			_dataFirstname = ReadSetting("Firstname");
			_dataLastname = ReadSetting("Lastname");
			_dataEmail = ReadSetting("Email");
			_dataIPAddress = ReadSetting("IPAddress");
			_dataPort = ReadSetting("Port");
			_isServerActivation = ReadSetting("ServerActivation") == "1";
			tbComputerID.Text = LicenseTools.Utils.ConcatStringList(LicenseTools.Utils.GetComputerIds());
		}

		private static string ReadSetting(string name)
		{
			return Registry.GetValue(_registerKey, name, "") as string ?? "";
		}

		private static void WriteSetting(string name, string value)
		{
			Registry.SetValue(_registerKey, name, value ?? "");
		}

		/// <summary>
		/// Confirming activates the key; the dialog stays open with the error when the licence
		/// manager refuses it.
		/// </summary>
		private unsafe void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult != DialogResult.OK)
			{
				return;
			}
			_dataFirstname = tbFirstname.Text;
			_dataLastname = tbLastname.Text;
			_dataEmail = tbEmail.Text;
			_dataIPAddress = tbIPAddress.Text;
			_dataPort = tbPort.Text;
			WriteSetting("Firstname", _dataFirstname);
			WriteSetting("Lastname", _dataLastname);
			WriteSetting("Email", _dataEmail);
			WriteSetting("IPAddress", _dataIPAddress);
			WriteSetting("Port", _dataPort);
			WriteSetting("ServerActivation", IsServerActivation() ? "1" : "0");
			HLicenseManager.Manager* manager = HLicenseManager.GetLicenseManagerPtr();
			int result = HLicenseManager.ActivateLicense(manager, getProductKey(), _dataFirstname, _dataLastname, _dataEmail, tbComputerID.Text);
			if (result != 0)
			{
				SetErrorCode(result);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Releases the key from this computer (unlink) or fetches its licence file again;
		/// true when the licence manager did it.
		/// </summary>
		private unsafe bool unlinkLicense(bool unlink)
		{
			HLicenseManager.Manager* manager = HLicenseManager.GetLicenseManagerPtr();
			int result = unlink
				? HLicenseManager.UnlinkLicense(manager, getProductKey(), tbComputerID.Text)
				: HLicenseManager.ActivateLicense(manager, getProductKey(), tbFirstname.Text, tbLastname.Text, tbEmail.Text, tbComputerID.Text);
			if (result != 0)
			{
				SetErrorCode(result);
				return false;
			}
			return true;
		}
	}
}
