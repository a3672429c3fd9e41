/*
 * Names a clipboard format by a string.
 */
using System.Windows.Forms;

namespace Welnevan.Utils.Clipboard
{
    public interface IClipboardFormat
    {
        string FormatName { get; }
    }
}
