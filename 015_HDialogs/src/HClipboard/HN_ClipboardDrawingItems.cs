using System;

namespace HClipboard
{
    /// <summary>
    /// Drawing objects put on the clipboard by the drawing dialogs, as their drawing data.
    /// </summary>
    [Serializable]
    public class HN_ClipboardDrawingItems
    {
        public static string GetKey()
        {
            return "VELRANEX_DRAWING_ITEMS";
        }

        public HN_ClipboardDrawingItems(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }
    }
}
