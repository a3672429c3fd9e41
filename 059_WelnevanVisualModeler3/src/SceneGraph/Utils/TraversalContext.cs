using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Utils;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    /// <summary>
    /// Represents global context for subtree traversals.
    /// It handles 3D and 2D transform stacking for the traversal of the path from the current subtree root
    /// to a specific node down the tree.
    /// </summary>
    public class TraversalContext
    {
        /// <summary>
        /// Current transform stack used for visiting.
        /// Currently applied 3D world transformation is stored as "LocalTransform" in this stack.
        /// You may prefer to use fast pointer CurrentLocalTransform (or CurrentLocal property in this stack) instead of referencing private stack field
        /// to obtain current transformation as Matrix3x3 because it's not traversing the whole matrix stack
        /// to aggregate all the transformations.
        /// </summary>
        public TransformStack3D TransformStack3D { get; private set; }

        /// <summary>
        /// Current transform stack used for visiting.
        /// Currently applied 2D world transformation is stored as "LocalTransform" in this stack.
        /// You may prefer to use fast pointer CurrentLocalTransform (or CurrentLocal property in this stack) instead of referencing private stack field
        /// to obtain current transformation as Matrix3x3 because it's not traversing the whole matrix stack
        /// to aggregate all the transformations in it.
        /// </summary>
        public TransformStack2D TransformStack2D { get; private set; }

        /// <summary>
        /// 3D Transformation of the current node that is entered,
        /// of course, if current node (that was entered) had any 3D transformation at all.
        /// This field also doesn't consider any parent nodes transformations.
        /// </summary>
        public bool HasCurrentLocalTransform3D { get; private set; }

        /// <summary>
        /// 3D Transformation of the current node that is entered,
        /// if current node (that was entered) had any 3D transformation at all.
        /// This field also doesn't consider any parent nodes transformations.
        /// </summary>
        public Matrix4x4 CurrentLocalTransform3D { get; private set; }

        /// <summary>
        /// 2D Transformation of the current node that is entered,
        /// of course, if current node (that was entered) had any 2D transformation at all.
        /// This field also doesn't consider any parent nodes transformations.
        /// </summary>
        public bool HasCurrentLocalTransform2D { get; private set; }

        /// <summary>
        /// 2D Transformation of the current node that is entered,
        /// if current node (that was entered) had any 2D transformation at all.
        /// This field also doesn't consider any parent nodes transformations.
        /// </summary>
        public Matrix3x3 CurrentLocalTransform2D { get; private set; }

        /// <summary>
        /// Stores cached appearance update information (done in Enter/Leave pair per node update).
        /// </summary>
        public AppearanceUpdateCache AppearanceUpdateCache { get; private set; }
        
        /// <summary>
        /// Gives access to already aggregated properties for the current visit entering context.
        /// </summary>
        public VisualNodeProperties CurrentProperties { get { return _propertiesStack.Peek(); } }

        /// <summary>
        /// Gives access to already aggregated layer for the current visit entering context.
        /// </summary>
        public Flags64 CurrentLayer { get { return _layerStack.Peek(); } }

        /// <summary>
        /// Gives access to already aggregated appearance modifiers from subtree root up to current node.
        /// </summary>
        public AppearanceModifier[] CurrentGlobalAppearanceModifiers { get { return _appearanceModifiersStack.Count > 0 ? _appearanceModifiersStack.Peek() : new AppearanceModifier[0]; } }
        
        /// <summary>
        /// If set to false then the behaviour of node entering will be undefined
        /// (Enter/Leave pair) for the sets of targeting correctly called methods.
        /// This is actually the way to switch on and switch off transformation and appearance
        /// aggregations during nodes entering.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the value which states do we need to watch for appearance changes in the tree during traversal
        /// (watch means store the appearance modifiers, cache and so on on the Enter/Leave node entering calls pair).
        /// </summary>
        public bool WatchAppearance { get; set; }

        /// <summary>
        /// Gets or sets the value which states do we need to watch for transformation changes in the tree during traversal
        /// (watch means store 2D and 3D transformations and on the Enter/Leave node entering calls pair).
        /// </summary>
        public bool WatchTransform { get; set; }

        /// <summary>
        /// Gets or sets function which determines do we need to go deeper for the current scene visit
        /// during the node.DO(...) method call (false means we should skip visiting of the node subtree)
        /// You need this because of performance of some updating tasks like "search for the nodes that are updated".
        /// If you want just do some simple update independently (on any update side),
        /// just do not set this property value and the visitor will go down for each node.
        /// </summary>
        public Func<VisualNode, bool> NeedVisitFunc { get; set; }

        /// <summary>
        /// Default need visit function implementation (just return true for any node).
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static bool DefaultNeedVisitFunc(VisualNode node)
        {
            // By default every node is visited, so nothing is pruned.
            return true;
        }

        /// <summary>
        /// Stack to store the states of a current transformation of node in 2D and 3D (whether if it is existing or not)
        /// to make possible restoring to the parent node transformation state (because parent could have transformation
        /// and child doesn't (we should use parent transformation when leaving child context))
        /// and vice versa, if parent node doesnt't have the transformation but child do.
        /// </summary>
        private readonly Stack<TransformIndicator> _indicatorStack = new Stack<TransformIndicator>();

        /// <summary>
        /// Private stack for aggregating appearance modifiers of nodes.
        /// </summary>
        private readonly Stack<AppearanceModifier[]> _appearanceModifiersStack = new Stack<AppearanceModifier[]>();

        /// <summary>
        /// Stores current logical node properties for each node in visiting cascade (bottom to up).
        /// </summary>
        private readonly Stack<VisualNodeProperties> _propertiesStack = new Stack<VisualNodeProperties>();

        /// <summary>
        /// Stores current layer for each node in visiting (from bottom to up).
        /// </summary>
        private readonly Stack<Flags64> _layerStack = new Stack<Flags64>();

        /// <summary>
        /// Creates new TraversalContext class instance.
        /// </summary>
        public TraversalContext()
        {
            TransformStack3D = new TransformStack3D();
            TransformStack2D = new TransformStack2D();
            AppearanceUpdateCache = new AppearanceUpdateCache();
            Enabled = true;
            NeedVisitFunc = DefaultNeedVisitFunc;
            WatchAppearance = true;
            WatchTransform = true;
        }

        /// <summary>
        /// This should be called without doubts when visiting of a node starts for the current context.
        /// This method just aggregates transformation and appearance changes.
        /// </summary>
        public void EnterNode(VisualNode node)
        {
            // When the context is disabled, both EnterNode and LeaveNode return early, so the
            // stacks stay balanced only if Enabled is not toggled between them.
            if (!Enabled)
                return;

            if (WatchTransform)
            {
                var hasTransform3DNode = node as IHasTransform3D;
                var hasTransform2DNode = node as IHasTransform2D;

                // An indicator is always pushed, even for nodes without transforms, so LeaveNode
                // can find the parent's transform state.
                _indicatorStack.Push(new TransformIndicator(hasTransform3DNode != null, hasTransform2DNode != null));

                if (hasTransform3DNode != null)
                {
                    var transform = hasTransform3DNode.Transform.GetValue();
                    TransformStack3D.Push(ref transform);
                    HasCurrentLocalTransform3D = true;
                    CurrentLocalTransform3D = transform;
                }
                else
                    HasCurrentLocalTransform3D = false;

                if (hasTransform2DNode != null)
                {
                    var transform = hasTransform2DNode.Transform.Get2DValue();
                    TransformStack2D.Push(ref transform);
                    HasCurrentLocalTransform2D = true;
                    CurrentLocalTransform2D = transform;
                }
                else
                    HasCurrentLocalTransform2D = false;
            }

            if (WatchAppearance)
            {
                var hasAppearanceNode = node as IHasAppearance;
                // An empty array serves as the base at the root, so aggregation always receives a
                // non-null parent.
                var parentContextModifiers = _appearanceModifiersStack.Count > 0 ? _appearanceModifiersStack.Peek() : new AppearanceModifier[0];
                AppearanceModifier[] aggregated;
                if (hasAppearanceNode != null)
                    aggregated = hasAppearanceNode.Appearance.AggregateGlobalModifiers(parentContextModifiers);
                else
                    aggregated = parentContextModifiers;
                _appearanceModifiersStack.Push(aggregated);
            }

            // Properties and layers are intersected down the path, so a flag that is off in any
            // ancestor stays off for every descendant.
            var currentProperties = ((_propertiesStack.Count > 0) ? _propertiesStack.Peek() : VisualNodeProperties.All) & node.Properties;
            _propertiesStack.Push(currentProperties);

            var currentLayer = ((_layerStack.Count > 0) ? _layerStack.Peek() : Flags64.All) & node.Layer;
            _layerStack.Push(currentLayer);
        }

        /// <summary>
        /// This should be called without doubts when visiting of a node ENDS for the current context.
        /// This method just drops transformation and appearance changes aggregations and restores them
        /// to the values of node that we return to (parent).
        /// </summary>
        public void LeaveNode()
        {
            // The pops must mirror EnterNode. If WatchTransform or WatchAppearance is changed
            // between Enter and Leave, the stacks become unbalanced.
            if (!Enabled)
                return;

            if (WatchTransform)
            {
                // Only the top entry is popped, and only if this node pushed one, because the Has*
                // flags still describe the node being left.
                if (HasCurrentLocalTransform3D)
                    TransformStack3D.PopSilent();

                if (HasCurrentLocalTransform2D)
                    TransformStack2D.PopSilent();

                _indicatorStack.Pop();

                //Change current transformations according to parent entering context
                //This is needed because we may have three nodes one of which (parent) contains transformation
                //and two other nodes (children of parent) don't have any transformation.
                //Our transformation stack should contain a transformation that is used (inherited) in children
                //and our CurrentLocal properties should report about changing the current transformation
                //appropriatelly (for example, to make them available in the scene provider update logic functions).
                //If there is no more indicator levels in the stack then problem isn't actual at all, as there will be
                //no nodes to work with for the current context.
                if (_indicatorStack.Count > 0)
                {
                    HasCurrentLocalTransform3D = _indicatorStack.Peek().HasTransform3D;
                    HasCurrentLocalTransform2D = _indicatorStack.Peek().HasTransform2D;

                    if (HasCurrentLocalTransform3D)
                        CurrentLocalTransform3D = TransformStack3D.CurrentLocal;
                    if (HasCurrentLocalTransform2D)
                        CurrentLocalTransform2D = TransformStack2D.CurrentLocal;
                }
            }

            if (WatchAppearance)
                _appearanceModifiersStack.Pop();

            // The properties and layer stacks are pushed unconditionally in EnterNode, so they are
            // popped unconditionally here.
            _propertiesStack.Pop();
            _layerStack.Pop();
        }

        /// <summary>
        /// Traverses the node according to needs and entering/leaving the needed scene traversal contexts while do it.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="action"></param>
        public void DO(VisualNode node, Action action)
        {
            // Enter and Leave are not in a finally block, so an exception thrown by the action
            // leaves every stack one level deep.
            if (NeedVisitFunc(node))
            {
                EnterNode(node);
                action();
                LeaveNode();
            }
        }

        /// <summary>
        /// RETURNS AND NOT CHANGES traversal context Current layer for the "what if" node was entered.
        /// </summary>
        public Flags64 CalculateLayerIfEntered(VisualNode nodeToEnter)
        {
            // At the root the node's own layer is returned, which matches an intersection with
            // Flags64.All in EnterNode.
            if (_layerStack.Count < 1)
                return nodeToEnter.Layer;

            return CurrentLayer & nodeToEnter.Layer;
        }

        /// <summary>
        /// Structure which represents transform presence state for the current visiting state.
        /// This is used because we can instruct visitor to visit internal node only partially
        /// (for example only 3D (or vice versa 2D) so we must save to restore parent node transformation
        /// the correct way.
        /// </summary>
        private struct TransformIndicator
        {
            public readonly bool HasTransform3D;
            public readonly bool HasTransform2D;

            public TransformIndicator(bool has3d, bool has2d)
            {
                HasTransform3D = has3d;
                HasTransform2D = has2d;
            }
        }
    }
}
