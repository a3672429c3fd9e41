using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Welnevan.H3D;
using Welnevan.MathF.Geometry;
using Welnevan.ProductModeling;
using Welnevan.Utils;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Base of every scene-graph node. A node keeps the changes made to it as local dirty flags and
    /// the union of its own and its descendants' flags as subtree flags; a scene commit visits the
    /// dirty subtrees, sends the changes to the renderers and clears the flags.
    /// A removed node that was already committed stays reachable from its parent until the next
    /// commit has reported its deletion.
    /// </summary>
    public abstract class VisualNode : IDuplicatable, IH3DSerializable
    {
        private static int _lastId;

        private static readonly VisualNode[] NoNodes = new VisualNode[0];

        private SceneFlags _localFlags;
        private SceneFlags _subtreeFlags;
        private VisualNodeProperties _properties = VisualNodeProperties.EnableAll;
        private Flags64 _layer = Flags64.All;
        private bool _hasBoundingBox;
        private AABB3F _boundingBox = AABB3F.Invalid;
        private List<VisualNode> _removedChildren;
        private Dictionary<string, object> _data;

        protected VisualNode()
        {
            Id = Interlocked.Increment(ref _lastId);
            Invalidate(ModifiedFlagsOnConstruction | SceneFlags.Uncommited);
        }

        /// <summary>
        /// Unique among all nodes of the process; renderers know a node by it.
        /// </summary>
        public int Id { get; }

        public string Name { get; set; }

        public VisualNode Parent { get; internal set; }

        /// <summary>
        /// The scene the node was committed to; null before the first commit.
        /// </summary>
        public VisualScene Scene { get; internal set; }

        /// <summary>
        /// Free data that callers attach to the node.
        /// </summary>
        public IDictionary<string, object> Data
        {
            get { return _data ?? (_data = new Dictionary<string, object>()); }
        }

        public virtual IEnumerable<VisualNode> Children
        {
            get { return NoNodes; }
        }

        public virtual int ChildCount
        {
            get { return 0; }
        }

        /// <summary>
        /// Removed children whose deletion the next commit still has to report.
        /// </summary>
        internal IEnumerable<VisualNode> RemovedChildren
        {
            get { return (IEnumerable<VisualNode>) _removedChildren ?? NoNodes; }
        }

        /// <summary>
        /// Flags set on every new node, besides Uncommited.
        /// </summary>
        protected virtual SceneFlags ModifiedFlagsOnConstruction
        {
            get { return SceneFlags.None; }
        }

        public bool IsCommited
        {
            get { return !LocallyDirtyAny(SceneFlags.Uncommited); }
        }

        /// <summary>
        /// Removed from its parent, the removal not yet committed.
        /// </summary>
        public bool IsDeleted
        {
            get { return LocallyDirtyAny(SceneFlags.Deleted); }
        }

        #region Properties and layers

        public VisualNodeProperties Properties
        {
            get { return _properties; }
            set
            {
                if (_properties == value)
                    return;
                _properties = value;
                Invalidate(SceneFlags.Properties);
            }
        }

        public bool IsVisible
        {
            get { return HasProperty(VisualNodeProperties.Visible); }
            set { SetProperty(VisualNodeProperties.Visible, value); }
        }

        public bool CastShadow
        {
            get { return HasProperty(VisualNodeProperties.CastShadow); }
            set { SetProperty(VisualNodeProperties.CastShadow, value); }
        }

        public bool ReceiveShadows
        {
            get { return HasProperty(VisualNodeProperties.ReceiveShadows); }
            set { SetProperty(VisualNodeProperties.ReceiveShadows, value); }
        }

        public bool ParticipatesInEdgeDetection
        {
            get { return HasProperty(VisualNodeProperties.ParticipatesInEdgeDetection); }
            set { SetProperty(VisualNodeProperties.ParticipatesInEdgeDetection, value); }
        }

        public bool UseDefaultCulling
        {
            get { return HasProperty(VisualNodeProperties.UseDefaultCulling); }
            set { SetProperty(VisualNodeProperties.UseDefaultCulling, value); }
        }

        /// <summary>
        /// A collision-only node is not drawn, but can be picked.
        /// </summary>
        public bool IsCollisionOnly
        {
            get { return HasProperty(VisualNodeProperties.CollisionOnly); }
            set { SetProperty(VisualNodeProperties.CollisionOnly, value); }
        }

        private bool HasProperty(VisualNodeProperties property)
        {
            return (_properties & property) != 0;
        }

        private void SetProperty(VisualNodeProperties property, bool value)
        {
            Properties = value ? _properties | property : _properties & ~property;
        }

        /// <summary>
        /// The layers the node belongs to; a node is shown when the scene shows any of them.
        /// </summary>
        public Flags64 Layer
        {
            get { return _layer; }
            set
            {
                if (_layer == value)
                    return;
                _layer = value;
                Invalidate(SceneFlags.NodeLayers);
            }
        }

        #endregion

        #region Bounding box

        public virtual bool HasBoundingBox
        {
            get { return _hasBoundingBox; }
        }

        protected internal virtual bool SetHasBoundingBox(bool value)
        {
            _hasBoundingBox = value;
            return true;
        }

        /// <summary>
        /// The box in the parent's coordinates; setting it makes the node have one.
        /// </summary>
        public AABB3F BoundingBox
        {
            get { return _boundingBox; }
            set
            {
                _boundingBox = value;
                _hasBoundingBox = true;
            }
        }

        public AABB3F? ShadowCasterBoundingBox { get; set; }

        #endregion

        #region Dirty flags

        public bool LocallyDirtyAny(SceneFlags flags)
        {
            return (_localFlags & flags) != 0;
        }

        public bool SubtreeDirtyAny(SceneFlags flags)
        {
            return (_subtreeFlags & flags) != 0;
        }

        /// <summary>
        /// Marks the node changed; the ancestors learn that their subtree changed.
        /// </summary>
        public void Invalidate(SceneFlags flags)
        {
            _localFlags |= flags;
            PropagateSubtreeFlags(this, flags);
        }

        /// <summary>
        /// Clears the given local flags once the change was handled; the subtree flags keep what the
        /// children still report.
        /// </summary>
        public void NotifyUpdated(SceneFlags flags)
        {
            _localFlags &= ~flags;
            var subtree = _localFlags;
            foreach (var child in Children)
                subtree |= child._subtreeFlags;
            foreach (var child in RemovedChildren)
                subtree |= child._subtreeFlags;
            _subtreeFlags = subtree;
        }

        private static void PropagateSubtreeFlags(VisualNode node, SceneFlags flags)
        {
            for (; node != null && (node._subtreeFlags & flags) != flags; node = node.Parent)
                node._subtreeFlags |= flags;
        }

        /// <summary>
        /// Makes this node the parent of the child and lets the child's changes reach this subtree.
        /// </summary>
        protected void NotifyChildAdded(VisualNode child)
        {
            child.Parent = this;
            PropagateSubtreeFlags(this, child._subtreeFlags);
        }

        /// <summary>
        /// A committed child is marked deleted and kept until the next commit reports it; an
        /// uncommitted one is let go at once.
        /// </summary>
        protected virtual void NotifyChildDeleted(VisualNode child)
        {
            if (!child.IsCommited)
            {
                child.Parent = null;
                return;
            }

            (_removedChildren ?? (_removedChildren = new List<VisualNode>())).Add(child);
            child.Invalidate(SceneFlags.Deleted);
        }

        internal virtual void FinishRemovingChildren()
        {
            if (_removedChildren == null)
                return;
            foreach (var child in _removedChildren.Where(c => c.Parent == this))
                child.Parent = null;
            _removedChildren = null;
        }

        #endregion

        public abstract void Accept(SceneVisitor visitor);

        #region Duplication

        /// <summary>
        /// Creates the empty instance that CopyDataIntoClone fills.
        /// </summary>
        protected abstract VisualNode CreateClone();

        protected virtual void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            var settings = context.GetSceneDuplicationSettings();
            clone.Name = Name;
            clone._properties = _properties;
            clone._layer = _layer;
            clone._hasBoundingBox = _hasBoundingBox;
            clone._boundingBox = _boundingBox;
            clone.ShadowCasterBoundingBox = ShadowCasterBoundingBox;
            if (settings.DuplicateVisualNodeData && _data != null)
                clone._data = context.Duplicate(_data);

            // The parent of the duplication root is duplicated as well; it takes the clone among
            // its children, because the context already knows the clone.
            if (settings.CurrentDepth == 0 && settings.DuplicateParentOfDuplicationRootVisual && Parent != null)
                context.Duplicate(Parent);
        }

        public object Duplicate(DuplicationContext context)
        {
            var clone = CreateClone();
            context.StoreClone(this, clone);
            CopyDataIntoClone(context, clone);
            return clone;
        }

        public VisualNode DuplicateMeWithSettings(SceneDuplicationSettings settings)
        {
            var context = new DuplicationContext();
            var contextSettings = context.GetSceneDuplicationSettings();
            contextSettings.DuplicateVisualNodeData = settings.DuplicateVisualNodeData;
            contextSettings.DuplicateParentOfDuplicationRootVisual = settings.DuplicateParentOfDuplicationRootVisual;
            return context.Duplicate(this);
        }

        #endregion

        #region H3D

        protected virtual VisualNodeProxy ToProxy(H3DSerializationContextBase context)
        {
            throw new System.NotSupportedException($"{GetType().Name} can not be saved as H3D.");
        }

        IH3DProxy IH3DSerializable.ToProxy(H3DSerializationContextBase context)
        {
            return ToProxy(context);
        }

        #endregion
    }
}
