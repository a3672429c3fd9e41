/*
 * Renders a VisualDrawingDatabase into an off-screen bitmap through a GDI drawing device, adding a
 * grid, an origin cross and tool feedback, and copies that bitmap to the screen on each paint.
 * World coordinates map to control pixels through a zoom factor, a pixel offset and a local
 * origin, which UpdateTransform combines into TransformToControl and its inverse. Zooming,
 * panning, fitting and scrolling each change mZoom or mOffset and then rebuild that pair. Mouse
 * and key input is forwarded to the attached tools in attachment order, over a copy of the tool
 * list, and is mostly held back while the UI is blocked. Scroll bars are hidden by default; once
 * enabled, they are sized from the drawing's extent and kept in step with the visible world area.
 */
using Welnevan.AppFwExt;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VisualDrawing;
using VisualDrawing.Graphics;

namespace GdiDrawingControl
{
    #region "GdiUserControl Class"

    /// <summary>
    /// Zoomable and scrollable drawing area.
    /// Provided tools can be attachet to draw sketches. The add method
    /// appends graphical output. Set the tool type by calling method
    /// setOneTool(tool).
    /// </summary>
    public sealed class GdiUserControl : UserControl, IDrawingControl
    {
        /// <summary>
        /// Signature of LocalOriginChanged. The vector passed is the change of the local origin,
        /// not its new value.
        /// </summary>
        public delegate void LocalOriginChangeHandler(GdiUserControl pControl, Vect2 pOffset);
        public event LocalOriginChangeHandler LocalOriginChanged;


        #region "IDrawingControl implementation"

        /// <summary>
        /// Assigned once per instance when the control is constructed.
        /// </summary>
        public Guid Id { get; } = System.Guid.NewGuid();

        /// <summary>
        /// Bounds applied by LimitZoom whenever zoom is changed by fitting, the wheel or the
        /// Inc/Dec methods.
        /// </summary>
        private const double DefaultZoomLowerLimit = 0.01;
        private const double DefaultZoomUpperLimit = 100000.0;
        /// <summary>
        /// Control-pixel position of the mouse, updated only in OnMouseMove. Panning measures each
        /// step against this value.
        /// </summary>
        public Vect2 LastMouseposCtrl { get; private set; } = Vect2.Zero;
        /// <summary>
        /// Input is forwarded to tools in the order they were added. Every forwarding loop iterates
        /// over a copy, so a tool may add or remove tools from inside a callback.
        /// </summary>
        List<VisualDrawingTool> mTools = new List<VisualDrawingTool>();
        /// <summary>
        /// Pixel translation applied after scaling. The centering formulas in FitInWindowOnAABB and
        /// SetOffset solve for this value.
        /// </summary>
        Vect2 mOffset = Vect2.Zero;
        /// <summary>
        /// Control pixels per world unit. The y axis uses the negated value, so world y grows
        /// upward on screen.
        /// </summary>
        double mZoom = 1.0;
        public double ZoomLowerLimit { get; set; } = DefaultZoomLowerLimit;
        public double ZoomUpperLimit { get; set; } = DefaultZoomUpperLimit;
        /// <summary>
        /// OnMouseEnter and OnMouseLeave overwrite this, so the wheel zooms only while the cursor
        /// is over the control.
        /// </summary>
        public bool ZoomEnabled { get; set; } = true;
        public bool PanEnabled { get; set; } = true;
        public bool ShowGrid { get; set; } = true;
        /// <summary>
        /// Grid step in world units. It is used by DrawGrid, GetClosestGridPoint and
        /// FitInWindowOnGridLines.
        /// </summary>
        public double GridSpacing { get; set; } = 10;
        Vect4 mBackgroundColor = Vect4.White;
        /// <summary>
        /// Half-size of the origin cross in pixels. DrawOrigin divides it by the zoom so the cross
        /// keeps the same screen size.
        /// </summary>
        double mOriginSize = 3.0;
        public bool ShowOrigin { get; set; } = true;
        /// <summary>
        /// When true, every mouse move takes keyboard focus so key events reach the tools.
        /// AddControl clears it so that embedded child controls keep focus.
        /// </summary>
        public bool CatchFocus { get; set; } = true;

        private static readonly ILog Log = Welnevan.Utils.Log.ForClass<GdiUserControl>(true);

        /// <summary>
        /// Replacing the database moves the Changed subscription from the old instance to the new
        /// one, so the control stops reacting to the old database.
        /// </summary>
        public VisualDrawingDatabase Drawing
        {
            get => mDrawing;
            set
            {
                Validator.Check(value, "Drawing property");
                if (mDrawing != null)
                    mDrawing.Changed -= OnDrawingChanged;
                mDrawing = value;
                mDrawing.Changed += OnDrawingChanged;
                // Scroll bar ranges depend on the new drawing's extent. This call does nothing
                // while scroll bars are disabled.
                SetScrollBarMaxValues();
            }
        }

        /// <summary>
        /// Zero is accepted and gives a cross with no extent.
        /// </summary>
        public double OriginSize
        {
            get => mOriginSize;
            set
            {
                if (value < 0.0)
                    throw (new ArgumentException("OriginSize can't be set to a negative value."));
                mOriginSize = value;
            }
        }

        public VisualDrawingDevice Device => mDevice;
        public Matrix3x3 TransformToControl { get; private set; }
        public Matrix3x3 TransformToWorld => mInvTransform;

        /// <summary>
        /// Setting it rebuilds the transforms and schedules a repaint.
        /// </summary>
        public Vect2 Offset
        {
            get => mOffset;
            set
            {
                mOffset = value;
                UpdateTransform();
            }
        }

        /// <summary>
        /// After storing the new zoom, the view is recentered on the control's middle.
        /// </summary>
        public double Zoom
        {
            get => mZoom;
            set
            {
                if (mZoom < 0.0)
                    throw new ArgumentException("Zoom can't be below zero.");

                mZoom = value;
                // SetOffset reads the inverse transform, which still reflects the previous zoom.
                // The world point at the control's center therefore stays at the center after the
                // zoom changes.
                SetOffset(new Vect2(x: Size.Width * 0.5, y: Size.Height * 0.5));
            }
        }

        /// <summary>
        /// Requires a drawing: the setter moves the drawing's content by the change of origin
        /// before it rebuilds the transform.
        /// </summary>
        public Vect2 LocalOrigin
        {
            set
            {
                // Example: moving from (0,0) to (5,-2) gives a delta of (5,-2). The same delta
                // goes to the drawing and to the event subscribers.
                var delta = value - mLocalOrigin;
                mLocalOrigin = value;
                mDrawing.MoveLocalOrigin(delta);
                UpdateTransform();
                LocalOriginChanged?.Invoke(this, delta);
            }
            get
            {
                return mLocalOrigin;
            }
        }

