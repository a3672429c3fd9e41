/*
 * Snapshots an arc segment, replacing the base line geometry with the arc's full circle.
 */
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.ResourcePreservation
{
    public class ArcSegmentStub : SegmentMemento
    {
        public ArcSegmentStub(ArcSegment segment, GridPolygonGroupSnapshot snapshot) :
            base(segment, snapshot)
        {
            ContinousGeometric = segment.Arc.Circle;
        }
    }
}
