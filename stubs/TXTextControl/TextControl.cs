// TX Text Control stand-in (stubs/TXTextControl): the word-processing control, built on the WinForms RichTextBox.
// Text, selection, input format, zoom, read-only mode and the font dialog are the RichTextBox's for real; frames,
// fields, images, links and tables are kept as the callers add them; the document has one section and one page;
// the paragraph, tab, style and list dialogs are not available here and answer Cancel.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace TXTextControl
{
    public class TextControl : RichTextBox
    {
        private Selection _selection;
        private InputFormat _inputFormat;

        public TextControl()
        {
            TextFields = new TextFieldCollection(this);
            Sections.Add(new Section());
            TextParts.Add(new MainText());
        }

        public Selection Selection
        {
            get { return _selection ?? (_selection = new Selection(this)); }
            set { Select(value.Start, value.Length); }
        }

        public InputFormat InputFormat => _inputFormat ?? (_inputFormat = new InputFormat(this));

        public InputPosition InputPosition
        {
            get { return new InputPosition(SelectionStart, TextFieldPosition.Outside); }
            set { Select(value.TextPosition, 0); }
        }

        public TableCollection Tables { get; } = new TableCollection();
        public TextObjectCollection<TextFrame> TextFrames { get; } = new TextObjectCollection<TextFrame>();
        public TextFieldCollection TextFields { get; }
        public TextObjectCollection<Image> Images { get; } = new TextObjectCollection<Image>();
        public TextObjectCollection<DataVisualization.BarcodeFrame> Barcodes { get; } = new TextObjectCollection<DataVisualization.BarcodeFrame>();
        public TextObjectCollection<HypertextLink> HypertextLinks { get; } = new TextObjectCollection<HypertextLink>();
        public TextObjectCollection<FrameBase> Frames { get; } = new TextObjectCollection<FrameBase>();
        public TextObjectCollection<IFormattedText> TextParts { get; } = new TextObjectCollection<IFormattedText>();
        public TextObjectCollection<Section> Sections { get; } = new TextObjectCollection<Section>();

        public TextCharCollection TextChars => new TextCharCollection(this);
        public new LineCollection Lines => new LineCollection(this);

        public int Pages => 1;

        public PageCollection GetPages()
        {
            var pages = new PageCollection();
            pages.Add(new Page { Bounds = ClientRectangle });
            return pages;
        }

        /// <summary>The zoom in percent.</summary>
        public new int ZoomFactor
        {
            get { return (int)Math.Round(base.ZoomFactor * 100); }
            set { base.ZoomFactor = value / 100f; Zoomed?.Invoke(this, EventArgs.Empty); }
        }

        public Point ScrollLocation { get; set; }
        public ViewMode ViewMode { get; set; }
        public bool ControlChars { get; set; }
        public PageSize PageSize { get; set; } = new PageSize(826.771653543307, 1169.291338582677);

        public EditMode EditMode
        {
            get { return ReadOnly ? EditMode.ReadOnly : EditMode.ReadWrite; }
            set { ReadOnly = value == EditMode.ReadOnly; }
        }

        public event EventHandler HeaderFooterActivated;
        public event EventHandler HeaderFooterDeactivated;

        /// <summary>Raised when a field is added to or removed from the text.</summary>
        public event EventHandler<TextFieldEventArgs> TextFieldCreated, TextFieldDeleted;

        /// <summary>Raised by a right click: the handler sets the menu to show.</summary>
        public event EventHandler<TextContextMenuEventArgs> TextContextMenuOpening;

        public event EventHandler Zoomed;

        /// <summary>The events of the objects a RichTextBox does not show (images, frames, tables, barcodes,
        /// links, the fields' own editing): declared for the callers, never raised.</summary>
        public event EventHandler<TextFieldEventArgs> TextFieldChanged, TextFieldDoubleClicked, TextFieldEntered, TextFieldLeft;
        public event EventHandler<ImageEventArgs> ImageCreated, ImageDeleted, ImageSized, ImageSelected, ImageDeselected, ImageDoubleClicked;
        public event EventHandler<TableEventArgs> TableCreated, TableDeleted;
        public event EventHandler<TextFrameEventArgs> TextFrameCreated, TextFrameDeleted, TextFrameActivated, TextFrameDeactivated,
            TextFrameSelected, TextFrameDeselected, TextFrameSized;
        public event EventHandler<DataVisualization.BarcodeEventArgs> BarcodeCreated, BarcodeDeleted, BarcodeSelected, BarcodeDeselected;
        public event EventHandler<HypertextLinkEventArgs> HypertextLinkClicked;

        internal void OnTextFieldCreated(TextField field) => TextFieldCreated?.Invoke(this, new TextFieldEventArgs(field));
        internal void OnTextFieldDeleted(TextField field) => TextFieldDeleted?.Invoke(this, new TextFieldEventArgs(field));

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right || TextContextMenuOpening == null) return;
            var args = new TextContextMenuEventArgs();
            TextContextMenuOpening(this, args);
            args.TextContextMenu?.Show(this, e.Location);
        }

        public DialogResult FontDialog()
        {
            using (var dialog = new FontDialog { Font = SelectionFont ?? Font, Color = SelectionColor, ShowColor = true })
            {
                var result = dialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    SelectionFont = dialog.Font;
                    SelectionColor = dialog.Color;
                }
                return result;
            }
        }

        public DialogResult ParagraphFormatDialog() => DialogResult.Cancel;
        public DialogResult TabDialog() => DialogResult.Cancel;
        public DialogResult FormattingStylesDialog() => DialogResult.Cancel;
        public DialogResult ListFormatDialog() => DialogResult.Cancel;

        /// <summary>The find and replace dialogs are not available here.</summary>
        public void Find() { }
        public void Replace() { }

        public void Load(byte[] data, BinaryStreamType type) => Document.Load(this, data, type, TextFields);

        public void Save(out byte[] data, BinaryStreamType type) => data = Document.Save(this, type, TextFields);

        public void Print(string documentName) =>
            Document.Print(this, new PrintDocument { DocumentName = documentName });
    }

    /// <summary>The characters of the text, numbered from one, with their places on screen.</summary>
    public class TextCharCollection
    {
        private readonly RichTextBox _box;

        internal TextCharCollection(RichTextBox box) { _box = box; }

        public int Count => _box.TextLength;

        public TextChar this[int number]
        {
            get
            {
                var p = _box.GetPositionFromCharIndex(number - 1);
                return new TextChar(new Rectangle(p, new Size(0, _box.Font.Height)));
            }
        }
    }

    public class TextChar
    {
        internal TextChar(Rectangle bounds) { Bounds = bounds; }
        public Rectangle Bounds { get; }
    }

    /// <summary>The lines of the text, numbered from one, with their places on screen.</summary>
    public class LineCollection
    {
        private readonly RichTextBox _box;

        internal LineCollection(RichTextBox box) { _box = box; }

        public int Count => _box.GetLineFromCharIndex(_box.TextLength) + 1;

        public Line this[int number]
        {
            get
            {
                var p = _box.GetPositionFromCharIndex(_box.GetFirstCharIndexFromLine(number - 1));
                return new Line(new Rectangle(p, new Size(_box.ClientSize.Width, _box.Font.Height)));
            }
        }
    }

    public class Line
    {
        internal Line(Rectangle textBounds) { TextBounds = textBounds; }
        public Rectangle TextBounds { get; }
    }
}
