// TX Text Control stand-in (stubs/TXTextControl): the event data 041's handlers read.
using System;
using System.Windows.Forms;

namespace TXTextControl
{
    public class TextFrameEventArgs : EventArgs
    {
        public TextFrameEventArgs(TextFrame textFrame) { TextFrame = textFrame; }
        public TextFrame TextFrame { get; }
    }

    public class TextFieldEventArgs : EventArgs
    {
        public TextFieldEventArgs(TextField textField) { TextField = textField; }
        public TextField TextField { get; }
    }

    public class ImageEventArgs : EventArgs
    {
        public ImageEventArgs(Image image) { Image = image; }
        public Image Image { get; }
    }

    public class TableEventArgs : EventArgs
    {
        public TableEventArgs(Table table) { Table = table; }
        public Table Table { get; }
    }

    public class HypertextLinkEventArgs : EventArgs
    {
        public HypertextLinkEventArgs(HypertextLink hypertextLink) { HypertextLink = hypertextLink; }
        public HypertextLink HypertextLink { get; }
    }

    /// <summary>The menu to show on a right click; a handler may put its own in.</summary>
    public class TextContextMenuEventArgs : EventArgs
    {
        public ContextMenuStrip TextContextMenu { get; set; }
    }
}
