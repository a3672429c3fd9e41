using System.Drawing;
using System.Drawing.Imaging;

namespace Kernel.dotnet.wrapper
{
    public partial class ImageSavedPictureList
    {
        /// <summary>
        /// The saved pictures of the drawing rendered by the kernel into a bitmap of the frame's size
        /// (twips are 1/1440 inch), at the resolution of the configuration file; null for an empty
        /// frame.
        /// </summary>
        public virtual unsafe Image CastTo(SizeF twips)
        {
            if (twips.Width == 0 || twips.Height == 0)
            {
                return null;
            }
            float dpi = HN_ConfigurationFile.GetINIInt("REPORT", "PictureDrawingDPI", 96);
            int width = (int)(twips.Width / 1440f * dpi);
            int height = (int)(twips.Height / 1440f * dpi);
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            bitmap.SetResolution(dpi, dpi);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            Module1.SavedPictureList_Render(_savedPictureList.ToPointer(), _drawing.ToPointer(), width, height, (int*)data.Scan0.ToPointer());
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }
}
