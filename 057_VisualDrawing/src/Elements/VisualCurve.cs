/*
 * Abstract base for drawing elements that are 2d curves. Each subclass supplies its start and end
 * vertices, both through public getters and through internal parent-frame properties, plus a
 * Subdivide that splits the curve at a point. The base adds a start-to-end segment built from
 * those vertices, marks every curve as primitive, checks the graphics resource as a pen on
 * construction, and routes visitors to the curve overload.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using VisualDrawing.Graphics;

namespace VisualDrawing.Elements
{
    /// <summary>
    /// This base class merges all 2d curve implementations.
    /// </summary>
    public abstract class VisualCurve : VisualDrawingElement
    {
        private int mDivisionPointCount;

        public abstract Vect2 GetStartVertex();
        public abstract Vect2 GetEndVertex();
        public abstract Vect2 GetStartVertex_MCS();
        public abstract Vect2 GetEndVertex_MCS();

        internal abstract Vect2 StartVertexParent { get; }
        internal abstract Vect2 EndVertexParent { get; }

        public abstract List<VisualCurve> Subdivide(Vect2 pPoint);

        #region Curve specific properties

        /// <summary>
        /// The number of points to which this curve gets flattened. 
        /// </summary>
        public int DivisionPointCount
        {
            get { return mDivisionPointCount; }
            set
            {
                if (mDivisionPointCount < 0)
                {
                    throw new ArgumentException("DivisionPointCount must be greater than zero.");
                }
                mDivisionPointCount = value;
            }
        }

        /// <summary>
        /// A general access to the start and endpoint of a curve.
        /// </summary>
        public LineSegment2 BaseSegment
        {
            get
            {
                // Built fresh from GetStartVertex and GetEndVertex on every read, so it always
                // follows the current transformed end points.
                return new LineSegment2(GetStartVertex(), GetEndVertex());
            }
        }
        #endregion

        public override bool IsPrimitive
        {
            get { return true; }
        }

        protected VisualCurve(Guid pId) : base(pId) { }

        internal VisualCurve(Guid pId,
                             Guid pLayerId,
                             int pDrawingPriority,
                             VisualDrawingElement pParent,
                             Matrix3x3 pTransform,
                             VisualGraphicsResource pRsc)
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
        {
            // Runs after the base constructor has taken the same arguments, so construction fails
            // here only after the base state is set.
            VisualValidator.CheckPen(pRsc, "pRsc");
        }

        public override void Set(VisualDrawingElement pElement)
        {
            base.Set(pElement);
            // The cast throws InvalidCastException when pElement is not a VisualCurve, after
            // base.Set has already run.
            VisualCurve t = (VisualCurve)pElement;
        }

        public override void Accept(IVisualDrawingVisitor visitor)
        {
            // The call binds to the visitor's overload for the static type VisualCurve, so
            // subclasses without their own Accept are visited as curves.
            visitor.Visit(this);
        }      
    }
}
