/*
 * Slab body group whose parent is read as the balustrading object through a plain cast.
 */
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class BalustradingSlabBodyGroup : WireframeGroup
    {
        /// <summary>
        /// Equal to mParent.
        /// </summary>
        public BalustradingWireframeObject ParentGroup
        {
            get { return (BalustradingWireframeObject)mParent; }
        }
    }
}
