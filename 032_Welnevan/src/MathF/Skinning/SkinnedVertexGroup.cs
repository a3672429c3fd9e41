using System;
using Welnevan.MathF.Transformations;

namespace Welnevan.MathF.Skinning
{
    /// <summary>
    /// A run of vertices of one loop of a profile, Start to End inclusive, that all follow the same
    /// transform. Groups order by loop, then by their first vertex.
    /// </summary>
    public class SkinnedVertexGroup : IComparable<SkinnedVertexGroup>, IEquatable<SkinnedVertexGroup>
    {
        public SkinnedVertexGroup(int loopIdx, int start, int end, Transform2D aggregatedTransform)
        {
            LoopIdx = loopIdx;
            Start = start;
            End = end;
            AggregatedTransform = aggregatedTransform;
        }

        public int LoopIdx { get; }

        public int Start { get; }

        public int End { get; }

        /// <summary>
        /// The product of the transforms the vertices are bound to.
        /// </summary>
        public Transform2D AggregatedTransform { get; }

        public int CompareTo(SkinnedVertexGroup other)
        {
            int c = LoopIdx.CompareTo(other.LoopIdx);
            return c != 0 ? c : Start.CompareTo(other.Start);
        }

        /// <summary>
        /// Equal groups cover the same vertices with the same transform matrix.
        /// </summary>
        public bool Equals(SkinnedVertexGroup other)
        {
            return other != null && LoopIdx == other.LoopIdx && Start == other.Start && End == other.End
                && AggregatedTransform.Get2DValue().Equals(other.AggregatedTransform.Get2DValue());
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SkinnedVertexGroup);
        }

        public override int GetHashCode()
        {
            return (LoopIdx * 397 ^ Start) * 397 ^ End;
        }
    }
}
