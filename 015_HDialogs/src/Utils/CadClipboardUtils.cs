using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace HDialogs.Utils
{
    public static class CadClipboardUtils
    {
        /// <summary>
        /// The first DWG or DXF file on the clipboard (copied in a file manager), else null.
        /// </summary>
        public static string GetDwgFileNameFromCLipboard()
        {
            if (!Clipboard.ContainsFileDropList())
                return null;
            return Clipboard.GetFileDropList().Cast<string>().FirstOrDefault(f =>
                string.Equals(Path.GetExtension(f), ".dwg", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(Path.GetExtension(f), ".dxf", StringComparison.OrdinalIgnoreCase));
        }
    }
}
