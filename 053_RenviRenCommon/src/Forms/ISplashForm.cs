/*
 * Contract for a splash form: modal show, close, UI-thread invoke, window flags and status text.
 */
using System;
using System.Windows.Forms;

namespace RenviRen.Common.Forms {
    public interface ISplashForm {
        bool IsOpen { get; }

        IAsyncResult BeginInvoke(Delegate method);
        DialogResult ShowDialog(IWin32Window owner);
        void Close();

        bool TopMost { get; set; }
        bool UseWaitCursor { get; set; }

        void SetStatusText(string text);
    }
}
