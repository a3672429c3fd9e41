using System;
using System.Collections.Generic;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Evaluation and picking over a node's subtree.
    /// </summary>
    public static class VisualNode_GeometryUtils
    {
        /// <summary>
        /// Evaluates the parametric objects and primitives of the subtree that changed, and their
        /// bounding boxes when asked. SceneDefaults takes the scene's model elements.
        /// </summary>
        public static void EvaluateSubtree(this VisualNode node, bool evalBoundingBoxes = true, ModelElements modelElements = ModelElements.SceneDefaults)
        {
            EvaluateSubtree(node, node as VisualScene ?? node.Scene, evalBoundingBoxes, modelElements);
        }

        /// <summary>
        /// As above, for a node that is not (yet) part of the scene whose library evaluates it.
        /// </summary>
        public static void EvaluateSubtree(this VisualNode node, VisualScene scene, bool evalBoundingBoxes = true, ModelElements modelElements = ModelElements.SceneDefaults)
        {
            if (modelElements == ModelElements.SceneDefaults)
                modelElements = scene.ModelElements;
            var context = new EvaluationContext(scene, true, true, evalBoundingBoxes, true, modelElements);
            node.Accept(new EvaluationVisitor(context));
        }

        /// <summary>
        /// The leaves of the subtree that the ray (in world coordinates) hits, nearest first.
        /// </summary>
        public static IList<Hit> Pick(this VisualNode root, RayF rayInWorld, ICamera camera, bool ignoreVisibilityProperty = false, Func<LeafNode, bool> leafFilter = null)
        {
            var visitor = new PickNodesVisitor(rayInWorld, camera, root, ignoreVisibilityProperty, leafFilter);
            root.Accept(visitor);
            return visitor.GetHits();
        }

        /// <summary>
        /// The nearest hit of the ray, or null.
        /// </summary>
        public static Hit PickFirst(this VisualNode root, RayF rayInWorld, ICamera camera, bool ignoreVisibilityProperty = false, Func<LeafNode, bool> leafFilter = null)
        {
            var visitor = new PickNodesVisitor(rayInWorld, camera, root, ignoreVisibilityProperty, leafFilter);
            root.Accept(visitor);
            return visitor.GetSingleHit();
        }

        /// <summary>
        /// The leaves of the subtree that a rectangle of the viewport touches or holds.
        /// </summary>
        public static IList<Hit> Pick(this VisualNode root, AABB2F rect, IRenderData viewPort, bool ignoreVisibilityProperty = false, Func<LeafNode, bool> leafFilter = null, Inclusion inclusion = Inclusion.Touched)
        {
            var visitor = new LassoVisitor(rect, viewPort, root, ignoreVisibilityProperty, leafFilter, inclusion);
            root.Accept(visitor);
            return visitor.GetHits();
        }
    }
}
