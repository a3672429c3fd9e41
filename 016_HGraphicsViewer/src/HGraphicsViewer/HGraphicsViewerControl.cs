/*
 * Hosts a scene in a WinForms user control by forwarding size, paint, mouse and view commands to
 * the COpenGL instance held in one field. Most forwarding calls first check that field for null,
 * so the control does nothing, or returns a zero point, while no instance exists or after disposal
 * has cleared it. The property setters store their flag first and pass it on only if an instance
 * exists. Drawing goes Render then SwapOpenGLBuffers, whether it starts from Paint, RefreshScene
 * or the timer tick.
 */
using Kernel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Kernel.dotnet;
using ScenePlugins;
using Kernel.math;
using Kernel.dotnet.geomentity;
using Kernel.dotnet.geomentity.builders;

namespace  HGraphicsViewer
{
    public partial class HGraphicsViewerControl : UserControl, IMessageFilter
    {
        private bool _mode3D;
        private bool _coordSystem;
        private bool _focusOnMouseMove;
        private Cursor _cursor;
        private ScenePluginManager _pluginManager;

        public int currX;
        public int currY;
        public bool firstLoop;

        #region Declarations
        private COpenGL OpenGL;
        private global::System.Windows.Forms.Timer timer1;
        private global::System.ComponentModel.IContainer components;
        #endregion

        private void OnSceneMouseDown(object sender,MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }
        /// <summary>
        /// A null cursor falls back to the cross cursor. The cursor is applied to the parent rather
        /// than to this control; with no parent it is only stored, and OnMouseMove applies it
        /// later.
        /// </summary>
        private void SetCursor(Cursor cursor)
        {
            if (cursor == null)
            {
                _cursor = Cursors.Cross;
            }
            else
            {
                _cursor = cursor;
            }

            if (Parent != null)
            {
                Parent.Cursor = _cursor;
            }
        }

        /// <summary>
        /// Maps a point in control pixels to scene coordinates. Before an instance exists it
        /// returns (0, 0), which callers cannot tell apart from a real scene origin.
        /// </summary>
        public System.Drawing.PointF ConvertMouseToPosOnScene(System.Drawing.Point mouseOnControl)
        {
            if (OpenGL == null)
                return new System.Drawing.PointF(0f, 0f);
            return OpenGL.ConvertToScenePoint(mouseOnControl);
        }

        /// <summary>
        /// Passes the wheel delta together with the cursor position in control pixels. With no
        /// instance the scroll is dropped.
        /// </summary>
        public void OnMouseScroll(object sender, MouseEventArgs e)
        {
            if (OpenGL != null)
                OpenGL.MouseWheelAction(e.X, e.Y, e.Delta);
        }

        public event MouseMoveHandler onMouseMoveChanged;
        /// <summary>
        /// Reapplies the stored cursor to the parent on every move, so Parent must be set by then.
        /// It then raises onMouseMoveChanged with both the pixel position and the scene position.
        /// </summary>
        public void OnMouseMove(int x, int y,double xscene,double yscene)
        {
            var c = this.Parent.Cursor;
            Parent.Cursor = _cursor;
            onMouseMoveChanged?.Invoke(x, y, xscene, yscene);
        }

        /// <summary>
        /// Setting this before the instance exists only stores the flag.
        /// </summary>
        [DefaultValue(false)]
        public bool FocusOnMouseMove
        {
            get
            {
                return _focusOnMouseMove;
            }
            set
            {
                _focusOnMouseMove = value;
                if (OpenGL != null)
                {
                    OpenGL.SetFocusByMouseMove(value);
                }
            }
        }

        /// <summary>
        /// When true, the instance is told to allow rotating the view with the mouse.
        /// </summary>
        [DefaultValue(false)]
        public bool Mode3D
        {
            get
            {
                return _mode3D;
            }
            set
            {
                _mode3D = value;
                if (OpenGL != null)
                {
                    OpenGL.EnableRotationByMouse(value);
                }
            }
        }

        [DefaultValue(false)]
        public bool ShowCoordinateSystem
        {
            get { 
                return _coordSystem;
            }
            set
            {
                _coordSystem = value;
                 if (OpenGL != null)
                    OpenGL.ShowCoordinateSystem(value);
            }
        }

        public ScenePluginManager PluginManager => _pluginManager;

        #region NavigationFace
        /// <summary>
        /// Each view method turns the camera to a fixed direction, then calls ZoomAll so the whole
        /// scene fits the new view. These methods need the instance to exist.
        /// </summary>
        public void ViewFromFront()
        {
            OpenGL.ViewFromFront();
            OpenGL.ZoomAll();
        }
        public void ViewFromBack()
        {
            OpenGL.ViewFromBack();
            OpenGL.ZoomAll();
        }
        public void ViewFromTop()
        {
            OpenGL.ViewFromTop();
            OpenGL.ZoomAll();
        }
        public void ViewFromBottom()
        {
            OpenGL.ViewFromBottom();
            OpenGL.ZoomAll();
        }
        public void ViewFromLeft()
        {
            OpenGL.ViewFromLeft();
            OpenGL.ZoomAll();
        }
        public void ViewFromRight()
        {
            OpenGL.ViewFromRight();
            OpenGL.ZoomAll();
        }



