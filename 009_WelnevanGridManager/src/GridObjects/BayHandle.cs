using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager.Configuration;
using Welnevan.Math.Geometry;
using Welnevan.ProductModeling;

namespace Welnevan.GridManager.GridObjects
{
    /// <summary>
    /// Marks one bay of the group: the span between two neighbouring net component handles of one
    /// orientation. Index counts the bays from the lowest position.
    /// </summary>
    public class BayHandle : BoxSurroundingObject
    {
        protected GraphicBayHandleParameters mParams;

        public BayHandle()
        {
        }

        protected internal BayHandle(GridPolygonGroup pOwnerGroup, Orientation pOrientation, int pIndex,
            double pBayStart, double pBayEnd, GraphicBayHandleParameters pParams)
            : base(pOwnerGroup, pOrientation)
        {
            Index = pIndex;
            BayStart = pBayStart;
            BayEnd = pBayEnd;
            mParams = pParams;
        }

        public int Index { get; private set; }

        public double BayStart { get; private set; }

        public double BayEnd { get; private set; }

        public double BaySize
        {
            get { return BayEnd - BayStart; }
        }

        /// <summary>
        /// The bay end at the given position follows a dragged net component; the bay itself
        /// keeps its size until the move is executed.
        /// </summary>
        public void BeginFeedback(double pMovedPosition)
        {
            FeedbackPosition = pMovedPosition;
            FeedbackOffset = 0;
        }

        public void Feedback(double pOffset)
        {
            FeedbackOffset = pOffset;
        }

        public void EndFeedback()
        {
            FeedbackPosition = double.NaN;
            FeedbackOffset = 0;
        }

        /// <summary>
        /// The position of the dragged end, NaN outside a feedback move, and how far it is dragged.
        /// </summary>
        public double FeedbackPosition { get; private set; } = double.NaN;

        public double FeedbackOffset { get; private set; }

        public override GMEntities EntityType
        {
            get { return Orientation == Orientation.Horizontal ? GMEntities.HorizontalBayHandles : GMEntities.VerticalBayHandles; }
        }

        protected override BoxPlacementType DeterminePlacementType(BoxPlacementType pNCHPlacementType)
        {
            return pNCHPlacementType;
        }

        public override string ToString()
        {
            return string.Format("[BayHandle {0} #{1}: {2} .. {3}]", Orientation, Index, BayStart, BayEnd);
        }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            var o = (BayHandle)other;
            o.Index = Index;
            o.BayStart = BayStart;
            o.BayEnd = BayEnd;
            o.mParams = mParams;
        }
    }
}
