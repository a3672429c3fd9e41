// Replacement for DevComponents DotNetBar, written from its callers (not the maker's code): the
// items that bars, ribbons and menus show: buttons, check boxes, labels, text and combo boxes,
// containers and the colour picker.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A button on a bar or in a menu; with sub-items it drops them down as a popup.</summary>
    public class ButtonItem : BaseItem
    {
        private Image _image;
        private bool _checked;
        private ToolStripDropDownItem _openView;
        private bool _autoExpandOnClick;

        public Image Image
        {
            get { return _image; }
            set { _image = value; UpdateViews(); }
        }

        /// <summary>
        /// ImageFixedSize, ButtonStyle, ColorTable, HotForeColor, HotFontBold and
        /// SubItemsExpandWidth are only stored here: UpdateView reads none of them, whereas
        /// DotNetBar sizes, styles and colours the button from them.
        /// </summary>
        public Size ImageFixedSize { get; set; }
        public eImagePosition ImagePosition { get; set; } = eImagePosition.Left;
        public eButtonStyle ButtonStyle { get; set; }
        public eButtonColor ColorTable { get; set; }
        public bool AutoCheckOnClick { get; set; }
        public Color ForeColor { get; set; } = Color.Empty;
        public Color HotForeColor { get; set; } = Color.Empty;
        public bool HotFontBold { get; set; }
        public int SubItemsExpandWidth { get; set; }

        /// <summary>A click drops the sub-items down (else only the arrow beside the button does).</summary>
        public bool AutoExpandOnClick
        {
            get { return _autoExpandOnClick; }
            set
            {
                if (_autoExpandOnClick == value) return;
                _autoExpandOnClick = value;
                if (SubItems.Count > 0) StructureChanged();
            }
        }

        /// <summary>Width of the popup that shows the sub-items.</summary>
        public int PopupWidth { get; set; } = 150;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                UpdateViews();
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        /// <summary>The open popup that shows the sub-items; null while it is closed.</summary>
        public Control PopupControl
        {
            get { return _openView != null && _openView.DropDown.Visible ? _openView.DropDown : null; }
        }

        public event EventHandler CheckedChanged;
        public event DotNetBarManager.PopupOpenEventHandler PopupOpen;
        public event EventHandler PopupClose;

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            CheckedChanged?.Invoke(this, e);
        }

        public void ClosePopup()
        {
            var view = _openView;
            if (view == null) return;
            var owner = view.Owner;
            if (owner != null && owner.InvokeRequired) owner.Invoke(new MethodInvoker(view.HideDropDown));
            else view.HideDropDown();
        }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            bool popup = SubItems.Count > 0;
            if (inMenu)
            {
                var mi = new ToolStripMenuItem();
                if (popup) AttachPopup(mi);
                mi.Click += (s, e) => OnViewClick();
                return mi;
            }
            if (!popup)
            {
                var b = new ToolStripButton();
                b.Click += (s, e) => OnViewClick();
                return b;
            }
            if (AutoExpandOnClick)
            {
                var dd = new ToolStripDropDownButton();
                AttachPopup(dd);
                return dd;
            }
            var split = new ToolStripSplitButton();
            AttachPopup(split);
            split.ButtonClick += (s, e) => OnViewClick();
            return split;
        }

        private void AttachPopup(ToolStripDropDownItem view)
        {
            ItemViews.Fill(view.DropDownItems, SubItems, true);
            view.DropDown.Width = PopupWidth;
            view.DropDownOpening += (s, e) =>
            {
                RaisePopupOpen();
                ItemViews.Release(view.DropDownItems);
                ItemViews.Fill(view.DropDownItems, SubItems, true);
                _openView = view;
            };
            view.DropDownClosed += (s, e) =>
            {
                if (_openView == view) _openView = null;
                RaisePopupClose();
            };
        }

        /// <summary>Raises PopupOpen; changes the handlers make to the sub-items are shown once it returns.</summary>
        internal void RaisePopupOpen()
        {
            ItemViews.Suspended++;
            try
            {
                PopupOpen?.Invoke(this, new PopupOpenEventArgs());
            }
            finally
            {
                ItemViews.Suspended--;
            }
        }

        internal void RaisePopupClose()
        {
            PopupClose?.Invoke(this, EventArgs.Empty);
        }

        internal override void UpdateView(ToolStripItem v)
        {
            base.UpdateView(v);
            v.Image = _image;
            v.ImageScaling = ToolStripItemImageScaling.None;
            v.DisplayStyle = _image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            v.TextImageRelation = ImagePosition == eImagePosition.Top ? TextImageRelation.ImageAboveText
                : ImagePosition == eImagePosition.Right ? TextImageRelation.TextBeforeImage
                : TextImageRelation.ImageBeforeText;
            if (!ForeColor.IsEmpty) v.ForeColor = ForeColor;
            var b = v as ToolStripButton;
            if (b != null) b.Checked = _checked;
            var mi = v as ToolStripMenuItem;
            if (mi != null) mi.Checked = _checked;
        }

        internal override void OnViewClick()
        {
            if (AutoCheckOnClick) Checked = !Checked;
            RaiseClick();
        }
    }

    /// <summary>A check box item.</summary>
    public class CheckBoxItem : BaseItem
    {
        private bool _checked;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                UpdateViews();
                CheckedChanged?.Invoke(this, new CheckBoxChangeEventArgs());
            }
        }

        /// <summary>
        /// Indeterminate counts as checked and reads back as Checked here, while DotNetBar's
        /// CheckBoxItem can hold the indeterminate state.
        /// </summary>
        public CheckState CheckState
        {
            get { return _checked ? CheckState.Checked : CheckState.Unchecked; }
            set { Checked = value != CheckState.Unchecked; }
        }

        public event CheckBoxChangeEventHandler CheckedChanged;

        internal override ToolStripItem CreateView(bool inMenu)
        {
            if (inMenu) return base.CreateView(true);
            var box = new CheckBox { AutoCheck = false };
            box.BackColor = Color.Transparent;
            box.Click += (s, e) => OnViewClick();
            return new ToolStripControlHost(box);
        }

        internal override void UpdateView(ToolStripItem v)
        {
            base.UpdateView(v);
            var mi = v as ToolStripMenuItem;
            if (mi != null) mi.Checked = _checked;
            var host = v as ToolStripControlHost;
            if (host == null) return;
            ((CheckBox)host.Control).Checked = _checked;
            var size = host.Control.GetPreferredSize(Size.Empty);
            host.AutoSize = false;
            host.Size = new Size(size.Width, Math.Max(size.Height, host.Control.Font.Height + 6));
        }

        internal override void OnViewClick()
        {
            Checked = !Checked;
            RaiseClick();
        }
    }

    /// <summary>A text label on a bar or in a popup.</summary>
    public class LabelItem : BaseItem
    {
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        /// <summary>
        /// BorderSide, BorderType and SingleLineColor are only stored: UpdateView draws no border,
        /// whereas DotNetBar draws a line on the named side, such as a bottom rule under a menu
        /// heading.
        /// </summary>
        public eBorderSide BorderSide { get; set; }
        public eBorderType BorderType { get; set; }
        public Color SingleLineColor { get; set; } = Color.Empty;
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingTop { get; set; }

        public int Height
        {
            get { return Size.Height > 0 ? Size.Height : Control.DefaultFont.Height + PaddingTop + PaddingBottom; }
        }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            return new ToolStripLabel();
        }

        internal override void UpdateView(ToolStripItem v)
        {
            base.UpdateView(v);
            if (!BackColor.IsEmpty) v.BackColor = BackColor;
            if (!ForeColor.IsEmpty) v.ForeColor = ForeColor;
            v.Padding = new Padding(PaddingLeft, PaddingTop, 0, PaddingBottom);
        }
    }

    /// <summary>A text box on a bar or in a popup.</summary>
    public class TextBoxItem : BaseItem
    {
        private readonly TextBox _box = new TextBox();

        public TextBoxItem()
        {
            _box.TextChanged += (s, e) => Text = _box.Text;
            _box.KeyPress += (s, e) => KeyPress?.Invoke(this, e);
            _box.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
        }

        public event KeyPressEventHandler KeyPress;
        public event KeyEventHandler KeyDown;

        internal override Control HostedControl
        {
            get { return _box; }
        }
    }

    /// <summary>A combo box on a bar; ComboBoxEx is the control that shows it.</summary>
    public class ComboBoxItem : BaseItem
    {
        private readonly Controls.ComboBoxEx _combo = new Controls.ComboBoxEx();
        private bool _fontCombo;

        public ComboBoxItem()
        {
            _combo.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
            _combo.TextChanged += (s, e) => Text = _combo.Text;
        }

        /// <summary>An entry for another combo box's Items: shows the text and keeps the value in Tag.</summary>
        public ComboBoxItem(string text, object tag) : this()
        {
            Text = text;
            Tag = tag;
        }

        public Controls.ComboBoxEx ComboBoxEx
        {
            get { return _combo; }
        }

        public ComboBox.ObjectCollection Items
        {
            get { return _combo.Items; }
        }

        public int SelectedIndex
        {
            get { return _combo.SelectedIndex; }
            set { _combo.SelectedIndex = value; }
        }

        public object SelectedItem
        {
            get { return _combo.SelectedItem; }
            set { _combo.SelectedItem = value; }
        }

        public event EventHandler SelectedIndexChanged;

        /// <summary>A font box: set, it lists the names of the installed fonts.</summary>
        public bool FontCombo
        {
            get { return _fontCombo; }
            set
            {
                _fontCombo = value;
                if (value)
                {
                    foreach (FontFamily family in FontFamily.Families) _combo.Items.Add(family.Name);
                }
            }
        }

        internal override Control HostedControl
        {
            get { return _combo; }
        }
    }

    /// <summary>Groups items; shown flat among its siblings.</summary>
    public class ItemContainer : BaseItem
    {
        private ElementStyle _backgroundStyle;
        private ElementStyle _titleStyle;

        /// <summary>
        /// Orientation, spacing, minimum size and alignments are only stored: CreateView gives the
        /// container no view of its own, while DotNetBar lays its items out in a row or column by
        /// these settings.
        /// </summary>
        public eOrientation LayoutOrientation { get; set; }
        public int ItemSpacing { get; set; }
        public Size MinimumSize { get; set; }
        public eHorizontalItemsAlignment HorizontalItemAlignment { get; set; }
        public eVerticalItemsAlignment VerticalItemAlignment { get; set; }

        public ElementStyle BackgroundStyle
        {
            get { return _backgroundStyle ?? (_backgroundStyle = new ElementStyle()); }
        }

        public ElementStyle TitleStyle
        {
            get { return _titleStyle ?? (_titleStyle = new ElementStyle()); }
        }

        public override bool Visible
        {
            get { return base.Visible; }
            set
            {
                if (base.Visible == value) return;
                base.Visible = value;
                StructureChanged();
            }
        }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            return null;
        }
    }

    /// <summary>A container of gallery buttons.</summary>
    public class GalleryContainer : ItemContainer
    {
    }

    /// <summary>A button that picks a colour: a click opens the colour dialog.</summary>
    public class ColorPickerDropDown : ButtonItem
    {
        private Color _selectedColor = Color.Empty;

        public Color SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                if (_selectedColor == value) return;
                _selectedColor = value;
                SelectedColorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedColorChanged;

        /// <summary>
        /// A click opens the system colour dialog straight away, not DotNetBar's drop-down palette,
        /// and Click is raised once the dialog closes even when it was cancelled.
        /// </summary>
        internal override void OnViewClick()
        {
            using (var dialog = new ColorDialog { Color = _selectedColor.IsEmpty ? Color.Black : _selectedColor, FullOpen = true })
            {
                if (dialog.ShowDialog() == DialogResult.OK) SelectedColor = dialog.Color;
            }
            base.OnViewClick();
        }
    }

    /// <summary>The quick-access-toolbar customise item: shown nowhere.</summary>
    public class QatCustomizeItem : BaseItem
    {
        /// <summary>
        /// Returning null gives this item no view anywhere, whereas DotNetBar shows it as the arrow
        /// that opens the quick-access toolbar's customise menu.
        /// </summary>
        internal override ToolStripItem CreateView(bool inMenu)
        {
            return null;
        }
    }
}
