using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// Encodes images to bytes and decodes them back, as textures are saved.
    /// </summary>
    public static class ImagingUtils
    {
        public static byte[] ImageToByteArray(Image image, ImageFormat format)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, format);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The bitmap is copied off the stream, so it does not depend on the bytes afterwards.
        /// </summary>
        public static Bitmap ByteArrayToBitmap(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            using (var image = Image.FromStream(stream))
                return new Bitmap(image);
        }
    }
}
