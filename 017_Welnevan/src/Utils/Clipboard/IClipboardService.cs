/*
 * Sets and gets clipboard data per format, with a timeout that defaults to 10000 when omitted.
 */
namespace Welnevan.Utils.Clipboard
{
    public interface IClipboardService
    {
        void SetData(IClipboardFormat format, object data, int timeout = 10000);

        object GetData(IClipboardFormat format, int timeout = 10000);
    }
}
