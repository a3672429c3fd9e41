// TX Text Control stand-in (stubs/TXTextControl): loading, saving and printing a RichTextBox's document. The
// stand-in's own InternalUnicodeFormat is the document's RTF in UTF-16 (data that is not RTF loads as plain
// text), followed, after a NUL, by one line per text field (ID, start, length and name, tab-separated);
// RichTextFormat is RTF. PDF and WordprocessingML cannot be written or read here. Printing prints the plain
// text, page by page.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace TXTextControl
{
    internal static class Document
    {
        public static void Load(RichTextBox box, byte[] data, BinaryStreamType type, TextFieldCollection fields = null)
        {
            if (type != BinaryStreamType.InternalUnicodeFormat) throw NotSupported(type.ToString());
            var text = Encoding.Unicode.GetString(data ?? new byte[0]);
            int end = text.IndexOf('\0');
            string document = end < 0 ? text : text.Substring(0, end);
            if (document.StartsWith(@"{\rtf", StringComparison.Ordinal)) box.Rtf = document;
            else box.Text = document;
            if (fields == null) return;
            fields.Clear();
            if (end < 0) return;
            foreach (string line in text.Substring(end + 1).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split(new[] { '\t' }, 4);
                fields.Attach(new TextField { ID = int.Parse(parts[0]), Name = parts[3] }, int.Parse(parts[1]), int.Parse(parts[2]));
            }
        }

        public static byte[] Save(RichTextBox box, BinaryStreamType type, TextFieldCollection fields = null)
        {
            if (type != BinaryStreamType.InternalUnicodeFormat) throw NotSupported(type.ToString());
            var text = new StringBuilder(box.Rtf);
            if (fields != null && fields.Count > 0)
            {
                text.Append('\0');
                foreach (TextField field in fields)
                    text.Append(field.ID).Append('\t').Append(field.Start).Append('\t').Append(field.Length).Append('\t').Append(field.Name).Append('\n');
            }
            return Encoding.Unicode.GetBytes(text.ToString());
        }

        public static void Save(RichTextBox box, string path, StreamType type)
        {
            switch (type)
            {
                case StreamType.InternalUnicodeFormat:
                    File.WriteAllBytes(path, Save(box, BinaryStreamType.InternalUnicodeFormat));
                    break;
                case StreamType.RichTextFormat:
                    box.SaveFile(path, RichTextBoxStreamType.RichText);
                    break;
                default:
                    throw NotSupported(type.ToString());
            }
        }

        /// <summary>Adds the document <paramref name="data"/> at the end of <paramref name="box"/>'s.</summary>
        public static void Append(RichTextBox box, byte[] data, BinaryStreamType type)
        {
            using (var part = new RichTextBox())
            {
                Load(part, data, type);
                box.Select(box.TextLength, 0);
                box.SelectedRtf = part.Rtf;
            }
        }

        public static void Print(RichTextBox box, PrintDocument document)
        {
            var lines = box.Lines;
            int next = 0;
            document.PrintPage += (s, e) =>
            {
                float y = e.MarginBounds.Top, height = box.Font.GetHeight(e.Graphics);
                for (; next < lines.Length && y + height <= e.MarginBounds.Bottom; next++, y += height)
                    e.Graphics.DrawString(lines[next], box.Font, Brushes.Black, e.MarginBounds.Left, y);
                e.HasMorePages = next < lines.Length;
            };
            document.Print();
        }

        private static NotSupportedException NotSupported(string format) =>
            new NotSupportedException("The " + format + " format is not supported by this text control.");
    }
}
