using System;
using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// A TextBox that hands a paste to its Pasted handler (for example to spread a product key
    /// over several boxes) instead of inserting the clipboard text itself. With no handler it
    /// pastes as usual.
    /// </summary>
    public class PasteTextBox : TextBox
    {
        private const int WM_PASTE = 0x0302;

        public event EventHandler<ClipboardEventArgs> Pasted;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE && OnPasted())
                return;
            base.WndProc(ref m);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)) && OnPasted())
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Raises Pasted with the clipboard text; false when nobody listens.
        /// </summary>
        protected virtual bool OnPasted()
        {
            EventHandler<ClipboardEventArgs> handler = Pasted;
            if (handler == null)
                return false;
            handler(this, new ClipboardEventArgs(Clipboard.ContainsText() ? Clipboard.GetText() : string.Empty));
            return true;
        }
    }
}
