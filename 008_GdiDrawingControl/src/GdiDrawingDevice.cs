using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using Welnevan.AppFwExt;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using VisualDrawing;
using VisualDrawing.Graphics;
using SvgNet.SvgGdi;

namespace GdiDrawingControl
{
    /// <summary>
    /// Derivation of class DrawingDevice to support a GDI+ window graphics object.
    /// </summary>
    public class GdiDrawingDevice: GdiDrawingDeviceBase
    {
        #region Access methods
        /// <summary>
        /// Device context handle to the drawing knvas object's graphics environment.
        /// </summary>
        public IntPtr Hdc
        {
            get { return mHdc; }
        }

        /// <summary>
        /// Interface IGraphics object.
        /// </summary>
        public override IGraphics Graphics
        {
            get 
            {
                // With no HDC, drawing goes through the GDI+ Graphics handed in from outside; that
                // object is not disposed here.
                if (mHdc == IntPtr.Zero)
                {
                    // no Hdc is available, hence return a GdiGraphics object refering to the GDI+ graphics object
                    if (mGdiGraphics == null)
                    {
                        mGdiGraphics = new GdiGraphics(mGraphics);
                    }

                    return mGdiGraphics;
                }
                else
                {
                    // create a GDI drawing context from the Hdc
                    if (mGdiGraphics == null)
                    {
                        // Once an HDC exists, a second Graphics is built on it and kept until
                        // ReleaseInstantGraphics; it must be disposed before the HDC is released.
                        if (mInstantGraphics == null)
                        {
                            mInstantGraphics = System.Drawing.Graphics.FromHdc(mHdc);
                        }
                        mGdiGraphics = new GdiGraphics(mInstantGraphics);
                    }

                    return mGdiGraphics;
                }
            } 
        }

        /// <summary>
        /// World to device mapping transformation.
        /// </summary>
        public override Matrix3x3 TransformToDevice
        {
            get { return mControl.TransformToControl; }
        }

        /// <summary>
        /// Device to world mapping transformation.
        /// </summary>
        public override Matrix3x3 TransformToWorld
        {
            get { return mControl.TransformToWorld; }
        } 
        #endregion

        #region Methods
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="width">Width of the covered region (logical units).</param>
        /// <param name="height">Height of the covered region (logical units).</param>
        /// <param name="pGraphics">GDI+ Graphics instance that is set as current for drawing.</param>
        /// <param name="pControl">GDI user control.</param>
        public GdiDrawingDevice(int width, int height, Graphics pGraphics, GdiUserControl pControl)
            : base(width, height)
        {
            // The HDC stays empty until InitializeDeviceContext, so the native drawing overrides
            // below must not run before it.
            mHdc = System.IntPtr.Zero;

            mHoldpen = System.IntPtr.Zero;
            mHoldbrush = System.IntPtr.Zero;
            mGdiRsc = null; // to be set in OnResize method

            mGraphics = pGraphics;
            mControl = pControl;
        }

        /// <summary>
        /// Resets the drawing device.
        /// </summary>
        /// <param name="width">Width of the covered region (logical units).</param>
        /// <param name="height">Height of the covered region (logical units).</param>
        /// <param name="pNewGraphics">GDI+ Graphics instance that is set as current for drawing.</param>
        public void Reset(int width, int height, Graphics pNewGraphics)
        {
            // Reset drops every cached object without disposing or releasing it; an HDC still
            // taken from the old Graphics is not given back.
            mWidth = width;
            mHeight = height;

            mHdc = System.IntPtr.Zero;

            mHoldpen = System.IntPtr.Zero;
            mHoldbrush = System.IntPtr.Zero;
            mGdiRsc = null; // to be set in OnResize method

            mGraphics = pNewGraphics;
            mInstantGraphics = null;
            mGdiGraphics = null;
            mActualPen = null;
            mActualBrush = null;
        }

