using System;

namespace EvnoroComponents
{
    /// <summary>
    /// The text a paste brought from the clipboard.
    /// </summary>
    public class ClipboardEventArgs : EventArgs
    {
        public ClipboardEventArgs(string clipboardText)
        {
            ClipboardText = clipboardText;
        }

        public string ClipboardText { get; private set; }
    }
}
