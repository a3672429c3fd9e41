using System.Windows.Forms;

namespace Velranex
{
    /// <summary>Lets the user choose one code of a list of the permanent data.</summary>
    public static class HN_CodePicker
    {
        /// <summary>The chosen code, or null when the user cancelled or chose none.</summary>
        public static string Pick(IWin32Window owner, string title, string[] codes)
        {
            using (Form picker = new Form())
            using (ListBox list = new ListBox())
            using (Button ok = new Button())
            {
                list.Dock = DockStyle.Fill;
                list.Items.AddRange(codes);
                list.DoubleClick += (s, a) => picker.DialogResult = DialogResult.OK;
                ok.Text = "__OK";
                ok.Dock = DockStyle.Bottom;
                ok.DialogResult = DialogResult.OK;
                picker.Controls.Add(list);
                picker.Controls.Add(ok);
                picker.AcceptButton = ok;
                picker.StartPosition = FormStartPosition.CenterParent;
                picker.Text = title;
                if (picker.ShowDialog(owner) == DialogResult.OK && list.SelectedItem != null)
                {
                    return (string)list.SelectedItem;
                }
                return null;
            }
        }
    }
}
