/*
 * Gives text elements a GDI+ outline for rectangle picking. The outline is not the glyph shape:
 * GetGraphicsPath maps a unit square by the element Transform, so the picked area depends entirely
 * on that transform. Picking follows the same steps as GdiVisualShape: it pushes the parent
 * transforms, maps the path to device coordinates, then runs a region test.
 */
namespace GdiDrawingControl {
    using System;
    using System.Drawing;
    using System.Text;
    using System.Drawing.Drawing2D;

    using Welnevan.Math.Geometry;
    using Welnevan.Math.LinearAlgebra;
    using VisualDrawing;
    using VisualDrawing.Elements;
    using VisualDrawing.Graphics;

    public class GdiVisualText : VisualText, IGraphicsPathCompatible {

        protected GdiVisualText(Guid pId) : base(pId) { }

        internal GdiVisualText(Guid pId,
                               Guid pLayerId,
                               Int32 pDrawingPriority,
                               VisualDrawingElement pParent,
                               Matrix3x3 pTransform,
                               VisualGraphicsResource pRsc,
                               String pText,
                               Vect2 pPosition,
                               Double scale,
                               Align pAlign,
                               VisualDrawingDevice pDevice) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pText, pPosition, scale,
                                                                   pAlign, pDevice) {}

        public override VisualDrawingElement Clone() {
            return Copy();
        }

        public GdiVisualText Copy() {
            // The copy gets a new id from IdProvider and takes the rest of its state through Set.
            GdiVisualText visual = new GdiVisualText(IdProvider.Provider.NewGuid());
            visual.Set(this);
            return visual;
        }

        protected override Hit PickImpl(Welnevan.Math.Geometry.Rectangle pRect, Boolean pStrict, VisualDrawingDevice pDevice) {

            // Strict picking is not supported and throws; a loose pick hits when the rectangle
            // touches any part of the region.
            if(pStrict)
                throw new NotImplementedException();

            GraphicsPath path = GetGraphicsPath((GdiDrawingDevice)pDevice);

            PushParentTransforms(VisualDrawing.TransformationStack2d.TransformationType.Render);

            path.Transform(Visual2GdiConverter.Convert(Drawing.RenderStack.Value * pDevice.TransformToDevice));

            PopParentTransforms(VisualDrawing.TransformationStack2d.TransformationType.Render);

            Region reg = new Region(path);
            
            if(! reg.IsVisible(Visual2GdiConverter.Convert(pRect)))
                return null;

            return new Hit(this, Hit.Types.VisibleOnScreen);

        }

        public GraphicsPath GetGraphicsPath(GdiDrawingDeviceBase pDevice) {

            GraphicsPath path = new GraphicsPath();

            path.StartFigure();
            // A 1 by 1 square at the origin. With a Transform that maps (0, 0) to (100, 50) and
            // (1, 1) to (140, 62), and neither rotates nor shears, the box covers x 100 to 140 and
            // y 50 to 62.
            path.AddRectangle(new System.Drawing.Rectangle(0, 0, 1, 1));
            path.CloseFigure();

            // Without this transform the pick area would stay a unit square at the origin,
            // whatever the text.
            path.Transform(Visual2GdiConverter.Convert(Transform));

            return path;

        }

    }

}
