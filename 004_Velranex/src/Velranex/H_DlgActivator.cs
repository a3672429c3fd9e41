using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HPermissionManagement.Base;

namespace Velranex
{
	/// <summary>
	/// Opens a dialog of the kernel (an MFC dialog, chosen by its resource id) for the permission
	/// editor: lists its controls, hides or disables them, and reports the dialog's closing and the
	/// clicks on its controls.
	/// </summary>
	public partial class H_DlgActivator
	{
		private int m_iDialogId;

		public override unsafe void SelectDialog(int id)
		{
			m_iDialogId = id;
			ReleaseManagedResources();
			ControlsStore = new Dictionary<int, CWndStore>();
			p_Dlg = global::Module1.TranslationDlg_New(id);
			m_CloseNativeCallback = OnCloseDialog;
			m_ClickNativeCallback = OnClickItem;
			p_DialogCloseEvent = global::Module1.CloseEvent_New(p_Dlg, Marshal.GetFunctionPointerForDelegate(m_CloseNativeCallback));
			p_DialogItemClickEvent = global::Module1.ClickItemEvent_New(p_Dlg, Marshal.GetFunctionPointerForDelegate(m_ClickNativeCallback));
		}

		public override unsafe void Show(IWin32Window owner)
		{
			if (p_Dlg != null)
			{
				global::Module1.TranslationDlg_Show(p_Dlg, owner == null ? IntPtr.Zero : owner.Handle);
			}
		}

		public override unsafe void Close()
		{
			if (p_Dlg != null)
			{
				global::Module1.TranslationDlg_Close(p_Dlg);
			}
		}

		/// <summary>The dialog's controls, by their id, with the permission that they are enabled and shown.</summary>
		public override unsafe List<HControlPermission> GetControlsList()
		{
			List<HControlPermission> controls = new List<HControlPermission>();
			if (p_Dlg == null)
			{
				return controls;
			}
			foreach (KeyValuePair<int, string> control in global::Module1.TranslationDlg_Controls(p_Dlg))
			{
				ControlsStore[control.Key] = new CWndStore { ptr = global::Module1.TranslationDlg_Control(p_Dlg, control.Key) };
				controls.Add(new HControlPermission(control.Value, control.Key.ToString(), true, true));
			}
			return controls;
		}

		public override unsafe void DisableEnableControl(string id, bool enabled)
		{
			if (ControlsStore != null && ControlsStore.TryGetValue(Convert.ToInt32(id), out CWndStore control))
			{
				global::Module1.CWnd_EnableWindow(control.ptr, enabled);
			}
		}

		public override unsafe void ShowHideControl(string id, bool visible)
		{
			if (ControlsStore != null && ControlsStore.TryGetValue(Convert.ToInt32(id), out CWndStore control))
			{
				global::Module1.CWnd_ShowWindow(control.ptr, visible);
			}
		}

		/// <summary>A control of the dialog was clicked: its id and name go to the permission editor.</summary>
		private unsafe void OnClickItem()
		{
			int id = global::Module1.ClickItemEvent_ControlId(p_DialogItemClickEvent);
			string name = "";
			global::Module1.TranslationDlg_Controls(p_Dlg).TryGetValue(id, out name);
			base.RiseClickControl(id.ToString(), name);
		}

		private unsafe void ReleaseManagedResources()
		{
			if (p_Dlg != null)
			{
				global::Module1.TranslationDlg_Delete(p_Dlg);
				p_Dlg = null;
				p_DialogCloseEvent = null;
				p_DialogItemClickEvent = null;
			}
			ControlsStore = null;
		}
	}
}
