using System.Windows.Forms;
using HDialogs.CommonControls;

namespace HDialogs.Utils
{
    public static class TabNameChange
    {
        /// <summary>
        /// Asks for a new name, proposing the current one; OK writes it back.
        /// </summary>
        public static DialogResult InputBox(string title, string prompt, ref string value)
        {
            using (var dialog = new Dlg_WF_InputText { Text = title, Prompt = prompt, Result = value })
            {
                var result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                    value = dialog.Result;
                return result;
            }
        }
    }
}
