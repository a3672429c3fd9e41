using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Graphics;
using System.Windows.Forms;

namespace GdiDrawingControl
{
    /// <summary>
    /// Conversion of GDI system types into the corresponding visual system types.
    /// </summary>
    public class Gdi2VisualConverter
    {
        /// <summary>
        /// Converts a GDI typed Size into a visual system typed vertex.
        /// </summary>
        /// <param name="pSize">Size.</param>
        /// <returns>Vertex.</returns>
        public static Vect2 Convert(Size pSize)
        {
            return new Vect2(pSize.Width, pSize.Height);
        }

        /// <summary>
        /// Converts a GDI typed SizeF into a visual system typed vertex.
        /// </summary>
        /// <param name="pSizeF">SizeF.</param>
        /// <returns>Vertex.</returns>
        public static Vect2 Convert(SizeF pSizeF)
        {
            return new Vect2(pSizeF.Width, pSizeF.Height);
        }

        /// <summary>
        /// Converts a GDI typed Point into a visual system typed vertex.
        /// </summary>
        /// <param name="pPoint">Point.</param>
        /// <returns>Vertex.</returns>
        public static Vect2 Convert(Point pPoint)
        {
            return new Vect2(pPoint.X, pPoint.Y);
        }

        /// <summary>
        /// Converts a GDI typed PointF into a visual system typed vertex.
        /// </summary>
        /// <param name="pPointF">PointF.</param>
        /// <returns>Vertex.</returns>
        public static Vect2 Convert(PointF pPointF)
        {
            return new Vect2(pPointF.X, pPointF.Y);
        }

        /// <summary>
        /// Converts a GDI typed 2D (3x3) matrix into a visual system typed 2D (3x3) matrix.
        /// </summary>
        /// <param name="m">Matrix.</param>
        /// <returns>Matrix.</returns>
        public static Matrix3x3 Convert(Matrix m)
        {
            Matrix3x3 matrix = Matrix3x3.Identity;
            // Elements holds the six affine values in order m11, m12, m21, m22, dx, dy; the
            // translation goes into the third row, which fits a row-vector convention.
            matrix.m11 = m.Elements[0];
            matrix.m12 = m.Elements[1];
            // The projective column is fixed to 0, 0, 1 because a GDI+ matrix cannot express
            // perspective.
            matrix.m13 = 0.0;

            matrix.m21 = m.Elements[2];
            matrix.m22 = m.Elements[3];
            matrix.m23 = 0.0;

            matrix.m31 = m.Elements[4];
            matrix.m32 = m.Elements[5];
            matrix.m33 = 1.0;

            return matrix;
        }


		/// <summary>
		/// Converts a winforms mouse button id to a VisualDrawing.VisualDrawingTool.MouseButtons id.
		/// </summary>
		/// <param name="pButton">Winforms mouse button id.</param>
		/// <returns>VisualDrawing.VisualDrawingTool.MouseButtons id.</returns>
		public static VisualDrawingTool.MouseButtons Convert(System.Windows.Forms.MouseButtons pButton)
		{
			// Combined or extra buttons such as XButton1, or Left together with Right, fall
			// through to None.
			switch (pButton)
			{
				case System.Windows.Forms.MouseButtons.Left:
					return VisualDrawingTool.MouseButtons.Left;
				case System.Windows.Forms.MouseButtons.Right:
					return VisualDrawingTool.MouseButtons.Right;
				case System.Windows.Forms.MouseButtons.Middle:
					return VisualDrawingTool.MouseButtons.Middle;
				default:
					return VisualDrawingTool.MouseButtons.None;
			} 
		}
    }
}
