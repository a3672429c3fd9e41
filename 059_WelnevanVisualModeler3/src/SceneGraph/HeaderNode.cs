/*
 * Holds a single child node and reports it as its only child, with a count of 0 or 1. It adds no
 * geometry of its own and takes its bounding-box availability from that child. On duplication it
 * copies the child one level deeper in the scene's duplication depth.
 */
using System;
using System.Collections.Generic;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// A HeaderNode has a additional node as child.
    /// </summary>
    public abstract class HeaderNode : VisualNode
    {
        private VisualNode _child;

        public VisualNode Child
        {
            get { return _child; }
            // Null is rejected, and every assignment notifies the node that a child was added,
            // including the one made in the constructor.
            set
            {
                if (value == null)
                {
                    throw new NullReferenceException("Child can not be null!");
                }
                _child = value;
                NotifyChildAdded(_child);
            }
        }

        protected HeaderNode(VisualNode child)
        {
            Child = child;
        }

        public override IEnumerable<VisualNode> Children
        {
            get
            {
                // _child is null only on the cloning path until CopyDataIntoClone fills it.
                if (_child != null) yield return _child;
            }
        }

        public override int ChildCount
        {
            get
            {
                if (_child != null)
                    return 1;
                return 0;
            }
        }

        /// <summary>
        /// A header reports a box only when its child is visible, has a box and is not
        /// collision-only.
        /// </summary>
        public override bool HasBoundingBox { get { return _child != null && _child.HasBoundingBox && _child.IsVisible && !_child.IsCollisionOnly; } }

        protected HeaderNode(bool areYouSureThatYouAreCloning)
        {
            if (!areYouSureThatYouAreCloning)
            {
                throw new Exception($"?!");
            }
        }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var subclone = (HeaderNode)clone;
            // Depth is raised just around the child's duplication so that settings keyed on depth
            // see the child one level down.
            context.GetSceneDuplicationSettings().CurrentDepth++;
            // Writing the field directly skips the Child setter, so the clone raises no
            // child-added notification.
            subclone._child = context.Duplicate(_child);
            context.GetSceneDuplicationSettings().CurrentDepth--;
        }
    }
}
