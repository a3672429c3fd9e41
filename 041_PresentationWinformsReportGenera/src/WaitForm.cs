using System;
using System.Drawing;
using System.Windows.Forms;
using Kernel.dotnet.ReportGenerator;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// The window that asks to wait while the report generator works: a title, a caption and a
    /// message, and the progress of the report being generated when it is given. One at a time;
    /// it is shown and closed on the thread of the program's windows, whatever thread asks.
    /// </summary>
    public class WaitForm : Form
    {
        private static WaitForm _current;
        private static ReportProgress _report;
        private static ReportProgress _subReport;

        private readonly Label _caption = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label _message = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly ProgressBar _progress = new ProgressBar { Dock = DockStyle.Bottom };
        private readonly Timer _timer = new Timer { Interval = 200 };

        private WaitForm(string title, string caption, string message)
        {
            Text = title;
            _caption.Text = caption;
            _message.Text = message;
            ClientSize = new Size(360, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Controls.Add(_progress);
            Controls.Add(_message);
            Controls.Add(_caption);
            _timer.Tick += (s, e) => showProgress();
            _timer.Start();
        }

        private void showProgress()
        {
            ReportProgress progress = _report;
            if (progress != null && progress.Total > 0)
            {
                _progress.Maximum = progress.Total;
                _progress.Value = Math.Min(progress.Current, progress.Total);
            }
        }

        private static void onWindowsThread(Action action)
        {
            Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (owner != null && owner.InvokeRequired)
                owner.BeginInvoke(action);
            else
                action();
        }

        public static void ShowForm(string title, string caption, string message)
        {
            onWindowsThread(() =>
            {
                CloseCurrent();
                _current = new WaitForm(title, caption, message);
                _current.Show();
                _current.Refresh();
            });
        }

        public static void CloseForm()
        {
            onWindowsThread(CloseCurrent);
        }

        private static void CloseCurrent()
        {
            if (_current != null)
            {
                _current._timer.Stop();
                _current.Close();
                _current = null;
            }
            _report = null;
            _subReport = null;
        }

        /// <summary>
        /// The progress the window shows: of the report, and of the report within it.
        /// </summary>
        public static void SetReportProgresses(ReportProgress report, ReportProgress subReport)
        {
            _report = report;
            _subReport = subReport;
        }
    }
}
