/*
 * Leaf group type for a segment's slab contour; it adds no members.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class BalustradingSlabLineLeafGroup : BalustradingWireframeLeafGroup
    {
    }
}