        /// <summary>
        /// ClearBackground paints with this color directly. BackColor is kept in step with it.
        /// </summary>
        public Vect4 BackgroundColor
        {
            set
            {
                mBackgroundColor = value;
                BackColor = Visual2GdiConverter.Convert(mBackgroundColor);
            }
            get
            {
                return mBackgroundColor;
            }
        }

        /// <summary>
        /// Each assignment builds a new resource holding a pen of this color. DrawGrid selects that
        /// resource.
        /// </summary>
        public Vect4 GridColor
        {
            set
            {
                mGridColor = value;
                var gridPen = new VisualPen(mGridColor);
                mGridResource = new GdiGraphicsResource();
                mGridResource.SetPen(gridPen);
            }
            get => mGridColor;
        }

        /// <summary>
        /// Same pattern as GridColor, with a pen width of 2 for the origin cross.
        /// </summary>
        public Vect4 OriginColor
        {
            set
            {
                mOriginColor = value;
                var originPen = new VisualPen(mOriginColor, 2);
                mOriginResource = new GdiGraphicsResource();
                mOriginResource.SetPen(originPen);
            }
            get => mOriginColor;
        }

        double mMargin = 0.1;
        public double FitMargin
        {
            get => mMargin;
            set
            {
                if (mMargin < 0.0 || mMargin > 100.0)
                    throw new ArgumentException("Margin must take it's values form [0,100] (percent).");

                // The value is given in percent and stored as a fraction: 10 is stored as 0.1,
                // which FitInWindowOnAABB adds to 1 to widen the fitted box by 10%.
                mMargin = value / 100.0;
            }
        }

        /// <summary>
        /// While true, rendering skips the drawing and tool feedback, and input is not forwarded to
        /// the tools. Escape key down and key up are the exceptions.
        /// </summary>
        public bool IsUIBlocked { get; private set; } = false;

        public bool ShowStatistics { get; set; } = false;
                     
        VisualGraphicsResource mGridResource;
        VisualGraphicsResource mOriginResource;
        Vect4 mGridColor;
        Vect4 mOriginColor;
        VisualDrawingDatabase mDrawing;
        Vect2 mLocalOrigin;
        Bitmap mBitmap;
        GdiDrawingDevice mDevice;
        Graphics mGraphics;
        private IContainer components;
        
        // Aux keys
        [Flags]
        enum AuxKeys
        {
            Alt     = 1,
            Control = 2,
            Shift   = 4
        };

        private AuxKeys mAuxKeys;

        Matrix3x3 mInvTransform;
        readonly ScrollBar mHScrollBar;
        readonly ScrollBar mVScrollBar;

        AABB2 mScrollBounds;
        /// <summary>
        /// Maximums are rounded with Convert.ToInt32, which rounds halves to the even number: a
        /// width of 2.5 becomes 2.
        /// </summary>
        public AABB2 ScrollableAreaBounds
        {
            get => mScrollBounds;
            set
            {
                mScrollBounds = value;
                mHScrollBar.Maximum = Convert.ToInt32(mScrollBounds.Width);
                mVScrollBar.Maximum = Convert.ToInt32(mScrollBounds.Height);
                UpdateScrollBars();
            }
        }
       
        bool mScrollBarsEnabled;
        /// <summary>
        /// Enabled and Visible are switched together. While false, SetScrollBarMaxValues returns
        /// early and leaves the ranges unchanged.
        /// </summary>
        public bool ScrollBarsEnabled
        {
            get { return mScrollBarsEnabled; }
            set
            {
                mScrollBarsEnabled = value;
                mHScrollBar.Enabled = value;
                mHScrollBar.Visible = value;
                mVScrollBar.Enabled = value;
                mVScrollBar.Visible = value;
            }
        }

        /// <summary>
        /// When true, a double-click fits the visible layers after the tools have received it.
        /// </summary>
        public bool DoubleClickFitEnabled { get; set; } = true;

        // Constructors

        public GdiUserControl(VisualDrawingDatabase pDrawing)
            :
            this()
        {
            // Chains to the parameterless constructor first, so the device, bitmap and scroll bars
            // exist before the drawing is attached.
            Validator.Check(pDrawing, "pDrawing parameter");
            this.mDrawing = pDrawing;
            this.mDrawing.Changed += this.OnDrawingChanged;
            SetScrollBarMaxValues();
        }
        /// <summary>
        /// The drawing is attached by the chained constructor before AddTool runs, so the tool is
        /// attached to that drawing.
        /// </summary>
        public GdiUserControl(VisualDrawingTool pTool, VisualDrawingDatabase pDrawing)
            :
            this(pDrawing)
        {
            Validator.Check(pTool, "pTool parameter");
            AddTool(pTool);
        }
        /// <summary>
        /// Builds the rendering state in a fixed order: styles, grid and origin resources, the size
        /// handler, bitmap and device, then size and docking, and finally the scroll bars.
        /// </summary>
        public GdiUserControl() : base()
        {
            InitializeComponent();

            // Tells WinForms that the control does all its own painting in the Paint event, with
            // double buffering, so background erasing does not cause flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // The resource setters must run before the first paint, because DrawGrid and
            // DrawOrigin select these resources.
            GridColor = new Vect4(0.8, 0.8, 0.8);
            OriginColor = new Vect4(0, 0, 0, 0);

            SizeChanged += OnSizeChanged;
            // The device must exist before the size assignment below raises SizeChanged, because
            // OnSizeChanged reaches UpdateTransform, which uses mDevice.
            RecreateBitmap();

            // The scroll bars are still null at this point. OnSizeChanged checks for that before
            // it touches them.
            MinimumSize = new Size(100, 100);
            Size = MinimumSize;
            Dock = DockStyle.Fill;

            mHScrollBar = new HScrollBar
            {
                Dock = DockStyle.Bottom
            };
            // Scroll handles arrow clicks and thumb drags; ValueChanged restores the stored
            // maximum value when the thumb fills the track.
            mHScrollBar.Scroll += HorizontalScrollBar_Scroll;
            mHScrollBar.ValueChanged += mHScrollBar_ValueChanged;

            mVScrollBar = new VScrollBar
            {
                Dock = DockStyle.Right
            };
            mVScrollBar.Scroll += VerticalScrollBar_Scroll;
            mVScrollBar.ValueChanged += mVScrollBar_ValueChanged;

            Controls.Add(mHScrollBar);
            Controls.Add(mVScrollBar);

            // Scroll bars start hidden, so drawing changes do not resize them until a caller
            // enables them.
            ScrollBarsEnabled = false;
        }

