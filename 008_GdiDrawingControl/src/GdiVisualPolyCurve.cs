/*
 * Combines the member curves of a poly-curve into one GDI+ path and hit-tests that path as a
 * filled region. GetGraphicsPath already applies the element's own transform, so PickImpl adds
 * only the parent transforms and the device transform before testing the pick rectangle. Clone and
 * Copy give a duplicate under a fresh id.
 */
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace GdiDrawingControl
{
    public class GdiVisualPolyCurve : VisualPolyCurve, IGraphicsPathCompatible
	{
        protected GdiVisualPolyCurve(System.Guid pId) : base(pId) { }
        internal GdiVisualPolyCurve(System.Guid pId, System.Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc) 
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc) {
        }
        public override VisualDrawingElement Clone() {
            return Copy();
        }
        public GdiVisualPolyCurve Copy() {
            GdiVisualPolyCurve p_new = new GdiVisualPolyCurve(IdProvider.Provider.NewGuid());
            p_new.Set(this);
            return p_new;
        }

        /// <summary>
        /// Strict picking throws. Otherwise a hit means the device-space rectangle overlaps the
        /// filled combined region; an empty curve list yields an empty path, which reports no hit.
        /// </summary>
        protected override Hit PickImpl(Welnevan.Math.Geometry.Rectangle pRect, bool pStrict, VisualDrawingDevice pDevice) {
            if (pStrict) throw new System.NotImplementedException();

            System.Drawing.Drawing2D.GraphicsPath gp = GetGraphicsPath((GdiDrawingDevice)pDevice);
            // This element's transform is not pushed here because GetGraphicsPath has already
            // applied it; pushing it as well would apply it twice.
            PushParentTransforms();

            gp.Transform(Visual2GdiConverter.Convert(Drawing.RenderStack.Value * pDevice.TransformToDevice));
            PopParentTransforms();
            System.Drawing.Region region = new System.Drawing.Region(gp);
            if (!region.IsVisible(Visual2GdiConverter.Convert(pRect))) return null;
            return new Hit(this, Hit.Types.Body);
        }

        public System.Drawing.Drawing2D.GraphicsPath GetGraphicsPath(GdiDrawingDeviceBase pDevice) {
            System.Drawing.Drawing2D.GraphicsPath path_polycurve = new System.Drawing.Drawing2D.GraphicsPath();
            path_polycurve.StartFigure();

            // Each curve must implement IGraphicsPathCompatible or the cast throws. Connect is
            // false, so each curve's figures are added without a segment joining them to the
            // previous curve.
            foreach (var curve in mCurves) {
                path_polycurve.AddPath(((IGraphicsPathCompatible)curve).GetGraphicsPath(pDevice), false);
            }
            path_polycurve.Transform(Visual2GdiConverter.Convert(Transform));
            return path_polycurve;
        }
    }
}
