using System;
using System.Windows.Forms;
using RenviRen.Common;

namespace RenviRen.App
{
    /// <summary>
    /// The main window of a content application: menu, tool bar and status bar around the phase
    /// accordion on the left and the content beside it; the caption follows the application's.
    /// </summary>
    public class MainForm : Form
    {
        private readonly ContentApplication _application;

        public MainForm(ContentApplication application)
        {
            _application = application;
            application.MainForm = this;
            Text = application.FormCaption;
            Icon = application.Icon;
            MinimumSize = application.MinimumSize;
            WindowState = FormWindowState.Maximized;
            application.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "FormCaption")
                    Text = application.FormCaption;
            };

            var split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            split.Panel1.Controls.Add(application.Accordion);
            split.Panel2.Controls.Add(application.Content);
            Controls.Add(split);
            // The accordion takes the width of a phase panel with its scroll bar (RenviRenPhasePanel:
            // 265 pixels of a font 6 pixels wide), in the font it shows, once the split has the
            // window's size (a new split is 150 pixels wide).
            split.SplitterDistance = (int)(265 * application.Accordion.CurrentAutoScaleDimensions.Width / 6);
            if (application.HasToolBar)
            {
                application.ToolBar.Dock = DockStyle.Top;
                Controls.Add(application.ToolBar);
            }
            if (application.HasMenu)
            {
                Controls.Add(application.Menu);
                MainMenuStrip = application.Menu;
            }
            if (application.HasStatusBar)
                Controls.Add(application.StatusBar);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _application.OnMainFormShown();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _application.OnClose();
            base.OnFormClosed(e);
            _application.OnExit();
        }
    }
}
