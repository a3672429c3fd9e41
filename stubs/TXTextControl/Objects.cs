// TX Text Control stand-in (stubs/TXTextControl): the objects a document holds (frames, images, fields, links,
// tables, sections, headers and footers, pages). A RichTextBox cannot show them: they keep what the callers set.
using System.Drawing;

namespace TXTextControl
{
    public interface IFormattedText
    {
    }

    /// <summary>The main text of a document, its text part outside headers, footers and frames.</summary>
    public class MainText : IFormattedText
    {
    }

    public abstract class FrameBase
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public HorizontalAlignment Alignment { get; set; }
        public Size Size { get; set; }
    }

    public class TextFrame : FrameBase, IFormattedText
    {
        public TextFrameInsertionMode InsertionMode { get; set; }
        public TableCollection Tables { get; } = new TableCollection();
    }

    public class Image : FrameBase
    {
        public ImageInsertionMode InsertionMode { get; set; }
        public int HorizontalScaling { get; set; } = 100;
        public int VerticalScaling { get; set; } = 100;
    }

    /// <summary>
    /// A field: a named, numbered run of the text. Once added to a control its text is the
    /// control's text from Start (numbered from one) for Length characters; setting it replaces
    /// that run and moves the fields after it.
    /// </summary>
    public class TextField
    {
        private string _text = string.Empty;

        public TextField() { }
        public TextField(string text) { _text = text ?? string.Empty; }

        public int ID { get; set; }
        public string Name { get; set; }
        public int Start { get; internal set; }
        public int Length => _text.Length;
        internal TextFieldCollection Owner { get; set; }

        public string Text
        {
            get { return _text; }
            set
            {
                string text = value ?? string.Empty;
                if (Owner != null) Owner.Replace(this, text);
                else _text = text;
            }
        }

        internal void SetText(string text) { _text = text; }
    }

    public class HypertextLink
    {
        public HypertextLink(string text, string target) { Text = text; Target = target; }

        public string Name { get; set; }
        public string Text { get; set; }
        public string Target { get; set; }
    }

    public class Table
    {
        public int ID { get; set; }
        public TextObjectCollection<TableCell> Cells { get; } = new TextObjectCollection<TableCell>();
        public TextObjectCollection<TableRow> Rows { get; } = new TextObjectCollection<TableRow>();
        public TextObjectCollection<TableColumn> Columns { get; } = new TextObjectCollection<TableColumn>();
    }

    public class TableCell
    {
        public int Row { get; set; }
        public int Column { get; set; }
        public int Start { get; set; }
        public int Width { get; set; }
        public TableCellFormat CellFormat { get; } = new TableCellFormat();
    }

    public class TableCellFormat
    {
        public VerticalAlignment VerticalAlignment { get; set; }
    }

    public class TableRow
    {
    }

    public class TableColumn
    {
        public int Column { get; set; }
        public int Width { get; set; }
    }

    public class Section
    {
        public int Start { get; set; } = 1;
        public TextObjectCollection<HeaderFooter> HeadersAndFooters { get; } = new TextObjectCollection<HeaderFooter>();
    }

    public class HeaderFooter : IFormattedText
    {
        public bool ConnectedToPrevious { get; set; } = true;
    }

    public class Page
    {
        public int Start { get; set; } = 1;
        public Rectangle Bounds { get; set; }
    }

    public class InputPosition
    {
        public InputPosition(int textPosition, TextFieldPosition textFieldPosition) { TextPosition = textPosition; }

        public int TextPosition { get; }
    }
}
