using System;
using System.Windows.Forms;

namespace HDialogs.CommonControls
{
    /// <summary>
    /// Asks for a value: the validator returns null for a valid input, otherwise the message to
    /// show. Null is returned when the user cancels.
    /// </summary>
    public static class InputDialog
    {
        public static string OpenInputDialog(string title, string prompt, string defaultValue, Func<string, string> validator)
        {
            using (var dialog = new Dlg_WF_InputText { Text = title, Prompt = prompt, Result = defaultValue, Validator = validator })
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.Result.Trim() : null;
            }
        }
    }
}
