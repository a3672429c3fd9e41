/*
 * Describes a pending move of one net node. It gathers the node's inner straight segments and arc
 * segments that should follow the node. For a chosen destination, it computes the contour-clipped
 * lines and arcs those segments would become, and hands them out as drawing elements. The public
 * constructor records the excepted geometry and flag, then fills the joining dictionaries once
 * through FindSegments. Calculate can run any number of times and rebuilds only the destination
 * dictionaries, which GetDrawingElements then reads. Clone copies a descriptor and reuses its
 * found segments without searching again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.GridManager;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.Descriptors
{
    public class NnMovementDescriptor : CommandDescriptor
    {
        protected NetNode mNetNode;

        protected Vect2 mDestination;

        /// <summary>
        /// The joining dictionaries are used as sets: every value is 0 and only the keys are read.
        /// They hold the segments that follow the node, and only FindSegments adds to them.
        /// </summary>
        protected Dictionary<StraightSegment, int> mJoiningStraightSegments  = new Dictionary<StraightSegment,int>();
        protected Dictionary<ArcSegment, int> mJoiningArcSegments = new Dictionary<ArcSegment, int>();

        /// <summary>
        /// Exceptions are stored as geometry (the segment's line or the arc) rather than as segment
        /// objects, and FindSegments tests them with Contains. A null list means nothing is
        /// excepted.
        /// </summary>
        protected List<LineSegment2> mSsExceptions = new List<LineSegment2>();
        protected List<Arc> mArcsExceptions = new List<Arc>();

        /// <summary>
        /// These are also used as sets. They hold the clipped lines and arcs for the current
        /// destination, and each Calculate call clears and refills them.
        /// </summary>
        protected Dictionary<LineSegment2, int> mStraightSegmentDestinations = new Dictionary<LineSegment2, int>();
        protected Dictionary<Arc, int> mArcSegmentDestinations = new Dictionary<Arc, int>();

        /// <summary>
        /// Do not use for editing purpouses!
        /// </summary>
        /// <returns></returns>
        public NnMovementDescriptor Clone()
        {
            // The joining and destination dictionaries get new instances, so a later Calculate on
            // either object leaves the other's sets untouched. The exception lists, however, are
            // the same list objects in both. The protected constructor does not run FindSegments,
            // so the clone keeps exactly the source's joining segments.
            return new NnMovementDescriptor(mNetNode)
            {
                mArcSegmentDestinations = new Dictionary<Arc, int>(mArcSegmentDestinations),
                mArcsExceptions = this.mArcsExceptions,
                mDestination = this.mDestination,
                mGridPolygon = this.mGridPolygon,
                mIsValid = this.mIsValid,
                mJoiningArcSegments = new Dictionary<ArcSegment, int>(mJoiningArcSegments),
                mJoiningStraightSegments = new Dictionary<StraightSegment, int>(mJoiningStraightSegments),
                mLeaveStraightJoinings = this.mLeaveStraightJoinings,
                mSegmentsVisible = this.mSegmentsVisible,
                mSsExceptions = this.mSsExceptions,
                mStraightSegmentDestinations = new Dictionary<LineSegment2, int>(mStraightSegmentDestinations)
            };
        }

        /// <summary>
        /// This ctr. is used for cloning. please don't use it for editing.
        /// </summary>
        /// <param name="pNetNode"></param>
        protected NnMovementDescriptor(NetNode pNetNode)
            :base(pNetNode.OwnerPolygon)
        {
            // Leaves the joining dictionaries empty and the exception lists new and empty; Clone
            // fills every field through its object initializer.
            this.mNetNode = pNetNode;
        }

        /// <summary>
        /// Only for UI editing the move, this ctr. is not used for cloning!
        /// </summary>
        /// <param name="pNetNode"></param>
        /// <param name="pSsExceptions"></param>
        /// <param name="pArcsExceptions"></param>
        /// <param name="pLeaveStraightJoinings"></param>
        public NnMovementDescriptor(NetNode pNetNode, IEnumerable<StraightSegment> pSsExceptions, IEnumerable<ArcSegment> pArcsExceptions, bool pLeaveStraightJoinings)
            :base(pNetNode.OwnerPolygon)
        {
            this.mNetNode = pNetNode;
            // A null argument keeps the list null instead of empty. FindSegments reads null as no
            // exceptions, so both cases except nothing.
            if (pSsExceptions == null)
                mSsExceptions = null;
            else 
                foreach (StraightSegment ss in pSsExceptions)
                    mSsExceptions.Add(ss.SegmentLine);

            if (pArcsExceptions == null)
                mArcsExceptions = null;
            else
                foreach (ArcSegment arcs in pArcsExceptions)
                    mArcsExceptions.Add(arcs.Arc);
            // FindSegments reads this flag, so it must be assigned before the call below.
            this.mLeaveStraightJoinings = pLeaveStraightJoinings;
            FindSegments();
        }

        public NetNode NetNode { get { return mNetNode; } }

        public Vect2 Destination { get { return mDestination; } }

        public bool IsAtZeroPosition 
        { 
            get { 
                // True when the destination equals the node's current position under the
                // approximate comparison, meaning the move would not shift the node.
                return mNetNode.Position.ApproximateEquals(ref mDestination); } }

        public IEnumerable<LineSegment2> StraightSegmentDestinations { get { return mStraightSegmentDestinations.Keys; } }
        public IEnumerable<Arc> ArcSegmentDestinations { get { return mArcSegmentDestinations.Keys; } }

        /// <summary>
        /// False before the first Calculate, and also after a Calculate that produced no clipped
        /// line or arc, for example when no segments follow the node.
        /// </summary>
        public bool HasDestinations { get { return mStraightSegmentDestinations.Count > 0 || mArcSegmentDestinations.Count > 0; } }

        public IEnumerable<Segment> JoiningSegments 
        { 
            get{
                // Yields all straight segments first, then all arc segments.
                foreach (StraightSegment ss in mJoiningStraightSegments.Keys)
                    yield return ss;
                foreach (ArcSegment arcs in mJoiningArcSegments.Keys)
                    yield return arcs;
            } 
        }

        public IEnumerable<StraightSegment> JoiningStraightSegments { get { return mJoiningStraightSegments.Keys; } }
        public IEnumerable<ArcSegment> JoiningArcSegments { get { return mJoiningArcSegments.Keys; } }


        /// <summary>
        /// Calculing the addiotional information for node moving and store it.
        /// </summary>
        /// <param name="pDestination"></param>
        public void Calculate(Vect2 pDestination)
        {
            mDestination = pDestination;

            mStraightSegmentDestinations.Clear();

            foreach (StraightSegment ss in mJoiningStraightSegments.Keys)
            {
                // Each straight segment keeps its far end fixed. For example, a segment from this
                // node at (0,0) to a node at (4,0), with the node moved to (0,2), becomes the line
                // (0,2)-(4,0) before clipping.
                NetNode thisNn = ss.GetOppositeNetNode(mNetNode);

                LineSegment2 line = new LineSegment2(pDestination, thisNn.Position);

                // The contour may split the line, and each piece CutByContour returns is stored
                // separately, so one segment can give several destinations.
                foreach (LineSegment2 g in mGridPolygon.ContourPolygon.CutByContour(line))
                    mStraightSegmentDestinations.Add(g, 0);

            }

            mArcSegmentDestinations.Clear();

            foreach (ArcSegment arcs in mJoiningArcSegments.Keys)
            {
                // The arc is reshaped by moving its point at the node's position to the
                // destination. This class never changes the node's position, so this is still the
                // old one. A null result adds no destination for that segment.
                Arc newArc = Arc.CreateByMovingPoint(arcs.Arc, mNetNode.Position, pDestination);

                if (newArc != null) {
                    foreach (Arc a in mGridPolygon.ContourPolygon.CutByContour(newArc))
                        mArcSegmentDestinations.Add(a, 0);
                }
            }

            // Set even when no destinations were produced; GetDrawingElements refuses to run
            // without it.
            this.mIsValid = true;
        }

        /// <summary>
        /// Call this only a new one construcor.
        /// </summary>
        private void FindSegments()
        {
            // All non excepted straight segemnts
            List<StraightSegment> ssList = new List<StraightSegment>();

            // Only the node's inner straight segments are candidates, and a segment is skipped
            // when its line is among the exceptions.
            foreach (StraightSegment ss in mNetNode.InnerStraightSegments)
                if (mSsExceptions == null || !mSsExceptions.Contains(ss.SegmentLine))
                    ssList.Add(ss);

            // All non excepted arc segemnts
            List<ArcSegment> arcsList = new List<ArcSegment>();

            foreach (ArcSegment arcs in mNetNode.ArcSegments)
                if (mArcsExceptions == null || !mArcsExceptions.Contains(arcs.Arc))
                    arcsList.Add(arcs);

            // All joined with others segments
            Dictionary<Segment, int> joined = new Dictionary<Segment, int>();

            // When the flag is false, the pair checks are skipped and every non-excepted segment
            // follows the node.
            if (mLeaveStraightJoinings )
            {

                //  straight - straight
                for (int i = 0; i < ssList.Count; i++)
                    for (int j = i + 1; j < ssList.Count; j++)
                    {
                        StraightSegment ss1 = ssList[i];
                        StraightSegment ss2 = ssList[j];

                        Intersection it = IntersectionUtil.Intersect(ss1.SegmentLine, ss2.SegmentLine);
                        // Two straight segments count as joined when their intersection reports a
                        // point on a common line. Both are then left out of the moving set.
                        if (it.IsPointOnCommonLine())
                        {
                            joined.Add(ss1, 0);
                            joined.Add(ss2, 0);
                        }
                    }

                //  arc - arc
                for (int i = 0; i < arcsList.Count; i++)
                    for (int j = i + 1; j < arcsList.Count; j++)
                    {
                        ArcSegment arcs1 = arcsList[i];
                        ArcSegment arcs2 = arcsList[j];

                        Intersection it = IntersectionUtil.Intersect(arcs1.Arc, arcs2.Arc);
                        // Two arcs count as joined only with a single intersection that also
                        // carries the ComIsOnTheArc_One flag.
                        if (it.IntersectionType == IntersectionType.SingleIntersection && it.Has(IntersectionInfo.ComIsOnTheArc_One))
                        {
                            // arcs2 must be moved with arcs1
                            joined.Add(arcs1, 0);
                            joined.Add(arcs2, 0);
                        }
                    }
            }      
      

            // add all straight segments
            foreach (StraightSegment ss in ssList)
                if (!mLeaveStraightJoinings || !joined.ContainsKey(ss))
                    mJoiningStraightSegments.Add(ss, 0);

            // add all joingin arc
            foreach (ArcSegment arcs in arcsList)
                if (!mLeaveStraightJoinings || !joined.ContainsKey(arcs))
                    mJoiningArcSegments.Add(arcs, 0);

        }

        /// <summary>
        /// Field initializers run before constructor bodies, so the public constructor's argument
        /// replaces this default.
        /// </summary>
        private bool mLeaveStraightJoinings = false;

        protected bool mSegmentsVisible = true;

        public bool SegmentsVisible { get { return mSegmentsVisible; }
            set
            {
                // Segments are only touched when the value actually changes, while the stored flag
                // is written either way.
                if (mSegmentsVisible != value)
                {
                    // Only the joining segments are affected, that is, the ones the move reshapes.
                    foreach (StraightSegment ss in mJoiningStraightSegments.Keys)
                        ss.IsVisible = value;
                    foreach (ArcSegment arcs in mJoiningArcSegments.Keys)
                        arcs.IsVisible = value;
                }
                mSegmentsVisible = value;
            }
        }

        public override IEnumerable<VisualDrawingElement> GetDrawingElements()
        {
            // Because this is an iterator, the exception is raised when enumeration starts, not
            // when the method is called.
            if (!mIsValid)
                throw new Exception("No drawing elements for an invalid descriptor!");

            // Straight destinations are yielded before arcs, each turned into a visual element by
            // GMUtils with the grid polygon.
            foreach (LineSegment2 dest in mStraightSegmentDestinations.Keys)
                yield return GMUtils.GetStraightSegmentVisualLine(dest, mGridPolygon);

            foreach (Arc dest in mArcSegmentDestinations.Keys)
                yield return GMUtils.GetArcSegmentVisualArc(dest, mGridPolygon);
        }
    }
}
