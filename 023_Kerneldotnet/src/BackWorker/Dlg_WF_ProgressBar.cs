using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Kernel.dotnet.BackWorker
{
    /// <summary>
    /// Modal progress window of a background worker: showing it starts the worker, the bar
    /// follows the progress it reports, and the window closes when the work is done.
    /// </summary>
    public class Dlg_WF_ProgressBar : Form
    {
        private readonly ProgressBar progressBar;

        public BackgroundWorker Worker { get; set; }

        public Dlg_WF_ProgressBar()
        {
            progressBar = new ProgressBar { Dock = DockStyle.Fill };
            Controls.Add(progressBar);
            ClientSize = new Size(320, 28);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Icon = HN_Utils.GetBrandIcon();
        }

        public void SetMaximum(int maximum)
        {
            progressBar.Maximum = maximum;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Worker.ProgressChanged += (sender, args) => progressBar.Value = Math.Min(progressBar.Maximum, Math.Max(progressBar.Minimum, args.ProgressPercentage));
            Worker.RunWorkerCompleted += (sender, args) => Close();
            Worker.RunWorkerAsync();
        }
    }
}
