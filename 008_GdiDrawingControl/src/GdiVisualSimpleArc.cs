/*
 * Represents a circular arc for GDI+ drawing and picking. GetOpenGraphicsPath gives the bare arc
 * with the element Transform applied, which is what GdiVisualShape joins into its contours.
 * GetGraphicsPath builds a closed, thin band along the arc, one device unit wide in world units,
 * giving the arc an area for the region test in rectangle picking. That band carries no element
 * Transform, so PickImpl pushes mTransform on the render stack itself.
 */
namespace GdiDrawingControl {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    using Welnevan.Math.Geometry;
    using Welnevan.Math.LinearAlgebra;
    using VisualDrawing;
    using VisualDrawing.Elements;
    using VisualDrawing.Graphics;
    using Welnevan.Math;

    public class GdiVisualSimpleArc : VisualSimpleArc, IGraphicsPathCompatible, IOpenGraphicsPathCompatible {

        protected GdiVisualSimpleArc(Guid pId) : base(pId) { }

        /// <summary>
        /// Arc given by its end points, its centre and its sweep direction.
        /// </summary>
        internal GdiVisualSimpleArc(Guid pId,
                                    Guid pLayerId,
                                    Int32 pDrawingPriority,
                                    VisualDrawingElement pParent,
                                    Matrix3x3 pTransform,
                                    VisualGraphicsResource pRsc,
                                    Vect2 pStartVertex,
                                    Vect2 pEndVertex,
                                    Vect2 pCenter,
                                    Boolean pPositiveSweep) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex,
                                                                   pEndVertex, pCenter, pPositiveSweep) { }

        /// <summary>
        /// Arc given by three points: start, middle and end.
        /// </summary>
        internal GdiVisualSimpleArc(Guid pId,
                                    Guid pLayerId,
                                    Int32 pDrawingPriority,
                                    VisualDrawingElement pParent,
                                    Matrix3x3 pTransform,
                                    VisualGraphicsResource pRsc,
                                    Vect2 pStartVertex,
                                    Vect2 pMiddleVertex,
                                    Vect2 pEndVertex) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pMiddleVertex, pEndVertex) { }

        /// <summary>
        /// Arc given by its end points and a drag value, which the base constructor interprets.
        /// </summary>
        internal GdiVisualSimpleArc(Guid pId,
                                    Guid pLayerId,
                                    Int32 pDrawingPriority,
                                    VisualDrawingElement pParent,
                                    Matrix3x3 pTransform,
                                    VisualGraphicsResource pRsc,
                                    Vect2 pStartVertex,
                                    Vect2 pEndVertex,
                                    Double pDrag) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pEndVertex, pDrag) { }

        public override VisualDrawingElement Clone() {
            return Copy();
        }

        public GdiVisualSimpleArc Copy() {
            // The copy gets a new id from IdProvider and takes the rest of its state through Set.
            GdiVisualSimpleArc visual = new GdiVisualSimpleArc(IdProvider.Provider.NewGuid());
            visual.Set(this);
            return visual;
        }

        protected override Hit PickImpl(Welnevan.Math.Geometry.Rectangle pRect, Boolean pStrict, VisualDrawingDevice pDevice) {

            // Strict picking is not supported and throws.
            if (pStrict)
                throw new NotImplementedException();

            GraphicsPath path = GetGraphicsPath((GdiDrawingDevice)pDevice);

            PushParentTransforms(VisualDrawing.TransformationStack2d.TransformationType.Render);
    
            // Unlike the paths of GdiVisualShape and GdiVisualText, this band lacks the element
            // Transform, so mTransform is pushed on top of the parent transforms before mapping to
            // the device and popped right after. Without that push the arc would be tested at its
            // untransformed position.
            Drawing.RenderStack.Push(ref mTransform);
            path.Transform(Visual2GdiConverter.Convert(Drawing.RenderStack.Value * pDevice.TransformToDevice));
            Drawing.RenderStack.Pop();

            PopParentTransforms(VisualDrawing.TransformationStack2d.TransformationType.Render);

            Region reg = new Region(path);
            
            // Any overlap between the rectangle and the band counts as a hit.
            if (!reg.IsVisible(Visual2GdiConverter.Convert(pRect)))
                return null;

            return new Hit(this, Hit.Types.VisibleOnScreen);
        }

        public GraphicsPath GetGraphicsPath(GdiDrawingDeviceBase pDevice) {
            // coordSys is the world length of one device unit along x, found by mapping the vector
            // (1, 0) from device to world without translation. If one device unit spans 0.5 world
            // units, the band is 0.5 wide.
            Double coordSys = Vect2.GetLength(pDevice.TransformToWorld.AffineTransformWithoutTranslation(new Vect2(1, 0)));
            Vect2 sp = mStartVertex;
            Vect2 sp2 = new Vect2(sp.x + coordSys, sp.y + coordSys);
            Vect2 ep = mEndVertex;
            Vect2 ep2 = new Vect2(ep.x + coordSys, ep.y + coordSys);
            // The bounding square of the full circle, as GDI+ AddArc expects: for Radius 10 and
            // centre (5, 5) it is x = -5, y = -5, width and height 20.
            RectangleF rect = new RectangleF((Single)((-Radius) + mCenter.x), (Single)((-Radius) + mCenter.y), (Single)((Radius) * 2), ((Single)((Radius) * 2)));
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            // GDI+ takes angles in degrees, hence the conversions. Within one figure each added
            // segment is linked to the end of the previous one, so the outer arc runs into the
            // line from ep2 to ep.
            path.AddArc(rect, (Single)BaseMath.Rad2Deg(StartAngle), (Single)BaseMath.Rad2Deg(GraphicsPathSweepAngle));
            path.AddLine(Visual2GdiConverter.Convert(ep2), Visual2GdiConverter.Convert(ep));
            // Second edge of the band: same radius, centre moved by -coordSys in y, traced from
            // EndAngle with the negated sweep so it runs back towards the start. The line from sp
            // to sp2 and CloseFigure then close the band.
            path.AddArc((Single)((-Radius) + mCenter.x), (Single)((-Radius - coordSys) + mCenter.y), (Single)(Radius * 2), (Single)(Radius * 2), (Single)BaseMath.Rad2Deg(EndAngle), (Single)BaseMath.Rad2Deg(-GraphicsPathSweepAngle));
            path.AddLine(Visual2GdiConverter.Convert(sp), Visual2GdiConverter.Convert(sp2));
            path.CloseFigure();
            return path;
        }

        /////////////////////////////
        // IOpenGraphicsPathCompatible Members

        public GraphicsPath GetOpenGraphicsPath(GdiDrawingDeviceBase pDevice) {

            // Same bounding square as in GetGraphicsPath.
            RectangleF rect =
                new RectangleF((Single)((-Radius) + mCenter.x), (Single)((-Radius) + mCenter.y), (Single)((Radius) * 2), ((Single)((Radius) * 2)));

            GraphicsPath path = new GraphicsPath();

            path.StartFigure();
            // Only the arc itself, left open so a containing shape can join it to the curves next
            // to it.
            path.AddArc(rect, (Single)BaseMath.Rad2Deg(StartAngle), (Single)BaseMath.Rad2Deg(GraphicsPathSweepAngle));
            // Unlike GetGraphicsPath, this path gets the element Transform. GdiVisualShape applies
            // its own Transform on top when it builds a contour.
            path.Transform(Visual2GdiConverter.Convert(Transform));

            return path;

        }

    }

}
