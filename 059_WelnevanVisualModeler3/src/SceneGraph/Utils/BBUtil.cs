/*
 * Recomputes axis-aligned bounding boxes bottom-up during a scene traversal. Primitives take their
 * mesh box through the traversal's current local transform, and internal nodes union their
 * children's boxes and then apply their own local transform. Both methods read transform and
 * property state from the shared TraversalContext, so each must run while that context is on the
 * node being updated, and an internal node only after its children.
 */
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    internal static class BBUtil
    {
        /// <summary>
        /// A child counts only if it has a box, is visible and is not collision-only; e.g. child
        /// x-ranges [0,1] and [2,5] give [0,5] before the transform. The shadow-caster box is
        /// gathered only when the node itself casts shadows, and is set to null otherwise.
        /// </summary>
        public static void UpdateInternalNodeBB(TraversalContext ctx, VisualNode node)
        {
            var resultBB = AABB3F.Invalid;
            var sshadowCasterBB = AABB3F.Invalid;

            bool hasShadowCasterBB = node.CastShadow;
            bool hasBB = false;
            if (hasShadowCasterBB)
            {
                foreach (var item in node.Children)
                {
                    if (item.HasBoundingBox && item.IsVisible && !item.IsCollisionOnly)
                    {
                        hasBB = true;
                        resultBB.UnionWith(item.BoundingBox);
                        if (item.ShadowCasterBoundingBox.HasValue)
                            sshadowCasterBB.UnionWith(item.ShadowCasterBoundingBox.Value);
                    }
                }
            }
            else
            {
                foreach (var item in node.Children)
                {
                    if (item.HasBoundingBox && item.IsVisible && !item.IsCollisionOnly)
                    {
                        hasBB = true;
                        resultBB.UnionWith(item.BoundingBox);
                    }
                }
            }
            node.SetHasBoundingBox(hasBB);
            if (node.HasBoundingBox)
            {
                if (ctx.HasCurrentLocalTransform3D)
                {
                    var t = (Matrix4F)ctx.CurrentLocalTransform3D;
                    resultBB.TransformLocal(ref t);
                    if(hasShadowCasterBB)
                        sshadowCasterBB.TransformLocal(ref t);
                }
                node.BoundingBox = resultBB;
                node.ShadowCasterBoundingBox = hasShadowCasterBB ? sshadowCasterBB : null;
            }
        }
        public static void UpdatePrimitiveBB(TraversalContext ctx, VisualPrimitive primitive)
        {
            // The mesh box is recomputed only when the primitive's transformation is locally dirty
            // and it is not being deleted; otherwise the stored box is kept and is still checked
            // below.
            if (primitive.LocallyDirtyAny(SceneFlags.Transformations) && !primitive.LocallyDirtyAny(SceneFlags.Deleted))
            {
                var bb = primitive.Geometry.Mesh.BoundingBox;
                var mat = (Matrix4F)ctx.CurrentLocalTransform3D;
                bb.TransformLocal(ref mat);
                primitive.BoundingBox = bb;
            }
            if ((ctx.CurrentProperties & VisualNodeProperties.CastShadow) != 0)
            {
                primitive.ShadowCasterBoundingBox = primitive.BoundingBox;
            }
            else
            {
                primitive.ShadowCasterBoundingBox = null;
            }
            if (!primitive.BoundingBox.IsValid)
                throw new System.Exception("An infinite bounding box has been created at node: " + primitive.Name);
        }
    }
}
