/*
 * Subscribes a node to its own transform's Changed event so each change invalidates it with
 * SceneFlags.Transformations; the node must be a VisualNode or the cast throws.
 */
using Welnevan.MathF.Transformations;

namespace Welnevan.VisualModeler3.SceneGraph
{
    internal static class NodeUtilsInternal
    {
        public static void BindTransform(this IHasTransform2D node)
        {
            var vNode = (VisualNode) node;
            node.Transform.Changed += t => vNode.Invalidate(SceneFlags.Transformations);
        }

        public static void BindTransform(this IHasTransform3D node)
        {
            var vNode = (VisualNode) node;
            node.Transform.Changed += t => vNode.Invalidate(SceneFlags.Transformations);
        }
    }
}
