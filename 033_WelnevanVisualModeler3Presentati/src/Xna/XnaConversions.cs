using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Xna
{
    /// <summary>
    /// The conversions of CC as extension methods, and the XNA helpers of the renderables: the
    /// opposite cull mode, and a texture read back into a bitmap.
    /// </summary>
    static class XnaConversions
    {
        public static Microsoft.Xna.Framework.Vector2 ToXna(this Vect2F v)
        {
            return CC.ToXna(v);
        }

        public static Microsoft.Xna.Framework.Vector3 ToXna(this Vect3F v)
        {
            return CC.ToXna(v);
        }

        public static Microsoft.Xna.Framework.Vector4 ToXna(this Vect4F v)
        {
            return CC.ToXna(v);
        }

        public static Microsoft.Xna.Framework.Matrix ToXna(this Matrix4F m)
        {
            return CC.ToXna(ref m);
        }

        public static Microsoft.Xna.Framework.Matrix ToXna(this Matrix3F m)
        {
            return CC.ToXna(ref m);
        }

        public static Microsoft.Xna.Framework.Color ToXnaColor(this Vect4F v)
        {
            return CC.ToXnaColor(v);
        }

        public static Microsoft.Xna.Framework.Color ToXnaColor(this Vect3F v)
        {
            return CC.ToXnaColor(v);
        }

        /// <summary>
        /// Clockwise for counter-clockwise and back; None stays None.
        /// </summary>
        public static CullMode Toggle(CullMode cullMode)
        {
            switch (cullMode)
            {
                case CullMode.CullClockwiseFace:
                    return CullMode.CullCounterClockwiseFace;
                case CullMode.CullCounterClockwiseFace:
                    return CullMode.CullClockwiseFace;
                default:
                    return cullMode;
            }
        }

        /// <summary>
        /// The texture's pixels (RGBA bytes, rows top down) as a 32-bit ARGB bitmap.
        /// </summary>
        public static Bitmap ToBitmap(Texture2D texture)
        {
            var rgba = new byte[texture.Width * texture.Height * 4];
            texture.GetData(rgba);
            return ToBitmap(rgba, texture.Width, texture.Width, texture.Height);
        }

        /// <summary>
        /// A width x height bitmap of RGBA bytes whose rows are stride pixels apart.
        /// </summary>
        public static Bitmap ToBitmap(byte[] rgba, int stride, int width, int height)
        {
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            var data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            var row = new byte[width * 4];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int source = (y * stride + x) * 4;
                    row[x * 4] = rgba[source + 2];
                    row[x * 4 + 1] = rgba[source + 1];
                    row[x * 4 + 2] = rgba[source];
                    row[x * 4 + 3] = rgba[source + 3];
                }
                Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }

        public static void SaveTexture(Texture2D texture, string path)
        {
            using (var bitmap = ToBitmap(texture))
                bitmap.Save(path, ImageFormat.Png);
        }
    }
}