        /// <summary>
        /// Attaches a drawing only when none is set; later calls are ignored. Replacing a drawing
        /// goes through the Drawing property instead.
        /// </summary>
        public void InitializeDrawingDB(VisualDrawingDatabase pDrawing)
        {
            if (mDrawing != null) return;
            Validator.Check(pDrawing, "pDrawing parameter");
            this.mDrawing = pDrawing;
            this.mDrawing.Changed += this.OnDrawingChanged;
            SetScrollBarMaxValues();
        }

        /// <summary>
        /// Pulls the child back inside the control when it would overflow. Example: with Height
        /// 100, a child at Y 80 with height 30 ends at 110, so it moves to Y 50. The horizontal
        /// case shifts it left by its own width in the same way.
        /// </summary>
        public void AddControl(object pControl)
        {
            if (pControl is Control)
            {
                Control ctrl = pControl as Control;
                if (ctrl.Location.Y + ctrl.Height > Height)
                    ctrl.Location = new System.Drawing.Point
                    {
                        X = ctrl.Location.X,
                        Y = ctrl.Location.Y - ctrl.Height
                    };
                if (ctrl.Location.X + ctrl.Width > Width)
                    ctrl.Location = new System.Drawing.Point
                    {
                        X = ctrl.Location.X - ctrl.Width,
                        Y = ctrl.Location.Y
                    };
                Controls.Add(ctrl);
                // Stops mouse moves from taking focus away from the embedded control.
                CatchFocus = false;
            }
            else
                throw new Exception("pControl must be a System.Windows.Forms.Control object.");
        }

        public void RemoveControl(object pControl)
        {
            if (pControl is Control)
            {
                Control ctrl = pControl as Control;
                Controls.Remove(ctrl);
                // Focus catching comes back on with any removal, whether or not other added
                // controls remain.
                CatchFocus = true;
            }
            else
                throw new Exception("pControl must be a System.Windows.Forms.Control object.");
        }

        /// <summary>
        /// The tool is attached to the current drawing and this control before it starts receiving
        /// input.
        /// </summary>
        public void AddTool(VisualDrawingTool pTool)
        {
            Validator.Check(pTool, "pTool");
            pTool.Attach(mDrawing, this);
            mTools.Add(pTool);
        }

        public void SetOneTool(VisualDrawingTool pTool)
        {
            // Reselecting the only active tool does nothing, so its state is not released and
            // rebuilt.
            if (mTools.Count == 1 && pTool == mTools[0])
                return;
            ClearTools();
            AddTool(pTool);
        }

        /// <summary>
        /// Release is called before removal, whether or not the tool is in the list.
        /// </summary>
        public void RemoveTool(VisualDrawingTool pTool)
        {
            pTool.Release();
            mTools.Remove(pTool);
        }

        /// <summary>
        /// Every tool is released before the list is emptied.
        /// </summary>
        public void ClearTools()
        {
            foreach (VisualDrawingTool tool in mTools)
                tool.Release();
            mTools.Clear();
        }

        #region "File-in/out "function

        /// <summary>
        /// Saves the bitmap as last rendered. Call RenderBitmap first if it must show the current
        /// state; after a resize it stays blank until the next render.
        /// </summary>
        public void SaveImage(string pFilename, System.Drawing.Imaging.ImageFormat pImageFormat)
        {
            Validator.Check(pFilename, "pFilename");
            Validator.Check(pImageFormat, "pImageFormat");
            mBitmap.Save(pFilename, pImageFormat);
        }

        public void SaveImage(System.IO.Stream pStream, System.Drawing.Imaging.ImageFormat pImageFormat)
        {
            Validator.Check(pStream, "pStream");
            Validator.Check(pImageFormat, "pImageFormat");
            mBitmap.Save(pStream, pImageFormat);
        }

        #endregion

        /// <summary>
        /// Does nothing when the drawing has no visible layer.
        /// </summary>
        public void FitInWindow()
        {
            if (mDrawing.HasVisibleLayer) FitInWindowOnAABB(mDrawing.GetExtent());
        }

        public void FitInWindow(Guid pLayerId)
        {
            FitInWindowOnAABB(mDrawing.GetExtent(pLayerId));
        }

        public void FitInWindow(IEnumerable<Guid> pLayerIds)
        {
            FitInWindowOnAABB(mDrawing.GetExtent(pLayerIds));
        }


        /// <summary>
        /// Fits a square centered on the world origin. Example: 5 grid lines at spacing 10 give the
        /// box from (-50,-50) to (50,50).
        /// </summary>
        public void FitInWindowOnGridLines(int numberOfGridLines)
        {
            var z = numberOfGridLines * GridSpacing;
            FitInWindowOnAABB(new AABB2(new Vect2(-z), new Vect2(z)));
        }

        /// <summary>
        /// Picks the largest zoom at which the margin-widened box fits in both directions, then
        /// centers the box.
        /// </summary>
        void FitInWindowOnAABB(AABB2 aabb)
        {
            double width = aabb.Width;
            double height = aabb.Height;
            double zoomX = Double.PositiveInfinity;
            double zoomY = Double.PositiveInfinity;
            // Scale factor for the box size: a margin of 0.1 makes the box 10% larger before the
            // zoom is computed.
            double dummy = 1.0 + mMargin;

            // A zero extent on one axis leaves that axis at infinity, so the other axis decides
            // the zoom.
            if (!ApproximateComparer.Default.IsZero(width))
                zoomX = Size.Width / (width * dummy);

            if (!ApproximateComparer.Default.IsZero(height))
                zoomY = Size.Height / (height * dummy);

            // Example: a 200x100 control, a 50x20 box and a 0.1 margin give zoomX = 200/55 ≈ 3.64
            // and zoomY = 100/22 ≈ 4.55, so the zoom becomes 3.64.
            mZoom = Math.Min(zoomX, zoomY);
            // If both extents are zero, the infinite zoom is clamped here to ZoomUpperLimit.
            LimitZoom();

            // Set the offset vector so that the area of interest is centered in
            // the control's client area.
            Vect2 center = aabb.Center;
            // Solves (center.x + origin.x)·zoom + offset.x = Width/2, so the box center lands on
            // the middle column of the control.
            mOffset.x = -((center.x + mLocalOrigin.x) * mZoom) + Width * 0.5;
            // Same as for x, with the negated zoom of the flipped y axis, so the box center lands
            // on the middle row.
            mOffset.y = -((center.y + mLocalOrigin.y) * -mZoom) + Height * 0.5;

            UpdateTransform();
        }

        /// <summary>
        /// Minimum grid spacing in pixels: with spacing 10, no grid is drawn below a zoom of 0.4.
        /// </summary>
        private const double GridLimitThreshold = 4.0;

        /// <summary>
        /// BlockUI and UnblockUI only toggle IsUIBlocked. Callers decide when the blocking starts
        /// and ends.
        /// </summary>
        public void BlockUI()
        {
            IsUIBlocked = true;
        }

