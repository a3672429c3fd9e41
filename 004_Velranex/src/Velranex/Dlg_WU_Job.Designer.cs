namespace Velranex
{
	partial class Dlg_WU_Job : System.Windows.Forms.UserControl, IDlg_WU_ManagedAncestorEdit, IDlg_WU_ManagedAncestor, HPermissionManagement.HIPermission
	{
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool
			A_0)
		{
			if (A_0)
			{
				try
				{
					this.ReleaseManagedResources();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					this.ReleaseUnmanagedResources();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
