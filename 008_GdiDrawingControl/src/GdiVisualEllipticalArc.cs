/*
 * Gives the elliptical arc a GDI form for hit testing and path-based use. GetOpenGraphicsPath
 * returns the bare arc. GetGraphicsPath closes it into a thin band about one device unit wide, so
 * a region can be built from it. Both paths are built around the origin in model coordinates, then
 * moved by the element's Transform. PickImpl maps the band through the parent and device
 * transforms and reports a hit when the pick rectangle touches it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

using Rectangle = Welnevan.Math.Geometry.Rectangle;

namespace GdiDrawingControl;

public class GdiVisualEllipticalArc : VisualEllipticalArc, IGraphicsPathCompatible, IOpenGraphicsPathCompatible
{
    #region Initialization


    protected GdiVisualEllipticalArc(Guid pId) : base(pId) { }

    internal GdiVisualEllipticalArc(
        Guid pId,
        Guid pLayerId,
        int pDrawingPriority,
        VisualDrawingElement pParent,
        Matrix3x3 pTransform,
        VisualGraphicsResource pRsc,
        Vect2 pCenter,
        double pXRadius,
        double pYRadius,
        double pStartAngle,
        double pSweepAngle)
        : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pXRadius, pYRadius, pStartAngle, pSweepAngle)
    { }

    public override VisualDrawingElement Clone()
    { return Copy(); }


    #endregion


    #region Copy Constructor


    /// <summary>
    /// Gets a fresh id before Set is applied from this arc; Clone returns this, so the base type
    /// also yields a GDI arc.
    /// </summary>
    public GdiVisualEllipticalArc Copy()
    {
        GdiVisualEllipticalArc lCopy = new(IdProvider.Provider.NewGuid());
        lCopy.Set(this);
        return lCopy;
    }


    #endregion


    #region Test Functions


    protected override Hit PickImpl(Rectangle pRect, bool pStrict, VisualDrawingDevice pDevice)
    {
        if (pStrict) { throw new NotImplementedException(); }

        // The path is rebuilt on every pick, so its width follows the current zoom through offset.
        GraphicsPath lPath = GetGraphicsPath((GdiDrawingDevice)pDevice);

        // Transform graphics path that has been build up in model ccords into device coordinates
        PushParentTransforms(TransformationStack2d.TransformationType.Forward);
        // Parent transforms are pushed first so RenderStack.Value includes them; multiplying by
        // TransformToDevice maps model coordinates to device coordinates, the space of the pick
        // rectangle. The pop then restores the stack.
        lPath.Transform(Visual2GdiConverter.Convert(Drawing.RenderStack.Value * pDevice.TransformToDevice));
        PopParentTransforms(TransformationStack2d.TransformationType.Forward);

        Region lRgn = new(lPath);

        // IsVisible is true when any part of the rectangle overlaps the band; a miss returns null
        // rather than a hit object.
        if (!lRgn.IsVisible(Visual2GdiConverter.Convert(pRect)))
        { return null; }

        return new Hit(this, Hit.Types.CurveShape);
    }
    #endregion

    public GraphicsPath GetGraphicsPath(GdiDrawingDeviceBase pDevice)
    {
        // it would be better to convert a point with a -1 and to transform both and then build the length, differences would be that the starting point is not the actual one, but this is way easier and O(1). It is mathematically not correct because the line midpoints never get mapped to the translation, but this is neglectable.
        double offset = Vect2.GetLength(pDevice.TransformToWorld.AffineTransformWithoutTranslation(new Vect2(1, 0)));
        Vect2 startVertex = StartVertexModel;
        Vect2 startVertexOff = new Vect2(startVertex.x + offset, startVertex.y + offset);
        Vect2 endVertex = EndVertexModel;
        Vect2 endVertexOff = new Vect2(endVertex.x + offset, endVertex.y + offset);

        GraphicsPath path = new();
        path.StartFigure();
        // Angles are held in radians and converted to degrees for GDI; the bounding rectangle is
        // centered on the origin because Transform positions the arc afterwards.
        path.AddArc(new RectangleF((float)(-mXRadius), (float)(-mYRadius), (float)(mXRadius * 2f), (float)(mYRadius * 2f)), (float)BaseMath.Rad2Deg(mStartAngleEllipse), (float)BaseMath.Rad2Deg(mSweepAngleEllipse));
        path.AddLine(Visual2GdiConverter.Convert(endVertexOff), Visual2GdiConverter.Convert(endVertex));
        // The return arc starts where the first arc ended and sweeps back by the negated angle on
        // an ellipse shifted by offset in y, so the two arcs and two short lines enclose a thin
        // closed figure.
        path.AddArc(new RectangleF((float)(-mXRadius), (float)(-(mYRadius + offset)), (float)(mXRadius * 2f), (float)(mYRadius * 2f)), (float)BaseMath.Rad2Deg(mStartAngleEllipse + mSweepAngleEllipse), (float)BaseMath.Rad2Deg(-mSweepAngleEllipse));
        path.AddLine(Visual2GdiConverter.Convert(startVertex), Visual2GdiConverter.Convert(startVertexOff));
        path.CloseFigure();
        path.Transform(Visual2GdiConverter.Convert(Transform));
        return path;
    }

    public GraphicsPath GetOpenGraphicsPath(GdiDrawingDeviceBase pDevice)
    {
        GraphicsPath path = new GraphicsPath();
        path.StartFigure();
        path.AddArc(new RectangleF(-(float)mXRadius, -(float)mYRadius, (float)mXRadius * 2f, (float)mYRadius * 2f), (float)BaseMath.Rad2Deg(mStartAngleEllipse), (float)BaseMath.Rad2Deg(mSweepAngleEllipse));
        // No band or closing segment is added; only the arc itself is transformed.
        path.Transform(Visual2GdiConverter.Convert(Transform));
        return path;
    }
}
