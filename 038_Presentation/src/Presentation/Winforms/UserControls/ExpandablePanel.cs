using System;
using System.Drawing;
using System.Windows.Forms;

namespace Presentation.Winforms.UserControls
{
    /// <summary>
    /// A panel with a header that folds its content away: a click on the header collapses or
    /// expands it, when toggling is enabled.
    /// </summary>
    public class ExpandablePanel : UserControl
    {
        private int _expandedHeight;
        private bool _collapsed;

        public ExpandablePanel()
        {
            Header = new Panel { Dock = DockStyle.Top, Name = "Header" };
            Content = new Panel { Dock = DockStyle.Fill, Name = "Content" };
            Controls.Add(Content);
            Controls.Add(Header);
            Header.Click += (s, e) => Toggle();
            Header.ControlAdded += (s, e) => e.Control.Click += (s2, e2) => Toggle();
        }

        /// <summary>The always visible top of the panel.</summary>
        public Panel Header { get; }

        /// <summary>What the panel folds away.</summary>
        public Panel Content { get; }

        /// <summary>Whether a click on the header folds or unfolds the panel.</summary>
        public bool ToggleEnabled { get; set; } = true;

        /// <summary>Back colour of the header while the mouse is over it.</summary>
        public Color HighLightBackColor { get; set; } = SystemColors.ControlLight;

        public bool IsCollapsed => _collapsed;

        public event EventHandler ExpandedChanged;

        public void Toggle()
        {
            if (!ToggleEnabled)
            {
                return;
            }
            if (_collapsed)
            {
                Expand();
            }
            else
            {
                Collapse();
            }
        }

        public void Collapse()
        {
            if (_collapsed)
            {
                return;
            }
            _expandedHeight = Height;
            _collapsed = true;
            Content.Visible = false;
            Height = Header.Height;
            ExpandedChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Expand()
        {
            if (!_collapsed)
            {
                return;
            }
            _collapsed = false;
            Content.Visible = true;
            Height = Math.Max(_expandedHeight, Header.Height);
            ExpandablePanelContentSizeUpdate();
            ExpandedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Makes the panel as high as its header and the content's controls need.</summary>
        public void ExpandablePanelContentSizeUpdate()
        {
            if (_collapsed)
            {
                return;
            }
            int bottom = 0;
            foreach (Control control in Content.Controls)
            {
                if (control.Visible)
                {
                    bottom = Math.Max(bottom, control.Bottom + control.Margin.Bottom);
                }
            }
            Height = Header.Height + Math.Max(bottom, Content.Padding.Vertical);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            Header.BackColor = HighLightBackColor;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Header.BackColor = BackColor;
            base.OnMouseLeave(e);
        }
    }
}
