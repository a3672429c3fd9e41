using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Presentation.Winforms.CustomControls
{
    /// <summary>
    /// Inherits System.Windows.Forms.Panel and provides a Rounded Panel
    /// </summary>
    public class VelranexRoundedPanel : Panel
    {
        /// <summary>
        /// Width and height of the corner ellipse in pixels; 0 gives square corners.
        /// </summary>
        private int _angle;
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Gets or sets the Angle for creating rounded region for the Panel
        /// </summary>
        public int RoundedAngle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        /// <summary>
        /// Initializes an instance of VelranexRoundedPanel
        /// </summary>
        public VelranexRoundedPanel()
        {
            _angle = 10;
        }
        /// <summary>
        /// OnPaint event
        /// </summary>
        /// <param name="e">Paint event arguments</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The region is built again on every paint, so changes to size or RoundedAngle take
            // effect at the next repaint.
            IntPtr ptr = CreateRoundRectRgn(0, 0, Width, Height, _angle, _angle);
            Region = Region.FromHrgn(ptr);
            // Region.FromHrgn copies the GDI region, so the handle is freed here to avoid leaking
            // one GDI object per paint.
            DeleteObject(ptr);
        }
    }
}
