/*
 * Leaf group type for a segment's surfaces; it adds no members.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class BalustradingSurfaceLeafGroup : BalustradingWireframeLeafGroup
    {
    }
}
