/*
 * Groups the balustrading segment groups and exposes its parent and subgroups through typed casts.
 */
using System.Collections.Generic;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class BalustradingLinesGroup : WireframeGroup
    {
        /// <summary>
        /// Equal to mParent.
        /// </summary>
        public BalustradingWireframeObject ParentGroup
        {
            get { return (BalustradingWireframeObject)mParent; }
        }

        public IEnumerable<BalustradingWireframeGroup> SubGroups
        {
            get
            {
                foreach (WireframeGroup grp in mSubGroups)
                {
                    // The cast runs lazily for each item, so a subgroup of another type throws
                    // InvalidCastException during enumeration.
                    yield return (BalustradingWireframeGroup)grp;
                }
            }
        }
    }
}
