using System.Threading;
using System.Windows.Forms;
using Framework3D;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// Shows the progress dialog on a thread of its own (DoWork is that thread's body) while the
    /// calling thread works, until Close.
    /// </summary>
    public class ProgressBarThreadHandle
    {
        private readonly System.Drawing.Point? center;
        private readonly ProgressBarThreadHandleData data;
        private readonly ManualResetEvent shown = new ManualResetEvent(false);
        private ProgressBarDlg dialog;

        public ProgressBarThreadHandle(Control parent, ProgressBarThreadHandleData data)
        {
            this.data = data;
            // Read here, on the parent's thread.
            if (parent != null)
            {
                center = parent.PointToScreen(new System.Drawing.Point(parent.Width / 2, parent.Height / 2));
            }
        }

        public void DoWork()
        {
            dialog = new ProgressBarDlg(data);
            if (center.HasValue)
            {
                dialog.StartPosition = FormStartPosition.Manual;
                dialog.Location = new System.Drawing.Point(center.Value.X - dialog.Width / 2, center.Value.Y - dialog.Height / 2);
            }
            dialog.Shown += (sender, e) => shown.Set();
            Application.Run(dialog);
        }

        /// <summary>
        /// Closes the dialog on its own thread, once it is shown.
        /// </summary>
        public void Close()
        {
            shown.WaitOne();
            dialog.Invoke(new MethodInvoker(dialog.Close));
        }
    }
}
