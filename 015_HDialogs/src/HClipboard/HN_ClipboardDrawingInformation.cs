using System;
using System.Collections.Generic;

namespace HClipboard
{
    /// <summary>
    /// Drawing pages put on the clipboard by the drawing generator: the name of each page, in
    /// order, and each page's drawing data.
    /// </summary>
    [Serializable]
    public class HN_ClipboardDrawingInformation
    {
        public static string GetKey()
        {
            return "VELRANEX_DRAWING_INFORMATION";
        }

        public List<string> DrawingNames { get; } = new List<string>();
        public List<byte[]> DrawingData { get; } = new List<byte[]>();
    }
}
