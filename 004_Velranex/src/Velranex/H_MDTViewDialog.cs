/*
 * Holds the parent window used for native dialogs and closes any open dialog on disposal.
 * Dispose(true) and the DialogClosing handler both go through CloseDialog.
 */
namespace Velranex;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public partial class H_MDTViewDialog : IDisposable
{
	private int openingDialog;

	private unsafe CDialog* openedDialog;

	private unsafe HWND__* parentHandle;

	private unsafe CWnd* parentDialog;

	public unsafe H_MDTViewDialog(HWND__* parent)
	{
		// A null parent falls back to the desktop window for parentHandle, but kub still receives
		// the original parent.
		if ((long)parent == 0L)
		{
			parentHandle = global::Module1.GetDesktopWindow();
		}
		else
		{
			parentHandle = parent;
		}
		parentDialog = global::Module1.kub(parent);
		openedDialog = null;
		openingDialog = 0;
	}

	private void Class1_DialogClosing()
	{
		CloseDialog();
	}

	private unsafe CDialog* ViewHP_FormLanguageText(HP_FormLanguageText* HFLT)
	{
		return null;
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			CloseDialog();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
