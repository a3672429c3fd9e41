using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// A tool button (a RadioButton with button appearance) with a drop-down menu: a press in the
    /// arrow band (MenuAreaWidth pixels at ArrowAlignement) opens MenuStrip below the button; a
    /// press elsewhere checks the button and, with PerformCurrentMenuItemClick, runs the click of
    /// CurrentMenuItem. While the menu is open, clikedOnMenuItem tells the items' handlers that the
    /// click came from the menu.
    /// </summary>
    public class VelranexMenuStripButton : RadioButton
    {
        public enum ArrowPosition
        {
            Bottom,
            Right
        }

        private ContextMenuStrip menuStrip;

        public VelranexMenuStripButton()
        {
            PerformCurrentMenuItemClick = true;
            MenuAreaWidth = 12;
        }

        public VelranexMenuStripButton(IContainer container) : this()
        {
            container.Add(this);
        }

        public ArrowPosition ArrowAlignement { get; set; }
        public int MenuAreaWidth { get; set; }
        public Size FixedImageSize { get; set; }
        public ToolStripMenuItem CurrentMenuItem { get; set; }

        /// <summary>
        /// The menu item chosen runs its own click handler.
        /// </summary>
        public bool ExecuteSelectedChildMethod { get; set; }

        /// <summary>
        /// With no CurrentMenuItem, the first item of the menu stands for it.
        /// </summary>
        public bool ForceFirstItem { get; set; }

        /// <summary>
        /// The item chosen in the menu becomes CurrentMenuItem and lends the button its image.
        /// </summary>
        public bool ManageCurrentSelection { get; set; }

        [DefaultValue(true)]
        public bool PerformCurrentMenuItemClick { get; set; }

        public bool clikedOnMenuItem { get; private set; }

        public ContextMenuStrip MenuStrip
        {
            get { return menuStrip; }
            set
            {
                if (menuStrip != null)
                {
                    menuStrip.ItemClicked -= MenuItemClicked;
                    menuStrip.Opening -= MenuOpening;
                }
                menuStrip = value;
                if (menuStrip != null)
                {
                    menuStrip.ItemClicked += MenuItemClicked;
                    menuStrip.Opening += MenuOpening;
                }
            }
        }

        private ToolStripMenuItem ActiveMenuItem
        {
            get
            {
                if (CurrentMenuItem == null && ForceFirstItem && menuStrip != null)
                    foreach (ToolStripItem item in menuStrip.Items)
                        if (item is ToolStripMenuItem)
                            return (ToolStripMenuItem)item;
                return CurrentMenuItem;
            }
        }

        private Rectangle ArrowArea
        {
            get
            {
                return ArrowAlignement == ArrowPosition.Bottom
                    ? new Rectangle(0, Height - MenuAreaWidth, Width, MenuAreaWidth)
                    : new Rectangle(Width - MenuAreaWidth, 0, MenuAreaWidth, Height);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (menuStrip != null && e.Button == MouseButtons.Left && ArrowArea.Contains(e.Location))
            {
                menuStrip.Show(this, new Point(0, Height));
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (menuStrip != null && menuStrip.Visible)
                return;
            base.OnClick(e);
            ToolStripMenuItem item = ActiveMenuItem;
            if (PerformCurrentMenuItemClick && item != null)
            {
                clikedOnMenuItem = false;
                item.PerformClick();
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (Image != null && !FixedImageSize.IsEmpty && Image.Size != FixedImageSize)
            {
                // Repaints at once with the image at its fixed size.
                Image = new Bitmap(Image, FixedImageSize);
                return;
            }
            base.OnPaint(pevent);
            if (menuStrip != null)
            {
                Rectangle area = ArrowArea;
                Point c = new Point(area.X + area.Width / 2, area.Y + area.Height / 2);
                pevent.Graphics.FillPolygon(SystemBrushes.ControlText, new[] { new Point(c.X - 3, c.Y - 1), new Point(c.X + 4, c.Y - 1), new Point(c.X, c.Y + 3) });
            }
        }

        private void MenuOpening(object sender, CancelEventArgs e)
        {
            clikedOnMenuItem = true;
        }

        private void MenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripMenuItem item = e.ClickedItem as ToolStripMenuItem;
            if (item == null)
                return;
            Checked = true;
            if (ManageCurrentSelection)
            {
                CurrentMenuItem = item;
                if (item.Image != null)
                    Image = item.Image;
            }
        }
    }
}
