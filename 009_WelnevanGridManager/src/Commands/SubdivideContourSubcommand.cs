/*
 * Splits a contour segment of a grid polygon at one or two points, and merges the pieces back on
 * undo. The target line is cloned at construction.
 */
using Welnevan.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Commands
{
    internal class SubdivideContourSubcommand : GridPolygonCommand
    {
        #region Fields
        private readonly LineSegment2 mTarget;

        private readonly Vect2 mPoint1, mPoint2;

        private readonly bool mTwoPoints;
        #endregion


        #region Constructors
        public SubdivideContourSubcommand(GridPolygon pGridPolygon, LineSegment2 pTarget, Vect2 pPoint)
            : base(pGridPolygon)
        {
            mTarget = pTarget.Clone() as LineSegment2;
            mPoint1 = pPoint;
        }

        public SubdivideContourSubcommand(GridPolygon pGridPolygon, LineSegment2 pTarget, Vect2 pPoint1, Vect2 pPoint2)
            : base(pGridPolygon)
        {
            mTarget = pTarget.Clone() as LineSegment2;
            mTwoPoints = true;
            mPoint1 = pPoint1;
            mPoint2 = pPoint2;
        }
        #endregion


        public override Result Execute()
        {
            // With two points, the first split yields a node whose two contour segments are the
            // halves. The second point must lie on one of them. For example, target (0,0)-(10,0)
            // split at (3,0) gives halves ending at 3, and the half containing (7,0) is split
            // again. If ContourSegment1 does not contain the point, ContourSegment2 is used
            // without checking.
            NetNode mergeNode = mGridPolygon.SubdivideContourSegment(mTarget, mPoint1);
            if (mTwoPoints)
            {
                ContourSegment t1 = mergeNode.ContourSegment1;
                ContourSegment t2 = mergeNode.ContourSegment2;
                ContourSegment target;

                if (t1.SegmentLine.ContainsPoint(mPoint2))
                {
                    target = t1;
                }
                else
                {
                    target = t2;
                }

                mGridPolygon.SubdivideContourSegment(target, mPoint2);
            }

            return Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();
            // Merges happen in reverse order of the splits: the second point first, then the
            // first.
            if (mTwoPoints)
            {
                mGridPolygon.MergeSegments(mPoint2);
            }

            mGridPolygon.MergeSegments(mPoint1);
        }
    }
}
