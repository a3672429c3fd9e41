using System.Drawing;
using System.Drawing.Imaging;

namespace Kernel.dotnet.wrapper
{
    public unsafe partial class ImageDrawing
    {
        /// <summary>
        /// Frees the graphics built for the report and what the drawing built for it.
        /// </summary>
        public virtual void ReleaseComponents()
        {
            if (_customData != null)
            {
                Module1.GraphicList_Release(_customData);
                _customData = null;
            }
            if (_drawing != null)
            {
                _drawing.ReleaseComponents();
            }
        }

        /// <summary>
        /// The drawing rendered by the kernel into a bitmap of the frame's size (twips are 1/1440
        /// inch), at the resolution of the configuration file; null for an empty frame.
        /// </summary>
        public virtual Image CastTo(SizeF twips)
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
            Module1.Drawing_Render(_drawing.ToPointer(), _customData, width, height, (int*)data.Scan0.ToPointer());
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }
}
