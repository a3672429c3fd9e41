/*
 * Paints a brush texture onto a canvas shown in the renderer, unprojecting mouse positions through
 * the camera into canvas pixels and sizing each stamp to match the brush as seen on screen.
 * Left-button down stamps once, or, with Shift held and a stored release point, stamps along a
 * straight line from that point to the cursor. Moving with the left button held stamps
 * continuously. Releasing the button stores the release point as the next snap source and raises
 * PaintingGestureFinished. While the pointer is inside, the system cursor is hidden and a brush
 * quad drawn as feedback replaces it, plus a preview of the Shift line.
 */
using System;
using System.Windows.Forms;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using Vect2 = Welnevan.Math.LinearAlgebra.Vect2;
using Vect2F = Welnevan.MathF.LinearAlgebra.Vect2F;
using Vect3F = Welnevan.MathF.LinearAlgebra.Vect3F;
using Vect4F = Welnevan.MathF.LinearAlgebra.Vect4F;
using Texture = Welnevan.VisualModeler3.Presentation.Texture;

namespace Welnevan.VisualModeler3.Tools
{
    public class BrushTool : GraphicsControlTool
    {
        /// <summary>
        /// Pen for the Shift snap-line preview drawn in DrawFeedbackCore.
        /// </summary>
        public OverlayPen SelectedLinePen = new OverlayPen(3, PenStyle.Dashed, 2);
        /// <summary>
        /// Tolerance of 1 in mouse coordinates; it suppresses a zero-length preview and ends the
        /// stepped line walk once the walk is within one unit of the cursor.
        /// </summary>
        private ApproximateComparerF _onePixelApx = new ApproximateComparerF(1);
        /// <summary>
        /// Position of the last left-button release; null until the first release, so Shift-lines
        /// can only start after one gesture has finished.
        /// </summary>
        private Vect2F? _snapSource;

        public BrushTool(VisualScene scene, IPaintableCanvas canvas = default, Texture brushTexture = default)
            : base(scene)
        {
            Canvas = canvas;
            BrushTexture = brushTexture;
        }

        public event Action PaintingGestureFinished;

        /// <summary>
        ///     The texture which will be used when painting onto the Canvas or
        ///     null, in which case nothing will be painted (except for feedback when painting tools are active).
        /// </summary>
        public Texture BrushTexture { get; set; }

        /// <summary>
        ///     The canvas to which the paint operations will be applied to or null, in which case
        ///     nothing will be painted (except for feedback when painting tools are active).
        /// </summary>
        public IPaintableCanvas Canvas { get; set; }

        public IBrushTextureProvider TextureProvider { get; set; }

        /// <summary>
        /// Canvas width divided by the x extent returned by FitInSize for the renderer and canvas
        /// sizes; e.g. a 2000-wide canvas with an x extent of 1000 gives 2.
        /// </summary>
        private double Canvas_To_CanvasFitIntoRenderer_Ratio =>
            Canvas.Width / BaseMath.FitInSize(PresentationUtils.Size(Renderer), PresentationUtils.Size(Canvas)).x;


        protected override void DrawFeedbackCore()
        {
            if (BrushTexture == null)
                return;

            var overlayLayer = Materials.Textured;
            overlayLayer.TextureData.TextureUrl = BrushTexture.Url;
            overlayLayer.TextureData.IsTransparent = true;
            var quad = new Shapes.Rectangle(BrushTexture.Width, BrushTexture.Height, overlayLayer);
            // Centres the quad on the cursor by shifting its corner by half the texture size; e.g.
            // a 64×32 brush at (100,100) is placed at (68,84).
            var scaledCorner = LastMousePos - new Vect2F(BrushTexture.Width * 0.5f, BrushTexture.Height * 0.5f);
            quad.Transform.Translation = scaledCorner;
            FeedbackGroup.Add(quad);
            // The preview appears only while Shift is held and the button is up, and never when
            // the cursor sits within one unit of the snap source.
            if (ShiftKeyPressed && !LeftMouseButtonPressed)
            {
                if (_snapSource.HasValue)
                {
                    if (!_onePixelApx.Equals(_snapSource.Value, LastMousePos))
                        FeedbackGroup.Add(OverlayPolyLine2D.CreateLine(new LineSegment2(_snapSource.Value, LastMousePos), SelectedLinePen, Materials.Yellow));
                }
            }

        }

        protected override bool OnLeftButtonDown(Vect2F mousepos)
        {
            // Without a texture or canvas the event is reported as unhandled.
            if (BrushTexture == null || Canvas == null)
                return false;

            // Walks from the stored release point toward the cursor in unit-length steps, stepping
            // before each stamp, so the stored point itself is not stamped again. This gives
            // roughly one stamp per unit of distance. The snap source itself is not updated here.
            if (ShiftKeyPressed && _snapSource.HasValue)
            {
                Vect2F snapSource = _snapSource.Value;
                Vect2F snapLinePartDir = (mousepos - _snapSource.Value).Normalized;
                while (!_onePixelApx.Equals(snapSource, mousepos))
                {
                    snapSource += snapLinePartDir;
                    Canvas.Paint(BrushTexture, ToScaledRectangle(ToCanvasCoordinates(snapSource)));
                }
            }
            else
            {
                Vect2F relativeCanvasCoordinates = ToCanvasCoordinates(mousepos);
                Canvas.Paint(BrushTexture, ToScaledRectangle(relativeCanvasCoordinates));
            }
            return true;
        }

