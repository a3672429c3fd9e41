using System.Drawing;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;

namespace GdiDrawingControl
{
    /// <summary>
    /// Implementation of a VisualBrush associated with a GDI+ Image object.
    /// </summary>
    public class GdiImageBrush : VisualBrush
    {
        #region Members
        /// <summary>
        /// GDI+ Image object used as brush bitmap.
        /// </summary>
        private Image mImage;

        /// <summary>
        /// GDI+ Image object used as bitmap of a GDI+ TextureBrush object.
        /// </summary>
        public Image Image
        {
            get { return mImage; }
        } 
        #endregion

        #region Methods
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pImage">Image object to be loaded as brush bitmap.</param>
        public GdiImageBrush(Image pImage) 
            : base("---GdiImageBrush---")
        {
            // The brush keeps its own copy of the image, so the caller may dispose the image it
            // passed in.
            mImage = pImage.Clone() as Image; // clone the reference image object, which usually contains only a small color palette (publicly identifiable by PixelFormat = 8 bits per pixel)
        }

        /// <summary>
        /// Copy method to duplicate the brush object.
        /// </summary>
        /// <returns>VisualBrush</returns>
        public override VisualBrush Copy()
        {
            // The copy constructor clones the image again, and the resource reference is shared
            // between the copies rather than rebuilt.
            return new GdiImageBrush(mImage) { mResource = this.mResource }; // make sure __explicitly__ that class resource object always get embedded into copied brushes
        } 
        #endregion
    }
}
