// Replacement for DevComponents DotNetBar, written from its callers (not the maker's code): ribbon
// forms, the ribbon with its tabs and panels, ribbon bars and the context menu bar, built on
// Windows Forms controls so that a window shows its commands and a click reaches its handler.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class RibbonForm : Form
    {
    }

    public class Office2007RibbonForm : RibbonForm
    {
    }

    /// <summary>A tool strip that shows the items of a bar.</summary>
    internal class ItemStrip : ToolStrip
    {
        public ItemStrip()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            Dock = DockStyle.Fill;
            AutoSize = false;
        }
    }

    /// <summary>A bar of a ribbon panel: shows its items in a row and its text as a title below.</summary>
    public class RibbonBar : Control, IItemHost
    {
        private readonly ItemStrip _strip = new ItemStrip();
        private readonly Label _title = new Label { Dock = DockStyle.Bottom, Height = 16, TextAlign = ContentAlignment.MiddleCenter };
        private ElementStyle _backgroundStyle, _backgroundMouseOverStyle, _titleStyle, _titleStyleMouseOver;

        public RibbonBar()
        {
            Items = new SubItemsCollection(this);
            Controls.Add(_strip);
            Controls.Add(_title);
            _strip.OverflowButton.DropDownOpening += (s, e) => PopupOpen?.Invoke(this, EventArgs.Empty);
        }

        public SubItemsCollection Items { get; }
        internal Label Title { get { return _title; } }
        public bool AutoOverflowEnabled { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool DragDropSupport { get; set; }
        public string LicenseKey { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public ElementStyle BackgroundStyle { get { return _backgroundStyle ?? (_backgroundStyle = new ElementStyle()); } }
        public ElementStyle BackgroundMouseOverStyle { get { return _backgroundMouseOverStyle ?? (_backgroundMouseOverStyle = new ElementStyle()); } }
        public ElementStyle TitleStyle { get { return _titleStyle ?? (_titleStyle = new ElementStyle()); } }
        public ElementStyle TitleStyleMouseOver { get { return _titleStyleMouseOver ?? (_titleStyleMouseOver = new ElementStyle()); } }

        /// <summary>Raised when the popup with the items that do not fit opens.</summary>
        public event EventHandler PopupOpen;

        public void CloseOverflowPopup()
        {
            if (_strip.OverflowButton.DropDown.Visible) _strip.OverflowButton.HideDropDown();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            _title.Text = Text;
            base.OnTextChanged(e);
        }

        Control IItemHost.HostControl
        {
            get { return this; }
        }

        void IItemHost.ItemsChanged()
        {
            _strip.SuspendLayout();
            ItemViews.Release(_strip.Items);
            ItemViews.Fill(_strip.Items, Items, false);
            _strip.ResumeLayout();
        }
    }

    /// <summary>A small ribbon bar; its title can be hidden.</summary>
    public class MiniRibbonToolBar : RibbonBar
    {
        public bool TitleVisible
        {
            get { return Title.Visible; }
            set { Title.Visible = value; }
        }
    }

    /// <summary>The panel of a ribbon tab; holds its ribbon bars.</summary>
    public class RibbonPanel : Panel
    {
        private ElementStyle _style, _styleMouseDown, _styleMouseOver;

        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ElementStyle Style { get { return _style ?? (_style = new ElementStyle()); } }
        public ElementStyle StyleMouseDown { get { return _styleMouseDown ?? (_styleMouseDown = new ElementStyle()); } }
        public ElementStyle StyleMouseOver { get { return _styleMouseOver ?? (_styleMouseOver = new ElementStyle()); } }
    }

    /// <summary>A tab of a ribbon; checking it shows its panel.</summary>
    public class RibbonTabItem : ButtonItem
    {
        private RibbonPanel _panel;

        public RibbonPanel Panel
        {
            get { return _panel; }
            set
            {
                _panel = value;
                (ContainerControl as RibbonControl)?.UpdatePanels();
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            var ribbon = ContainerControl as RibbonControl;
            if (ribbon != null && Checked) ribbon.SelectedRibbonTabItem = this;
            else ribbon?.UpdatePanels();
            base.OnCheckedChanged(e);
        }

        /// <summary>Selects the tab.</summary>
        public void Select()
        {
            Checked = true;
        }

        internal override void OnViewClick()
        {
            Checked = true;
            RaiseClick();
        }
    }

    /// <summary>A titled group of ribbon tabs.</summary>
    public class RibbonTabItemGroup : Component
    {
        public string GroupTitle { get; set; } = "";
    }

    /// <summary>The ribbon texts a user may see; kept as set.</summary>
    public class RibbonSystemText
    {
        public string MaximizeRibbonText { get; set; }
        public string MinimizeRibbonText { get; set; }
        public string QatAddItemText { get; set; }
        public string QatCustomizeMenuLabel { get; set; }
        public string QatCustomizeText { get; set; }
        public string QatDialogAddButton { get; set; }
        public string QatDialogCancelButton { get; set; }
        public string QatDialogCaption { get; set; }
        public string QatDialogCategoriesLabel { get; set; }
        public string QatDialogOkButton { get; set; }
        public string QatDialogPlacementCheckbox { get; set; }
        public string QatDialogRemoveButton { get; set; }
        public string QatPlaceAboveRibbonText { get; set; }
        public string QatPlaceBelowRibbonText { get; set; }
        public string QatRemoveItemText { get; set; }
    }

    /// <summary>The ribbon: a row of tabs above the panel of the selected tab.</summary>
    public class RibbonControl : Control, IItemHost
    {
        private readonly ItemStrip _tabs = new ItemStrip { Dock = DockStyle.Top, Height = 26 };
        private ElementStyle _backgroundStyle;

        public RibbonControl()
        {
            Items = new SubItemsCollection(this);
            Controls.Add(_tabs);
        }

        public SubItemsCollection Items { get; }
        public RibbonSystemText SystemText { get; } = new RibbonSystemText();
        public Font KeyTipsFont { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public int TabGroupHeight { get; set; }
        public ElementStyle BackgroundStyle { get { return _backgroundStyle ?? (_backgroundStyle = new ElementStyle()); } }

        public RibbonTabItem SelectedRibbonTabItem
        {
            get
            {
                foreach (BaseItem item in Items)
                {
                    var tab = item as RibbonTabItem;
                    if (tab != null && tab.Checked) return tab;
                }
                return null;
            }
            set
            {
                foreach (BaseItem item in Items)
                {
                    var tab = item as RibbonTabItem;
                    if (tab != null && tab != value) tab.Checked = false;
                }
                if (value != null) value.Checked = true;
                UpdatePanels();
            }
        }

        /// <summary>Adds a tab with a new panel and returns it.</summary>
        public RibbonTabItem CreateRibbonTab(string text, string name)
        {
            var panel = new RibbonPanel { Dock = DockStyle.Fill, Name = name + "Panel" };
            var tab = new RibbonTabItem { Text = text, Name = name };
            Controls.Add(panel);
            tab.Panel = panel;
            Items.Add(tab);
            return tab;
        }

        /// <summary>Shows the selected tab's panel and hides the other panels.</summary>
        internal void UpdatePanels()
        {
            var selected = SelectedRibbonTabItem;
            var shown = selected == null ? null : selected.Panel;
            foreach (Control c in Controls)
                if (c is RibbonPanel) c.Visible = c == shown;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control == _tabs) return;
            // The tab row docks first, so the panels fill the room below it.
            _tabs.SendToBack();
            UpdatePanels();
        }

        Control IItemHost.HostControl
        {
            get { return this; }
        }

        void IItemHost.ItemsChanged()
        {
            _tabs.SuspendLayout();
            ItemViews.Release(_tabs.Items);
            ItemViews.Fill(_tabs.Items, Items, false);
            _tabs.ResumeLayout();
            UpdatePanels();
        }
    }

    /// <summary>Holds the popup items that serve as context menus of other controls; not shown itself.</summary>
    public class ContextMenuBar : Control, IItemHost, ISupportInitialize
    {
        public ContextMenuBar()
        {
            Items = new SubItemsCollection(this);
            Visible = false;
        }

        public SubItemsCollection Items { get; }
        public eDockSide DockSide { get; set; }
        public bool IsMaximized { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }

        /// <summary>Makes the sub-items of the given item the context menu of the control.</summary>
        public void SetContextMenuEx(Control control, BaseItem item)
        {
            if (item == null)
            {
                control.ContextMenuStrip = null;
                return;
            }
            var menu = new ContextMenuStrip();
            menu.Opening += (s, e) =>
            {
                (item as ButtonItem)?.RaisePopupOpen();
                ItemViews.FillMenu(menu.Items, item);
                e.Cancel = menu.Items.Count == 0;
            };
            menu.Closed += (s, e) => (item as ButtonItem)?.RaisePopupClose();
            control.ContextMenuStrip = menu;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(false);
        }

        Control IItemHost.HostControl
        {
            get { return this; }
        }

        void IItemHost.ItemsChanged()
        {
        }
    }
}