        protected override bool OnLeftButtonUp(Vect2F mousepos)
        {
            // The release point becomes the start of the next Shift-click line.
            _snapSource = mousepos;
            PaintingGestureFinished?.Invoke();
            return base.OnLeftButtonUp(mousepos);
        }

        protected override bool OnMouseMove(Vect2F mousepos, MouseButtons buttons)
        {
            if (BrushTexture == null)
                return false;


            // Stamps only while the left button is held; feedback is redrawn on every move, even
            // when there is no canvas.
            if (buttons.HasFlag(MouseButtons.Left) && Canvas != null)
            {
                Vect2F u = ToCanvasCoordinates(mousepos);
                Canvas.Paint(BrushTexture, ToScaledRectangle(u));
            }

            DrawFeedback();


            return true;
        }

        protected override bool OnMouseEnter()
        {
            // Keeps the current BrushTexture if TextureProvider has not been set.
            if (TextureProvider != null)
                BrushTexture = TextureProvider.Texture;
            // Hiding the system cursor lets the brush quad act as the cursor; OnMouseLeave shows
            // it again.
            Cursor.Hide();
            return true;
        }

        protected override bool OnMouseLeave()
        {
            Cursor.Show();
            FeedbackGroup.Clear();
            // Commits the cleared feedback group and invalidates the control, so the brush quad no
            // longer appears after the pointer leaves.
            Scene.CommitChanges(null);
            Control.Invalidate();

            return true;
        }

        private Vect2F ToCanvasCoordinates(Vect2F rendererPos)
        {
            // Converts the mouse position to normalized device coordinates: x in 0..Width maps to
            // -1..1, and y is flipped so the top edge is +1; e.g. (0,0) on an 800×600 renderer
            // gives (-1,1).
            Vect2F u = new Vect2F(rendererPos.x / Renderer.Width * 2 - 1,
                (1 - rendererPos.y / Renderer.Height) * 2 - 1);

            Matrix4F cameraMatrixInverted = Renderer.Camera.ViewMatrix.Inverse;
            Matrix4F projectionMatrixInverted = Renderer.Camera.InverseProjectionMatrix;
            // Combines the inverse projection and inverse view, so the device point at depth 1 can
            // be unprojected into world XY.
            Matrix4F inv = Matrix4F.Multiply(ref projectionMatrixInverted, ref cameraMatrixInverted);

            Vect2F ret = inv.HomogeneTransform(new Vect3F(u, 1)).XY;

            // Maps world coordinates to pixels. The canvas's longer side spans -1..1 and the
            // shorter side is scaled by the aspect ratio, with y flipped so pixel row 0 is at the
            // top. E.g. a 1000×500 canvas (ar 2) maps world (0,0) to (500,250).
            float ar = (float)Canvas.Width / Canvas.Height;

            if (Canvas.Width < Canvas.Height)
                return new Vect2F((ret.x / ar + 1) * 0.5 * Canvas.Width, (1 - (ret.y + 1) * 0.5) * Canvas.Height);
            else
                return new Vect2F((ret.x + 1) * 0.5 * Canvas.Width, (1 - (ret.y * ar + 1) * 0.5) * Canvas.Height);
        }

        private Rectangle ToScaledRectangle(Vect2F centerInPixelCoordinates)
        {
            // The size ratio is divided by a projection scale term (m11 or m22, adjusted by the
            // canvas aspect ratio). Which term is used depends on whether the renderer and canvas
            // share an orientation and which side is shorter.
            double actualSizeRatio = Canvas_To_CanvasFitIntoRenderer_Ratio;

            // Compares the signs of width minus height, so a square renderer and a square canvas
            // also count as the same orientation.
            if (Renderer.Width.CompareTo(Renderer.Height) == Canvas.Width.CompareTo(Canvas.Height))
            {
                // screen and canvas both +/+ or -/- oriented
                float ar = (float)Canvas.Width / Canvas.Height;
                if (Canvas.Width < Canvas.Height)
                    actualSizeRatio /= Renderer.Camera.ProjectionMatrix.m11 * ar;
                else
                    actualSizeRatio /= Renderer.Camera.ProjectionMatrix.m22 / ar;
            }
            else
            {
                // screen and canvas oriented in opposing way!
                if (Renderer.Width < Renderer.Height)
                    actualSizeRatio /= Renderer.Camera.ProjectionMatrix.m11;
                else
                    actualSizeRatio /= Renderer.Camera.ProjectionMatrix.m22;
            }

            // E.g. a 64×64 brush with a final ratio of 2 gives a 128×128 rectangle whose corner
            // lies 64 pixels left of and above the centre.
            double scaledWidth = BrushTexture.Width * actualSizeRatio;
            double scaledHeight = BrushTexture.Height * actualSizeRatio;

            return new Rectangle(
                centerInPixelCoordinates.x - scaledWidth * 0.5,
                centerInPixelCoordinates.y - scaledHeight * 0.5,
                scaledWidth,
                scaledHeight);
        }
    }
}