        /// <summary>
        /// Creates a drawing context.
        /// </summary>
        public void InitializeDeviceContext(Graphics pGraphics)
        {
            Validator.Check(pGraphics, "pGraphics");
            mGraphics = pGraphics;
            // Each GetHdc must be paired with ReleaseDeviceContext on the same Graphics before
            // that Graphics is used for GDI+ drawing again.
            mHdc = mGraphics.GetHdc();

            // The cached wrapper may still refer to the old context, so it is cleared and rebuilt
            // from the new HDC on the next access.
            mGdiGraphics = null; // to be re-initialized from mHdc member when Graphics member is called
        }

        /// <summary>
        /// Releases the drawing context.
        /// </summary>
        public void ReleaseDeviceContext()
        {
            if (mHdc == System.IntPtr.Zero)
            {
                // Releasing twice throws instead of being ignored, so callers must keep calls to
                // initialize and release strictly paired.
                throw new Exception("Device context has been released already.");
            }
            else
            {
                mGraphics.ReleaseHdc(mHdc);
                mHdc = System.IntPtr.Zero;
                mGdiGraphics = null; // just to keep things clean
            }
        }

        public void ReleaseInstantGraphics()
        {
            if (mInstantGraphics != null)
            {
                mInstantGraphics.Dispose();
                mInstantGraphics = null;
            }
            // The wrapper is cleared even when no instant Graphics existed, so the next access
            // rebuilds it from the current state.
            mGdiGraphics = null;
        }

        /// <summary>
        /// Realization of abstract function in class VisualDrawingDevice.
        /// </summary>
        /// <param name="pRsc">A GdiGraphicsResource object.</param>
        public override void SelectResource(VisualGraphicsResource pRsc, bool pIsSelected, bool pHovering, bool pIsGrouped, bool pIsNotSelectable)
        {
            // select current resource using base function
            base.SelectResource(pRsc, pIsSelected, pHovering, pIsGrouped, pIsNotSelectable);

            // select GDI drawing context
            if (pIsNotSelectable) // test flags in descending order
            {
                if (mGdiRsc.HasPen)
                {
                    // Each SelectObject returns the handle it displaced, and it is stored so
                    // SelectPreviousResource can put that handle back.
                    mHoldpen = Gdi.SelectObject(mHdc, mGdiRsc.HNotSelectablePen);
                }

                if (mGdiRsc.HasBrush)
                {
                    mHoldbrush = Gdi.SelectObject(mHdc, mGdiRsc.HNotSelectableBrush);
                }
            }
            else if (pIsSelected)
            {
                if (mGdiRsc.HasPen)
                {
                    mHoldpen = Gdi.SelectObject(mHdc, mGdiRsc.HSelectedPen);
                }

                if (mGdiRsc.HasBrush)
                {
                    mHoldbrush = Gdi.SelectObject(mHdc, mGdiRsc.HSelectedBrush);
                }
            }
            else if (pHovering)
            {
                if (mGdiRsc.HasPen)
                {
                    mHoldpen = Gdi.SelectObject(mHdc, mGdiRsc.HHoveringPen);
                }

                if (mGdiRsc.HasBrush)
                {
                    mHoldbrush = Gdi.SelectObject(mHdc, mGdiRsc.HHoveringBrush);
                }
            }
            else if (pIsGrouped)
            {
                if (mGdiRsc.HasPen)
                {
                    mHoldpen = Gdi.SelectObject(mHdc, mGdiRsc.HGroupedPen);
                }

                if (mGdiRsc.HasBrush)
                {
                    mHoldbrush = Gdi.SelectObject(mHdc, mGdiRsc.HGroupedBrush);
                }
            }
            else
            {
                if (mGdiRsc.HasPen)
                {
                    mHoldpen = Gdi.SelectObject(mHdc, mGdiRsc.HBasicPen);
                }

                if (mGdiRsc.HasBrush)
                {
                    mHoldbrush = Gdi.SelectObject(mHdc, mGdiRsc.HBasicBrush);
                }
            }
        }

