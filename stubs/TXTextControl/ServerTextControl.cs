// TX Text Control stand-in (stubs/TXTextControl): the text control without a window, on a RichTextBox that is not
// shown. Loading, saving, appending and printing go through the formats in Document.cs.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace TXTextControl
{
    public class ServerTextControl : IDisposable
    {
        private RichTextBox _box;

        public TextObjectCollection<Section> Sections { get; } = new TextObjectCollection<Section>();
        public PageSize PageSize { get; set; } = new PageSize(826.771653543307, 1169.291338582677);
        public PageMargins PageMargins { get; set; } = new PageMargins(100, 100, 100, 100);

        public TextFieldCollection TextFields { get; private set; }

        public void Create()
        {
            _box = new RichTextBox();
            TextFields = new TextFieldCollection(_box);
            Sections.Add(new Section());
        }

        /// <summary>Loads the document; <paramref name="settings"/> then holds its page size and margins.</summary>
        public void Load(byte[] data, BinaryStreamType type, LoadSettings settings = null)
        {
            Document.Load(_box, data, type, TextFields);
            if (settings != null)
            {
                settings.PageSize = PageSize.Copy();
                settings.PageMargins = PageMargins.Copy();
            }
        }

        public void Save(out byte[] data, BinaryStreamType type, SaveSettings settings = null) =>
            data = Document.Save(_box, type, TextFields);

        public void Save(string path, StreamType type, SaveSettings settings) => Document.Save(_box, path, type);

        public void Append(byte[] data, BinaryStreamType type, AppendSettings settings) => Document.Append(_box, data, type);

        public void Print(PrintDocument document) => Document.Print(_box, document);

        public void Dispose() => _box?.Dispose();
    }
}
