namespace Velranex;

public partial class H_MDTViewDialog
{
	/// <summary>Closes the kernel's dialog this one opened, if it is still open.</summary>
	private unsafe void CloseDialog()
	{
		if (openedDialog != null)
		{
			global::Module1.CDialog_EndDialog(openedDialog);
			openedDialog = null;
		}
		openingDialog = 0;
	}
}
