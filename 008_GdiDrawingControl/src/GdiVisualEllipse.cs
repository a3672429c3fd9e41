/*
 * Supplies an axis-aligned ellipse element that GDI+ can handle as a path and hit-test as a
 * region. GetGraphicsPath builds it in local coordinates from the center and the two radii.
 * PickImpl carries that path to device space through the parent, element and device transforms
 * before testing the pick rectangle. The open-path form returns the same closed outline.
 */
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace GdiDrawingControl
{
	public class GdiVisualEllipse : VisualEllipse, IGraphicsPathCompatible, IOpenGraphicsPathCompatible
    {
        protected GdiVisualEllipse(System.Guid pId) : base(pId) { }
        internal GdiVisualEllipse(System.Guid pId, System.Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter, double pRadiusX, double pRadiusY) 
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pRadiusX, pRadiusY) {
        }
        public override VisualDrawingElement Clone()
        {
            return Copy();
        }
        public GdiVisualEllipse Copy()
        {
            GdiVisualEllipse p_new = new GdiVisualEllipse(IdProvider.Provider.NewGuid());
            p_new.Set(this);
            return p_new;
        }
        /// <summary>
        /// Throws when strict picking is requested. Otherwise it returns a body hit when the
        /// device-space rectangle overlaps the filled ellipse, and null when it does not.
        /// </summary>
        protected override Hit PickImpl(Welnevan.Math.Geometry.Rectangle pRect, bool pStrict, VisualDrawingDevice pDevice) {
            if (pStrict) throw new System.NotImplementedException();

            System.Drawing.Drawing2D.GraphicsPath gp = GetGraphicsPath((GdiDrawingDevice)pDevice);
            PushParentTransforms();
            Drawing.RenderStack.Push(mTransform);
            // The stack value now combines the parent and own transforms. Multiplying it by the
            // device transform maps the local path straight to device pixels.
            gp.Transform(Visual2GdiConverter.Convert(Drawing.RenderStack.Value * pDevice.TransformToDevice));

            Drawing.RenderStack.Pop();
            PopParentTransforms();
            System.Drawing.Region region = new System.Drawing.Region(gp);
            if (!region.IsVisible(Visual2GdiConverter.Convert(pRect))) return null;
            return new Hit(this, Hit.Types.Body);
        }
        public System.Drawing.Drawing2D.GraphicsPath GetGraphicsPath(GdiDrawingDeviceBase pDevice) {
            System.Drawing.Drawing2D.GraphicsPath path_circle = new System.Drawing.Drawing2D.GraphicsPath();
            path_circle.StartFigure();
            // Bounding box from the radii: center (0,0) with x-radius 4 and y-radius 2 gives a box
            // at (-4,-2) of size 8 by 4.
            path_circle.AddEllipse(new System.Drawing.RectangleF((float)(mCenter.x - mXRadius), (float)(mCenter.y - mYRadius), (float)mXRadius * 2f, (float)mYRadius * 2f));
            path_circle.CloseFigure();
            return path_circle;
        }

        public System.Drawing.Drawing2D.GraphicsPath GetOpenGraphicsPath(GdiDrawingDeviceBase pDevice) {
            return GetGraphicsPath(pDevice);
        }
    }
}
