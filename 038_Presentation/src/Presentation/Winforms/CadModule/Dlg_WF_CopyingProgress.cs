using System;
using System.Windows.Forms;

namespace Presentation.Winforms.CadModule
{
    /// <summary>
    /// Shows that a copy of drawing objects or pages is in progress while it runs, and closes when
    /// it is done. The copy runs on the window's thread, which the clipboard requires.
    /// </summary>
    public class Dlg_WF_CopyingProgress : Form
    {
        private readonly Action _action;

        public Dlg_WF_CopyingProgress(Action action)
        {
            _action = action;
            var progress = new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee };
            Controls.Add(progress);
            Text = "Copying...";
            ClientSize = new System.Drawing.Size(300, 30);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Application.DoEvents();
            try
            {
                _action();
            }
            finally
            {
                Close();
            }
        }
    }
}
