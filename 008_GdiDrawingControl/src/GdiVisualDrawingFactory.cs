/*
 * Supplies the GDI-specific element types for the generic drawing model. Each factory method takes
 * the shared identity, layer, priority, parent, transform and resource arguments plus the shape's
 * own geometry. It then constructs the matching Gdi element subclass and sets its OwnerDrawing to
 * the drawing held in mDrawing. Graphics resources come back as GdiGraphicsResource, the type
 * GdiVisualLine.DrawImpl casts mResource to when it draws with System.Drawing. The line and
 * elliptical arc constructors are internal, so code outside this assembly gets those elements
 * through this factory.
 */
using System;

using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;


namespace GdiDrawingControl;

/// <summary>
/// Sealed, so these overrides are the final mapping from abstract element types to GDI element
/// types.
/// </summary>
public sealed class GdiVisualDrawingFactory : VisualDrawingFactory
{
    /// <summary>
    /// OwnerDrawing is set through an object initializer, so it is assigned only after the
    /// constructor has run and is not yet set inside the constructor.
    /// </summary>
    public override VisualLine GetVisualLine(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pTarget)
    {
        return new GdiVisualLine(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pTarget) { OwnerDrawing = mDrawing };
    }

    public override VisualEllipticalArc GetVisualEllipticalArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter, double pXRadius, double pYRadius, double pStartAngle, double pSweepAngle)
    {
        return new GdiVisualEllipticalArc(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pXRadius, pYRadius, pStartAngle, pSweepAngle) { OwnerDrawing = mDrawing };
    }

    /// <summary>
    /// The three simple-arc overloads take, in turn, start, end and center with a sweep direction,
    /// three points on the arc, or start, end and a drag value; each forwards its arguments
    /// unchanged to the matching GdiVisualSimpleArc constructor.
    /// </summary>
    public override VisualSimpleArc GetVisualSimpleArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pEndVertex, Vect2 pCenter, bool pPositiveSweep)
    {
        return new GdiVisualSimpleArc(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pEndVertex, pCenter, pPositiveSweep) { OwnerDrawing = mDrawing };
    }

    public override VisualSimpleArc GetVisualSimpleArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pMiddleVertex, Vect2 pEndVertex)
    {
        return new GdiVisualSimpleArc(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pMiddleVertex, pEndVertex) { OwnerDrawing = mDrawing };
    }

    public override VisualSimpleArc GetVisualSimpleArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pEndVertex, double pDrag)
    {
        return new GdiVisualSimpleArc(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pEndVertex, pDrag) { OwnerDrawing = mDrawing };
    }

    /// <summary>
    /// Only the text element receives the drawing device; scale is forwarded unchanged.
    /// </summary>
    public override VisualText GetVisualText(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, string pText, Vect2 pPosition, double scale, VisualText.Align pAlign, VisualDrawingDevice pDevice)
    {
        return new GdiVisualText(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pText, pPosition, scale, pAlign, pDevice) { OwnerDrawing = mDrawing };
    }

    /// <summary>
    /// The picture element also receives this factory as its last argument.
    /// </summary>
    public override VisualPicture GetVisualPicture(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pPosition, double pSizeScale, VisualPicture.Align pAlign)
    { return new GdiVisualPicture(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pPosition, pSizeScale, pAlign, this) { OwnerDrawing = mDrawing }; }

    /// <summary>
    /// The circle overloads build from a center and radius, with the radius defaulting to 1, or
    /// from three vertices; the ellipse below likewise defaults both radii to 1.
    /// </summary>
    public override VisualCircle GetVisualCircle(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter = default, double pRadius = 1)
    { return new GdiVisualCircle(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pRadius) { OwnerDrawing = mDrawing }; }

    public override VisualCircle GetVisualCircle(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pMiddelVertex, Vect2 pEndVertex)
    { return new GdiVisualCircle(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pMiddelVertex, pEndVertex) { OwnerDrawing = mDrawing }; }

    public override VisualEllipse GetVisualEllipse(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter = default, double pRadiusX = 1, double pRadiusY = 1)
    { return new GdiVisualEllipse(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pRadiusX, pRadiusY) { OwnerDrawing = mDrawing }; }

    public override VisualPolyCurve GetVisualPolyCurve(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc)
    { return new GdiVisualPolyCurve(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc) { OwnerDrawing = mDrawing }; }

    public override VisualShape GetVisualShape(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc)
    { return new GdiVisualShape(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc) { OwnerDrawing = mDrawing }; }

    /// <summary>
    /// Draws a fresh id from IdProvider, while the overload below keeps a caller-chosen id; unlike
    /// the elements, resources get no OwnerDrawing assignment.
    /// </summary>
    public override VisualGraphicsResource GetGraphicsResource()
    { return new GdiGraphicsResource(IdProvider.Provider.NewGuid()); }

    public override VisualGraphicsResource GetGraphicsResource(Guid pId)
    { return new GdiGraphicsResource(pId); }


    #region Drawing Helpers


    /// <summary>
    /// Dots take no transform matrix, only a world position, a dot type and a size.
    /// </summary>
    public override VisualDot GetVisualDot(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, VisualGraphicsResource pRsc, Vect2 pWorldPosition, VisualDot.DotType pType, double pSize)
    {
        return new GdiVisualDot(pId, pLayerId, pDrawingPriority, pParent, pRsc, pWorldPosition, pType, pSize) { OwnerDrawing = mDrawing };
    }


    #endregion
}
