/*
 * Abstract edge of a grid polygon running between a start and an end net node. Its endpoints are
 * exposed both as geometric vertices (IEdge2) and as graph vertices (IGraphEdge), and the segment
 * links to an owning chain and to left and right chain sections. Subclasses provide intersection
 * tests and the representing curve. Duplication maps the nodes and chain links through the
 * duplication context.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using VisualDrawing;

using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;
using Welnevan.GridManager.ViewManagement;

#endregion

namespace Welnevan.GridManager.GridObjects
{
    public abstract class Segment : GridPolygonObject, IEdge2
    {
        #region Construction

        /// <summary>
        /// Used for duplication; CopyTo fills the nodes and links afterwards.
        /// </summary>
        protected Segment()
        {
        }

        public NetNode StartNetNode { get; private set; }
        public NetNode EndNetNode { get; private set; }

        #endregion

        #region Polygon Segments
        protected Segment(GridPolygon pOwnerPolygon, NetNode pStartNetNode, NetNode pEndNetNode) 
            : base(pOwnerPolygon) 
        {
            StartNetNode = pStartNetNode;
            EndNetNode = pEndNetNode;
        }

        /// <summary>
        /// Any side other than Left returns the right section.
        /// </summary>
        public ChainSection GetChainSection(Side side)
        {
            return side == Side.Left ? LeftChainSection : RightChainSection;
        }

        public SegmentChain Chain
        {
            get;
            internal set;
        }

        public ChainSection LeftChainSection { get; internal set; }

        public ChainSection RightChainSection { get; internal set; }

        public Vect2 Start
        {
            get { return StartNetNode.Position; }
        }

        public Vect2 End
        {
            get { return EndNetNode.Position; }
        }

        /// <summary>
        /// Given one endpoint, TopologyUtils returns the other endpoint of this edge.
        /// </summary>
        public NetNode GetOppositeNetNode(NetNode pNetNode)
        {
            return TopologyUtils.OppositeVertex<NetNode>(this, pNetNode);
        }

        /// <summary>
        /// Swaps only the two node references, so Start and End swap while Length stays the same.
        /// </summary>
        protected internal virtual void FlipVertexOrder()
        {
            NetNode tmpnn = StartNetNode;
            StartNetNode = EndNetNode;
            EndNetNode = tmpnn;
        }

        /// <summary>
        /// Adding a segment asks for net components, dimensions, infills and bay handles in both
        /// directions to be synchronized.
        /// </summary>
        protected internal override GMEntities ObjectsToSynchronizeOnAdd
        {
            get
            {
                return GMEntities.VerticalNetComponents | GMEntities.HorizontalNetComponents
                    | GMEntities.OverallDimensions | GMEntities.DetailedDimensions | GMEntities.Infills
                    | GMEntities.HorizontalBayHandles | GMEntities.VerticalBayHandles;
            }
        }

        #endregion

        #region Topology
        #region IVertex2 Members
        public IVertex2 StartVertex
        {
            get { return StartNetNode; }
        }

        public IVertex2 EndVertex
        {
            get { return EndNetNode; }
        }
        #endregion

        #region IEdge Members
        /// <summary>
        /// The explicit graph-interface endpoints return the same nodes as StartVertex and
        /// EndVertex.
        /// </summary>
        IGraphVertex IGraphEdge.StartVertex
        {
            get { return this.StartNetNode; }
        }

        IGraphVertex IGraphEdge.EndVertex
        {
            get { return this.EndNetNode; }
        }
        #endregion
        #endregion

        #region Straights
        #region Intersections
        public abstract Intersection Intersect(Segment pOther);
        public abstract Intersection Intersect(Arc pArc);
        public abstract Intersection Intersect(LineSegment2 pLs2);

        #endregion

        public abstract IBoundedCurve2 RepresentingGeometric
        {
            get;
        }

        public virtual bool IsContourSegment
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Straight distance between the endpoints; for example, (0,0) to (3,4) gives 5. Subclasses
        /// may override this.
        /// </summary>
        public virtual double Length
        {
            get { return Vect2.Distance(this.Start, this.End); }
        }

        #region Duplication stuff


        /// <summary>
        /// The endpoint nodes are always mapped through the context. Chain links that are null stay
        /// null on the copy.
        /// </summary>
        public override void CopyTo(ProjectElement other, DuplicationContext ctx) {
            base.CopyTo(other, ctx);
            var duplicate = (Segment)other;

            var dupl_ownerGG = ctx.FindClone<GridPolygonGroup>(OwnerGroup);
            duplicate.StartNetNode = ctx.Duplicate(StartNetNode);
            duplicate.EndNetNode = ctx.Duplicate(EndNetNode);
            if (Chain != null)
                duplicate.Chain = ctx.Duplicate(Chain);
            if (LeftChainSection != null)
                duplicate.LeftChainSection = ctx.Duplicate(LeftChainSection);
            if (RightChainSection != null)
                duplicate.RightChainSection = ctx.Duplicate(RightChainSection);
        }

    

    #endregion
    }
}
