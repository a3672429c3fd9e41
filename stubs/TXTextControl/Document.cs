// TX Text Control stand-in (stubs/TXTextControl): loading, saving and printing a RichTextBox's document. The
// stand-in's own InternalUnicodeFormat is the document's RTF in UTF-16 (data that is not RTF loads as plain
// text); RichTextFormat is RTF. PDF and WordprocessingML cannot be written or read here. Printing prints the plain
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
        public static void Load(RichTextBox box, byte[] data, BinaryStreamType type)
        {
            if (type != BinaryStreamType.InternalUnicodeFormat) throw NotSupported(type.ToString());
            var text = Encoding.Unicode.GetString(data ?? new byte[0]);
            if (text.StartsWith(@"{\rtf", StringComparison.Ordinal)) box.Rtf = text;
            else box.Text = text;
        }

        public static byte[] Save(RichTextBox box, BinaryStreamType type)
        {
            if (type != BinaryStreamType.InternalUnicodeFormat) throw NotSupported(type.ToString());
            return Encoding.Unicode.GetBytes(box.Rtf);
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
