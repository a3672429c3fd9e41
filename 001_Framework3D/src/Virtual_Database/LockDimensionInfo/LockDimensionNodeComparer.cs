/*
 * Treats two lock dimension nodes as equal when their two planes match within the large tolerance,
 * in either order, and serves as the IEqualityComparer for such nodes.
 */
namespace Framework3D.Virtual_Database.LockDimensionInfo
{
    using Framework3D.VirtualDatabase.LockDimensionInfo;
    using Welnevan.Math;
    using System.Collections.Generic;

    public class LockDimensionNodeComparer : IEqualityComparer<LockDimensionNode>
    {
        // Members:
        LockOrientation DimOrientation;

        // Constructors:
        public LockDimensionNodeComparer(LockOrientation orientation)
        {
            this.DimOrientation = orientation;
        }

        // IEqualityComparer<LockDimensionNode> Members:
        public bool Equals(LockDimensionNode dim1, LockDimensionNode dim2)
        {
            // Two nulls are equal; a null compared with a node is not.
            if (dim1 == null)
            {
                if (dim2 == null)
                {
                    return true;
                }
                return false;
            }
            if (dim2 == null)
                return false;
            // Since && binds tighter than ||, this reads (1≈1 and 2≈2) or (1≈2 and 2≈1), so the
            // plane pair is unordered.
            return Utility.PlaneApproximateEquals(dim1.Plane1, dim2.Plane1, ref ApproximateComparer.LargeTolerance)
                && Utility.PlaneApproximateEquals(dim1.Plane2, dim2.Plane2, ref ApproximateComparer.LargeTolerance)
                || Utility.PlaneApproximateEquals(dim1.Plane1, dim2.Plane2, ref ApproximateComparer.LargeTolerance)
                && Utility.PlaneApproximateEquals(dim1.Plane2, dim2.Plane1, ref ApproximateComparer.LargeTolerance);
        }

        public int GetHashCode(LockDimensionNode node)
        {
            // Equality is tolerance-based, so no bucketing of the distance is safe; all nodes share
            // one hash and Equals decides.
            return 0;
        }
    }
}
