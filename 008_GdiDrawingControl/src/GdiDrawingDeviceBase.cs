using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using Welnevan.AppFwExt;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using VisualDrawing.Graphics;
using SvgNet.SvgGdi;

namespace GdiDrawingControl
{
    /// <summary>
    /// Base implementation of a VisualDrawingDevice supporting IGraphics access
    /// as well as GDI+-based drawing.
    /// </summary>
    public abstract class GdiDrawingDeviceBase : VisualDrawingDevice
    {
        #region Members
        /// <summary>
        /// GdiGraphicsResource reference of the last selected resource.
        /// </summary>
        protected GdiGraphicsResource mGdiRsc;

        /// <summary>
        /// Last pen object selected by SelectResourceMethod.
        /// </summary>
        protected Pen mActualPen;

        /// <summary>
        /// Last brush object selected by SelectResourceMethod.
        /// </summary>
        protected Brush mActualBrush;
        #endregion

        #region Virtual members
        /// <summary>
        /// Interface IGraphics object.
        /// </summary>
        public abstract IGraphics Graphics
        {
            get;
        }
        #endregion

        #region Access methods
        /// <summary>
        /// The current pen as selected by method SelectResource, does never return null.
        /// </summary>
        public Pen ActualPen
        {
            get
            {
                if (mActualPen != null)
                {
                    return mActualPen;
                }
                else
                {
                    // Fallbacks are shared system objects and must never be changed or disposed.
                    return Pens.Black; // make sure we always have access to a usable pen instance
                }
            }
        }

