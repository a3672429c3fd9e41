// Replacement for DevComponents DotNetBar, written from its callers (not the maker's code): the
// stand-alone controls. Each derives from the matching Windows Forms control; style settings are
// kept as set.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Shows a tooltip text for controls that carry one.</summary>
    internal static class Tooltips
    {
        private static ToolTip _tip;

        internal static void Set(Control control, string text)
        {
            if (_tip == null) _tip = new ToolTip();
            _tip.SetToolTip(control, text);
        }
    }

    /// <summary>
    /// A button; with AutoCheckOnClick it toggles Checked, with sub-items a click drops them down. It draws
    /// its caption itself, centred beside its image and clipped to the button, so a low button shows it too.
    /// </summary>
    public class ButtonX : Button, IItemHost
    {
        private string _tooltip = "";
        private bool _checked;
        private bool _paintingBase;

        public ButtonX()
        {
            SubItems = new SubItemsCollection(this);
        }

        public SubItemsCollection SubItems { get; }
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public RoundRectangleShapeDescriptor Shape { get; set; }
        public eButtonTextAlignment TextAlignment { get; set; }
        public int ImageTextSpacing { get; set; }
        public Size ImageFixedSize { get; set; }
        public string Symbol { get; set; }
        public float SymbolSize { get; set; }
        public bool AutoCheckOnClick { get; set; }

        /// <summary>The side of the image; the caption takes the rest of the button.</summary>
        public eImagePosition ImagePosition
        {
            get { return ImageAlign == ContentAlignment.TopCenter ? eImagePosition.Top : ImageAlign == ContentAlignment.MiddleRight ? eImagePosition.Right : eImagePosition.Left; }
            set { ImageAlign = value == eImagePosition.Top ? ContentAlignment.TopCenter : value == eImagePosition.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft; }
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
                Invalidate();
            }
        }

        public string Tooltip
        {
            get { return _tooltip; }
            set
            {
                _tooltip = value ?? "";
                Tooltips.Set(this, _tooltip);
            }
        }

        /// <summary>The caption; empty while the Button underneath paints, which draws no caption then.</summary>
        public override string Text
        {
            get { return _paintingBase ? "" : base.Text; }
            set { base.Text = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            _paintingBase = true;
            try
            {
                base.OnPaint(e);
            }
            finally
            {
                _paintingBase = false;
            }
            Rectangle area = ClientRectangle;
            int beside = Image == null ? 0 : 4 + ImageTextSpacing + (ImagePosition == eImagePosition.Top ? Image.Height : Image.Width);
            if (ImagePosition == eImagePosition.Top)
                area = Rectangle.FromLTRB(area.Left, area.Top + beside, area.Right, area.Bottom);
            else if (ImagePosition == eImagePosition.Left)
                area = Rectangle.FromLTRB(area.Left + beside, area.Top, area.Right, area.Bottom);
            else
                area = Rectangle.FromLTRB(area.Left, area.Top, area.Right - beside, area.Bottom);
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.LineLimit })
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                e.Graphics.DrawString(Text, Font, brush, area, format);
        }

        protected override void OnClick(EventArgs e)
        {
            if (AutoCheckOnClick) Checked = !Checked;
            base.OnClick(e);
            if (SubItems.Count == 0) return;
            var menu = new ContextMenuStrip();
            ItemViews.Fill(menu.Items, SubItems, true);
            menu.Closed += (s, a) => ItemViews.Release(menu.Items);
            menu.Show(this, new Point(0, Height));
        }

        Control IItemHost.HostControl
        {
            get { return this; }
        }

        void IItemHost.ItemsChanged()
        {
        }
    }

    /// <summary>A label; TextAlignment places its text across.</summary>
    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public StringAlignment TextAlignment
        {
            get { return TextAlign == ContentAlignment.MiddleCenter ? StringAlignment.Center : TextAlign == ContentAlignment.MiddleRight ? StringAlignment.Far : StringAlignment.Near; }
            set { TextAlign = value == StringAlignment.Center ? ContentAlignment.MiddleCenter : value == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft; }
        }
    }

    /// <summary>A panel; its style is kept as set.</summary>
    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
    }

    /// <summary>A property grid.</summary>
    public class AdvPropertyGrid : PropertyGrid, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public Color GridLinesColor
        {
            get { return LineColor; }
            set { LineColor = value; }
        }

        /// <summary>Reads the values of the selected object's properties again.</summary>
        public void RefreshPropertyValues()
        {
            Refresh();
        }
    }

    public class ExpandedChangeEventArgs : EventArgs
    {
    }

    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

    /// <summary>An expandable panel (the callers use only the type).</summary>
    public class ExpandablePanel : Panel
    {
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>A group box with a caption; its style is kept as set.</summary>
    public class GroupPanel : GroupBox
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public bool DrawTitleBox { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
    }

    /// <summary>A text box; with PreventEnterBeep the Enter key makes no sound.</summary>
    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public Color DisabledBackColor { get; set; }
        public bool PreventEnterBeep { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (PreventEnterBeep && e.KeyChar == '\r') e.Handled = true;
            base.OnKeyPress(e);
        }
    }

    /// <summary>A check box, or a radio button by CheckBoxStyle; CheckedChanging lets a handler refuse the change.</summary>
    public class CheckBoxX : CheckBox
    {
        public eCheckBoxStyle CheckBoxStyle { get; set; }
        public object CheckValue { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public Color TextColor { get { return ForeColor; } set { ForeColor = value; } }

        public event CheckBoxXChangeEventHandler CheckedChanging;

        private bool IsRadio
        {
            get { return CheckBoxStyle == eCheckBoxStyle.RadioButton; }
        }

        protected override void OnClick(EventArgs e)
        {
            if (IsRadio && Checked)
            {
                // A radio button stays checked when it is clicked again.
                AutoCheck = false;
                base.OnClick(e);
                AutoCheck = true;
                return;
            }
            var args = new CheckBoxXChangeEventArgs();
            CheckedChanging?.Invoke(this, args);
            if (args.Cancel) return;
            base.OnClick(e);
        }

        /// <summary>Checking a radio button unchecks the radio buttons beside it.</summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && IsRadio && Parent != null)
            {
                foreach (Control c in Parent.Controls)
                {
                    var other = c as CheckBoxX;
                    if (other != null && other != this && other.IsRadio) other.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }
    }

    public class CheckBoxXChangeEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void CheckBoxXChangeEventHandler(object sender, CheckBoxXChangeEventArgs e);

    /// <summary>A combo box; with AutoSizeDropDown its list is as wide as its longest entry.</summary>
    public class ComboBoxEx : ComboBox
    {
        public bool AutoSizeDropDown { get; set; }
        public Color DisabledBackColor { get; set; }
        public Color DisabledForeColor { get; set; }
        public Color FocusHighlightColor { get; set; }
        public bool IsStandalone { get; set; } = true;
        public eDotNetBarStyle Style { get; set; }

        protected override void OnDropDown(EventArgs e)
        {
            if (AutoSizeDropDown)
            {
                int width = Width;
                foreach (var item in Items) width = Math.Max(width, TextRenderer.MeasureText(GetItemText(item), Font).Width + SystemInformation.VerticalScrollBarWidth);
                DropDownWidth = width;
            }
            base.OnDropDown(e);
        }

        /// <summary>
        /// Draws an owner-drawn item in the box and in its list as the plain list draws it: the
        /// background, the item's text (a ComboItem's with its image), the focus mark; a disabled
        /// box greys its text, in its disabled colours where they are set. The program's DrawItem
        /// handlers then draw over it.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Color back = e.BackColor, fore = e.ForeColor;
            if (!Enabled && !DisabledBackColor.IsEmpty) back = DisabledBackColor;
            if (!Enabled) fore = DisabledForeColor.IsEmpty ? SystemColors.GrayText : DisabledForeColor;
            using (var brush = new SolidBrush(back)) e.Graphics.FillRectangle(brush, e.Bounds);
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                var comboItem = Items[e.Index] as DevComponents.Editors.ComboItem;
                Rectangle text = e.Bounds;
                if (comboItem != null && comboItem.Image != null)
                {
                    int height = Math.Min(comboItem.Image.Height, text.Height);
                    int width = comboItem.Image.Width * height / Math.Max(1, comboItem.Image.Height);
                    e.Graphics.DrawImage(comboItem.Image, text.Left, text.Top + (text.Height - height) / 2, width, height);
                    text.X += width + 2;
                    text.Width -= width + 2;
                }
                TextRenderer.DrawText(e.Graphics, comboItem != null ? comboItem.Text : GetItemText(Items[e.Index]), e.Font, text, fore,
                    TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class DataGridViewX : DataGridView
    {
        public bool PaintEnhancedSelection { get; set; }
        public bool HighlightSelectedColumnHeaders { get; set; }
        public bool SelectAllSignVisible { get; set; }
    }

    public class ProgressBarX : ProgressBar
    {
    }

    /// <summary>A rich text box; RichTextBox gives the box itself.</summary>
    public class RichTextBoxEx : RichTextBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public RichTextBox RichTextBox
        {
            get { return this; }
        }
    }

    /// <summary>A track bar whose value moves by Step.</summary>
    public class Slider : TrackBar
    {
        public int Step
        {
            get { return SmallChange; }
            set { SmallChange = value; }
        }

        public bool TrackMarker { get; set; }
        public bool EnableMarkup { get; set; }
        public bool LabelVisible { get; set; }
        public eSliderLabelPosition LabelPosition { get; set; }
        public string IncreaseTooltip { get; set; }
        public string DecreaseTooltip { get; set; }
    }
}
