// TX Text Control stand-in (stubs/TXTextControl): the selection. The control's own selection reads and formats the
// RichTextBox's selection for real (font sizes in twips); a selection made with new only carries a range.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TXTextControl
{
    public class Selection
    {
        public enum Attribute { FontName, FontSize }

        private const int IndentStep = 20;
        private readonly RichTextBox _box;
        private int _start, _length;

        public Selection(int start, int length) { _start = start; _length = length; }

        internal Selection(RichTextBox box) { _box = box; }

        public int Start
        {
            get { return _box?.SelectionStart ?? _start; }
            set { if (_box != null) _box.SelectionStart = value; else _start = value; }
        }

        public int Length
        {
            get { return _box?.SelectionLength ?? _length; }
            set { if (_box != null) _box.SelectionLength = value; else _length = value; }
        }

        private Font Font => _box.SelectionFont ?? _box.Font;

        public bool Bold { get { return Font.Bold; } set { SetStyle(FontStyle.Bold, value); } }
        public bool Italic { get { return Font.Italic; } set { SetStyle(FontStyle.Italic, value); } }
        public bool Strikeout { get { return Font.Strikeout; } set { SetStyle(FontStyle.Strikeout, value); } }

        public FontUnderlineStyle Underline
        {
            get { return Font.Underline ? FontUnderlineStyle.Single : FontUnderlineStyle.None; }
            set { SetStyle(FontStyle.Underline, value == FontUnderlineStyle.Single); }
        }

        /// <summary>The font size in twips (points * 20).</summary>
        public int FontSize
        {
            get { return (int)Math.Round(Font.SizeInPoints * 20); }
            set { _box.SelectionFont = new Font(Font.FontFamily, value / 20f, Font.Style, GraphicsUnit.Point); }
        }

        public string FontName
        {
            get { return Font.FontFamily.Name; }
            set { _box.SelectionFont = new Font(value, Font.SizeInPoints, Font.Style, GraphicsUnit.Point); }
        }

        public Color ForeColor { get { return _box.SelectionColor; } set { _box.SelectionColor = value; } }
        public Color TextBackColor { get { return _box.SelectionBackColor; } set { _box.SelectionBackColor = value; } }

        public ParagraphFormat ParagraphFormat => new ParagraphFormat(_box);
        public ListFormat ListFormat { get; } = new ListFormat();

        /// <summary>True where the whole selection has one value of the attribute.</summary>
        public bool IsCommonValueSelected(Attribute attribute) => _box.SelectionFont != null;

        public void IncreaseIndent() => _box.SelectionIndent += IndentStep;
        public void DecreaseIndent() => _box.SelectionIndent = Math.Max(0, _box.SelectionIndent - IndentStep);

        public void RemoveInlineStyles()
        {
            _box.SelectionFont = _box.Font;
            _box.SelectionColor = _box.ForeColor;
            _box.SelectionBackColor = _box.BackColor;
            _box.SelectionCharOffset = 0;
        }

        /// <summary>
        /// When the selection mixes fonts, SelectionFont is null, so the new style is built on the
        /// control's Font. Every run then takes that font's name and size, whereas TX Text Control
        /// changes only the style.
        /// </summary>
        private void SetStyle(FontStyle style, bool on) =>
            _box.SelectionFont = new Font(Font, on ? Font.Style | style : Font.Style & ~style);
    }

    /// <summary>Paragraph alignment; a RichTextBox cannot justify, so Justify sets left alignment.</summary>
    public class ParagraphFormat
    {
        private readonly RichTextBox _box;

        internal ParagraphFormat(RichTextBox box) { _box = box; }

        public HorizontalAlignment Alignment
        {
            get
            {
                switch (_box.SelectionAlignment)
                {
                    case System.Windows.Forms.HorizontalAlignment.Center: return HorizontalAlignment.Center;
                    case System.Windows.Forms.HorizontalAlignment.Right: return HorizontalAlignment.Right;
                    default: return HorizontalAlignment.Left;
                }
            }
            set
            {
                _box.SelectionAlignment = value == HorizontalAlignment.Center ? System.Windows.Forms.HorizontalAlignment.Center
                    : value == HorizontalAlignment.Right ? System.Windows.Forms.HorizontalAlignment.Right
                    : System.Windows.Forms.HorizontalAlignment.Left;
            }
        }
    }

    public enum ListType { None, Bulleted, Numbered, Structured }

    public enum NumberFormat { ArabicNumbers, CapitalLetters, Letters, CapitalRomanNumbers, RomanNumbers }

    /// <summary>The list at the input position: level, kind and numbering, kept as set (a RichTextBox shows no
    /// numbered list).</summary>
    public class ListFormat
    {
        public int Level { get; set; } = 1;
        public ListType Type { get; set; }
        public NumberFormat NumberFormat { get; set; }
    }
}
