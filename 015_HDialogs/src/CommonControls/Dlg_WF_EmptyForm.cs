using System.Windows.Forms;

namespace HDialogs.CommonControls
{
    /// <summary>
    /// A dialog around a user control: the control above, OK and Cancel below.
    /// </summary>
    public class Dlg_WF_EmptyForm : Form
    {
        public Dlg_WF_EmptyForm(Control content, string title)
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = title;
            ClientSize = new System.Drawing.Size(content.Width, content.Height + buttons.Height);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
