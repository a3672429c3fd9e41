// Native-kernel stand-in (not the project's code): the kernel's MFC dialogs that the permission
// editor opens through H_DlgActivator and that H_MDTViewDialog shows. MFC is not here: a dialog
// has no controls and shows nothing; closing it raises its close event.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    private delegate void NativeEventCallback();

    /// <summary>The kernel's dialog with the resource id.</summary>
    internal static H_TranslationDlg* TranslationDlg_New(int id)
    {
        H_TranslationDlg* dialog = NativeHeap.New<H_TranslationDlg>();
        NativeHeap.Set(dialog, "Id", id);
        return dialog;
    }

    internal static void TranslationDlg_Delete(H_TranslationDlg* dialog) => NativeHeap.Free(dialog);

    /// <summary>The dialog's controls: id and name.</summary>
    internal static Dictionary<int, string> TranslationDlg_Controls(H_TranslationDlg* dialog) => NativeHeap.Get<Dictionary<int, string>>(dialog, "Controls") ?? new Dictionary<int, string>();

    internal static CWnd* TranslationDlg_Control(H_TranslationDlg* dialog, int id) => (CWnd*)NativeHeap.Member(dialog, "Control " + id, 8);

    /// <summary>Calls the managed function when the dialog closes.</summary>
    internal static H_CloseEvent* CloseEvent_New(H_TranslationDlg* dialog, IntPtr callback)
    {
        NativeHeap.Set(dialog, "OnClose", callback);
        return (H_CloseEvent*)NativeHeap.Member(dialog, "CloseEvent", 8);
    }

    /// <summary>Calls the managed function when a control of the dialog is clicked.</summary>
    internal static H_ClickItemEvent* ClickItemEvent_New(H_TranslationDlg* dialog, IntPtr callback)
    {
        NativeHeap.Set(dialog, "OnClick", callback);
        return (H_ClickItemEvent*)NativeHeap.Member(dialog, "ClickItemEvent", 8);
    }

    internal static int ClickItemEvent_ControlId(H_ClickItemEvent* clickEvent) => NativeHeap.Get<int>(clickEvent, "ControlId");

    /// <summary>Showing the dialog: no MFC is here to show it.</summary>
    internal static void TranslationDlg_Show(H_TranslationDlg* dialog, IntPtr owner)
    {
    }

    internal static void TranslationDlg_Close(H_TranslationDlg* dialog)
    {
        IntPtr callback = NativeHeap.Get<IntPtr>(dialog, "OnClose");
        if (callback != IntPtr.Zero)
        {
            NativeHeap.Set(dialog, "OnClose", IntPtr.Zero);
            Marshal.GetDelegateForFunctionPointer(callback, typeof(NativeEventCallback)).DynamicInvoke();
        }
    }

    internal static void CWnd_EnableWindow(CWnd* window, bool enabled) => NativeHeap.Set(window, "Enabled", enabled);

    internal static void CWnd_ShowWindow(CWnd* window, bool visible) => NativeHeap.Set(window, "Visible", visible);

    internal static HWND__* GetDesktopWindow() => NativeHeap.Single<HWND__>("DesktopWindow");

    /// <summary>The MFC window of a window handle.</summary>
    internal static CWnd* kub(HWND__* handle) => handle == null ? null : (CWnd*)NativeHeap.Member(handle, "CWnd", 8);

    internal static void CDialog_EndDialog(CDialog* dialog) => NativeHeap.Free(dialog);
}
