
/*
 * Drawing device that renders into an SvgGraphics instead of a screen, so the result can be read
 * back as SVG text through GetSvgString. SetTransform sets the world-to-device matrix together
 * with its inverse, and both start as identity. Arcs are reduced to an integer bounding box and
 * whole-degree angles for the SVG backend. Text is nudged by a small offset before the base class
 * draws it.
 */
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;

using SvgNet;
using SvgNet.SvgGdi;
using SvgNet.SvgTypes;

using VisualDrawing.Graphics;

namespace GdiDrawingControl
    {
    public class SvgDrawingDevice : GdiDrawingDeviceBase
        {
        SvgGraphics mGraphics = new SvgGraphics();
        public override IGraphics Graphics
            {
            get { return mGraphics; }
            }

        Matrix3x3 mTransformToDevice = Matrix3x3.Identity;
        public override Matrix3x3 TransformToDevice
            {
            get { return mTransformToDevice; }
            }

        Matrix3x3 mTransformToWorld = Matrix3x3.Identity;
        public override Matrix3x3 TransformToWorld
            {
            get { return mTransformToWorld; }
            }

        /// <summary>
        /// The inverse is computed here, so the world transform always matches the last matrix
        /// given.
        /// </summary>
        public void SetTransform(Matrix3x3 m)
            {
            mTransformToDevice = m;
            mTransformToWorld = Matrix3x3.Invert(m);
            }

        /// <summary>
        /// Takes the x and y scale as the lengths of the matrix's first two rows and the centre
        /// from its translation row, so rotation and shear are not applied. Example: scale 2,
        /// offset (100,50) and radii 10 and 5 give a box at (80,40) sized 40 by 20. Radians become
        /// degrees, and every value is truncated to int.
        /// </summary>
        public override void DrawArc(double pXRad, double pYRad, double pStartAngle, double pSweepAngle, ref Matrix3x3 pMatrix)
            {
            double x_scale = new Vect2(pMatrix.m11, pMatrix.m12).Length;
            double y_scale = new Vect2(pMatrix.m21, pMatrix.m22).Length;
            double x_offset = pMatrix.m31;
            double y_offset = pMatrix.m32;

            Graphics.DrawArc(mActualPen, (int)(x_offset - x_scale * pXRad), (int)(y_offset - y_scale * pYRad), (int)(x_scale * pXRad * 2), (int)(y_scale * pYRad * 2), (int)BaseMath.Rad2Deg(pStartAngle), (int)BaseMath.Rad2Deg(pSweepAngle));

            ExecPostDrawTasks();
            }

        /// <summary>
        /// Shifts the origin by -0.1 of the rectangle height in y, and a single character also by
        /// 0.16 of the width in x. The shift is mapped through the matrix's linear part only.
        /// Because pMatrix is passed by ref, the caller's matrix is moved too.
        /// </summary>
        public override void DrawText(string pText, ref Matrix3x3 pMatrix, double pSizeMultiplier, Rectangle pRect)
            {
            Vect2 delta = new Vect2(0, -0.1 * pRect.Height);
            if (pText.Length == 1)
                {
                delta += new Vect2(0.16 * pRect.Width, 0);
                }

            delta = pMatrix.AffineTransformWithoutTranslation(delta);

            pMatrix.m31 += delta.x;
            pMatrix.m32 += delta.y;


            base.DrawText(pText, ref pMatrix, pSizeMultiplier, pRect);
            }

        public string GetSvgString()
            {
            return mGraphics.WriteSVGString();
            }
        }
    }
