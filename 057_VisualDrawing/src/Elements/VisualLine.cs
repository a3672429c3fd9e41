/*
 * A straight drawing element keeps its two vertices in its parent's coordinate system and builds a
 * local frame from them that maps (0,0) to the start and (1,0) to the end. UpdateGeometry keeps
 * that frame and the vertices in step. After a vertex changes it rebuilds Transform, and after a
 * transform change it reads the vertices back out of the matrix. Picking and point snapping work
 * in the local frame, where the line is the unit segment on the x axis. Drawing, bounding boxes,
 * segmentation and SVG output push mStart and mEnd through the shared render stack into world
 * space. Several methods read Drawing's render or pick stack as they find it, so the caller must
 * already have pushed the transforms of the enclosing elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Welnevan.AppFwExt;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;
using VisualDrawing.Graphics;

namespace VisualDrawing.Elements
{
    public abstract class VisualLine : VisualCurve
    {
        /// <summary>
        /// Text returned by ToString.
        /// </summary>
        private const string Name = "Line";

        #region Fields

        /// <summary>
        /// Start vertex in parent coordinates; the local point (0,0) maps onto it.
        /// </summary>
        protected Vect2 mStart;
        /// <summary>
        /// End vertex in parent coordinates; the local point (1,0) maps onto it.
        /// </summary>
        protected Vect2 mEnd;

        #endregion

        #region Properties

        /// <summary>
        /// Reads return world coordinates. Writes store parent coordinates, then rebuild Transform
        /// and drop the cached bounding box.
        /// </summary>
        public Vect2 StartVertex
        {
            get
            {
                return GetStartVertex();
            }
            set
            {
                // The incoming value is given outside of this element's reference frames. It is brought
                // into MCS by transforming it through the pick stack built from all parent transforms,
                // because the local reference frames can change at any time.
                // EndVertex works the same way.
                TransformationStack2d transformationStack = new TransformationStack2d(TransformationStack2d.TransformationType.Pick);
                this.PushParentTransforms(transformationStack);
                this.mStart = transformationStack.Value.HomogeneTransform(value);
                UpdateGeometry(GeometryChange.Semantic);
                InvalidateBoundingBox();
            }
        }

        public Vect2 EndVertex
        {
            get
            {
                return GetEndVertex();
            }
            set
            {
                TransformationStack2d transformationStack = new TransformationStack2d(TransformationStack2d.TransformationType.Pick);
                this.PushParentTransforms(transformationStack);
                this.mEnd = transformationStack.Value.HomogeneTransform(value);
                UpdateGeometry(GeometryChange.Semantic);
                InvalidateBoundingBox();
            }
        }

        /// <summary>
        /// Built from the world-space vertices, so it reflects every parent transform at the moment
        /// of the call.
        /// </summary>
        public LineSegment2 Segment
        {
            get
            {
                return new LineSegment2(this.StartVertex, this.EndVertex);
            }
        }

        /// <summary>
        /// Builds its own render stack from the parent transforms instead of reading
        /// Drawing.RenderStack, so the result does not depend on what the shared stack holds at
        /// that moment.
        /// </summary>
        public override Vect2 GetStartVertex()
        {
            TransformationStack2d transformationStack = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
            PushParentTransforms(transformationStack);

            Vect2 startVertexWorld = transformationStack.Value.HomogeneTransform(mStart);
            return startVertexWorld;
        }

        public override Vect2 GetEndVertex()
        {
            TransformationStack2d transformationStack = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
            PushParentTransforms(transformationStack);

            Vect2 endVertexWorld = transformationStack.Value.HomogeneTransform(mEnd);
            return endVertexWorld;
        }

        /// <summary>
        /// Returns the stored vertex with no transform applied, the same value as
        /// StartVertexParent.
        /// </summary>
        public override Vect2 GetStartVertex_MCS()
        {
            return this.StartVertexParent;
        }

        public override Vect2 GetEndVertex_MCS()
        {
            return this.EndVertexParent;
        }

        // Direct access to the vertices in the parent's coordinate system.
        internal override Vect2 StartVertexParent { get { return mStart; } }
        internal override Vect2 EndVertexParent { get { return mEnd; } }

        #endregion

        #region Constructors

        /// <remarks>
        /// Used by BindingⓇ.
        /// </remarks>
        protected VisualLine(Guid pId) : base(pId)
        {
        }

        protected VisualLine(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
        {
            // A zero-length line is refused because UpdateGeometry would build its frame from a
            // zero direction and a zero perpendicular.
            if (pStart.ApproximateEquals(pEnd))
                throw new Exception("Line with zero length can't be created.");
            mStart = pStart;
            mEnd = pEnd;
            UpdateGeometry(GeometryChange.Semantic);
            // The frame is first built from the raw vertices, and pTransform is then applied on
            // top of it.
            this.ExecuteTransform(ref pTransform);
            // The two hotspots sit at the local points that map to the start and end vertex.
            this.AddHotSpot(new VisualHotSpot(new Vect2(0d,0d)));
            this.AddHotSpot(new VisualHotSpot(new Vect2(1d, 0d)));
        }

        #endregion

        #region Methods implementation

        // Set implementation.
        public override void Set(VisualDrawingElement pElement)
        {
            // The cast throws InvalidCastException when pElement is not a VisualLine; base state
            // is copied before the vertices.
            base.Set(pElement);
            VisualLine line = (VisualLine)pElement;
            mStart = line.mStart;
            mEnd = line.mEnd;
        }

        public override List<VisualCurve> Subdivide(Vect2 pPoint)
        {
            // pPoint is in world reference system. It is transformed through the pick stack,
            // which is expected to hold the transforms leading to this element.
            Vect2 pointWorld = Drawing.PickStack.Value.HomogeneTransform(pPoint); 

            // First successor:
            VisualLine successor1 = (VisualLine)Clone();
            // Both halves are clones, so they keep this line's resource and state. Only the
            // vertices are replaced, and UpdateGeometry rebuilds each frame.
            successor1.mStart = mStart;
            successor1.mEnd = pointWorld;
            successor1.UpdateGeometry(GeometryChange.Semantic);

            // Second successor:
            VisualLine successor2 = (VisualLine)Clone();
            successor2.mStart = pointWorld;
            successor2.mEnd = mEnd;
            successor2.UpdateGeometry(GeometryChange.Semantic);

            // The start half comes first; VisualPolyCurve.AddVertex relies on this order when it
            // inserts the halves.
            return new List<VisualCurve> { successor1, successor2 };
        }

        protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom)
        {
            // Appends exactly two world points, start then end. VisualPolyCurve drops the second
            // point of each non-final curve to join the chain.
            vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(mStart));
            vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(mEnd));
        }

        protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom, ref Matrix3x3 rt)
        {
            // Produces the same two points as the overload above.
            vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(mStart));
            vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(mEnd));
        }

        public override void DrawImpl(VisualDrawingDevice pDevice)
        {
            // Each vertex goes from parent space to world through the render stack, then to device
            // space through TransformToDevice.
            Vect2 pvStart = Drawing.RenderStack.Value.HomogeneTransform(mStart);
            pvStart = pDevice.TransformToDevice.HomogeneTransform(pvStart);
            Vect2 pvEnd = Drawing.RenderStack.Value.HomogeneTransform(mEnd);
            pvEnd = pDevice.TransformToDevice.HomogeneTransform(pvEnd);
            // The resource depends on selection, hover, grouping and selectability.
            // SelectPreviousResource must follow the draw so that later elements see the device's
            // earlier resource.
            pDevice.SelectResource(mResource, mIsSelected, mHovering, mIsGrouped, !mIsSelectable);
            pDevice.DrawLine(ref pvStart, ref pvEnd);
            pDevice.SelectPreviousResource();
        }

        // Transforms whole element based on info where does hit point lie.
        public override void Move(Vect2 pDv, Hit pHit)
        {
            Validator.Check(pHit, "pHit");
            // pDv is in parent coordinates, like mStart and mEnd. Example: for start (0,0), end
            // (4,0) and pDv (1,1), an Edge hit gives (1,1)-(5,1) and a StartGismo hit gives
            // (1,1)-(4,0). Other hit types leave the vertices as they are but still rebuild the
            // frame.
            Vect2 dv = pDv;
            switch (pHit.Type)
            {
                case Hit.Types.StartGismo:
                    mStart.Add(dv);
                    break;
                case Hit.Types.EndGismo:
                    mEnd.Add(dv);
                    break;
                case Hit.Types.Edge:
                    mStart.Add(dv);
                    mEnd.Add(dv);
                    break;
            }
            UpdateGeometry(GeometryChange.Semantic);
            InvalidateBoundingBox();
        }

        protected override SnapResult SnapImpl(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
        {
            Vect2 dv = InverseTransform.HomogeneTransform(pPoint);
            // We will snap to either start or end vertex, or any point on edge of this line.
            // dv is now in local coordinate system of this element.
            Vect2 startDv = new Vect2(0.0, 0.0);
            Vect2 endDv = new Vect2(1.0, 0.0);

            // Snap range converted to local units.
            PushParentTransforms(TransformationStack2d.TransformationType.Pick);

            // This element's inverse sits on top of the parent pick transforms, so (pSnapRange,0)
            // is scaled into local units. Translation is skipped because only a length is needed.
            // Example: with identity parents, a line of length 10 turns a range of 0.5 into 0.05.
            Drawing.PickStack.Push(ref mInvTransform);
            double responseRange = Vect2.GetLength(Drawing.PickStack.Value.AffineTransformWithoutTranslation(new Vect2(pSnapRange, 0d)));
            Drawing.PickStack.Pop();

            // Pops mirror the pushes above, leaving the shared pick stack as it was.
            PopParentTransforms(TransformationStack2d.TransformationType.Pick);


            
            // The start vertex wins over the end, and the end over the edge. Every result goes
            // back through Transform, so Location is in parent coordinates.
            if (Vect2.Distance(startDv, dv) < responseRange)
                return new SnapResult(mId, SnapType.Vertex, this.Transform.HomogeneTransform(startDv));
            if (Vect2.Distance(endDv, dv) < responseRange)
                return new SnapResult(mId, SnapType.Vertex, this.Transform.HomogeneTransform(endDv));
            // An edge snap lands on the foot of the perpendicular, (dv.x, 0). Points past either
            // end fail the 0<x<1 test.
            if (Math.Abs(dv.y) < responseRange && dv.x > 0.0 && dv.x < 1.0)
                return new SnapResult(mId, SnapType.Edge, this.Transform.HomogeneTransform(new Vect2(dv.x, 0.0)));
            return SnapResult.Null;
        }

        protected override bool SnapImpl(Line2 pLine, Vect2 pTarget, double pSnapRange, ref Vect2 pSnapPoint)
        {
            // As we are communicating in MCS, we must at least understand inverse transform from MCS to parent. Parent can (and will be told) change.
            PushParentTransforms(TransformationStack2d.TransformationType.Pick);

            // This makes the difference in transformation of snap range.
            double responseRange = Vect2.GetLength(Drawing.PickStack.Value.AffineTransformWithoutTranslation(new Vect2(pSnapRange, 0d)));
            
            // The intersection below uses mStart and mEnd in parent space, which is why only the
            // parent transforms scale the range and this element's inverse does not.
            PopParentTransforms(TransformationStack2d.TransformationType.Pick);

            Line2 tmpLine = new Line2(pTarget, pLine.DirectionVector);
            Intersection intersection = IntersectionUtil.Intersect(new LineSegment2(mStart, mEnd), tmpLine);
            if (intersection.IntersectionType == IntersectionType.Point)
            {
                Vect2 point = intersection.GetVect2();
                double t;
                // t is the signed offset of the intersection from pTarget, counted in direction
                // vectors. It is taken from x unless x is near zero. Example: target (0,0),
                // direction (2,0) and intersection (1,0) give t 0.5.
                Vect2 deltaV = point - pTarget;
                if (!ApproximateComparer.Default.IsZero(tmpLine.DirectionVector.x))
                    t = deltaV.x / tmpLine.DirectionVector.x;
                else
                    t = deltaV.y / tmpLine.DirectionVector.y;
                // pSnapPoint is written whenever a single intersection exists, even when the range
                // test then fails.
                pSnapPoint = point;
                if (Math.Abs(t) < responseRange)
                    return true;
            }
            // Any intersection type other than a single point returns false and leaves pSnapPoint
            // untouched.
            return false;
        }

        protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice)
        {
            // Maps the device point into the local frame through the device-to-world transform and
            // the current pick stack. The 3-unit device tolerance is converted the same way, so
            // the hit area keeps the same size on screen at any zoom.
            Matrix3x3 fullTransformation = pDevice.TransformToWorld * Drawing.PickStack.Value;
            Vect2 dv = fullTransformation.HomogeneTransform(pPoint);
            double responseRange = Vect2.GetLength(fullTransformation.AffineTransformWithoutTranslation(new Vect2(3d, 0d)));
            // The start gismo wins over the end and the end over the edge. The result is null when
            // nothing lies within range.
            Hit hit = null;
            if (Vect2.Distance(new Vect2(0.0, 0.0), dv) < responseRange)
            {
                hit = new Hit(this, Hit.Types.StartGismo);
            }
            if (Vect2.Distance(new Vect2(1.0, 0.0), dv) < responseRange && hit == null)
            {
                hit = new Hit(this, Hit.Types.EndGismo);
            }
            if (Math.Abs(dv.y) < responseRange && dv.x > 0.0 && dv.x < 1.0 && hit == null)
            {
                hit = new Hit(this, Hit.Types.Edge);
            }
            return hit;
        }

        protected sealed override void UpdateGeometry(GeometryChange pGeometryChange)
        {
            switch (pGeometryChange)
            {
                case GeometryChange.Semantic:
                    // Start and end are updated. Direction is updated.
                    Vect2 dv = mEnd - mStart;
                    // The perpendicular has the same length as the direction, so the frame scales
                    // both axes equally. Example: dv (2,0) gives pv2 (0,-2); dv (0,3) takes the
                    // second branch and gives (-3,0).
                    Vect2 pv2 = !ApproximateComparer.Default.IsZero(dv.x) ?  new Vect2(dv.y, -dv.x) : new Vect2(-dv.y, dv.x);
                    // Local (0,0) maps to mStart and local (1,0) to mEnd.
                    Transform = Matrix3x3.CreateTransform(dv, pv2, mStart);
                    break;
                case GeometryChange.Transform:
                    // The reverse step reads the start from the translation entries and the end as
                    // the start plus the first axis.
                    this.mStart.x = this.Transform.m31;
                    this.mStart.y = this.Transform.m32;
                    this.mEnd.x = mStart.x + Transform.m11;
                    this.mEnd.y = mStart.y + Transform.m12;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("pGeometryChange", "This change in geometry is not defined for VisualLine: " + pGeometryChange.ToString());
            }
        }

        protected override void RecalculateBoundingBoxImpl()
        {
            // An axis-aligned box in world space spanning both transformed vertices.
            Vect2 pvStart = Drawing.RenderStack.Value.HomogeneTransform(mStart);
            Vect2 pvEnd = Drawing.RenderStack.Value.HomogeneTransform(mEnd);

            Vect2 bottomLeft = Vect2.MinCoords(pvStart, pvEnd);
            Vect2 topRight = Vect2.MaxCoords(pvStart, pvEnd);
            mBoundingBox = new AABB2(bottomLeft, topRight);
        }

        public override XmlNode RenderSvg(XmlDocument pDocument)
        {
            Matrix3x3 fullTransform = Drawing.RenderStack.Value;
            Vect2 pv1 = fullTransform.HomogeneTransform(mStart);
            Vect2 pv2 = fullTransform.HomogeneTransform(mEnd);
            // Writes world coordinates with a fixed style string: stroke width 1 and colour
            // rgb(0,0,0).
            var result = pDocument.CreateElement("line");
            result.AddAttribute("x1", pv1.x);
            result.AddAttribute("y1", pv1.y);
            result.AddAttribute("x2", pv2.x);
            result.AddAttribute("y2", pv2.y);
            result.AddAttribute("style", String.Format("stroke-width:{0};stroke:rgb({1},{2},{3});", 1, 0, 0, 0));
            return result;
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }

        public override void Accept(IVisualDrawingVisitor visitor)
        {
            // Double dispatch, so the visitor's VisualLine overload runs.
            visitor.Visit(this);
        }
    }
}
