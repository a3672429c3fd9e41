/*
 * Extension methods that read a vertex's BalustradingVertexResource through its associated slab
 * vertex by casting ValidResource.
 */
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public static class WireframeResourceAccessors
    {
        public static BalustradingVertexResource GetResource(this WireframeVertex vx)
        {
            return (BalustradingVertexResource) vx.GetAssociatedSlabVertex().ValidResource; 
        }

        public static NodeStatuses GetNodeStatus(this WireframeVertex vx)
        {
            // A vertex without a slab vertex reference is treated as a post.
            if (!vx.HasSlabVertexRef()) return NodeStatuses.Post;
            return ((BalustradingVertexResource)vx.GetAssociatedSlabVertex().ValidResource).NodeStatus; 
        }

        /// <summary>
        /// Unlike GetNodeStatus, this does not check HasSlabVertexRef first.
        /// </summary>
        public static double GetPostDistance(this WireframeVertex vx)
        {
            return ((BalustradingVertexResource)vx.GetAssociatedSlabVertex().ValidResource).PostDistance; 
        }
    }
}
