using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Merges the two arcs that meet at one node into a single arc, when no straight segment
    /// touches that node.
    /// </summary>
    internal class MergeArcSegmentsSubcommand : GridPolygonCommand
    {
        #region Fields
        private bool mNeedMerge = false;

        private Arc mArc1;

        private Arc mArc2;

        private Arc mMergedArc;

        /// <summary>
        /// All arcs in this collection will be deleted before this command is executed.
        /// This is very important to ensure that the two arcs that will be merged are really stil part of the GridPolygon 
        /// when the merge is applied.
        /// If they were already deleted in a previous command (but the merge command itself fulfills the conditions to merge),
        /// the merge command would merge two arcs, one of which is already obsolete -> Fatal error.
        /// Example:
        /// Gp1 has one segment like: -+)(+
        /// 
        /// Gp1 in reaction to a command has the following line segments: -+-
        /// 
        /// Unfortunately these line segments are appended in the following order: -   -
        ///                                                                               +
        ///                                                                                 +
        ///                                                                         
        /// The other gp with the correct line segments is the following: -+-
        /// 
        /// Since the to non-merged segments are subsets of the merged line segments, the new line segment gets calculated 
        /// and removes the first two line segments. This is fatal since the to summed line segments to not add up anymore.        
        /// </summary>
        private readonly ICollection<IBoundedCurve2> mOthersToDelete;
        #endregion


        #region Constructors
        public MergeArcSegmentsSubcommand(GridPolygon pGridPolygon, Vect2 pTarget, ICollection<IBoundedCurve2> pOthersToDelete)
            : base(pGridPolygon)
        {
            mOthersToDelete = pOthersToDelete;
            // The decision to merge is made at construction, against the polygon as it is then;
            // Execute only acts on that decision.
            Prepare(pTarget);
        }
        #endregion


        private void Prepare(Vect2 pTarget)
        {
            NetNode targetNode = mGridPolygon.FindNetNode(pTarget);
            if (targetNode == null)
            {
                return;
            }

            var candidates = new List<ArcSegment>(targetNode.ArcSegments);

            // Exactly two arcs and no straight segments; any other node is a real junction and
            // stays split.
            if (candidates.Count != 2 || targetNode.StraightSegmentCount > 0)
            {
                return;
            }

            mArc1 = candidates[0].Arc;
            mArc2 = candidates[1].Arc;

            // Arcs that an earlier command will delete must not be merged, see mOthersToDelete.
            if (mOthersToDelete != null)
                if (mOthersToDelete.Contains(mArc1) || mOthersToDelete.Contains(mArc2))
                    return;

            var intersection = IntersectionUtil.Intersect(mArc1, mArc2);
            // Proceeds only for a point intersection flagged IllDefined, that is, arcs that touch
            // where they continue each other.
            if (intersection != IntersectionType.Point ||
                (intersection.Info & IntersectionInfo.IllDefined) != IntersectionInfo.IllDefined)
            {
                return;
            }

            mNeedMerge = true;
        }

        public override Result Execute()
        {
            if (mNeedMerge)
            {
                ArcSegment as1 = mGridPolygon.FindArcSegment(mArc1);
                if (as1 == null)
                {
                    // Earlier commands may have merged or split the arc, so the segment that now
                    // contains it is used instead.
                    as1 = mGridPolygon.FindContainingArcSegment(mArc1);
                }

                ArcSegment as2 = mGridPolygon.FindArcSegment(mArc2);
                if (as2 == null)
                {
                    as2 = mGridPolygon.FindContainingArcSegment(mArc2);
                }

                if (as1 == null || as2 == null)
                {
                    throw new Exception("Can not find an ArcSegment on merge targets!");
                }

                // Stores the arcs actually removed so Unexecute puts back exactly these.
                mArc1 = as1.Arc;
                mArc2 = as2.Arc;

                mGridPolygon.RemoveArcSegment(as1);
                mGridPolygon.RemoveArcSegment(as2);

                mMergedArc = Arc.Union(mArc1, mArc2);
                mGridPolygon.AddArcSegment(mMergedArc);
            }

            return Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();

            if (mNeedMerge)
            {
                mGridPolygon.RemoveArcSegment(mMergedArc);

                // Re-added in reverse order of removal so the undo mirrors Execute.
                mGridPolygon.AddArcSegment(mArc2);
                mGridPolygon.AddArcSegment(mArc1);
            }
        }
    }
}