        public void UnblockUI()
        {
            IsUIBlocked = false;
        }

        #region "Hit-testing functions"

        /// <summary>
        /// The pick methods forward the query to the drawing database, passing this control's
        /// device for the queries that take one.
        /// </summary>
        public Hit PickVisibleFirst(Vect2 pP)
        {
            return mDrawing.PickVisibleFirst(pP, Device);
        }

        public Hit PickFirst(Vect2 pP)
        {
            return mDrawing.PickFirst(pP, Device);
        }

        public Hit PickFirst(Vect2 pP, Guid pLayerId)
        {
            return mDrawing.PickFirst(pP, pLayerId, Device);
        }

        public Hit PickFirst(Vect2 pP, IEnumerable<Guid> pLayerIds)
        {
            return mDrawing.PickFirst(pP, pLayerIds, Device);
        }

        public List<Hit> PickVisible(Vect2 pP)
        {
            return mDrawing.PickVisible(pP, Device);
        }

        public List<Hit> Pick(Vect2 pP)
        {
            return mDrawing.Pick(pP, Device);
        }

        public List<Hit> Pick(Vect2 pP, Guid pLayerId)
        {
            return mDrawing.Pick(pP, pLayerId, Device);
        }

        public List<Hit> Pick(Vect2 pP, IEnumerable<Guid> pLayerIds)
        {
            return mDrawing.Pick(pP, pLayerIds, Device);
        }

        public List<Hit> PickVisible(Welnevan.Math.Geometry.Rectangle pRect, bool pStrict)
        {
            return mDrawing.PickVisible(pRect, pStrict, Device);
        }

        public List<Hit> Pick(Welnevan.Math.Geometry.Rectangle pRect, bool pStrict)
        {
            return mDrawing.Pick(pRect, pStrict, Device);
        }

        public List<Hit> Pick(Welnevan.Math.Geometry.Rectangle pRect, bool pStrict, Guid pLayerId)
        {
            return mDrawing.Pick(pRect, pStrict, pLayerId, Device);
        }

        public List<Hit> Pick(Welnevan.Math.Geometry.Rectangle pRect, bool pStrict, IEnumerable<Guid> pLayerIds)
        {
            return mDrawing.Pick(pRect, pStrict, pLayerIds, Device);
        }

        public List<Hit> Pick(List<Vect2> pPolyVertices)
        {
            return mDrawing.Pick(pPolyVertices);
        }

        public List<Hit> Pick(List<Vect2> pPolyVertices, IEnumerable<Guid> pLayerIds)
        {
            return mDrawing.Pick(pPolyVertices, pLayerIds, Device);
        }

        #endregion

        #endregion

        #region "Event handlers"

        #region "Graphics"

