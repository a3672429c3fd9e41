/*
 * Supplies a circle element that GDI+ can turn into a path and hit-test as a region.
 * GetGraphicsPath builds the circle in the element's own coordinates. PickImpl moves that path to
 * device space through the parent transforms, the element's transform and the device transform,
 * then tests the pick rectangle against the filled region. Clone and Copy give a duplicate under a
 * fresh id.
 */
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace GdiDrawingControl
{
	public class GdiVisualCircle : VisualCircle, IGraphicsPathCompatible, IOpenGraphicsPathCompatible
    {
        /// <summary>
        /// Id-only constructor used by Copy, which then fills in the rest of the state through Set.
        /// </summary>
        protected GdiVisualCircle(System.Guid pId) : base(pId) { }
        internal GdiVisualCircle(System.Guid pId, System.Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter, double pRadius) 
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pRadius) { }

        internal GdiVisualCircle(System.Guid pId, System.Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pMiddleVertex, Vect2 pEndVertex) 
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pMiddleVertex, pEndVertex) { }

        public override VisualDrawingElement Clone() {
            return Copy();
        }
        public GdiVisualCircle Copy() {
            GdiVisualCircle p_new = new GdiVisualCircle(IdProvider.Provider.NewGuid());
            p_new.Set(this);
            return p_new;
        }

        /// <summary>
        /// Strict picking is unsupported and throws. Otherwise a hit means the rectangle, in device
        /// coordinates, overlaps the filled disc and not just its outline; no overlap returns null.
        /// </summary>
        protected override Hit PickImpl(Welnevan.Math.Geometry.Rectangle pRect, bool pStrict, VisualDrawingDevice pDevice) {
            if (pStrict) throw new System.NotImplementedException();

            System.Drawing.Drawing2D.GraphicsPath gp = GetGraphicsPath((GdiDrawingDevice)pDevice);
            PushParentTransforms();
            Drawing.RenderStack.Push(mTransform);
            gp.Transform(Visual2GdiConverter.Convert(Drawing.RenderStack.Value * pDevice.TransformToDevice));

            // Pops in reverse order of the pushes, so the shared render stack is left as it was
            // found.
            Drawing.RenderStack.Pop();
            PopParentTransforms();
            System.Drawing.Region region = new System.Drawing.Region(gp);
            if (!region.IsVisible(Visual2GdiConverter.Convert(pRect))) return null;
            return new Hit(this, Hit.Types.Body);
        }

        public System.Drawing.Drawing2D.GraphicsPath GetGraphicsPath(GdiDrawingDeviceBase pDevice) {
            System.Drawing.Drawing2D.GraphicsPath path_circle = new System.Drawing.Drawing2D.GraphicsPath();
            path_circle.StartFigure();
            // AddEllipse takes the bounding square: center (10,5) with radius 3 gives corner (7,2)
            // and side 6.
            path_circle.AddEllipse(new System.Drawing.RectangleF((float)(mCenter.x - mRadius), (float)(mCenter.y - mRadius), (float)mRadius * 2f, (float)mRadius * 2f));
            path_circle.CloseFigure();
            return path_circle;
        }

        /// <summary>
        /// Returns the same closed circle, since a full circle has no open form.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath GetOpenGraphicsPath(GdiDrawingDeviceBase pDevice) {
            return GetGraphicsPath(pDevice);
        }
    }
}
