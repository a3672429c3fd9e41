/*
 * Extension methods that find the balustrading object containing a wireframe element or group.
 */
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public static class WireframeGroupAccess
    {
        public static BalustradingWireframeObject GetContainerBalustradingWireframeObject(this WireframeElement element)
        {
            // Assumes a fixed nesting: the element's group is a leaf, under a segment group, under
            // the lines group, under the object.
            return (BalustradingWireframeObject)element.Group.ParentGroup.ParentGroup.ParentGroup;
        }

        public static BalustradingWireframeObject GetContainerBalustradingWireframeObject(this WireframeGroup group)
        {
            if (group.ParentGroup == null)
                throw new WireframeArgumentException("group has no parent.");

            if (group.ParentGroup is BalustradingWireframeObject)
                return (BalustradingWireframeObject)group.ParentGroup;
            
            // Climbs one level per call; a root that is not a BalustradingWireframeObject ends in
            // the no-parent exception.
            return group.ParentGroup.GetContainerBalustradingWireframeObject();

         }
    }
}
