/*
 * Edits a grid polygon's segments through lists that a subclass fills in Prepare. Prepare runs
 * only on the first Execute, so a redo replays the lists as first filled instead of computing them
 * again. Unexecute runs the same steps backwards. With the draw buffer on, each direction runs
 * inside one operation of the owner group.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Base of the commands that add a segment to a grid polygon. Prepare, run once before the
    /// first execution, fills the lists: the contour subdivisions, the segments to delete and the
    /// segments to add in their place. Execute applies them in that order; undo reverses them.
    /// </summary>
    public class SegmentCreatorCommand : GridPolygonCommand
    {
        protected readonly List<Command> mSubdivisionCmds = new List<Command>();
        protected readonly List<LineSegment2> mSsDeleteTargets = new List<LineSegment2>();
        protected readonly List<LineSegment2> mSsAddTargets = new List<LineSegment2>();
        protected readonly List<Arc> mArcDeleteTargets = new List<Arc>();
        protected readonly List<Arc> mArcAddTargets = new List<Arc>();

        private readonly bool mUseDrawBuffer;
        /// <summary>
        /// Set once Prepare has run; it is never reset, so later runs reuse the same lists.
        /// </summary>
        private bool mIsPrepared;

        /// <summary>
        /// This constructor leaves the draw buffer off, so an enclosing action can open it.
        /// </summary>
        public SegmentCreatorCommand(GridPolygon pGridPolygon)
            : this(pGridPolygon, false)
        {
        }

        public SegmentCreatorCommand(GridPolygon pGridPolygon, bool pUseDrawBuffer)
            : base(pGridPolygon)
        {
            mUseDrawBuffer = pUseDrawBuffer;
        }

        protected virtual void Prepare()
        {
        }

        public override Result Execute()
        {
            if (mUseDrawBuffer)
                BeginDrawBuffer();

            // Prepare runs after BeginDrawBuffer, so any objects it makes fall inside the same
            // operation.
            if (!mIsPrepared)
            {
                Prepare();
                mIsPrepared = true;
            }

            foreach (Command command in mSubdivisionCmds)
                command.Execute();
            foreach (LineSegment2 ls in mSsDeleteTargets)
                mGridPolygon.RemoveStraightSegment(ls);
            foreach (Arc arc in mArcDeleteTargets)
                mGridPolygon.RemoveArcSegment(arc);
            foreach (LineSegment2 ls in mSsAddTargets)
                mGridPolygon.AddStraightSegment(ls);
            foreach (Arc arc in mArcAddTargets)
                mGridPolygon.AddArcSegment(arc);

            if (mUseDrawBuffer)
                EndDrawBuffer();
            return Success();
        }

        public override void Unexecute()
        {
            if (mUseDrawBuffer)
                BeginDrawBuffer();

            // Exact mirror of Execute: the added arcs and lines come out before the deleted ones
            // go back, and the subdivision commands are undone last, in reverse order.
            foreach (Arc arc in mArcAddTargets)
                mGridPolygon.RemoveArcSegment(arc);
            foreach (LineSegment2 ls in mSsAddTargets)
                mGridPolygon.RemoveStraightSegment(ls);
            foreach (Arc arc in mArcDeleteTargets)
                mGridPolygon.AddArcSegment(arc);
            foreach (LineSegment2 ls in mSsDeleteTargets)
                mGridPolygon.AddStraightSegment(ls);
            foreach (Command command in Enumerable.Reverse(mSubdivisionCmds))
                command.Unexecute();

            if (mUseDrawBuffer)
                EndDrawBuffer();
        }
    }
}
