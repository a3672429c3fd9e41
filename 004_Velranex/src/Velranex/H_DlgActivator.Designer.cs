using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HPermissionManagement;

namespace Velranex
{
	internal class CWndStore
	{
		#region Fields
		public unsafe CWnd* ptr;
		#endregion
	}

	/// <summary>
	/// Summary description for H_DlgActivator.
	/// </summary>
	public partial class H_DlgActivator : HIActivator, IDisposable
	{
		#region Delegates
		private delegate void DNativeEventCallback();
		#endregion

		#region Fields
		private Dictionary<int, CWndStore> ControlsStore;
		private H_DlgActivator.DNativeEventCallback m_CloseNativeCallback;
		private H_DlgActivator.DNativeEventCallback m_ClickNativeCallback;
		private unsafe H_TranslationDlg* p_Dlg;
		private unsafe H_CloseEvent* p_DialogCloseEvent;
		private unsafe H_ClickItemEvent* p_DialogItemClickEvent;
		#endregion

		#region Methods
		private void OnCloseDialog()
		{
			base.RiseDialogClose(new FormClosedEventArgs(CloseReason.UserClosing));
		}

		public H_DlgActivator()
		{
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseManagedResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
