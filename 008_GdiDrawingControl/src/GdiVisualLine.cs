/*
 * Gives a straight line segment a GDI drawing fast path, a pick test and two path forms. DrawImpl
 * draws plain lines directly with the resource's System.Drawing basic pen in device coordinates
 * and hands every other case to the base implementation. GetGraphicsPath encloses the segment in a
 * rectangle about one device unit wide. PickImpl maps that rectangle to device space and tests it
 * against the pick rectangle, the same way the elliptical arc does. GetOpenGraphicsPath returns
 * the bare segment.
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

public class GdiVisualLine : VisualLine, IGraphicsPathCompatible, IOpenGraphicsPathCompatible
{
    #region Initialization


    protected GdiVisualLine(Guid pId) : base(pId) { }

    internal GdiVisualLine(
        Guid pId,
        Guid pLayerId,
        int pDrawingPriority,
        VisualDrawingElement pParent,
        Matrix3x3 pTransform,
        VisualGraphicsResource pRsc,
        Vect2 pStart,
        Vect2 pEnd)
        : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pEnd) { }

    public override VisualDrawingElement Clone()
    { return Copy(); }


    #endregion


    #region Copy Constructor


    /// <summary>
    /// Gets a fresh id before Set is applied from this line.
    /// </summary>
    public GdiVisualLine Copy()
    {
        GdiVisualLine lCopy = new(IdProvider.Provider.NewGuid());
        lCopy.Set(this);
        return lCopy;
    }


    #endregion


    #region Drawing

    public override void DrawImpl(VisualDrawingDevice pDevice)
    {
        // Takes the fast path for an unselected, unhovered, ungrouped line whose basic pen is not
        // dashed, or for any line whose resource has a transparent pen, and only on a
        // GdiDrawingDevice. Because of the ||, a transparent pen takes this path even when the
        // line is selected, and the line is still drawn with BasicPen.
        if (((!mIsSelected && !mHovering && !mIsGrouped && (mResource.VBasicPen.Style != VisualPen.LineStyles.Dash)) || mResource.HasTransparentPen) && pDevice is GdiDrawingDevice)
        {
            GdiDrawingDevice gdiDrawingDevice = (GdiDrawingDevice)pDevice;
            // Each end goes first through RenderStack.Value and then through the device transform,
            // the same order in which PickImpl multiplies them.
            Vect2 startDevice = Drawing.RenderStack.Value.HomogeneTransform(mStart);
            startDevice = gdiDrawingDevice.TransformToDevice.HomogeneTransform(startDevice);
            Vect2 endDevice = Drawing.RenderStack.Value.HomogeneTransform(mEnd);
            endDevice = gdiDrawingDevice.TransformToDevice.HomogeneTransform(endDevice);
            // A Graphics is created over the device HDC for this one call and disposed right
            // after; the cast needs mResource to be a GdiGraphicsResource, as the factory creates.
            using (Graphics graphics = Graphics.FromHdc(gdiDrawingDevice.Hdc))
            {
                graphics.DrawLine(((GdiGraphicsResource)(object)mResource).BasicPen, (float)startDevice.x, (float)startDevice.y, (float)endDevice.x, (float)endDevice.y);
            }
        }
        else
        {
            base.DrawImpl(pDevice);
        }
    }



    #endregion


    #region Test Functions


    /// <summary>
    /// Same band-in-region test as the elliptical arc, using this line's rectangle path.
    /// </summary>
    protected override Hit PickImpl(Rectangle pRect, bool pStrict, VisualDrawingDevice pDevice)
    {
        if (pStrict) { throw new NotImplementedException(); }

        GraphicsPath lPath = GetGraphicsPath((GdiDrawingDevice)pDevice);

        // Transform graphics path that has been build up in model ccords into device coordinates
        PushParentTransforms(TransformationStack2d.TransformationType.Forward);
        lPath.Transform(Visual2GdiConverter.Convert(Drawing.RenderStack.Value * pDevice.TransformToDevice));
        PopParentTransforms(TransformationStack2d.TransformationType.Forward);

        Region lRgn = new(lPath);

        if (!lRgn.IsVisible(Visual2GdiConverter.Convert(pRect)))
        { return null; }

        return new Hit(this, Hit.Types.CurveShape);
    }
    #endregion

    public GraphicsPath GetGraphicsPath(GdiDrawingDeviceBase pDevice)
    {
        // The world length of one device unit, so the band stays about one device unit wide at any
        // zoom.
        float offset = (float)Vect2.GetLength(pDevice.TransformToWorld.AffineTransformWithoutTranslation(new Vect2(1, 0)));
        GraphicsPath path = new();
        path.StartFigure();

        // The band is offset along the segment's own normal, normalized.
        Vect2 direction = new Vect2(mStart.y - mEnd.y, mEnd.x - mStart.x);
        float startX = (float)mStart.x;
        float endX = (float)mEnd.x;
        float startY = (float)mStart.y;
        float endY = (float)mEnd.y;
        // A zero-length line has no normal, so the direction falls back to (0,1) and the end moves
        // offset along x; the band becomes a square of side offset starting at the start point.
        if (ApproximateComparer.Default.Equals(ref mEnd, ref mStart))
        {
            direction = new Vect2(0.0, 1.0);
            endX = startX + offset;
        }
        direction.Normalize();

        // Example: start (0,0), end (10,0) and offset 0.5 give direction (0,10), normalized to
        // (0,1), half offsets (0,0.25), and corners (0,-0.25), (10,-0.25), (10,0.25), (0,0.25).
        float halfOffsetX = (float)((double)offset * direction.x * 0.5);
        float halfOffsetY = (float)((double)offset * direction.y * 0.5);
        path.AddLine(startX - halfOffsetX, startY - halfOffsetY, endX - halfOffsetX, endY - halfOffsetY);
        path.AddLine(endX - halfOffsetX, endY - halfOffsetY, endX + halfOffsetX, endY + halfOffsetY);
        path.AddLine(endX + halfOffsetX, endY + halfOffsetY, startX + halfOffsetX, startY + halfOffsetY);
        path.AddLine(startX + halfOffsetX, startY + halfOffsetY, startX - halfOffsetX, startY - halfOffsetY);
        path.CloseFigure();
        // No element Transform is applied here; the corners come straight from mStart and mEnd.
        return path;
    }
    public GraphicsPath GetOpenGraphicsPath(GdiDrawingDeviceBase pDevice)
    {
        GraphicsPath path = new GraphicsPath();
        path.StartFigure();
        // A single open segment from start to end, with no width.
        path.AddLine((float)mStart.x, (float)mStart.y, (float)mEnd.x, (float)mEnd.y);
        return path;
    }
}
