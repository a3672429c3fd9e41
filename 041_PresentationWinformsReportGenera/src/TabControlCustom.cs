using System;
using System.Drawing;
using System.Windows.Forms;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// The report generator's tabs (the report and its code editors): it tells the switch from one
    /// tab to another, and the request to close a tab (a middle click on it) that the form
    /// answers.
    /// </summary>
    public class TabControlCustom : TabControl
    {
        private int _selectedIndex = -1;

        public event EventHandler<TabSwitchEventArgs> TabSwitch;
        public event EventHandler<CloseEventArgs> CloseTab;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            int old = _selectedIndex;
            _selectedIndex = SelectedIndex;
            if (SelectedIndex >= 0)
                TabSwitch?.Invoke(this, new TabSwitchEventArgs(old < TabCount ? old : -1, SelectedIndex));
        }

        /// <summary>
        /// Mono's tab control reads its selected tab when it is entered, which throws once its last
        /// tab was removed (the form removes its tabs when it closes).
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            if (TabCount > 0)
                base.OnEnter(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Middle)
                return;
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(e.Location))
                {
                    CloseTab?.Invoke(this, new CloseEventArgs(i));
                    return;
                }
            }
        }
    }

    /// <summary>
    /// A tab of the report generator: the report itself, or a code editor of a script, the script
    /// header, the report's script or its generated source.
    /// </summary>
    public class TabPageReportGenerator : TabPage
    {
        public enum ePageType
        {
            Report,
            Script,
            ScriptReport,
            ScriptHeader,
            SourceCode,
            BasicScript
        }

        /// <summary>
        /// The kinds of tab the form keeps open when it closes the code editors.
        /// </summary>
        public static class eEditTabPageType
        {
            public const ePageType BasicScript = ePageType.BasicScript;
        }

        public ePageType PageType { get; set; }

        /// <summary>
        /// The name of the script the tab edits.
        /// </summary>
        public string DataName { get; set; }

        public int ID { get; set; } = -1;

        /// <summary>
        /// True when the code edited differs from the report's.
        /// </summary>
        public bool IsDirty
        {
            get { return GetCodeEditor()?.IsDirty ?? false; }
        }

        public CodeEditor GetCodeEditor()
        {
            foreach (Control control in Controls)
                if (control is CodeEditor)
                    return (CodeEditor)control;
            return null;
        }
    }
}
