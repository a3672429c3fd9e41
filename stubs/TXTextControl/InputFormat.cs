// TX Text Control stand-in (stubs/TXTextControl): the format at the input position. Character formatting, bullets
// and super/subscript are the RichTextBox's for real; frame lines, line spacing and the bullet character are kept
// as set. A change of selection raises the character and paragraph events; setting a value raises its own.
using System;
using System.Windows.Forms;

namespace TXTextControl
{
    public class InputFormat
    {
        private readonly RichTextBox _box;
        private bool _top, _left, _right, _bottom, _boxFrame, _all, _innerHorizontal, _innerVertical;
        private char _bulletCharacter;

        internal InputFormat(RichTextBox box)
        {
            _box = box;
            box.SelectionChanged += (s, e) =>
            {
                foreach (var handler in new[] { BoldChanged, ItalicChanged, UnderlineChanged, StrikeoutChanged,
                    FontFamilyChanged, FontSizeChanged, SubscriptChanged, SuperscriptChanged, BulletedListChanged,
                    LeftAlignedChanged, CenteredChanged, RightAlignedChanged, JustifiedChanged })
                    handler?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler BoldChanged, ItalicChanged, UnderlineChanged, StrikeoutChanged, FontFamilyChanged,
            FontSizeChanged, SubscriptChanged, SuperscriptChanged, BulletedListChanged, BulletCharacterChanged,
            NumberedListChanged, NumberedListFormatChanged, StructuredListChanged, StructuredListFormatChanged,
            LeftAlignedChanged, CenteredChanged, RightAlignedChanged, JustifiedChanged, StyleNamesChanged,
            TopFrameLineChanged, LeftFrameLineChanged, RightFrameLineChanged, BottomFrameLineChanged, BoxFrameChanged,
            AllFrameLinesChanged, InnerHorizontalFrameLinesChanged, InnerVerticalFrameLinesChanged;

        /// <summary>Null where the selection mixes fonts.</summary>
        public bool? Bold => _box.SelectionFont?.Bold;

        public bool BulletedList => _box.SelectionBullet;

        /// <summary>A RichTextBox shows no numbered or structured lists: the list format set on the selection tells.</summary>
        public bool NumberedList => (_box as TextControl)?.Selection.ListFormat.Type == ListType.Numbered;
        public bool StructuredList => (_box as TextControl)?.Selection.ListFormat.Type == ListType.Structured;

        public bool Superscript
        {
            get { return _box.SelectionCharOffset > 0; }
            set { _box.SelectionCharOffset = value ? 4 : 0; SuperscriptChanged?.Invoke(this, EventArgs.Empty); }
        }

        public bool Subscript
        {
            get { return _box.SelectionCharOffset < 0; }
            set { _box.SelectionCharOffset = value ? -4 : 0; SubscriptChanged?.Invoke(this, EventArgs.Empty); }
        }

        public char BulletCharacter
        {
            get { return _bulletCharacter; }
            set
            {
                _bulletCharacter = value;
                _box.SelectionBullet = true;
                BulletCharacterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This value is only stored, so no text changes when it is set. TX Text Control applies
        /// the line spacing to the paragraph at the input position.
        /// </summary>
        public int LineSpacing { get; set; } = 100;

        public bool TopFrameLine { get { return _top; } set { _top = value; TopFrameLineChanged?.Invoke(this, EventArgs.Empty); } }
        public bool LeftFrameLine { get { return _left; } set { _left = value; LeftFrameLineChanged?.Invoke(this, EventArgs.Empty); } }
        public bool RightFrameLine { get { return _right; } set { _right = value; RightFrameLineChanged?.Invoke(this, EventArgs.Empty); } }
        public bool BottomFrameLine { get { return _bottom; } set { _bottom = value; BottomFrameLineChanged?.Invoke(this, EventArgs.Empty); } }
        public bool BoxFrame { get { return _boxFrame; } set { _boxFrame = value; BoxFrameChanged?.Invoke(this, EventArgs.Empty); } }
        public bool AllFrameLines { get { return _all; } set { _all = value; AllFrameLinesChanged?.Invoke(this, EventArgs.Empty); } }

        public bool InnerHorizontalFrameLines
        {
            get { return _innerHorizontal; }
            set { _innerHorizontal = value; InnerHorizontalFrameLinesChanged?.Invoke(this, EventArgs.Empty); }
        }

        public bool InnerVerticalFrameLines
        {
            get { return _innerVertical; }
            set { _innerVertical = value; InnerVerticalFrameLinesChanged?.Invoke(this, EventArgs.Empty); }
        }
    }
}
