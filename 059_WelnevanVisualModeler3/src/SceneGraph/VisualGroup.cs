/*
 * Keeps children in insertion order and reports every addition and removal through
 * NotifyChildAdded and NotifyChildDeleted, so all changes must go through Add, Remove and Clear.
 * Duplication copies each child through the context one nesting level deeper. Serialization writes
 * the children in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.H3D;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Internal node holding an ordered list of children. A big group only tells the renderers
    /// that it holds many children.
    /// </summary>
    public class VisualGroup : VisualNode
    {
        protected readonly bool _bigGroup;

        private readonly List<VisualNode> _children = new List<VisualNode>();

        public VisualGroup(bool bigGroup = false)
        {
            _bigGroup = bigGroup;
        }

        public override IEnumerable<VisualNode> Children
        {
            // Exposes the backing list itself, so callers see later additions and removals.
            get { return _children; }
        }

        public override int ChildCount
        {
            get { return _children.Count; }
        }

        public void Add(VisualNode child)
        {
            _children.Add(child);
            NotifyChildAdded(child);
        }

        public void Add(params VisualNode[] children)
        {
            foreach (var child in children)
                Add(child);
        }

        public void Add(IEnumerable<VisualNode> children)
        {
            // The input is copied first, so a lazy query over this group, or the group's own
            // Children, can be passed without the list changing during enumeration.
            foreach (var child in children.ToList())
                Add(child);
        }

        /// <summary>
        /// Returns false when the node is not a child of this group.
        /// </summary>
        public bool Remove(VisualNode child)
        {
            // A node that was not a child triggers no notification, and only the first occurrence
            // of a node is removed.
            if (!_children.Remove(child))
                return false;
            NotifyChildDeleted(child);
            return true;
        }

        public void Clear()
        {
            // Iterates a copy because Remove changes the list; each child is reported as deleted.
            foreach (var child in _children.ToList())
                Remove(child);
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override VisualNode CreateClone()
        {
            return new VisualGroup(_bigGroup);
        }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var instance = (VisualGroup) clone;
            var settings = context.GetSceneDuplicationSettings();
            // The depth is raised while the children are copied, so the duplication settings know
            // how deeply nested the copies are; it is lowered again afterwards.
            settings.CurrentDepth++;
            foreach (var child in _children)
                instance.Add(context.Duplicate(child));
            settings.CurrentDepth--;
        }

        protected VisualNodeProxy[] CollectChildProxies(H3DSerializationContextBase context)
        {
            return _children.Select(context.ToProxy<VisualNodeProxy>).ToArray();
        }

        protected override VisualNodeProxy ToProxy(H3DSerializationContextBase context)
        {
            return new VisualGroupProxy { BigGroup = _bigGroup, Children = CollectChildProxies(context) };
        }
    }
}