        /// <summary>
        /// The current brush as selected by method SelectResource, does never return null.
        /// </summary>
        public Brush ActualBrush
        {
            get
            {
                if (mActualBrush != null)
                {
                    return mActualBrush;
                }
                else
                {
                    return Brushes.Black; // make sure we always have access to a usable brush instance
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        protected GdiDrawingDeviceBase() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="width">Drawing device width.</param>
        /// <param name="height">Drawing device height.</param>
        protected GdiDrawingDeviceBase(int width, int height) : base(width, height) { }
        #endregion

        #region GdiDrawingDeviceBase
        /// <summary>
        /// Realization of abstract function in class VisualDrawingDevice.
        /// </summary>
        /// <param name="pRsc">A GdiGraphicsResource object.</param>
        public override void SelectResource(VisualGraphicsResource pRsc, bool pIsSelected, bool pHovering, bool pIsGrouped, bool pIsNotSelectable)
        {
            // do security check
            if (!(pRsc is GdiGraphicsResource))
            {
                // Only GDI resources carry the pens, brushes and native handles used here.
                throw new ArgumentException("pRsc parameter must be instance of class GdiGraphicsResource.");
            }
            else
            {
                if (mGdiRsc != null)
                {
                    // This releases the resource still selected, and in the derived class also
                    // restores its native handles, before the new one replaces it.
                    SelectPreviousResource();
                }

                mGdiRsc = (GdiGraphicsResource)pRsc;

                // A flag that is set wins over any later one; a resource without a pen or brush
                // leaves that member null, so drawing falls back to black.
                if (pIsNotSelectable)
                {
                    if (mGdiRsc.HasPen)
                    {
                        mActualPen = mGdiRsc.NotSelectablePen;
                    }
                    if (mGdiRsc.HasBrush)
                    {
                        mActualBrush = mGdiRsc.NotSelectableBrush;
                    }
                }
                else if (pIsSelected)
                {
                    if (mGdiRsc.HasPen)
                    {
                        mActualPen = mGdiRsc.SelectedPen;
                    }
                    if (mGdiRsc.HasBrush)
                    {
                        mActualBrush = mGdiRsc.SelectedBrush;
                    }
                }
                else if (pHovering)
                {
                    if (mGdiRsc.HasPen)
                    {
                        mActualPen = mGdiRsc.HoveringPen;
                    }
                    if (mGdiRsc.HasBrush)
                    {
                        mActualBrush = mGdiRsc.HoveringBrush;
                    }
                }
                else if (pIsGrouped)
                {
                    if (mGdiRsc.HasPen)
                    {
                        mActualPen = mGdiRsc.GroupedPen;
                    }
                    if (mGdiRsc.HasBrush)
                    {
                        mActualBrush = mGdiRsc.GroupedBrush;
                    }
                }
                else
                {
                    if (mGdiRsc.HasPen)
                    {
                        mActualPen = mGdiRsc.BasicPen;
                    }
                    if (mGdiRsc.HasBrush)
                    {
                        mActualBrush = mGdiRsc.BasicBrush;
                    }
                }
            }
        }

        /// <summary>
        /// Realization of abstract function in class VisualDrawingDevice.
        /// </summary>
        public override void SelectPreviousResource()
        {
            // The pens and brushes belong to the resource, so they are only dereferenced here and
            // not disposed.
            mGdiRsc = null;
            mActualPen = null;
            mActualBrush = null;
        }

        /// <summary>
        /// Realization of abstract function initially defined in class VisualDrawingDevice.
        /// </summary>
        /// <param name="pStart">Start vertex.</param>
        /// <param name="pEnd">End vertex.</param>
        public override void DrawLine(ref Vect2 pStart, ref Vect2 pEnd)
        {
            Graphics.DrawLine(ActualPen, (float)pStart.x, (float)pStart.y, (float)pEnd.x, (float)pEnd.y);
            ExecPostDrawTasks();
        }

        /// <summary>
        /// Realization of abstract function initially defined in class VisualDrawingDevice.
        /// </summary>
        /// <param name="vertices">List<Vect2> of vertices to draw the polygon during this process.</param>
        public override void DrawLines(List<Vect2> vertices)
        {
            Graphics.DrawLines(ActualPen, vertices.Select(v => new PointF((float)v.x, (float)v.y)).ToArray());
            ExecPostDrawTasks();
        }

        /// <summary>
        /// Realization of abstract function initially defined in class VisualDrawingDevice.
        /// </summary>
        /// <remarks>Please note that the transformation matrix is kept in fixed point for an ellipse, however both it's x- and y-radii shall be scaled accordingly.</remarks>
        /// <param name="pXRad">X-Radius of the ellipse, given in logical units.</param>
        /// <param name="pYRad">Y-Radius of the ellipse, given in logical units.</param>
        /// <param name="pStartAngle">Start angle of the arc section.</param>
        /// <param name="pSweepAngle">Sweep angle extension of the arc section beyond it's start angle.</param>
        /// <param name="pCenter">Center vertex of the ellipse that the arc belongs to.</param>
        public override void DrawArc(double pXRad, double pYRad, double pStartAngle, double pSweepAngle, ref Vect2 pCenter)
        {
            // The arc is given by its bounding box; example: center (10, 10) with radii 4 and 2
            // gives the box (6, 8, 8, 4).
            System.Drawing.RectangleF arcRect = new System.Drawing.RectangleF((float)(pCenter.x - pXRad), (float)(pCenter.y - pYRad), (float)pXRad * 2.0f, (float)pYRad * 2.0f);
            // Angles arrive in radians and GDI+ expects degrees.
            Graphics.DrawArc(ActualPen, arcRect, (float)Welnevan.Math.BaseMath.Rad2Deg(pStartAngle), (float)Welnevan.Math.BaseMath.Rad2Deg(pSweepAngle));

            ExecPostDrawTasks();
        }

        /// <summary>
        /// Realization of abstract method.
        /// </summary>
        public override void DrawArc(double pXRad, double pYRad, double pStartAngle, double pSweepAngle, ref Matrix3x3 pMatrix)
        {
            // draw into local coordinate system
            Graphics.Transform = new System.Drawing.Drawing2D.Matrix((float)pMatrix.m11, (float)pMatrix.m12, (float)pMatrix.m21, (float)pMatrix.m22, (float)pMatrix.m31, (float)pMatrix.m32);

            // scale pen width into inverse of local coordinate system
            Pen pen = mActualPen ?? (Pen)Pens.Black.Clone();
            float penWidth = pen.Width;
            // Without a selected pen a private copy of the black fallback is changed instead.
            if (penWidth == 1.0f)
            {
                // set already transformed penWidth here
                pen.Width = -1.0f; // -1.0f is the equivalent to logical pixel = 1.0 (i.e. not device pixel where logical pixel = 1.0)
            }
            else
            {
                // set inversely transformed penWidth here
                System.Drawing.Drawing2D.Matrix inverseMatrix = Visual2GdiConverter.Convert(pMatrix.Inverse);
                pen.Transform = inverseMatrix;
            }

            // draw arc
            Graphics.DrawArc(pen, new RectangleF((float)-pXRad, (float)-pYRad, (float)pXRad * 2.0f, (float)pYRad * 2.0f), (float)Welnevan.Math.BaseMath.Rad2Deg(pStartAngle), (float)Welnevan.Math.BaseMath.Rad2Deg(pSweepAngle));

            // undo scaling of pen width
            if (penWidth == 1.0f)
            {
                // The pen belongs to the shared resource, so its width or transform must go back
                // to the old value or later drawings would use it.
                pen.Width = penWidth;
            }
            else
            {
                pen.Transform = new System.Drawing.Drawing2D.Matrix();
            }
            if (mActualPen == null)
            {
                pen.Dispose();
            }

            // return to world coordinate system
            Graphics.Transform = new System.Drawing.Drawing2D.Matrix(); // reset transformation

            ExecPostDrawTasks();
        }

        /// <summary>
        /// Realization of abstract function initially defined in class VisualDrawingDevice.
        /// </summary>
        /// <param name="pAABB">AABB to draw during this process.</param>
        public override void DrawAABB(AABB2 pAABB)
        {
            // Corners run Min, (Max.x, Min.y), Max, (Min.x, Max.y), giving one closed loop.
            Vect2 v1 = pAABB.Min;
            Vect2 v2 = new Vect2(pAABB.Max.x, pAABB.Min.y);
            Vect2 v3 = pAABB.Max;
            Vect2 v4 = new Vect2(pAABB.Min.x, pAABB.Max.y);

            // isolated drawing of multiple lines improves accuracy comparing to drawing an array of 
            // points because in this case the end vertex of 1 line in the array IS STILL CONSIDERED
            // TO BE PART OF THE LINE'S RENDERING as it may be filled with brush bitmap if the line
            // is drawn individually, however the connection vertices are not being filled if the line
            // is drawn by using an array of points.
            Graphics.DrawLine(ActualPen, (float)v1.x, (float)v1.y, (float)v2.x, (float)v2.y);
            Graphics.DrawLine(ActualPen, (float)v2.x, (float)v2.y, (float)v3.x, (float)v3.y);
            Graphics.DrawLine(ActualPen, (float)v3.x, (float)v3.y, (float)v4.x, (float)v4.y);
            Graphics.DrawLine(ActualPen, (float)v4.x, (float)v4.y, (float)v1.x, (float)v1.y);

            ExecPostDrawTasks();
        }

        /// <summary>
        /// Realization of abstract function initially defined in class VisualDrawingDevice.
        /// </summary>
        /// <param name="pText">String to draw during this process.</param>
        /// <param name="pMatrix">Placement matrix.</param>
        /// <param name="pSizeMultiplier">Multiplier to scale the (user unit-) font's size to logical units.</param>
        public override void DrawText(string pText, ref Matrix3x3 pMatrix, double pSizeMultiplier, Welnevan.Math.Geometry.Rectangle pRect)
        {
            // The transform is cloned because the placement matrix replaces it, and it is restored
            // after drawing.
            Matrix refMatrix = Graphics.Transform.Clone(); // clone transformation matrix for restoring the original state at the end of the method

            Graphics.Transform = Visual2GdiConverter.Convert(pMatrix);
            try
            {
                // A text or font failure is swallowed, so a bad string or font draws nothing and
                // does not break the rest of the drawing.
                Graphics.DrawString(pText, Visual2GdiConverter.GetVisualTextFont(mGdiRsc.VFont, pSizeMultiplier), ActualBrush, new PointF(0.0f, 0.0f));
            }
            catch (Exception)
            {
            }

            // restore transformation matrix
            Graphics.Transform = refMatrix;

            ExecPostDrawTasks();
        }

        /// <summary>
        /// Realization of abstract method.
        /// </summary>
        public override Vect2 MeasureText(string pStr, VisualFont pFont)
        {
            System.Drawing.Font font = Visual2GdiConverter.Convert(pFont);
            System.Drawing.SizeF sizeF = Graphics.MeasureString(pStr, font);
            // The font is created only for this measurement, so it is disposed straight away.
            font.Dispose(); // dispose the font again to free resource (will very likely reside in graphics context cache)
            return Gdi2VisualConverter.Convert(sizeF);
        }

        /// <summary>
        /// Realization of abstract function initially defined in class VisualDrawingDevice.
        /// </summary>
        /// <param name="pRad">Circle radius (logical units).</param>
        /// <param name="pCenter">Circle center (logical units).</param>
        public override void FillCircle(double pRad, ref Vect2 pCenter)
        {
            // A negative radius gives a box with negative size.
            System.Drawing.RectangleF circleRect = new System.Drawing.RectangleF((float)(pCenter.x - pRad), (float)(pCenter.y - pRad), (float)pRad * 2.0f, (float)pRad * 2.0f);
            Graphics.FillEllipse(ActualBrush, circleRect);

            ExecPostDrawTasks();
        }

        /// <summary>
        /// Realization of abstract function initially defined in class VisualDrawingDevice.
        /// </summary>
        /// <param name="pXRad">X-Radius of the ellipse (logical units).</param>
        /// <param name="pYRad">Y-Radius of the ellipse (logical units).</param>
        /// <param name="pCenter">Ellipse center (logical units).</param>
        public override void FillEllipse(double pXRad, double pYRad, ref Vect2 pCenter)
        {
            System.Drawing.RectangleF circleRect = new System.Drawing.RectangleF((float)(pCenter.x - pXRad), (float)(pCenter.y - pYRad), (float)pXRad * 2.0f, (float)pYRad * 2.0f);
            Graphics.FillEllipse(ActualBrush, circleRect);

            ExecPostDrawTasks();
        }

        /// <summary>
        /// Realization of abstract function initially defined in class VisualDrawingDevice.
        /// </summary>
        /// <param name="pVertices">List<Vect2> of vertices to the the polygon during this process.</param>
        public override void FillPoly(List<Vect2> pVertices)
        {
            System.Drawing.PointF[] pointFs = new System.Drawing.PointF[pVertices.Count];
            for (int i = 0; i < pVertices.Count; i++)
            {
                Vect2 v = pVertices[i];
                pointFs[i] = new System.Drawing.PointF((float)v.x, (float)v.y);
            }
            // Unlike the other draw methods this one skips ExecPostDrawTasks.
            Graphics.FillPolygon(ActualBrush, pointFs);
        }

        /// <summary>
        /// Execute operations following a draw or fill.
        /// </summary>
        protected virtual void ExecPostDrawTasks()
        {
        } 
        #endregion
    }
}