        /// <summary>
        /// The frame is drawn first and then the buffers are swapped, so the swap shows the new
        /// frame.
        /// </summary>
        public void RefreshScene()
        {
            if (OpenGL != null)
            {
                OpenGL.Render();
                OpenGL.SwapOpenGLBuffers();
            }
        }

        public void ZoomWindowMode()
        {
            if (OpenGL != null)
                OpenGL.ZoomWindowMode();
        }

        public void ZoomAll()
        {
            if (OpenGL != null)
                OpenGL.ZoomAll();
        }

        public void ZoomIn()
        {
            if (OpenGL != null)
                OpenGL.ZoomIn();
        }
        public void MoveScene(int x, int y)
        {

            if (OpenGL != null)
                OpenGL.MoveScene(x,y);
        }

        public void ZoomOut()
        {
            if (OpenGL != null)
                OpenGL.ZoomOut();
        }

        #endregion

        public event Action ClickObject;
        /// <summary>
        /// Passes the new size to the instance. Base handling, and with it the SizeChanged event,
        /// runs only while an instance exists.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (OpenGL != null)
            {
                OpenGL.Resize(this.Width, this.Height);
                base.OnSizeChanged(e);
            }
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            // Explicit disposal also clears the plugin manager, while the finalizer path releases
            // only the viewer resources.
            if (disposing)
            {
                try
                {
                    InParallel();
                }
                finally
                {
                    // Because it sits in finally, base disposal runs even when the cleanup throws.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    InSequential();
                }
                finally
                {
                    base.Dispose(false);
                }
            }

            void InParallel()
            {
                _pluginManager.Clear();
                InSequential();
            }

            void InSequential()
            {
                if (OpenGL != null)
                    OpenGL.Dispose();
                // Clearing the field turns every null-guarded call made after disposal into a
                // no-op.
                OpenGL = null;
                if (components != null)
                    components.Dispose();
                // Unregisters the control as an application message filter, which matches its
                // IMessageFilter role.
                Application.RemoveMessageFilter(this);
            }
        }






        /// <summary>
        /// The timer is created inside the components container so that Dispose releases it. At an
        /// interval of 30 ms, a running timer ticks about 33 times a second.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.timer1 = new global::System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            //
            //timer1
            //
            this.timer1.Interval = 30;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            //
            //HGraphicsViewerControl
            //
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "HGraphicsViewerControl";
            this.Size = new Size(700, 408);
            this.Load += new EventHandler(this.COpenGLControl_Load);
            this.Click += new EventHandler(this.COpenGLControl_Click);
            this.Paint += new PaintEventHandler(HGraphicsViewerControl_Paint);
            this.KeyDown += new KeyEventHandler(HGraphicsViewerControl_KeyDown);
            this.KeyUp += new KeyEventHandler(HGraphicsViewerControl_KeyUp);
            this.MouseDown += new MouseEventHandler(HGraphicsViewerControl_MouseDown);
            this.MouseEnter += new EventHandler(HGraphicsViewerControl_MouseEnter);
            this.MouseHover += new EventHandler(HGraphicsViewerControl_MouseHover);
            this.MouseMove += new MouseEventHandler(HGraphicsViewerControl_MouseMove);
            this.MouseUp += new MouseEventHandler(this.COpenGLControl_MouseUp);
            this.Resize += new EventHandler(this.COpenGLControl_Resize);
            this.ResumeLayout(false);
        }

        private void COpenGLControl_Load(object sender, EventArgs e)
        {
        }

        private void COpenGLControl_Resize(object sender, EventArgs e)
        {
 
            if (OpenGL != null)
                OpenGL.Resize(this.Width, this.Height);

        }

        /// <summary>
        /// Each tick draws one frame in the same way as RefreshScene.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (OpenGL != null)
            {
                OpenGL.Render();
                OpenGL.SwapOpenGLBuffers();
            }
        }



        private void COpenGLControl_Click(object sender, EventArgs e)
        {
        }


        private void COpenGLControl_MouseUp(object sender, MouseEventArgs e)
        {
        }

        #region 2DMouse
        private void HGraphicsViewerControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (OpenGL != null)
                OpenGL.MouseMove(e.X,e.Y);

        }

        private void HGraphicsViewerControl_MouseEnter(object sender, EventArgs e)
        {
        }

        private void HGraphicsViewerControl_MouseHover(object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Painting defers to RefreshScene, which repeats the null check.
        /// </summary>
        private void HGraphicsViewerControl_Paint(object sender, PaintEventArgs e)
        {
            if (OpenGL != null )
                RefreshScene();
        }

        private void HGraphicsViewerControl_MouseDown(object sender, MouseEventArgs e)
        {
        }

        #endregion

    }
}
