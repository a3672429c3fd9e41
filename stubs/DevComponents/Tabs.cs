// Replacement for DevComponents DotNetBar, written from its callers (not the maker's code): the tab
// strip (drawn by itself: tabs with close buttons and a control box, selection by mouse, keyboard or
// code) and the tab control built on the Windows Forms one.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar
{
    /// <summary>A tab of a SuperTabStrip.</summary>
    public class SuperTabItem : BaseItem
    {
        internal Rectangle Bounds;
        internal Rectangle CloseBounds;

        public bool GlobalItem { get; set; }

        public event EventHandler DoubleClick;

        public override Rectangle DisplayRectangle
        {
            get { return Bounds; }
        }

        internal void RaiseDoubleClick()
        {
            DoubleClick?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            (ContainerControl as SuperTabStrip)?.Relayout();
            base.OnTextChanged(e);
        }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            return null;
        }
    }

    /// <summary>The buttons at the right end of a tab strip: its own items, the tab menu and the close box.</summary>
    public class SuperTabControlBox : BaseItem
    {
        public BaseItem MenuBox { get; } = new BaseItem { Name = "MenuBox", Text = "\u25BE" };
        public BaseItem CloseBox { get; } = new BaseItem { Name = "CloseBox", Text = "\u00D7" };
    }

    /// <summary>
    /// Empty here, and raised once however many tabs arrive together, while DotNetBar's open
    /// arguments name the tab.
    /// </summary>
    public class SuperTabStripTabItemOpenEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Carries only Cancel here; DotNetBar's close arguments also name the tab being closed, so a
    /// handler here can't tell which tab it is asked about.
    /// </summary>
    public class SuperTabStripTabItemCloseEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class SuperTabStripTabRemovedEventArgs : EventArgs
    {
        internal SuperTabStripTabRemovedEventArgs(BaseItem tab)
        {
            Tab = tab;
        }

        public BaseItem Tab { get; }
    }

    /// <summary>
    /// Carries only the source here; DotNetBar's arguments also give the old and the new tab.
    /// </summary>
    public class SuperTabStripSelectedTabChangedEventArgs : EventArgs
    {
        internal SuperTabStripSelectedTabChangedEventArgs(eEventSource eventSource)
        {
            EventSource = eventSource;
        }

        public eEventSource EventSource { get; }
    }

    /// <summary>A strip of tabs drawn by itself.</summary>
    public class SuperTabStrip : Control, IItemHost, ISupportInitialize
    {
        private const int CloseSize = 12;
        private SuperTabItem _selected;
        private int _updating;
        private bool _closing;
        private readonly ArrayList _known = new ArrayList();
        private ElementStyle _backgroundStyle;

        public SuperTabStrip()
        {
            Tabs = new SubItemsCollection(this);
            ControlBox = new SuperTabControlBox();
            ControlBox.SubItems.Add(ControlBox.MenuBox);
            ControlBox.SubItems.Add(ControlBox.CloseBox);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
        }

        public SubItemsCollection Tabs { get; }
        public SuperTabControlBox ControlBox { get; }
        public bool CloseButtonOnTabsVisible { get; set; }
        public bool AutoSelectAttachedControl { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        /// <summary>
        /// ReorderTabsEnabled, TabCloseButtonHot, TabStripColor, TabStyle and BackgroundStyle are
        /// only stored: tabs can't be dragged, and OnPaint always draws a plain × in system
        /// colours, whereas DotNetBar reorders dragged tabs and paints by these settings.
        /// </summary>
        public bool ReorderTabsEnabled { get; set; }
        public Font TabFont { get; set; }
        public Font SelectedTabFont { get; set; }
        public Image TabCloseButtonHot { get; set; }
        public SuperTabColorTable TabStripColor { get; set; }
        public eSuperTabStyle TabStyle { get; set; }
        public ElementStyle BackgroundStyle { get { return _backgroundStyle ?? (_backgroundStyle = new ElementStyle()); } }

        public event EventHandler<SuperTabStripSelectedTabChangedEventArgs> SelectedTabChanged;
        public event EventHandler<SuperTabStripTabItemCloseEventArgs> TabItemClose;
        public event EventHandler<SuperTabStripTabItemOpenEventArgs> TabItemOpen;
        public event EventHandler<SuperTabStripTabRemovedEventArgs> TabRemoved;

        public SuperTabItem SelectedTab
        {
            get { return _selected; }
            set { Select(value, eEventSource.Code); }
        }

        public int SelectedTabIndex
        {
            get { return _selected == null ? -1 : Tabs.IndexOf(_selected); }
            set { Select(value >= 0 && value < Tabs.Count ? Tabs[value] as SuperTabItem : null, eEventSource.Code); }
        }

        public void BeginUpdate()
        {
            _updating++;
        }

        public void EndUpdate()
        {
            if (_updating > 0) _updating--;
            if (_updating == 0) Relayout();
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        private void Select(SuperTabItem tab, eEventSource source)
        {
            if (tab != null && !Tabs.Contains(tab)) return;
            if (tab == _selected) return;
            _selected = tab;
            Invalidate();
            SelectedTabChanged?.Invoke(this, new SuperTabStripSelectedTabChangedEventArgs(source));
        }

        /// <summary>Asks TabItemClose and, unless a handler cancels, removes the tab.</summary>
        private void CloseTab(SuperTabItem tab)
        {
            var args = new SuperTabStripTabItemCloseEventArgs();
            TabItemClose?.Invoke(this, args);
            if (args.Cancel) return;
            _closing = true;
            try
            {
                Tabs.Remove(tab);
            }
            finally
            {
                _closing = false;
            }
            TabRemoved?.Invoke(this, new SuperTabStripTabRemovedEventArgs(tab));
        }

        Control IItemHost.HostControl
        {
            get { return this; }
        }

        void IItemHost.ItemsChanged()
        {
            bool opened = false;
            foreach (BaseItem item in Tabs)
                if (!_known.Contains(item)) opened = true;
            _known.Clear();
            _known.AddRange(Tabs);
            if (_selected != null && !Tabs.Contains(_selected))
            {
                _selected = null;
                if (!_closing && Tabs.Count > 0) Select(Tabs[0] as SuperTabItem, eEventSource.Code);
            }
            else if (_selected == null && Tabs.Count > 0)
            {
                Select(Tabs[0] as SuperTabItem, eEventSource.Code);
            }
            Relayout();
            if (opened) TabItemOpen?.Invoke(this, new SuperTabStripTabItemOpenEventArgs());
        }

        internal void Relayout()
        {
            if (_updating > 0) return;
            int x = 2;
            foreach (BaseItem item in Tabs)
            {
                var tab = item as SuperTabItem;
                if (tab == null) continue;
                var font = tab == _selected && SelectedTabFont != null ? SelectedTabFont : TabFont ?? Font;
                int w = TextRenderer.MeasureText(tab.Text, font).Width + 12 + (CloseButtonOnTabsVisible ? CloseSize + 4 : 0);
                tab.Bounds = new Rectangle(x, 2, w, Math.Max(0, Height - 2));
                tab.CloseBounds = CloseButtonOnTabsVisible ? new Rectangle(x + w - CloseSize - 4, (Height - CloseSize) / 2, CloseSize, CloseSize) : Rectangle.Empty;
                x += w + 2;
            }
            Invalidate();
        }

        /// <summary>The boxes of the control box from the right end, with the item each one shows.</summary>
        private System.Collections.Generic.List<Tuple<Rectangle, BaseItem>> ControlBoxLayout()
        {
            var list = new System.Collections.Generic.List<Tuple<Rectangle, BaseItem>>();
            int size = Math.Max(8, Height - 6);
            int x = Width - 2;
            for (int i = ControlBox.SubItems.Count - 1; i >= 0; i--)
            {
                var item = ControlBox.SubItems[i];
                if (!item.Visible) continue;
                x -= size + 2;
                list.Add(Tuple.Create(new Rectangle(x, 3, size, size), item));
            }
            return list;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Relayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_updating > 0) return;
            var g = e.Graphics;
            g.Clear(BackColor);
            foreach (BaseItem item in Tabs)
            {
                var tab = item as SuperTabItem;
                if (tab == null || !tab.Visible) continue;
                bool selected = tab == _selected;
                var font = selected && SelectedTabFont != null ? SelectedTabFont : TabFont ?? Font;
                g.FillRectangle(selected ? SystemBrushes.Window : SystemBrushes.Control, tab.Bounds);
                g.DrawRectangle(SystemPens.ControlDark, tab.Bounds.X, tab.Bounds.Y, tab.Bounds.Width - 1, tab.Bounds.Height - 1);
                TextRenderer.DrawText(g, tab.Text, font, new Rectangle(tab.Bounds.X + 6, tab.Bounds.Y, tab.Bounds.Width - 6, tab.Bounds.Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                if (!tab.CloseBounds.IsEmpty)
                    TextRenderer.DrawText(g, "\u00D7", Font, tab.CloseBounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            foreach (var box in ControlBoxLayout())
            {
                var button = box.Item2 as ButtonItem;
                if (button != null && button.Image != null) g.DrawImage(button.Image, box.Item1);
                else TextRenderer.DrawText(g, box.Item2.Text, Font, box.Item1, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        private SuperTabItem TabAt(Point p)
        {
            foreach (BaseItem item in Tabs)
            {
                var tab = item as SuperTabItem;
                if (tab != null && tab.Visible && tab.Bounds.Contains(p)) return tab;
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var tab = TabAt(e.Location);
            if (tab != null && e.Button == MouseButtons.Left && !tab.CloseBounds.Contains(e.Location)) Select(tab, eEventSource.Mouse);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left) return;
            var tab = TabAt(e.Location);
            if (tab != null && tab.CloseBounds.Contains(e.Location))
            {
                CloseTab(tab);
                return;
            }
            foreach (var box in ControlBoxLayout())
            {
                if (!box.Item1.Contains(e.Location)) continue;
                if (box.Item2 == ControlBox.CloseBox)
                {
                    if (_selected != null) CloseTab(_selected);
                }
                else if (box.Item2 == ControlBox.MenuBox)
                {
                    var menu = new ContextMenuStrip();
                    foreach (BaseItem item in Tabs)
                    {
                        var t = item as SuperTabItem;
                        if (t != null) menu.Items.Add(t.Text, null, (s, a) => Select(t, eEventSource.Mouse));
                    }
                    menu.Show(this, new Point(box.Item1.Left, box.Item1.Bottom));
                }
                else
                {
                    box.Item2.RaiseClick();
                }
                return;
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TabAt(e.Location)?.RaiseDoubleClick();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            int i = SelectedTabIndex;
            if (e.KeyCode == Keys.Left && i > 0) Select(Tabs[i - 1] as SuperTabItem, eEventSource.Keyboard);
            else if (e.KeyCode == Keys.Right && i < Tabs.Count - 1) Select(Tabs[i + 1] as SuperTabItem, eEventSource.Keyboard);
        }
    }

    /// <summary>A tab of the tab control: a Windows Forms tab page with a Click raised when its tab is clicked.</summary>
    public class TabItem : Component
    {
        internal readonly TabPage Page = new TabPage();

        public TabItem()
        {
        }

        public TabItem(IContainer container) : this()
        {
            container?.Add(this);
        }

        public string Name
        {
            get { return Page.Name; }
            set { Page.Name = value; }
        }

        public string Text
        {
            get { return Page.Text; }
            set { Page.Text = value; }
        }

        public event EventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The tabs of a TabControl.</summary>
    public class TabsCollection : CollectionBase
    {
        private readonly TabControl _owner;

        internal TabsCollection(TabControl owner)
        {
            _owner = owner;
        }

        public TabItem this[int index]
        {
            get { return (TabItem)List[index]; }
        }

        public int Add(TabItem tab)
        {
            return List.Add(tab);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            _owner.TabPages.Insert(index, ((TabItem)value).Page);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            _owner.TabPages.Remove(((TabItem)value).Page);
        }

        protected override void OnClearComplete()
        {
            _owner.TabPages.Clear();
        }
    }

    /// <summary>A Windows Forms tab control whose tabs are TabItems.</summary>
    public class TabControl : System.Windows.Forms.TabControl
    {
        public TabControl()
        {
            Tabs = new TabsCollection(this);
        }

        public TabsCollection Tabs { get; }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            for (int i = 0; i < TabCount; i++)
            {
                if (!GetTabRect(i).Contains(e.Location)) continue;
                foreach (TabItem tab in Tabs)
                    if (tab.Page == TabPages[i]) tab.RaiseClick();
            }
        }
    }
}
