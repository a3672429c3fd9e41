/*
 * Merges the two collinear straight segments that meet at a net node into one segment, and splits
 * them again on undo. Every check happens at construction. The node must exist and carry exactly
 * two straight segments and no arcs. Neither line may be scheduled for deletion, and the two must
 * intersect in a point on a common line. Only when all checks pass is mNeedMerge set. Otherwise
 * Execute and Unexecute change nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Commands
{
    internal class MergeStraightSegmentsSubcommand : GridPolygonCommand
    {
        #region Fields
        private LineSegment2 l1;

        private LineSegment2 l2;

        private LineSegment2 mMerged;

        private Vect2 mMergePoint;

        private bool mNeedMerge = false;
        #endregion


        #region Constructors
        public MergeStraightSegmentsSubcommand(GridPolygon pGridPolygon, Vect2 pTargetNodePosition, ICollection<IBoundedCurve2> pOthersToDelete)
            : base(pGridPolygon)
        {
            // If no node exists at the position, Construct is never called and the command stays
            // inert.
            NetNode t = pGridPolygon.FindNetNode(pTargetNodePosition);
            if (t != null)
            {
                Construct(pGridPolygon, t, pOthersToDelete);
            }
        }

        public MergeStraightSegmentsSubcommand(GridPolygon pGridPolygon, NetNode pTarget)
            : this(pGridPolygon, pTarget, null)
        {
        }

        public MergeStraightSegmentsSubcommand(GridPolygon pGridPolygon, NetNode pTarget, ICollection<IBoundedCurve2> pOthersToDelete)
            : base(pGridPolygon)
        {
            Construct(pGridPolygon, pTarget, pOthersToDelete);
        }
        #endregion


        private void Construct(GridPolygon pGridPolygon, NetNode pTarget, ICollection<IBoundedCurve2> pOthersToDelete)
        {
            var candidates = new List<StraightSegment>(pTarget.StraightSegments);

            if (candidates.Count != 2 || pTarget.ArcSegmentCount > 0)
            {
                return;
            }

            l1 = candidates[0].SegmentLine;
            l2 = candidates[1].SegmentLine;

            // A merge is refused when either line is in the set other commands will delete, so it
            // never joins a line that is about to disappear.
            if (pOthersToDelete != null)
                if (pOthersToDelete.Contains(l1) || pOthersToDelete.Contains(l2))
                    return;

            Intersection intersection = IntersectionUtil.Intersect(l1, l2);
            if (!intersection.IsPointOnCommonLine())
            {
                return;
            }

            Vect2 mergePoint = intersection.GetVect2();

            // The merged segment runs from the far end of l1 to the far end of l2. Example: l1
            // (0,0)-(5,0), l2 (5,0)-(9,0), merge point (5,0). l1.Start is not the merge point, so
            // mergedStart is (0,0). l2.Start is, so mergedEnd is (9,0), giving (0,0)-(9,0).
            Vect2 mergedStart;
            if (l1.Start.ApproximateEquals(ref mergePoint))
            {
                mergedStart = l1.End;
            }
            else
            {
                mergedStart = l1.Start;
            }

            Vect2 mergedEnd;
            if (l2.Start.ApproximateEquals(ref mergePoint))
            {
                mergedEnd = l2.End;
            }
            else
            {
                mergedEnd = l2.Start;
            }

            mMergePoint = mergePoint;
            mMerged = new LineSegment2(mergedStart, mergedEnd);

            mNeedMerge = true;
        }
        
        public override Result Execute()
        {
            if (mNeedMerge)
            {
                // Execute merges by point alone. mMerged is kept only so Unexecute can split it
                // again.
                mGridPolygon.MergeSegments(mMergePoint);
            }

            return Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();

            if (mNeedMerge)
            {
                // Undo splits the merged line at the stored merge point after the base undo has
                // run.
                mGridPolygon.SubdivideSegment(mMerged, mMergePoint);
            }
        }
    }
}