        /// <summary>
        /// Renders the whole scene into the off-screen bitmap, then copies it to the screen.
        /// Exceptions are logged and not rethrown, so a failing render does not break the paint
        /// loop.
        /// </summary>
        private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                RenderBitmap();
                // Copies the bitmap pixel for pixel at the top-left corner.
                e.Graphics.DrawImageUnscaled(mBitmap, 0, 0);
            }
            catch (Exception message)
            {
                Log.Error(message);
            }
        }

        /// <summary>
        /// Draws in layers: background, grid, drawing layers, tool feedback, origin cross. Later
        /// layers cover earlier ones, so the origin cross stays on top. The device context must be
        /// released at the end.
        /// </summary>
        public void RenderBitmap()
        {
            mDevice.InitializeDeviceContext(mGraphics);
            ClearBackground();
            if (ShowGrid)
                DrawGrid();

            // While blocked, only the background, grid and origin cross are drawn.
            if (!IsUIBlocked)
            {
                if (mDrawing != null)
                {
                    mDrawing.DrawVisibleLayers(Device);
                }
                // Tool feedback is drawn after the drawing layers, so rubber bands and previews
                // appear above the content.
                foreach (var t in new List<VisualDrawingTool>(mTools))
                    t.DrawFeedback();
            }
            if (ShowOrigin)
                DrawOrigin();
            mDevice.ReleaseDeviceContext();
        }

        private void DrawOrigin()
        {
            DrawOrigin(new Vect2(0, 0));
        }

        /// <summary>
        /// Draws an X through the given world point, made of two diagonals.
        /// </summary>
        public void DrawOrigin(Vect2 pOffset)
        {
            if (Device == null) return;

            // Converts the pixel half-size to world units: a size of 3 at zoom 2 becomes 1.5 world
            // units, so the cross stays 3 pixels from center on screen at any zoom. A zero zoom
            // skips the division.
            double originSize = mOriginSize;
            if (!ApproximateComparer.Default.IsZero(mZoom))
                originSize /= mZoom;

            Vect2 pt1 = TransformToControl.HomogeneTransform(new Vect2(-originSize, -originSize) + pOffset);
            Vect2 pt2 = TransformToControl.HomogeneTransform(new Vect2(originSize, originSize) + pOffset);
            Vect2 pt3 = TransformToControl.HomogeneTransform(new Vect2(-originSize, originSize) + pOffset);
            Vect2 pt4 = TransformToControl.HomogeneTransform(new Vect2(originSize, -originSize) + pOffset);

            // The origin pen is selected only for these two lines and the previous resource is
            // restored afterwards.
            Device.SelectResource(mOriginResource);
            Device.DrawLine(ref pt1, ref pt2);
            Device.DrawLine(ref pt3, ref pt4);
            Device.SelectPreviousResource();
        }

        #region "Create the window bitmap where rendering is done and the graphics object"

        /// <summary>
        /// The bitmap must match the new size before the transform is rebuilt, and the device is
        /// reset along with it.
        /// </summary>
        private void OnSizeChanged(object sender, EventArgs e)
        {
            RecreateBitmap();
            UpdateTransform();

            // During construction, a size change can arrive before the scroll bars exist, so they
            // are checked here.
            if (mHScrollBar != null && mVScrollBar != null)
                SetScrollBarMaxValues();
        }

        /// <summary>
        /// Disposes the old bitmap and graphics before creating new ones of the current size. The
        /// device is created only once and is reset on later calls, so references to it stay valid.
        /// </summary>
        private void RecreateBitmap()
        {
            mBitmap?.Dispose();
            mBitmap = new Bitmap(Size.Width, Size.Height);

            mGraphics?.Dispose();
            mGraphics = Graphics.FromImage(mBitmap);

            if (mDevice == null)
                mDevice = new GdiDrawingDevice(mBitmap.Width, mBitmap.Height, mGraphics, this);
            else
                mDevice.Reset(mBitmap.Width, mBitmap.Height, mGraphics);
        }

        #endregion

        #endregion

        #region "Events forwarding"

        /// <summary>
        /// Converts the click to control coordinates and passes it to every tool. Other buttons
        /// reach no tool but still trigger a repaint.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (IsUIBlocked) return;
            switch (e.Button)
            {
                //Forward the mouse down event trigger to the tools
                case MouseButtons.Left:
                    foreach (var t in new List<VisualDrawingTool>(mTools))
                        t.OnLeftButtonDown(Gdi2VisualConverter.Convert(e.Location));
                    break;
                //Forward the mouse down event trigger to the tools
                case MouseButtons.Right:
                    foreach (var t in new List<VisualDrawingTool>(mTools))
                        t.OnRightButtonDown(Gdi2VisualConverter.Convert(e.Location));
                    break;
                //Forward the mouse down event trigger to the tools
                case MouseButtons.Middle:
                    foreach (var t in new List<VisualDrawingTool>(mTools))
                        t.OnMiddleButtonDown(Gdi2VisualConverter.Convert(e.Location));
                    break;
            }
            // Repaints so that tool feedback changed by the click appears.
            Invalidate();
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (IsUIBlocked) return;
            switch (e.Button)
            {
                //Forward the mouse up event trigger to the tools
                case MouseButtons.Left:
                    foreach (var t in new List<VisualDrawingTool>(mTools))
                        t.OnLeftButtonUp(Gdi2VisualConverter.Convert(e.Location));
                    break;
                //Forward the mouse up event trigger to the tools
                case MouseButtons.Right:
                    foreach (var t in new List<VisualDrawingTool>(mTools))
                        t.OnRightButtonUp(Gdi2VisualConverter.Convert(e.Location));
                    break;
                //Forward the mouse up event trigger to the tools
                case MouseButtons.Middle:
                    foreach (var t in new List<VisualDrawingTool>(mTools))
                        t.OnMiddleButtonUp(Gdi2VisualConverter.Convert(e.Location));
                    // The middle button pans the view while held, so the scroll bars are brought
                    // in step once the pan ends.
                    UpdateScrollBars();
                    break;
            }
            Invalidate();
        }

        /// <summary>
        /// The event arguments are read as mouse arguments to obtain the click location for the
        /// tools.
        /// </summary>
        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (IsUIBlocked) return;
            foreach (VisualDrawingTool t in new List<VisualDrawingTool>(mTools))
                t.OnDoubleClick(Gdi2VisualConverter.Convert(((MouseEventArgs)(object)e).Location));
            // Fitting runs after the tools have handled the double-click.
            if (DoubleClickFitEnabled)
                FitInWindow();
            Invalidate();
        }

        /// <summary>
        /// Sends every move to the tools, pans while the middle button is held, and records the
        /// position for the next pan step.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Even when blocked, the control repaints. Refresh here is the control's own method,
            // which only invalidates.
            if (IsUIBlocked)
            {
                Refresh();
                return;
            }
            // Takes keyboard focus so that key events reach the tools. AddControl turns this off.
            if (CatchFocus)
                Focus();
            foreach (VisualDrawingTool t in new List<VisualDrawingTool>(mTools))
                t.OnMouseMove(Gdi2VisualConverter.Convert(e.Location), Gdi2VisualConverter.Convert(e.Button));
            Vect2 ctrlpos = Gdi2VisualConverter.Convert(e.Location);
            // Example: a last position of (100,100) and a current one of (110,95) add (10,-5)
            // pixels to the offset, so the content follows the cursor.
            if (e.Button == MouseButtons.Middle && PanEnabled)
            {
                // Calculate the offset change in control coords
                mOffset += ctrlpos - LastMouseposCtrl;
                UpdateTransform();
            }
            // Updated on every move, not only while panning, so a pan starting later measures from
            // the latest position.
            LastMouseposCtrl = ctrlpos;
            Refresh();
        }

        /// <summary>
        /// Zooms around the cursor: LimitZoom clamps the factor, then SetOffset keeps the world
        /// point under the cursor in place.
        /// </summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (IsUIBlocked) return;
            if (ZoomEnabled)
            {
                // The factor is 1.1 raised to Delta·0.01. One notch of +120 gives 1.1^1.2 ≈ 1.12,
                // and −120 gives about 0.89.
                mZoom *= Math.Pow(1.1, e.Delta * DefaultZoomLowerLimit);
                LimitZoom();
                // Must run before any UpdateTransform, because SetOffset uses the inverse
                // transform of the previous zoom.
                SetOffset(Gdi2VisualConverter.Convert(e.Location));
                UpdateScrollBars();
            }
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            // Enabled before the block check, so zooming is possible again even while the UI is
            // blocked.
            ZoomEnabled = true;
            if (IsUIBlocked) return;
            foreach (VisualDrawingTool t in new List<VisualDrawingTool>(mTools))
                t.OnMouseEnter();
            Invalidate();
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            if (!IsUIBlocked)
            {
                foreach (VisualDrawingTool t in new List<VisualDrawingTool>(mTools))
                    t.OnMouseLeave();
                Invalidate();
            }
            // Disabled whether or not the UI is blocked, so the wheel has no effect outside the
            // control.
            ZoomEnabled = false;
        }

        /// <summary>
        /// Modifier flags are updated before the block check, so their state stays right even while
        /// input is held back.
        /// </summary>
        public void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Save aux key state
            if (e.KeyCode == System.Windows.Forms.Keys.Menu)
                mAuxKeys |= AuxKeys.Alt;
            if (e.KeyCode == System.Windows.Forms.Keys.ControlKey)
                mAuxKeys |= AuxKeys.Control;
            if (e.KeyCode == System.Windows.Forms.Keys.ShiftKey)
                mAuxKeys |= AuxKeys.Shift;

            // Only Escape gets through while blocked, so tools can still react to it.
            if (IsUIBlocked && e.KeyCode != System.Windows.Forms.Keys.Escape)
                return;

            // Key events go only to tools of type GdiDrawingTool. Other tools receive none.
            foreach (GdiDrawingTool t in (new List<VisualDrawingTool>(mTools)).OfType<GdiDrawingTool>())
                t.OnKeyDown(e);
            Invalidate();
        }

        /// <summary>
        /// Mirrors OnKeyDown: flags are cleared first, then the event is forwarded to
        /// GdiDrawingTool tools.
        /// </summary>
        public void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Clear aux key state
            if (e.KeyCode == System.Windows.Forms.Keys.Menu)
                mAuxKeys &= ~AuxKeys.Alt;
            if (e.KeyCode == System.Windows.Forms.Keys.ControlKey)
                mAuxKeys &= ~AuxKeys.Control;
            if (e.KeyCode == System.Windows.Forms.Keys.ShiftKey)
                mAuxKeys &= ~AuxKeys.Shift;

            if (IsUIBlocked && e.KeyCode != System.Windows.Forms.Keys.Escape)
                return;

            foreach (GdiDrawingTool t in (new List<VisualDrawingTool>(mTools)).OfType<GdiDrawingTool>())
                t.OnKeyUp(e);
            Invalidate();
        }

        /// <summary>
        /// Unlike the key down and key up handlers, this one forwards nothing while blocked,
        /// including Escape.
        /// </summary>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (IsUIBlocked) return;
            foreach (GdiDrawingTool t in new List<VisualDrawingTool>(mTools).OfType<GdiDrawingTool>())
                t.OnKeyPress(e);
            Invalidate();
        }

        /// <summary>
        /// Reflects only the key events this control has received, so a modifier released while
        /// another control had focus stays set.
        /// </summary>
        public bool AltKeyPressed
        {
            get { return (mAuxKeys & AuxKeys.Alt) > 0; }
        }
        public bool ControlKeyPressed
        {
            get { return (mAuxKeys & AuxKeys.Control) > 0; }
        }
        public bool ShiftKeyPressed
        {
            get { return (mAuxKeys & AuxKeys.Shift) > 0; }
        }

        #endregion

        #endregion

        #region "Event-handling"

        /// <summary>
        /// Zoom by 1.1 around the given control point. One call here followed by DecZoomTransform
        /// gives 1.1·0.9 = 0.99 of the original zoom, not exactly the same zoom.
        /// </summary>
        public void IncZoomTransform(Vect2 pMousepos)
        {
            mZoom *= 1.1;
            LimitZoom();
            SetOffset(pMousepos);
        }

        public void DecZoomTransform(Vect2 pMousepos)
        {
            mZoom *= 0.9;
            LimitZoom();
            SetOffset(pMousepos);
        }

        /// <summary>
        /// Clamps to the range. If the lower limit exceeds the upper one, the upper limit wins
        /// because Min is applied last.
        /// </summary>
        private void LimitZoom()
        {
            mZoom = Math.Min(Math.Max(mZoom, ZoomLowerLimit), ZoomUpperLimit);
        }

        /// <summary>
        /// Builds the cursor from an icon handle obtained from the bitmap.
        /// </summary>
        public void ChangeCursor(Bitmap pBitmap)
        {
            Cursor = new Cursor(pBitmap.GetHicon());
        }

        public void ChangeCursor(Cursor pCursor)
        {
            Cursor = pCursor;
        }

        /// <summary>
        /// Maps the last recorded mouse position through the current inverse transform, so it
        /// reflects any zoom or pan since that move.
        /// </summary>
        public Vect2 LastMouseposWorld => mInvTransform.HomogeneTransform(LastMouseposCtrl);

        /// <summary>
        /// Keeps the world point under pPoint fixed while the zoom changes. Callers set mZoom first
        /// and call this before the transform is rebuilt.
        /// </summary>
        private void SetOffset(Vect2 pMousepos) // zoom at mouse position
        {
            // Uses the inverse transform that still holds the previous zoom, giving the world
            // point that was under the cursor before zooming.
            Vect2 oldWposafterZoom = this.mInvTransform.HomogeneTransform(pMousepos);
            // Solves (w.x + origin.x)·zoom + offset.x = mouse.x. Example: mouse x 100, world x 10,
            // origin 0 and zoom 2 give an offset of 80.
            this.mOffset.x = pMousepos.x - (oldWposafterZoom.x + mLocalOrigin.x) * mZoom;
            // Same as for x, with the negated zoom: mouse y 50, world y 5 and zoom 2 give an
            // offset of 50 + 10 = 60, and −(5·2) + 60 = 50 checks back.
            this.mOffset.y = pMousepos.y - (oldWposafterZoom.y + mLocalOrigin.y) * -mZoom;
            this.UpdateTransform();
        }

        #endregion

        #region "Utility functions"

        /// <summary>
        /// Compute the transformation cached in the mMatrix3x3
        /// </summary>
        private void UpdateTransform()
        {
            // Scales x by zoom and y by −zoom, then translates by the pixel offset.
            TransformToControl = Matrix3x3.CreateTransform(
                new Vect2 { x = mZoom, y = 0.0 }, new Vect2 { x = 0.0, y = -mZoom }, mOffset);

            // Adds the local origin in world units, so a world point maps to x = (p.x +
            // origin.x)·zoom + offset.x and y = −(p.y + origin.y)·zoom + offset.y, which are the
            // mappings SetOffset and FitInWindowOnAABB solve.
            TransformToControl = Matrix3x3.CreateTranslation(mLocalOrigin) * TransformToControl;

            // The inverse is cached here, so every change to zoom, offset or origin must pass
            // through this method.
            mInvTransform = TransformToControl.Inverse;
            // The device must exist here. The parameterless constructor creates it before any size
            // change can reach this method.
            mDevice.InvalidateViewPort();
            Invalidate();
        }

        /// <summary>
        /// Find the closest point on inner GridLines (mZoom, GridSpacing) in control
        /// coordinates
        /// </summary>
        /// <param name="pPoint">Query point in control coordinates</param>
        /// <returns>Closest grid position in control coordinates</returns>
        public Vect2 GetClosestGridPoint(Vect2 pPoint)
        {
            //Convert the paramter into "world" coordinates
            Vect2 wpt = TransformToWorld.HomogeneTransform(pPoint);
            //Compute closest grid point to it
            Vect2 wClosestGridPoint = new Vect2 { x = Math.Floor((wpt.x + GridSpacing * 0.5) / GridSpacing) * GridSpacing, y = Math.Floor((wpt.y + GridSpacing * 0.5) / GridSpacing) * GridSpacing };
            //Return that one as control coordinates for drawing
            return TransformToControl.HomogeneTransform(wClosestGridPoint);
        }

        /// <summary>
        /// Draws grid lines in pixel space across the whole control, at world positions that are
        /// multiples of GridSpacing.
        /// </summary>
        private void DrawGrid()
        {
            if (Device == null)
                return;

            // No grid is drawn when the window is zoomed out beyond a certain threshold.
            if (mZoom * GridSpacing < GridLimitThreshold)
                return;

            // The bottom-left pixel corresponds to the smallest visible world x and y, because the
            // y axis is flipped.
            var topLeft = TransformToWorld.HomogeneTransform(new Vect2(0, Size.Height));
            // Visible world extent: 400 pixels at zoom 4 cover 100 world units.
            var worldSize = new Vect2(Size.Width / mZoom, Size.Height / mZoom);

            // Select resource
            Device.SelectResource(mGridResource);

            // Starts at the grid multiple at or below the visible minimum. Example: minimum −23
            // with spacing 10 starts at −30.
            for (double x = Math.Floor(topLeft.x / GridSpacing) * GridSpacing; x < topLeft.x + worldSize.x; x += GridSpacing)
            {
                // Only the x pixel of the world line is needed; the line then spans the full
                // height of the control.
                var px = TransformToControl.HomogeneTransform(new Vect2(x, 0)).x;
                var pt1 = new Vect2(px, 0);
                var pt2 = new Vect2(px, Size.Height);
                Device.DrawLine(ref pt1, ref pt2);
            }

            // Same as the x loop, for horizontal lines spanning the full width.
            for (double y = Math.Floor(topLeft.y / GridSpacing) * GridSpacing; y < topLeft.y + worldSize.y; y += GridSpacing)
            {
                var py = TransformToControl.HomogeneTransform(new Vect2(0, y)).y;
                var pt3 = new Vect2(0, py);
                var pt4 = new Vect2(Size.Width, py);
                Device.DrawLine(ref pt3, ref pt4);
            }

            Device.SelectPreviousResource(); // Select old resource
        }

        /// <summary>
        /// Only invalidates, so the repaint happens on the next paint message rather than right
        /// away.
        /// </summary>
        public void Refresh()
        {
            Invalidate();
        }

        /// <summary>
        /// Fills the device's drawing surface with the background color, replacing the previous
        /// frame.
        /// </summary>
        private void ClearBackground()
        {
            var graph = Graphics.FromHdc(mDevice.Hdc);
            graph.FillRectangle(new SolidBrush(Visual2GdiConverter.Convert(mBackgroundColor)), 0, 0, Size.Width, Size.Height);
            graph.Dispose();
        }

        #endregion

        #region "Scrollbar for drawing layer visability and drawing bounding box"

        /// <summary>
        /// Drawing changes resize the scroll bars, once they are enabled.
        /// </summary>
        private void OnDrawingChanged()
        {
            SetScrollBarMaxValues();
        }

        private void SetScrollBarMaxValues()
        {
            if (!ScrollBarsEnabled) return;
            // An empty drawing falls back to the control's own pixel rectangle as extent.
            var extents = mDrawing.Count == 0 ? GetBoundingBoxOfMainControl() : GetBoundingBoxOfVisualElements();
            SetScrollBars(extents);
        }

        /// <summary>
        /// Each bar's range is twice the bounds size: bounds of 300x120 give a horizontal maximum
        /// of 600 and a vertical maximum of 240. The bars are updated only when one of these
        /// changes.
        /// </summary>
        public void SetScrollBars(AABB2 pBounds)
        {
            // Both maximums are compared before returning early.
            if (mVScrollBar.Maximum == Convert.ToInt32(pBounds.Height * 2)
                && mHScrollBar.Maximum == Convert.ToInt32(pBounds.Width * 2))
                return;
            mVScrollBar.Minimum = 0;
            mVScrollBar.Maximum = Convert.ToInt32(pBounds.Height * 2);
            mHScrollBar.Minimum = 0;
            mHScrollBar.Maximum = Convert.ToInt32(pBounds.Width * 2);
            UpdateScrollBars();
        }

        private AABB2 GetBoundingBoxOfMainControl()
        {
            var width = Width;
            var height = Height;
            return new AABB2 { Min = new Vect2 { x = 0, y = 0 }, Max = new Vect2 { x = width, y = height } };
        }

        private AABB2 GetBoundingBoxOfVisualElements()
        {
            return mDrawing.GetExtent();
        }

        /// <summary>
        /// Visible world area, leaving out the strips covered by the scroll bars.
        /// </summary>
        private AABB2 GetBoundingBoxofView()
        {
            // Control (0,0) maps to the largest visible world y, so Min.y holds the top edge. The
            // vertical logic in UpdateScrollBars relies on that.
            Vect2 topLeft = Device.TransformToWorld.HomogeneTransform(new Vect2(0, 0));
            Vect2 bottomRight = Device.TransformToWorld.HomogeneTransform(new Vect2(Width - mVScrollBar.Width, Height - mHScrollBar.Height));
            return new AABB2(topLeft, new Vect2(bottomRight.x, bottomRight.y));
        }

        /// <summary>
        /// Highest value each bar can reach, Maximum − LargeChange + 1, recomputed in
        /// UpdateScrollBars.
        /// </summary>
        private int mHorizontalActualMaxValue;
        private int mVerticalActualMaxValue;

        /// <summary>
        /// When the thumb fills the track and the value falls to zero, the stored reachable maximum
        /// is put back.
        /// </summary>
        private void mHScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (mHScrollBar.LargeChange == (mHScrollBar.Maximum + 1) && mHScrollBar.Value == 0)
                mHScrollBar.Value = mHorizontalActualMaxValue;
        }

        /// <summary>
        /// Vertical counterpart of the horizontal handler.
        /// </summary>
        private void mVScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (mVScrollBar.LargeChange == (mVScrollBar.Maximum + 1) && mVScrollBar.Value == 0)
                mVScrollBar.Value = mVerticalActualMaxValue;
        }

        /// <summary>
        /// Translates the scroll bar movement in positive y direction.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VerticalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Changes the y-offset by one pixel:
            double ctrlPixelSize = Math.Abs(this.Device.TransformToDevice.AffineTransformWithoutTranslation(new Vect2 { x = 0.0, y = 1.0 }).y);
            // The step is the absolute y size of one unit through the device transform, taken as
            // absolute because the vertical axis is flipped.
            switch (e.Type)
            {
                case ScrollEventType.SmallDecrement: // Triggered when up-arrow of vertical bar is pressed once
                    // A larger y offset moves the content down, which brings higher world y into
                    // view.
                    mOffset.y += ctrlPixelSize;
                    UpdateTransform();
                    UpdateScrollBars();
                    break;

                case ScrollEventType.SmallIncrement: // Triggered when down-arrow of vertical bar is pressed once
                    mOffset.y -= ctrlPixelSize;
                    UpdateTransform();
                    UpdateScrollBars();
                    break;

                case ScrollEventType.ThumbTrack: // Triggered when scrollbar slider is moved
                    if (e.NewValue != e.OldValue)
                    {
                        // Dragging the thumb down by 3 subtracts 3 steps from the offset, moving
                        // the content up.
                        mOffset.y += (e.OldValue - e.NewValue) * ctrlPixelSize;
                        UpdateTransform();
                    }
                    break;
            }
        }

        /// <summary>
        /// Translates scroll bar movement in positive x direction.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HorizontalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // No absolute value is taken here, since the x axis is not flipped.
            double ctrlPixelSize = this.Device.TransformToDevice.AffineTransformWithoutTranslation(Vect2.UnitX).x;
            switch (e.Type)
            {
                case ScrollEventType.SmallDecrement: // Triggered when left-arrow of horizontal bar is pressed once
                    // Moves the content right, which brings smaller world x into view.
                    mOffset.x += ctrlPixelSize;
                    UpdateTransform();
                    UpdateScrollBars();
                    break;

                case ScrollEventType.SmallIncrement: // Triggered when right-arrow of horizontal bar is pressed once
                    mOffset.x -= ctrlPixelSize;
                    UpdateTransform();
                    UpdateScrollBars();
                    break;

                case ScrollEventType.ThumbTrack: // Triggered when scrollbar slider is moved
                    if (e.NewValue != e.OldValue)
                    {
                        // Dragging the thumb right by 3 subtracts 3 steps, moving the content
                        // left.
                        mOffset.x += (e.OldValue - e.NewValue) * ctrlPixelSize;
                        UpdateTransform();
                    }
                    break;
            }
        }

        /// <summary>
        /// Sizes each thumb by the share of the scroll range that is visible, then places it by the
        /// view's position. The range is the extent widened by half its size on each side, which
        /// matches the doubled Maximum.
        /// </summary>
        private void UpdateScrollBars()
        {
            // The world box of the view.
            var viewBounds = GetBoundingBoxofView();
            double viewWidth = viewBounds.Width;
            double viewHeight = Math.Abs(viewBounds.Height);

            var maxBounds = GetBoundingBoxOfVisualElements();
            // Doubled to match the scroll range, which is twice the content size.
            double maxWith = maxBounds.Width * 2;
            double maxHeight = maxBounds.Height * 2;
            // Example: a view 150 wide and content 300 wide give 150/600 = 0.25, so with Maximum
            // 600 the LargeChange becomes 150.
            double horizontalValue = viewWidth / maxWith;
            double verticalValue = viewHeight / maxHeight;

            // A ratio of 1 or more means all the content fits, so the thumb is made to fill the
            // track.
            if (horizontalValue >= 1) //if bounding box is smaller than the visible area, the scrollbal is deactivated.
            {
                // Setting LargeChange to Maximum + 1 makes the thumb span the whole track in
                // WinForms.
                if (mHScrollBar.LargeChange != (mHScrollBar.Maximum + 1))
                    mHScrollBar.LargeChange = mHScrollBar.Maximum + 1;
            }
            else if (mHScrollBar.LargeChange != Convert.ToInt32(mHScrollBar.Maximum * horizontalValue))
                mHScrollBar.LargeChange = Convert.ToInt32(mHScrollBar.Maximum * horizontalValue);
            if (verticalValue >= 1)
            {
                if (mVScrollBar.LargeChange != (mVScrollBar.Maximum + 1))
                    mVScrollBar.LargeChange = mVScrollBar.Maximum + 1;
            }
            else if (mVScrollBar.LargeChange != Convert.ToInt32(mVScrollBar.Maximum * verticalValue))
                mVScrollBar.LargeChange = Convert.ToInt32(mVScrollBar.Maximum * verticalValue);

            // Example: Maximum 600 and LargeChange 150 give a reachable maximum of 451.
            mVerticalActualMaxValue = mVScrollBar.Maximum - (mVScrollBar.LargeChange - 1);
            mHorizontalActualMaxValue = mHScrollBar.Maximum - (mHScrollBar.LargeChange - 1);

            // Past the left end of the range, the thumb fills the track and the value goes to the
            // minimum. Past the right end, it goes to the reachable maximum.
            if (viewBounds.Min.x < maxBounds.Min.x - maxBounds.Width / 2)
            {
                mHScrollBar.LargeChange = mHScrollBar.Maximum + 1;
                mHScrollBar.Value = mHScrollBar.Minimum;
            }
            else if (viewBounds.Max.x > maxBounds.Max.x + maxBounds.Width / 2)
            {
                mHScrollBar.LargeChange = mHScrollBar.Maximum + 1;
                if (mHorizontalActualMaxValue >= mHScrollBar.Minimum && mHorizontalActualMaxValue <= mHScrollBar.Maximum)
                    mHScrollBar.Value = mHorizontalActualMaxValue;
            }
            else
            {
                // Distance from the start of the range: content from x 0 with width 300 starts the
                // range at −150, so a view left edge at 30 gives 180.
                int value = Convert.ToInt32(viewBounds.Min.x - (maxBounds.Min.x - maxBounds.Width / 2));
                if (value >= mHScrollBar.Minimum && value <= mHScrollBar.Maximum)
                    mHScrollBar.Value = value;
            }
            // Vertical positions are measured downward from the top of the range, because the
            // scroll value grows as the view moves down in the world.
            if (viewBounds.Min.y > maxBounds.Max.y + maxBounds.Height / 2)
            {
                mVScrollBar.LargeChange = mVScrollBar.Maximum + 1;
                mVScrollBar.Value = mVScrollBar.Minimum;
            }
            else if (viewBounds.Max.y < maxBounds.Min.y - maxBounds.Height / 2)
            {
                mVScrollBar.LargeChange = mVScrollBar.Maximum + 1;
                if (mVerticalActualMaxValue >= mVScrollBar.Minimum && mVerticalActualMaxValue <= mVScrollBar.Maximum)
                    mVScrollBar.Value = mVerticalActualMaxValue;
            }
            else
            {
                // Example: content top y 100 with height 200 puts the range top at 200, so a view
                // top at 150 gives 50.
                int value = Convert.ToInt32(maxBounds.Max.y + maxBounds.Height / 2 - viewBounds.Min.y);
                if (value >= mVScrollBar.Minimum && value <= mVScrollBar.Maximum)
                    mVScrollBar.Value = value;
            }
        }

        #endregion

        #region "Component Designer generated code"

        /// <summary>
        /// Disposes the designer container, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires all mouse, key and paint events to the handlers above. The size set here is
        /// applied before SizeChanged is subscribed in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            //GdiUserControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.Name = "GdiUserControl";
            this.Size = new Size(142, 133);
            this.MouseWheel += new MouseEventHandler(OnMouseWheel);
            this.MouseDown += new MouseEventHandler(OnMouseDown);
            this.MouseUp += new MouseEventHandler(OnMouseUp);
            this.MouseMove += new MouseEventHandler(OnMouseMove);
            this.MouseEnter += new EventHandler(OnMouseEnter);
            this.MouseLeave += new EventHandler(OnMouseLeave);
            this.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.Paint += new PaintEventHandler(OnPaint);
            this.KeyDown += new KeyEventHandler(OnKeyDown);
            this.KeyUp += new KeyEventHandler(OnKeyUp);
            this.DoubleClick += new EventHandler(OnDoubleClick);
            this.ResumeLayout(false);
        }

        #endregion
    }

    #endregion

}
