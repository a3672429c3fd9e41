/*
 * A composite element owns an ordered chain of curves stored in its own local frame, where one
 * curve's end is meant to meet the next curve's start. Its Transform places the whole chain in the
 * parent. Drawing, segmentation and hotspot snapping push that transform, or its inverse, on
 * Drawing's shared stacks, let each curve work, and pop it afterwards. Picking reports which curve
 * was hit through Hit.Parameters, indexed by HitPoint and CurveIndex. AddVertex, RemoveVertex and
 * Move read those parameters back to split, drop or drag the right curve, keeping neighbouring
 * curves joined. The bounding box is rebuilt as the union of the curves' boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using VisualDrawing.Graphics;

namespace VisualDrawing.Elements
{
    /// <summary>
    /// This class represents polyline like drawing primitives.
    /// Owns its primitives.
    /// </summary>
    public abstract class VisualPolyCurve : VisualDrawingElement
    {
        #region Constants

        /// <summary>
        /// Text returned by ToString.
        /// </summary>
        protected const string Name = "PolyCurve";

        //Edges are hit with {point,curve index} point in MCS.
        internal const int HitPoint = 0;
        /// <summary>
        /// Parameters slot 1 holds the hit curve's position in mCurves as an Int32. Slot 0 holds
        /// the point that was passed to PickImpl.
        /// </summary>
        internal const int CurveIndex = 1;
        #endregion

        #region Fields

        /// <summary>
        /// Curves in chain order. Only the full constructor creates the list; after the id-only
        /// constructor it stays null until Set assigns a copy.
        /// </summary>
        protected List<VisualCurve> mCurves;

        #endregion

        #region Properties

        public int CurveCount
        {
            get
            {
                return mCurves.Count;
            }
        }

        public IEnumerable<VisualCurve> Curves
        {
            get
            {
                // Exposes the live list, so enumerating it while the chain is edited throws.
                return mCurves;
            }
        }

        public VisualCurve this[Int32 index]
        {
            get
            {
                // Valid indexes run from 0 to CurveCount-1. Anything else, including any index on
                // an empty list, throws ArgumentException.
                if (index < 0 || index > mCurves.Count - 1)
                    throw new ArgumentException("This curve doesn't exist.");

                if (mCurves.Count > 0) return mCurves[index];
                return null;
            }
        }

        public override bool IsPrimitive{ get { return false; } }

        public override VisualDrawingDatabase OwnerDrawing
        {
            get
            {
                return base.OwnerDrawing;
            }
            set
            {
                // The value is passed on to every owned curve, so the children belong to the same
                // drawing as the chain.
                base.OwnerDrawing = value;
                foreach (var curve in mCurves)
                {
                    curve.OwnerDrawing = value;
                }
            }
        }

        public override bool IsSelectable
        {
            get
            {
                return base.IsSelectable;
            }
            set
            {
                // The value is passed on to every owned curve.
                base.IsSelectable = value;
                foreach (var curve in mCurves)
                {
                    curve.IsSelectable = value;
                }
            }
        }
        #endregion

        #region Constructors

        protected VisualPolyCurve(Guid pId) : base(pId)
        {
        }

        protected VisualPolyCurve(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
        {
            // The resource is validated as a pen before the curve list is created.
            VisualValidator.CheckPen(pRsc, "pRsc");
            mCurves = new List<VisualCurve>();
        }
        #endregion
        
        #region Methods implementation

        public void AddVertex(Hit pHit)
        {
            // Needs an Edge hit as built by PickImpl, which carries the curve index and the hit
            // point.
            Validator.Check(pHit, "pHit");
            if (pHit.Type != Hit.Types.Edge)
                throw new ArgumentException("pHit.Type must be Edge for VertexAddition.");
            int index = (Int32)pHit.Parameters[CurveIndex];
            VisualCurve curveHit = mCurves[index];
            // Pushing this element's inverse lets the curve's Subdivide bring the point into the
            // local frame the curves use.
            Drawing.PickStack.Push(ref mInvTransform);
            // Get successors from curve being interested for the adding vertex to.
            List<VisualCurve> splittedCurves = curveHit.Subdivide((Vect2)pHit.Parameters[VisualPolyCurve.HitPoint]);
            Drawing.PickStack.Pop();
            // Example: with [A,B,C] and a hit on B, removing B gives [A,C], inserting B2 gives
            // [A,B2,C], and inserting B1 at the same index gives [A,B1,B2,C].
            mCurves.RemoveAt(index);
            mCurves.Insert(index, splittedCurves[1]);
            this.CheckChildAtAdd(splittedCurves[1]);
            mCurves.Insert(index, splittedCurves[0]);
            this.CheckChildAtAdd(splittedCurves[0]);
            InvalidateBoundingBox();
        }

        public bool RemoveVertex(Hit pHit)
        {
            // With fewer than two curves it returns false before pHit is checked, so even a null
            // hit returns false there.
            if (mCurves.Count < 2) return false;
            Validator.Check(pHit, "pHit");
            if (pHit.Type != Hit.Types.StartGismo && pHit.Type != Hit.Types.EndGismo)
                throw new ArgumentException("pHit.Type must be StartGismo or EndGismo for VertexDeletion.");
            Int32 index = (Int32)pHit.Parameters[CurveIndex];
            VisualCurve representant = mCurves[index];
            switch (pHit.Type)
            {
                case Hit.Types.StartGismo:
                    if (index == 0)
                    {
                        // Removing the first curve moves the chain's start to that curve's end.
                        mCurves.RemoveAt(0);
                    }
                    else
                    {
                        // Don't change representant's position.
                        Vect2 translate = mCurves[index - 1].StartVertexParent - mCurves[index - 1].EndVertexParent;
                        mCurves.RemoveAt(index - 1);
                        representant.Move(translate, new Hit(representant, Hit.Types.StartGismo));
                    }
                    break;
                case Hit.Types.EndGismo:
                    // PickImpl reports EndGismo only for the last curve, so for its hits this
                    // drops the chain's final vertex.
                    mCurves.RemoveAt(index);
                    break;
            }
            InvalidateBoundingBox();
            return true;
        }

        public void AddStartingCurve(VisualCurve pCurve)
        {
            Validator.Check(pCurve, "pCurve");
            // A curve already in the chain is rejected, so no curve is owned twice.
            if (mCurves.Contains(pCurve))
                throw new ArgumentException("This curve is already part of polycurve.");
            mCurves.Insert(0, pCurve);
            this.CheckChildAtAdd(pCurve);
            // After it is attached, the curve is transformed by this element's inverse so that its
            // coordinates land in the local frame the other curves use.
            pCurve.ExecuteTransform(ref mInvTransform);
            InvalidateBoundingBox();
        }

        public bool RemoveStartingCurve()
        {
            // At least one curve is always kept.
            if (mCurves.Count > 1)
            {
                mCurves.RemoveAt(0);
                return true;
            }
            return false;
        }
        
        public void AddEndingCurve(VisualCurve pCurve)
        {
            Validator.Check(pCurve, "pCurve");
            if (mCurves.Contains(pCurve))
                throw new ArgumentException("This curve is already part of polycurve.");
            mCurves.Add(pCurve);
            this.CheckChildAtAdd(pCurve);
            pCurve.ExecuteTransform(ref mInvTransform);
            InvalidateBoundingBox();
        }

        public bool RemoveEndingCurve(bool keepAtLeastOne = true)
        {
            // With keepAtLeastOne false the last curve can go too. On an empty list RemoveAt(-1)
            // then throws ArgumentOutOfRangeException.
            if (!keepAtLeastOne || mCurves.Count > 1)
            {
                mCurves.RemoveAt(mCurves.Count - 1);
                return true;
            }
            return false;
        }
        
        // Set implementation.
        public override void Set(VisualDrawingElement pElement)
        {
            base.Set(pElement);
            // The cast throws when pElement is not a VisualPolyCurve.
            VisualPolyCurve pCurve = (VisualPolyCurve)pElement;
            // The curves are copied rather than shared, and each copy is re-parented to this
            // element.
            mCurves = VisualShape.Copy(pCurve.mCurves);
            foreach (var curve in mCurves)
            {
                curve.Parent = this;
            }
        }

        public override void DrawImpl(VisualDrawingDevice pDevice)
        {
            // The curves are stored in local coordinates, so this element's transform must be on
            // the render stack while they draw.
            Drawing.RenderStack.Push(ref mTransform);
            foreach (VisualCurve curve in mCurves)
                curve.Draw(pDevice);
            Drawing.RenderStack.Pop();
        }

        protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom)
        {
            Drawing.RenderStack.Push(ref mTransform);
            // Every curve but the last drops its final point because the next curve starts there.
            // Example: A (p0 to p1) and B (p1 to p2) yield p0, p1, p2. An empty list throws at
            // index -1.
            for (Int32 i = 0; i < mCurves.Count - 1; i++)
            {
                mCurves[i].CollectSegmentation(vertices, pDeviceZoom);
                vertices.RemoveAt(vertices.Count - 1);
            }
            mCurves[mCurves.Count - 1].CollectSegmentation(vertices, pDeviceZoom);
            Drawing.RenderStack.Pop();
        }

        protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom, ref Matrix3x3 rt)
        {
            Drawing.RenderStack.Push(ref mTransform);
            // rt is pushed on top of this element's transform, and both are popped in reverse
            // order.
            Drawing.RenderStack.Push(ref rt);
            for (Int32 i = 0; i < mCurves.Count - 1; i++)
            {
                mCurves[i].CollectSegmentation(vertices, pDeviceZoom);
                vertices.RemoveAt(vertices.Count - 1);
            }
            mCurves[mCurves.Count - 1].CollectSegmentation(vertices, pDeviceZoom);
            Drawing.RenderStack.Pop();
            Drawing.RenderStack.Pop();
        }

        // Transforms whole element based on info where does hit point lie.
        public override void Move(Vect2 pdv, Hit pHit)
        {
            Validator.Check(pHit, "pHit");
            switch (pHit.Type)
            {
                case Hit.Types.Edge:
                    // Moves the whole chain at once, because the curves live in the local frame
                    // that Transform places.
                    Transform *= Matrix3x3.CreateTranslation(pdv);
                    break;
                case Hit.Types.StartGismo:
                    {
                        // The offset is turned into a local vector without translation, since only
                        // the displacement matters.
                        Vect2 dv = this.InverseTransform.AffineTransformWithoutTranslation(pdv);
                        var curveIndex = (Int32)pHit.Parameters[VisualPolyCurve.CurveIndex];
                        VisualCurve curve = mCurves[curveIndex];
                        curve.Move(dv, new Hit(curve, Hit.Types.StartGismo));
                        // The previous curve's end moves by the same amount, so the shared vertex
                        // stays joined.
                        if (curveIndex > 0)//Our one before curve is changed to.
                        {
                            VisualCurve previous = mCurves[curveIndex - 1];
                            previous.Move(dv, new Hit(previous, Hit.Types.EndGismo));
                        }
                    }
                    break;
                case Hit.Types.EndGismo:
                    {
                        Vect2 dv = this.InverseTransform.AffineTransformWithoutTranslation(pdv);
                        var curveIndex = (Int32)pHit.Parameters[VisualPolyCurve.CurveIndex];
                        VisualCurve curve = mCurves[curveIndex];
                        // Only this curve's end moves; no following curve is adjusted.
                        curve.Move(dv, new Hit(curve, Hit.Types.EndGismo));
                    }
                    break;
            }
            InvalidateBoundingBox();
        }

        protected override SnapResult SnapImpl(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
        {
            //We just use subelements.
            foreach (VisualCurve curve in mCurves)
            {
                // The point is mapped into the local frame for the curves. The first curve with a
                // result wins, and its location is mapped back to parent coordinates.
                SnapResult result = curve.Snap(this.InverseTransform.HomogeneTransform(pPoint), pSnapRange, pDevice);
                if (result.Type != SnapType.Null)
                {
                    result.Location = this.Transform.HomogeneTransform(result.Location);
                    return result;
                }
            }
            return SnapResult.Null;
        }

        protected override bool SnapImpl(Line2 pLine, Vect2 pTarget, double pSnapRange, ref Vect2 pSnapPoint)
        {
            // Line snapping is not offered for a poly curve.
            return false;
        }

        public override SnapResult SnapHotSpotsImpl(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
        {
            // We need to apply local transform.
            Drawing.PickStack.Push(ref mInvTransform);
            Drawing.RenderStack.Push(ref mTransform);
            
            // This element's own hotspots are tried first, then each curve in order; the first
            // non-null result wins.
            SnapResult result = SnapHotSpotsImplCore(pPoint, pSnapRange);
           
            // Now its curves.
            if (result.IsNull)
            {
                foreach (var curve in mCurves)
                {
                    result =  curve.SnapHotSpotsImpl(pPoint, pSnapRange, pDevice);
                    if (result.IsNotNull)
                        break;
                }
            }
            
            // Pops in reverse push order restore both shared stacks.
            Drawing.RenderStack.Pop();
            Drawing.PickStack.Pop();

            return result;
        }

        protected override void SelectComponents(bool pVal)
        {
            foreach (var curve in mCurves)
                curve.Select(pVal);
        }

        protected override void HoverComponents(bool pVal)
        {
            foreach (var curve in mCurves)
                curve.Hover(pVal);
        }

        protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice)
        {
            // The first hit that is accepted ends the loop. A non-last curve's EndGismo is passed
            // over because the next curve starts at the same point and reports it as its
            // StartGismo. Each hit names the curve and carries pPoint and the index, and this
            // element is pushed onto its Trace.
            int curveIndex = 0;
            Hit hit = null;
            foreach (var curve in mCurves)
            {
                Hit subHit = curve.Pick(pPoint, pDevice);
                if (subHit != null)
                {
                    if (subHit.Type == Hit.Types.Edge)
                    {
                        hit = new Hit(curve, Hit.Types.Edge, pPoint, curveIndex);
                        hit.Trace.Push(this);
                        break;
                    }

                    if (subHit.Type == Hit.Types.StartGismo)
                    {
                        hit = new Hit(curve, Hit.Types.StartGismo, pPoint, curveIndex);
                        hit.Trace.Push(this);
                        break;
                    }

                    if (subHit.Type == Hit.Types.EndGismo && curveIndex == mCurves.Count - 1)
                    {
                        hit = new Hit(curve, Hit.Types.EndGismo, pPoint, curveIndex);
                        hit.Trace.Push(this);
                        break;
                    }
                }
                curveIndex++;
            }
            return hit;
        }

        protected internal override void InvalidateBoundingBox(Boolean pGoUp)
        {
            // Children are invalidated with pGoUp false; the upward pass is left to this element's
            // base call.
            base.InvalidateBoundingBox(pGoUp);
            foreach (VisualCurve curve in mCurves)
                curve.InvalidateBoundingBox(false);
        }

        protected override void RecalculateBoundingBoxImpl()
        {
            AABB2[] boxes = new AABB2[mCurves.Count];
            for (Int32 i = 0; i < mCurves.Count; i++)
                boxes[i] = mCurves[i].BoundingBox;
            // The box is the union of all the curve boxes.
            mBoundingBox = AABB2.Union(boxes);
        }

        #endregion
        
        public override void Accept(IVisualDrawingVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            return Name;
        }

        internal override void DebugUtilCheckParentLinks()
        {
            // Debug check that each owned curve points back to this element as its parent.
            foreach (var curve in mCurves)
                if (curve.Parent == null) throw new Exception("Parent reference is not set.");
                else if (curve.Parent != this) throw new Exception("Parent reference is not correct.");
        }
    }
}
