using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager.GridObjects.Subdivision;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.ProductModeling;

namespace Welnevan.GridManager.GridObjects
{
    /// <summary>
    /// A curved segment between two net nodes. For the straight-line graph algorithms it is walked
    /// as a chain of subdivision segments, whose inner nodes run from the arc start to its end.
    /// </summary>
    public class ArcSegment : Segment
    {
        protected internal Arc mArc;

        private List<ArcSubdivisionNode> _subdivisionNodes = new List<ArcSubdivisionNode>();
        private List<ArcSubdivisionSegment> _subdivisionSegments = new List<ArcSubdivisionSegment>();

        public ArcSegment()
        {
        }

        protected internal ArcSegment(GridPolygon pOwnerPolygon, NetNode pStartNetNode, NetNode pEndNetNode, Arc pArc)
            : base(pOwnerPolygon, pStartNetNode, pEndNetNode)
        {
            mArc = pArc;
        }

        public override GMEntities EntityType
        {
            get { return GMEntities.ArcSegments; }
        }

        public Arc Arc
        {
            get { return mArc; }
        }

        /// <summary>
        /// The end node lying on the arc's start point.
        /// </summary>
        public NetNode ArcStartNetNode
        {
            get { return StartNetNode.Position.ApproximateEquals(mArc.StartVect) ? StartNetNode : EndNetNode; }
        }

        public NetNode ArcEndNetNode
        {
            get { return ArcStartNetNode == StartNetNode ? EndNetNode : StartNetNode; }
        }

        /// <summary>
        /// The inner subdivision nodes, from the arc start towards its end.
        /// </summary>
        public IEnumerable<ArcSubdivisionNode> SubdivisionNodes
        {
            get { return _subdivisionNodes; }
        }

        /// <summary>
        /// The straight pieces from the arc start node to the arc end node.
        /// </summary>
        public IEnumerable<ArcSubdivisionSegment> SubdivisionSegments
        {
            get { return _subdivisionSegments; }
        }

        public override IBoundedCurve2 RepresentingGeometric
        {
            get { return mArc; }
        }

        public override double Length
        {
            get { return System.Math.Abs(mArc.SweepAngle) * mArc.Radius; }
        }

        public override Intersection Intersect(Segment pOther)
        {
            return pOther.Intersect(mArc);
        }

        public override Intersection Intersect(Arc pArc)
        {
            return IntersectionUtil.Intersect(mArc, pArc);
        }

        public override Intersection Intersect(LineSegment2 pLs2)
        {
            ApproximateComparer approx = OwnerGroup.Apx;
            return IntersectionUtil.Intersect(mArc, pLs2, ref approx);
        }

        /// <summary>
        /// After registration the arc is cut into pieces no shorter than the configured minimal
        /// length; the pieces are joined to the end nodes and kept by the owner polygon.
        /// </summary>
        public override GridObject PostConstruct()
        {
            base.PostConstruct();
            CreateSubdivision();
            return this;
        }

        private void CreateSubdivision()
        {
            int count = mArc.GetSegmentationCountByMinimalLength(ObjectFactory.MinimalArcSubdivisionSegmentLength);
            List<Arc> pieces = mArc.Subdivide(count);

            IVertex2 previous = ArcStartNetNode;
            for (int i = 0; i < pieces.Count; i++)
            {
                IVertex2 next;
                if (i == pieces.Count - 1)
                {
                    next = ArcEndNetNode;
                }
                else
                {
                    var node = ObjectFactory.CreateArcSubdivisionNode(this, pieces[i].EndVect);
                    _subdivisionNodes.Add(node);
                    mOwnerPolygon.mSubdivisionNodes.Add(node);
                    next = node;
                }

                var piece = ObjectFactory.CreateArcSubdivisionSegment(this, previous, next);
                _subdivisionSegments.Add(piece);
                mOwnerPolygon.mSubdivisionSegments.Add(piece);
                LinkPiece(piece, previous);
                LinkPiece(piece, next);
                previous = next;
            }
        }

        private static void LinkPiece(ArcSubdivisionSegment piece, IVertex2 vertex)
        {
            var netNode = vertex as NetNode;
            if (netNode != null)
            {
                netNode.JoinSubdivisionSegment(piece);
                return;
            }

            var node = (ArcSubdivisionNode)vertex;
            if (node.Segment1 == null)
                node.Segment1 = piece;
            else
                node.Segment2 = piece;
        }

        /// <summary>
        /// The subdivision pieces and nodes leave with the arc.
        /// </summary>
        public override void Remove()
        {
            ArcStartNetNode.DetachSubdivisionSegmentOf(this);
            ArcEndNetNode.DetachSubdivisionSegmentOf(this);
            foreach (var piece in _subdivisionSegments)
            {
                mOwnerPolygon.mSubdivisionSegments.Remove(piece);
                piece.Remove();
            }
            foreach (var node in _subdivisionNodes)
            {
                mOwnerPolygon.mSubdivisionNodes.Remove(node);
                node.Remove();
            }
            _subdivisionSegments.Clear();
            _subdivisionNodes.Clear();
            base.Remove();
        }

        public override string ToString()
        {
            return string.Format("[ArcSegment {0} -> {1}]", StartNetNode.Position, EndNetNode.Position);
        }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            var o = (ArcSegment)other;
            o.mArc = (Arc)mArc.Clone();
            o._subdivisionNodes = _subdivisionNodes.Select(ctx.Duplicate).ToList();
            o._subdivisionSegments = _subdivisionSegments.Select(ctx.Duplicate).ToList();
        }
    }
}
