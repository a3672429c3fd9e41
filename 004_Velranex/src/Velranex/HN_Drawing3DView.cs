using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// A view of 3-D drawings of the kernel (in the machining editor: the article's definition, its
    /// axes, its DXF drawing and its placement). It keeps how the drawings are looked at (the view
    /// direction, the zoom, the mode of a mouse drag, the axes); the kernel paints the drawings.
    /// </summary>
    public class HN_Drawing3DView : UserControl
    {
        private unsafe H_Drawing3Ds* m_pDrawing;

        public HN_Drawing3DView()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        /// <summary>The view command last given (a direction: top, outside, front, bottom, inside, back).</summary>
        public uint ViewCommand { get; private set; }

        /// <summary>The zoom factor; 1 shows the whole drawing.</summary>
        public double Zoom { get; private set; } = 1.0;

        public bool InRotateMode { get; private set; }

        public bool InTranslateMode { get; private set; }

        public bool ShowCoordSys { get; private set; }

        public bool IsMouseDown { get; private set; }

        public modif_type TransformStatus { get; private set; } = modif_type.T;

        public unsafe void SetDrawing(H_Drawing3Ds* drawing)
        {
            m_pDrawing = drawing;
            Invalidate();
        }

        /// <summary>Looks at the drawing from the direction of the view command.</summary>
        public void OnCoordinates(uint command)
        {
            ViewCommand = command;
            Invalidate();
        }

        public void ResetZoomState()
        {
            Zoom = 1.0;
            Invalidate();
        }

        public void SetInRotateMode(bool rotate)
        {
            InRotateMode = rotate;
        }

        public void SetInTranslateMode(bool translate)
        {
            InTranslateMode = translate;
        }

        public void SetTransformStatus(modif_type status)
        {
            TransformStatus = status;
        }

        public void SetShowCoordSys(bool show)
        {
            ShowCoordSys = show;
        }

        /// <summary>A drag of the mouse lasts while the button is down.</summary>
        public void SetIsMouseDown(bool down)
        {
            IsMouseDown = down;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            IsMouseDown = true;
            base.OnMouseDown(e);
        }

        protected override unsafe void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_pDrawing == null)
            {
                return;
            }
            IntPtr hdc = e.Graphics.GetHdc();
            try
            {
                global::Module1.Drawing3Ds_Paint(m_pDrawing, hdc, ClientSize.Width, ClientSize.Height, ViewCommand, Zoom);
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }
    }
}