        /// <summary>
        /// Realization of abstract function in class VisualDrawingDevice.
        /// </summary>
        public override void SelectPreviousResource()
        {
            if (mGdiRsc == null)
            {
                // Nothing is selected, so there are no displaced handles to restore.
                return; // it's not necessary to throw an exception in this case
            }

            // select GDI drawing context
            if (mGdiRsc.HasPen)
            {
                // Restoring depends on HasPen and HasBrush, which must match what SelectResource
                // saw for this same resource.
                Gdi.SelectObject(mHdc, mHoldpen);
            }
            if (mGdiRsc.HasBrush)
            {
                Gdi.SelectObject(mHdc, mHoldbrush);
            }

            // reset
            mHoldpen = mHoldbrush = System.IntPtr.Zero;

            // select previous resource using base function
            base.SelectPreviousResource();
        }

        /// <summary>
        /// Realization of abstract function initially defined in class VisualDrawingDevice.
        /// </summary>
        /// <param name="pStart">Start vertex.</param>
        /// <param name="pEnd">End vertex.</param>
        public override void DrawLine(ref Vect2 pStart, ref Vect2 pEnd)
        {
            // GDI needs integer coordinates, so values are rounded to the nearest pixel; here
            // FillPoly truncates toward zero instead.
            int startPoint_x = (int)System.Math.Round(pStart.x);
            int startPoint_y = (int)System.Math.Round(pStart.y);
            int endPoint_x = (int)System.Math.Round(pEnd.x);
            int endPoint_y = (int)System.Math.Round(pEnd.y); 
            Gdi.MoveToEx(mHdc, startPoint_x, startPoint_y, System.IntPtr.Zero);
            Gdi.LineTo(mHdc, endPoint_x, endPoint_y);
        }

        /// <summary>
        /// Realization of abstract function in class VisualDrawingDevice.
        /// </summary>
        public override void FillPoly(System.Collections.Generic.List<Vect2> pVertices)
        {
            Gdi.POINT[] points = new Gdi.POINT[pVertices.Count];

            for (int i = 0; i < points.Length; i++)
            {
                Vect2 v = pVertices[i];
                // Example: 2.9 becomes 2 and -0.5 becomes 0.
                points[i] = new Gdi.POINT((int)v.x, (int)v.y);
            }

            Gdi.Polygon(mHdc, points, points.Length);
        }

        /// <summary>
        /// Realization of abstract method.
        /// </summary>
        protected override void ExecPostDrawTasks()
        {
            // Runs after every GDI+ draw, so the Graphics built on the HDC is disposed each time
            // and rebuilt on the next access.
            base.ExecPostDrawTasks();

            // dispose an internal graphics object if present
            ReleaseInstantGraphics();
        }
        #endregion

        #region Members
        /// <summary>
        /// GDI user control.
        /// </summary>
        private readonly GdiUserControl mControl;

        /// <summary>
        /// Current GDI+ window graphics object.
        /// </summary>
        private Graphics mGraphics;

        /// <summary>
        /// Device context handle to the drawing object's current graphics environment.
        /// </summary>
        private System.IntPtr mHdc;

        /// <summary>
        /// Instant Graphics object constructed from member mHdc on each access of the Graphics member.
        /// </summary>
        private Graphics mInstantGraphics;

        /// <summary>
        /// Current GDI graphics object, constructed instantly on each IGraphics access.
        /// </summary>
        private GdiGraphics mGdiGraphics;

        /// <summary>
        /// Holds an instance of a pen which has been used before calling DrawPath.
        /// </summary>
        private System.IntPtr mHoldpen;

        /// <summary>
        /// Holds an instance of a brush which has been used before calling FillPath.
        /// </summary>
        private System.IntPtr mHoldbrush;
        #endregion
    }
}
