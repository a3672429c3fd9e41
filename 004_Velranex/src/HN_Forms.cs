using System.Windows.Forms;

/// <summary>Message boxes of the main window.</summary>
public static class HN_Forms
{
	public static void ErrorMessageBox(IWin32Window owner, SCT_ERR error)
	{
		MessageBox.Show(owner, error.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
	}
}
