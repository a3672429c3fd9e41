using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace RenviRen.Common.Controls.PhotoMatch
{
    /// <summary>
    /// Fast pixel access to a bitmap: LockBits copies its pixels (as 32-bit ARGB) into memory,
    /// GetPixel and SetPixel work on the copy, and UnlockBits writes it back.
    /// </summary>
    public class LockBitmap
    {
        private readonly Bitmap _source;
        private BitmapData _data;
        private int[] _pixels;

        public LockBitmap(Bitmap source)
        {
            _source = source;
        }

        public int Width { get { return _source.Width; } }

        public int Height { get { return _source.Height; } }

        public void LockBits()
        {
            _data = _source.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            _pixels = new int[Width * Height];
            for (int y = 0; y < Height; y++)
                Marshal.Copy(_data.Scan0 + y * _data.Stride, _pixels, y * Width, Width);
        }

        public void UnlockBits()
        {
            for (int y = 0; y < Height; y++)
                Marshal.Copy(_pixels, y * Width, _data.Scan0 + y * _data.Stride, Width);
            _source.UnlockBits(_data);
            _data = null;
        }

        public Color GetPixel(int x, int y)
        {
            return Color.FromArgb(_pixels[y * Width + x]);
        }

        public void SetPixel(int x, int y, Color color)
        {
            _pixels[y * Width + x] = color.ToArgb();
        }
    }
}
