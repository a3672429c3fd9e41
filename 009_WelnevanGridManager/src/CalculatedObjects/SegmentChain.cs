using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.GridManager.CalculatedObjects
{
    /// <summary>
    /// Consecutive segments of one polygon that lie on one continuous curve, with their nodes in
    /// order along the curve: segment i joins node i to node i+1. Each side of the chain is cut
    /// into chain sections at the nodes where another segment leaves on that side.
    /// </summary>
    public class SegmentChain : GridObject, IEnumerable<Segment>
    {
        /// <summary>
        /// For a chain on the polygon contour: the side, seen along the chain, that lies inside the
        /// polygon.
        /// </summary>
        public class ChainContourData
        {
            public Side InnerSideCCW { get; internal set; }
        }

        private List<NetNode> _nodes = new List<NetNode>();
        private List<Segment> _segments = new List<Segment>();
        private List<ChainSection> _leftSections = new List<ChainSection>();
        private List<ChainSection> _rightSections = new List<ChainSection>();
        private HashSet<Side> _innerSides = new HashSet<Side>();

        public SegmentChain()
        {
        }

        public SegmentChain(IBoundedCurve2 curve, IEnumerable<NetNode> nodes, IEnumerable<Segment> segments)
            : base(nodes.First().OwnerGroup)
        {
            Curve = curve;
            _nodes.AddRange(nodes);
            _segments.AddRange(segments);
            PostConstruct();
        }

        public IBoundedCurve2 Curve { get; private set; }

        public IEnumerable<NetNode> Nodes
        {
            get { return _nodes; }
        }

        public IEnumerable<Segment> Segments
        {
            get { return _segments; }
        }

        public int NodeCount
        {
            get { return _nodes.Count; }
        }

        public int SegmentCount
        {
            get { return _segments.Count; }
        }

        public override GMEntities EntityType
        {
            get { return GMEntities.SegmentChains; }
        }

        /// <summary>
        /// Set only when exactly one side of the chain lies inside a polygon; a chain shared by two
        /// polygons, or an inner one, has none.
        /// </summary>
        public ChainContourData ContourData
        {
            get { return _innerSides.Count == 1 ? new ChainContourData { InnerSideCCW = _innerSides.First() } : null; }
        }

        public bool IsContour
        {
            get { return ContourData != null; }
        }

        public NetNode GetNode(int index)
        {
            return _nodes[index];
        }

        public Segment GetSegment(int index)
        {
            return _segments[index];
        }

        public IEnumerable<ChainSection> GetChainSections(Side side)
        {
            return side == Side.Left ? _leftSections : _rightSections;
        }

        public override GridObject PostConstruct()
        {
            foreach (Segment segment in _segments)
                segment.Chain = this;
            return base.PostConstruct();
        }

        /// <summary>
        /// Called for each contour line on the chain, with the line's direction on the
        /// counterclockwise contour: the polygon lies to the left of that direction.
        /// </summary>
        public void SetContourInsideOutsideInfo(Vect2 contourDirection)
        {
            Vect2 chainDirection = _nodes[_nodes.Count - 1].Position - _nodes[0].Position;
            _innerSides.Add(Vect2.Dot(chainDirection, contourDirection) > 0 ? Side.Left : Side.Right);
        }

        /// <summary>
        /// Builds the chain sections of both sides and their half-profile data.
        /// </summary>
        public void CreateDimensionData()
        {
            RemoveSections();
            CreateSections(Side.Left, _leftSections);
            CreateSections(Side.Right, _rightSections);
            foreach (ChainSection section in _leftSections.Concat(_rightSections))
                section.CalculateProfiledData();
        }

        private void CreateSections(Side side, List<ChainSection> sections)
        {
            int first = 0;
            for (int i = 1; i < _nodes.Count; i++)
            {
                if (i == _nodes.Count - 1 || IsCutOnSide(i, side))
                {
                    sections.Add(new ChainSection(this, side, first, i, _nodes[first], _nodes[i]));
                    first = i;
                }
            }
        }

        /// <summary>
        /// True when a segment that is not part of the chain leaves the inner node to the given
        /// side of the chain.
        /// </summary>
        private bool IsCutOnSide(int nodeIndex, Side side)
        {
            NetNode node = _nodes[nodeIndex];
            Vect2 direction = _nodes[nodeIndex + 1].Position - _nodes[nodeIndex - 1].Position;
            foreach (Segment segment in node.AllSegments)
            {
                if (_segments.Contains(segment))
                    continue;
                double cross = Vect2.Cross(direction, segment.GetOppositeNetNode(node).Position - node.Position);
                if (side == Side.Left ? cross > 0 : cross < 0)
                    return true;
            }
            return false;
        }

        private void RemoveSections()
        {
            foreach (ChainSection section in _leftSections.Concat(_rightSections))
                section.Remove();
            _leftSections.Clear();
            _rightSections.Clear();
        }

        /// <summary>
        /// The sections leave with the chain, and the segments no longer point to it.
        /// </summary>
        public override void Remove()
        {
            RemoveSections();
            foreach (Segment segment in _segments)
            {
                if (segment.Chain == this)
                    segment.Chain = null;
            }
            base.Remove();
        }

        public IEnumerator<Segment> GetEnumerator()
        {
            return _segments.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return string.Format("[SegmentChain {0} nodes]", _nodes.Count);
        }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            var o = (SegmentChain)other;
            o.Curve = Curve;
            o._nodes = _nodes.Select(ctx.Duplicate).ToList();
            o._segments = _segments.Select(ctx.Duplicate).ToList();
            o._leftSections = _leftSections.Select(ctx.Duplicate).ToList();
            o._rightSections = _rightSections.Select(ctx.Duplicate).ToList();
            o._innerSides = new HashSet<Side>(_innerSides);
        }
    }
}
