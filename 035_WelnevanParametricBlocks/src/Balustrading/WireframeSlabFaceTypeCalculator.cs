/*
 * Classifies a face by the sign of its normal's z component.
 */
using Welnevan.Wireframe;
using Welnevan.Math;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public static class WireframeSlabFaceTypeCalculator
    {
        public static BalustradingBlock.SlabFaceTypes GetSlabFaceType(this WireframeFace face)
        {
            // The comparison is approximate, so a normal whose z lies within tolerance of zero is
            // classed as Side.
            if (ApproximateComparer.Default.IsGreater(face.Normal.z, 0))
                return BalustradingBlock.SlabFaceTypes.Top;
            else if (ApproximateComparer.Default.IsLess(face.Normal.z, 0))
                return BalustradingBlock.SlabFaceTypes.Bottom;
            else
                return BalustradingBlock.SlabFaceTypes.Side;

        }
    }
}
