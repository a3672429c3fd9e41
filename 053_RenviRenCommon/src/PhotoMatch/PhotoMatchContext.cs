/*
 * Defines the host surface that photo-match code works against (a WinForms panel and its content
 * size, the 3D scene, project photo views, localization, building-block bounds and workflow phase
 * checks and transitions) as an abstract contract, plus a per-pixel boolean mask that composites
 * two bitmaps. BitmapMask stores one byte per pixel, and its Mask method uses those bytes directly
 * as bit masks to pick each output pixel from either a foreground or a background image.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Welnevan.AppFwExt.Workflow;
using Welnevan.MathF.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using RenviRen.Common.ProjectViews;

namespace RenviRen.Common.PhotoMatch
{
    /// <summary>
    /// Every member is abstract, so a concrete host decides how the panel, scene, views and phase
    /// transitions are supplied.
    /// </summary>
    public abstract class PhotoMatchContext
    {
        public abstract Panel ContainerPanel { get; }
        public abstract int ContentWidth { get; }
        public abstract int ContentHeight { get; }

        public abstract VisualScene Scene { get; }
        public abstract ProjectViewCollection PhotoViews { get; }
        public abstract RenviRen.Common.Localization Localization { get; }
        public abstract AABB3F BuildingBlockWorldBoundingBox { get; }
        public abstract IEnumerable<Vect3> GetBuildingBlockWorldCornerVertices();
        /// <summary>
        /// Retransforms all the objects within the scene.
        /// </summary>
        public abstract void UpdateVisualization();

        public abstract bool IsSimplePhotoMatchPhase(Phase phase);
        public abstract bool IsComplexPhotoMatchPhase(Phase phase);
        public abstract void TransitToSimplePhase();
        public abstract void TransitToComplexPhase();
    }

    /// <summary>
    /// A true pixel takes the foreground image in Mask, and a false pixel takes the background.
    /// </summary>
    public class BitmapMask
    {
        /// <summary>
        /// Row-major, one byte per pixel: 0 means true and 255 means false, so each byte works as
        /// an all-or-nothing bit mask in Mask.
        /// </summary>
        private byte[] mData;
        public int Width { get; private set; }
        public int Height { get; private set; }

        /// <summary>
        /// The index is y * Width + x, so with Width 3 the pixel (2, 1) maps to byte 5; there is no
        /// bounds check beyond the array's own.
        /// </summary>
        public bool this[int x, int y]
        {
            get { return mData[y * Width + x] == 0; }
            set { mData[y * Width + x] = (byte)(value ? 0 : 255); }
        }

        /// <summary>
        /// Every pixel starts as true (byte 0), so a new mask passes the whole foreground through.
        /// </summary>
        public BitmapMask(int pWidth, int pHeight)
        {
            Width = pWidth;
            Height = pHeight;
            mData = new byte[Width * Height];
            for (int b = 0; b < Width; b++)
                for (int c = 0; c < Height; c++)
                    this[b, c] = true;
        }
        protected BitmapMask()
        { }
        /// <summary>
        /// The byte array is cloned, so later edits to either mask do not affect the other.
        /// </summary>
        public BitmapMask(BitmapMask other)
        {
            Width = other.Width;
            Height = other.Height;
            mData = (byte[])other.mData.Clone();
        }

        /// <summary>
        /// The background, foreground and mask are assumed to share the same dimensions, because
        /// one stride and the mask width index all three buffers.
        /// </summary>
        public System.Drawing.Bitmap Mask(System.Drawing.Bitmap bg, System.Drawing.Bitmap fg)
        {
            //only same size for now!!!
            System.Drawing.Bitmap resultBitmap = new System.Drawing.Bitmap(bg.Width, bg.Height,
                                                                  System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Both inputs are redrawn into 32bpp ARGB copies so that every pixel is exactly four
            // bytes, whatever the source format.
            System.Drawing.Bitmap bg32 = new System.Drawing.Bitmap(bg.Width, bg.Height,
                                                                  System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(bg32))
                gr.DrawImage(bg, 0, 0, bg.Width, bg.Height);

            System.Drawing.Bitmap fg32 = new System.Drawing.Bitmap(fg.Width, fg.Height,
                                                                  System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(fg32))
                gr.DrawImage(fg, 0, 0, fg.Width, fg.Height);

            System.Drawing.Imaging.BitmapData bgData = bg32.LockBits(
                                         new System.Drawing.Rectangle(0, 0, bg32.Width, bg32.Height),
                                         System.Drawing.Imaging.ImageLockMode.ReadOnly,
                                         System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            System.Drawing.Imaging.BitmapData fgData = fg32.LockBits(
                                         new System.Drawing.Rectangle(0, 0, fg32.Width, fg32.Height),
                                         System.Drawing.Imaging.ImageLockMode.ReadOnly,
                                         System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            System.Drawing.Imaging.BitmapData resultData = resultBitmap.LockBits(
                                         new System.Drawing.Rectangle(0, 0, resultBitmap.Width, resultBitmap.Height),
                                         System.Drawing.Imaging.ImageLockMode.WriteOnly,
                                         System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Each locked buffer is copied into a managed array, edited there, and then written
            // back.
            byte[] bgBytes = new byte[bgData.Stride * bgData.Height];
            byte[] fgBytes = new byte[fgData.Stride * fgData.Height];
            byte[] resultBytes = new byte[resultData.Stride * resultData.Height];

            System.Runtime.InteropServices.Marshal.Copy(bgData.Scan0, bgBytes, 0, bgBytes.Length);
            System.Runtime.InteropServices.Marshal.Copy(fgData.Scan0, fgBytes, 0, fgBytes.Length);
            System.Runtime.InteropServices.Marshal.Copy(resultData.Scan0, resultBytes, 0, resultBytes.Length);

            // copy whole

            int iStride = bgData.Stride;

            // Each step of x covers one 4-byte pixel, in B, G, R, A byte order.
            for (int y = 0; y < bgData.Height; y++)
            {
                for (int x = 0; x + 3 < iStride; x += 4)
                {
                    int row = iStride * y;
                    int point = x;

                    // The byte offset x divided by 4 gives the pixel column; for example, with
                    // Width 3, y = 1 and x = 8, maskPoint is 5.
                    int maskPoint = Width * y + x / 4;

                    //alpha will always be 255 due base background bitmap
                    resultBytes[row + point] = (byte)((mData[maskPoint] & bgBytes[row + point]) | (~mData[maskPoint] & fgBytes[row + point]));
                    // A mask byte of 0 gives (0 & bg) | (255 & fg), which is the foreground byte;
                    // a mask byte of 255 gives the background byte.
                    resultBytes[row + point + 1] = (byte)((mData[maskPoint] & bgBytes[row + point + 1]) | (~mData[maskPoint] & fgBytes[row + point + 1]));
                    resultBytes[row + point + 2] = (byte)((mData[maskPoint] & bgBytes[row + point + 2]) | (~mData[maskPoint] & fgBytes[row + point + 2]));
                    resultBytes[row + point + 3] = 255;
                }
            }

            // The composited bytes go back into the locked result memory before it is unlocked,
            // and only then does the bitmap reflect them.
            System.Runtime.InteropServices.Marshal.Copy(resultBytes, 0, resultData.Scan0, resultBytes.Length);

            // The temporary 32bpp copies are unlocked and disposed, while the result bitmap is
            // returned to the caller, who then owns it.
            bg32.UnlockBits(bgData);
            resultBitmap.UnlockBits(resultData);
            fg32.UnlockBits(fgData);

            bg32.Dispose();
            fg32.Dispose();

            return resultBitmap;
        }
    }
}
