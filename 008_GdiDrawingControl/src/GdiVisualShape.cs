/*
 * Renders a GDI+ shape made of a closed main contour and optional holes, and tests it for hits.
 * GetGraphicsPath builds the outline from curves that supply open paths, such as
 * GdiVisualSimpleArc, and applies the element's Transform. Drawing and picking then map that path
 * by the render stack value times the device transform. Picking pushes the parent transforms
 * itself, while drawing uses whatever the render stack holds when it is called.
 */
namespace GdiDrawingControl {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    using Welnevan.Math.Geometry;
    using Welnevan.Math.LinearAlgebra;
    using VisualDrawing;
    using VisualDrawing.Elements;
    using VisualDrawing.Graphics;
    using SvgNet.SvgGdi;

    public class GdiVisualShape : VisualShape, IGraphicsPathCompatible {

        protected GdiVisualShape(Guid pId) : base(pId) { }
        internal GdiVisualShape(Guid pId,
                                Guid pLayerId,
                                Int32 pDrawingPriority,
                                VisualDrawingElement pParent,
                                Matrix3x3 pTransform,
                                VisualGraphicsResource pRsc) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc) {}

        public override VisualDrawingElement Clone() {
            return Copy();
        }

        public GdiVisualShape Copy() {
            // The copy gets a new id from IdProvider and takes the rest of its state through Set.
            GdiVisualShape visual = new GdiVisualShape(IdProvider.Provider.NewGuid());
            visual.Set(this);
            return visual;
        }

        public override void DrawImpl(VisualDrawingDevice pDevice) {

            GdiDrawingDeviceBase device = (GdiDrawingDeviceBase) pDevice;
            GraphicsPath path = GetGraphicsPath(device);
            // The path already carries the element Transform from GetGraphicsPath; this step adds
            // the render stack value and the device transform to reach device coordinates.
            path.Transform(Visual2GdiConverter.Convert(Drawing.RenderStack.Value * pDevice.TransformToDevice));

            IGraphics graphics = device.Graphics;
            // SelectResource chooses brush and pen from the selection, hover, grouping and
            // selectable flags, and it is paired with SelectPreviousResource at the end of this
            // method.
            device.SelectResource(mResource, mIsSelected, mHovering, mIsGrouped, !mIsSelectable);

            Brush brush = device.ActualBrush;
            Matrix previousTransformation = null;

            if (brush is TextureBrush) {

                TextureBrush txBrush = (TextureBrush) brush;
                
                // A texture brush's transform is changed for this draw only, so the old one is
                // kept here and put back after drawing.
                previousTransformation = txBrush.Transform;

                // Pushing mTransform composes the element's own transform with the stack, so the
                // texture pattern is mapped with the shape. The pop restores the stack before
                // anything else reads it.
                Drawing.RenderStack.Push(ref mTransform);
                txBrush.Transform = Visual2GdiConverter.Convert(Gdi2VisualConverter.Convert(txBrush.Transform) * Drawing.RenderStack.Value * pDevice.TransformToDevice);
                Drawing.RenderStack.Pop();

            }
            
            // Fill and contour are independent: a shape can be filled, outlined, both or neither.
            // Each call receives clones of the brush, pen and path.
            if (mFilled)
                graphics.FillPath((Brush)brush.Clone(), (GraphicsPath)path.Clone());
            if (mShowContour)
                graphics.DrawPath((Pen)device.ActualPen.Clone(), (GraphicsPath)path.Clone());

            if(brush is TextureBrush)
						  ((TextureBrush) brush).Transform = previousTransformation;
            
            device.SelectPreviousResource();

        }

        protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice) {

            // A hit from the base picking wins; the interior is tested only when the base finds
            // nothing.
            Hit hit = base.PickImpl(pPoint, pDevice);
            if (hit != null)
                return hit;

            // The interior counts only when the shape is filled or its invisible fill is marked
            // selectable, so a point inside an unfilled, non-selectable shape is no hit. The cast
            // needs a GdiDrawingDevice, not just a GdiDrawingDeviceBase.
            if (mFilled || mIsInvisibleFillSelectable) {
                GraphicsPath path = GetGraphicsPath((GdiDrawingDevice) pDevice);

                // Parent transforms are pushed only for the mapping and popped right after,
                // leaving the render stack as it was found.
                PushParentTransforms(VisualDrawing.TransformationStack2d.TransformationType.Render);
                path.Transform(Visual2GdiConverter.Convert(Drawing.RenderStack.Value * pDevice.TransformToDevice));
                PopParentTransforms(VisualDrawing.TransformationStack2d.TransformationType.Render);

                if (path.IsVisible(Visual2GdiConverter.Convert(pPoint)))
                    return new Hit(this, Hit.Types.Fill);
            }

            return null;
        }

        protected override Hit PickImpl(Welnevan.Math.Geometry.Rectangle pRect, Boolean pStrict, VisualDrawingDevice pDevice) {

            // Only loose rectangle picking is supported; a strict request throws.
            if(pStrict)
                throw new NotImplementedException();

            GraphicsPath path = GetGraphicsPath((GdiDrawingDevice)pDevice);
            
            PushParentTransforms(VisualDrawing.TransformationStack2d.TransformationType.Render);

            path.Transform(Visual2GdiConverter.Convert(Drawing.RenderStack.Value * pDevice.TransformToDevice));

            PopParentTransforms(VisualDrawing.TransformationStack2d.TransformationType.Render);

            Region reg = new Region(path);

            // The hit is reported when any part of the rectangle overlaps the shape's region in
            // device coordinates.
            if (reg.IsVisible(Visual2GdiConverter.Convert(pRect)))
                return new Hit(this, Hit.Types.VisibleOnScreen);

            return null;
        }

        /// <summary>
        /// Each contour curve's open path is appended with connect set to true, so the curves join
        /// end to end into one figure. Each hole list becomes a figure of its own, and under GDI+'s
        /// default alternate fill mode a hole inside the main contour stays unfilled. With no holes
        /// the path holds only the main figure.
        /// </summary>
        public GraphicsPath GetGraphicsPath(GdiDrawingDeviceBase pDevice) {
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();

            foreach (IOpenGraphicsPathCompatible curve in mMainContour)
                path.AddPath(curve.GetOpenGraphicsPath(pDevice), true);

            path.CloseFigure();

            foreach (List<VisualCurve> ls in mHoles) {
                path.StartFigure();

                foreach (IOpenGraphicsPathCompatible curve in ls)
                    path.AddPath(curve.GetOpenGraphicsPath(pDevice), true);
                
                path.CloseFigure();
            }

            // The element Transform is applied here, so callers add only the render stack and
            // device transforms.
            path.Transform(Visual2GdiConverter.Convert(Transform));

            return path;

        }

    }

}
