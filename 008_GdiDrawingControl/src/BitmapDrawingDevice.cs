using System.Drawing;
using System.Drawing.Drawing2D;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using VisualDrawing.Graphics;
using SvgNet.SvgGdi;

namespace GdiDrawingControl
{
    /// <summary>
    /// Implementation of class VisualDrawingDevice supporting a GDI+ bitmap object.
    /// </summary>
    public class BitmapDrawingDevice : GdiDrawingDeviceBase, System.IDisposable
    {
        #region Members
        /// <summary>
        /// Library Graphics object.
        /// </summary>
        private Graphics mGdiGraphics;

        /// <summary>
        /// Interface IGraphics object.
        /// </summary>
        private IGraphics mGraphics;

        /// <summary>
        /// GDI+ bitmap object.
        /// </summary>
        private Bitmap mBitmap;

        /// <summary>
        /// World to device mapping transformation.
        /// </summary>
        private Matrix3x3 mWorldToDevice;

        /// <summary>
        /// Device to world mapping transformation.
        /// </summary>
        private Matrix3x3 mDeviceToWorld;

        /// <summary>
        /// Background color of the bitmap.
        /// </summary>
        private Color mBackgroundColor = Color.White;
        #endregion

        #region Access methods
        /// <summary>
        /// GDI+ bitmap object.
        /// </summary>
        public Bitmap Bitmap
        {
            get { return mBitmap; }
        }

        /// <summary>
        /// Color used to clear the bitmap.
        /// </summary>
        public Color BackgroundColor
        {
            get { return mBackgroundColor; }
        } 
        #endregion

        #region VisualDrawingDevice
        /// <summary>
        /// Interface IGraphics object.
        /// </summary>
        public override IGraphics Graphics
        {
            get { return mGraphics; }
        }

        /// <summary>
        /// World to device mapping transformation.
        /// </summary>
        public override Matrix3x3 TransformToDevice
        {
            get { return mWorldToDevice; }
        }

        /// <summary>
        /// Device to world mapping transformation.
        /// </summary>
        public override Matrix3x3 TransformToWorld
        {
            get { return mDeviceToWorld; }
        } 
        #endregion

        #region Methods
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pWidth">Bitmap width.</param>
        /// <param name="pHeight">Bitmap height.</param>
        public BitmapDrawingDevice(int pWidth, int pHeight, AABB2 pWorldRect)
        {
            // The bitmap and both graphics wrappers are created here; the owner of the device decides
            // their lifetime: it keeps the bitmap, or disposes the device.
            mBitmap = new Bitmap(pWidth, pHeight);
            mGdiGraphics = System.Drawing.Graphics.FromImage(mBitmap);
            mGraphics = new GdiGraphics(mGdiGraphics);

            // World rectangle maps onto the whole bitmap; a zero-width or zero-height rectangle
            // makes Sx or Sy infinite and the inverse below unusable.
            double worldMinx = pWorldRect.Min.x;
            double deviceMiny = pWorldRect.Min.y;
            double Sx = pWidth / pWorldRect.Width;
            // Example: a 200 x 100 bitmap over world x 0..50, y 0..25 gives Sx = 4 and Sy = 4, so
            // world (0, 0) lands at device (0, 100), the bottom-left pixel.
            double Sy = pHeight / pWorldRect.Height;
            // define world-to-device matrix
            mWorldToDevice = new Matrix3x3(Sx, 0.0, 0.0, 0.0, -Sy, 0.0, -Sx * worldMinx, Sy * deviceMiny + pHeight, 1.0);

            // define device-to-world matrix as inverse of world-to-device matrix
            mDeviceToWorld = mWorldToDevice.Inverse;

            // give the bitmap a white background
            mGdiGraphics.Clear(Color.White);
        }

        /// <summary>
        /// Clears the bitmap using the specified color.
        /// </summary>
        /// <param name="pColor">Color to be used for clearing.</param>
        public void Clear(Color pColor)
        {
            // The given color is used only for this clear; it does not replace BackgroundColor.
            mGdiGraphics.Clear(pColor);
        }

        /// <summary>
        /// Clears the bitmap using the device's background color.
        /// </summary>
        public void Clear()
        {
            // BackgroundColor has no setter here, so this always clears to white unless the field
            // is changed elsewhere in the class.
            mGdiGraphics.Clear(mBackgroundColor);
        }

        /// <summary>
        /// Disposes the graphics on the bitmap, then the bitmap: GDI+ needs a graphics deleted
        /// before the image it draws on.
        /// </summary>
        public void Dispose()
        {
            mGdiGraphics.Dispose();
            mBitmap.Dispose();
        }
        #endregion
    }
}
