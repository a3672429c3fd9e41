using Welnevan.Wireframe;
using System;
using System.Linq;

namespace Framework3D.Geometry
{
    /// <summary>
    /// A one-dimensional interval from Start to End, widened on each side by StartOffset and
    /// EndOffset.
    /// </summary>
    public class AbreitedSegment : IComparable<AbreitedSegment>
    {
        public double Start, End, StartOffset, EndOffset;

        public VirtualDatabase.LockDimensionInfo.LockDimensionNode LockDimensionNode;

        /// <summary>
        /// the length the dim width is showing when exported in ams
        /// </summary>
        public double FullLength
        {
            get
            {
                return this.End - this.Start + this.StartOffset + this.EndOffset;
            }
        }


        /// <summary>
        /// Determines if the two segments overlap.
        /// </summary>
        /// <param name="segment">The segment</param>
        /// <returns>If they overlap</returns>
        public bool Intersect(AbreitedSegment segment)
        {
            // The closed-interval test on the widened bounds means that segments which only touch
            // also count as overlapping.
            return this.Start - this.StartOffset <= segment.End + segment.EndOffset &&
                this.End + this.EndOffset >= segment.Start - segment.StartOffset;
        }

        /// <summary>
        /// Extend this segment by the other
        /// </summary>
        /// <param name="segment">The segment</param>
        public void Extend(AbreitedSegment segment)
        {
            // This widens the offsets so that the bounds reach the other segment's widened bounds;
            // Start and End stay fixed and the offsets never shrink. For example, this = [10, 20]
            // and other = [5, 30] give StartOffset 5 and EndOffset 10.
            this.StartOffset = Math.Max(this.StartOffset, this.Start - segment.Start + segment.StartOffset);
            this.EndOffset = Math.Max(this.EndOffset, segment.End - this.End + segment.EndOffset);
        }

        public int CompareTo(AbreitedSegment other)
        {
            if (other == null)
                return 1;

            // Orders by Start only, so the sort ignores the offsets.
            return this.Start.CompareTo(other.Start);
        }
    }
}
