/*
 * Walks the scene, collecting cut planes on a stack with one entry per visited node, and applies
 * the planes collected so far to the primitives underneath. Each node pushes an entry derived from
 * its parent's. When the node has a local transform, the planes are mapped by its inverse so they
 * stay in that node's local coordinates. Cutplane children are visited before the other children,
 * so their planes are in the entry before sibling primitives are cut. A node is skipped unless its
 * subtree is dirty for cutplanes or the current entry already holds planes.
 */
using System.Collections.Generic;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    internal class CutplaneVisitor : SceneVisitor
    {
        public CutplaneVisitor()
        {
        }

        public override void Visit(VisualNode node)
        {
            // Skipped nodes are neither entered nor notified.
            if (!NeedVisitNode(node)) return;

            _traversalContext.EnterNode(node);

            // The pushed entry lives only while this node's children are visited and is popped
            // before leaving the node.
            _cpStack.Push(GetNextCutplaneStackFrame());

            VisitChildren<Cutplane>(node, false);

            // Cutplanes were visited first, so every other child, primitives included, sees all
            // planes declared directly under this node.
            VisitChildrenExcept<Cutplane>(node, false); 

            _cpStack.Pop();
    
            _traversalContext.LeaveNode();

            node.NotifyUpdated(SceneFlags.Cutplanes);
        }

        private bool NeedVisitNode(VisualNode node)
        {
            // && binds tighter than ||, so a node is visited when its subtree is dirty, or when an
            // entry exists and already holds at least one plane.
            return node.SubtreeDirtyAny(SceneFlags.Cutplanes) 
                   ||  _cpStack.Count > 0 && CurrentCPTop.Count > 0;
        }

        public override void VisitCutplane(Cutplane cutplane)
        {
            // A cutplane met before any node has pushed an entry has nowhere to go and is ignored.
            if (_cpStack.Count == 0) return;

            CurrentCPTop.AddCutplane(cutplane.Plane, cutplane.RelativeEpsilon, cutplane.CutMaterial);
            cutplane.NotifyUpdated(SceneFlags.Cutplanes);
        }

        public override void VisitPrimitive(VisualPrimitive primitive)
        {
            if (_cpStack.Count == 0) return;

            _traversalContext.EnterNode(primitive);

            if (NeedVisitNode(primitive))
            {
                CutplaneStackEntry cpEntry;
                if (_traversalContext.HasCurrentLocalTransform3D)
                {
                    // The primitive's own local transform is undone on the planes so they match
                    // its mesh coordinates. Without such a transform the top entry is passed
                    // directly, with no copy.
                    var reverseTransform = (Matrix4F)_traversalContext.CurrentLocalTransform3D.Inverse;
                    cpEntry = CurrentCPTop.Transform(ref reverseTransform);
                }
                else
                {
                    cpEntry = CurrentCPTop;
                }

                primitive.ApplyCutplanes(cpEntry.Cutplanes, cpEntry.Materials);
                // The primitive's geometry is marked dirty so it is rebuilt with the new cuts.
                primitive.Invalidate(SceneFlags.Geometry);
            }

            // The primitive is notified whether or not it was cut, which clears its pending
            // cutplane state.
            primitive.NotifyUpdated(SceneFlags.Cutplanes);

           _traversalContext.LeaveNode();
        }

        private CutplaneStackEntry GetNextCutplaneStackFrame()
        {
            CutplaneStackEntry result;

            // The first node on the stack starts with no planes and no materials.
            if (_cpStack.Count == 0)
            {
                result = new CutplaneStackEntry();
            }
            else
            {
                if (_traversalContext.HasCurrentLocalTransform3D)
                {
                    var reverseTransform = (Matrix4F)_traversalContext.CurrentLocalTransform3D.Inverse;
                    result = CurrentCPTop.Transform(ref reverseTransform);
                }
                else
                {
                    // Cloning means planes added in a child's entry do not leak into the parent's
                    // entry.
                    result = CurrentCPTop.Clone();
                }
            }

            return result;
        }

        private CutplaneStackEntry CurrentCPTop
        {
            get { return _cpStack.Peek(); }
        }

        readonly Stack<CutplaneStackEntry> _cpStack = new Stack<CutplaneStackEntry>();

        readonly TraversalContext _traversalContext = new TraversalContext();
    }
}
