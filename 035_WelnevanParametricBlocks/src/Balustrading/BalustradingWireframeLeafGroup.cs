/*
 * Base type for segment leaf groups. ParentGroup casts the parent to BalustradingWireframeGroup
 * and throws for any other parent type.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class BalustradingWireframeLeafGroup : WireframeGroup
    {
        /// <summary>
        /// Equal to mParent.
        /// </summary>
        public BalustradingWireframeGroup ParentGroup
        {
            get { return (BalustradingWireframeGroup)mParent; }
        }
    }
}
