using System.Windows.Forms;

namespace HTranslateControl
{
    /// <summary>
    /// A bare window that hosts a user control, so a control-based dialog can be opened on its own
    /// (for example to mark its fields' permissions).
    /// </summary>
    public class EmptyForm : Form
    {
        public void SetControl(UserControl control)
        {
            Controls.Clear();
            Text = control.Name;
            ClientSize = control.Size;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
        }
    }
}
