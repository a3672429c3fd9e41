using System;
using System.Collections.Generic;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    /// <summary>
    /// Common part of the picking visitors: walks the subtree with the transforms, properties and
    /// layers of the path, remembers the billboard group being inside, takes the best facing group of
    /// a camera-direction based group, and collects the hits.
    /// </summary>
    internal abstract class PickVisitorBase : SceneVisitor
    {
        protected readonly TraversalContext _context = new TraversalContext { WatchAppearance = false };
        protected readonly List<Hit> _hitz = new List<Hit>();
        protected readonly IPresentationAdapter _presentationAdapter;
        protected BillboardGroup _billboardGroup;
        protected ApproximateComparerF _apx = ApproximateComparerF.Default;

        private readonly VisualScene _scene;
        private readonly bool _ignoreVisibilityProperty;
        private readonly Func<LeafNode, bool> _leafFilter;

        protected PickVisitorBase(VisualNode pickingRoot, bool ignoreVisibilityProperty, Func<LeafNode, bool> leafFilter)
        {
            _ignoreVisibilityProperty = ignoreVisibilityProperty;
            _leafFilter = leafFilter;
            // Screen-space nodes need the first renderer of the scene, when there is one.
            _scene = pickingRoot as VisualScene ?? pickingRoot.Scene;
            TextureCache cache;
            if (_scene != null && _scene.TryGetTextureCache(0, out cache))
                _presentationAdapter = _scene.GetPresentationAdapter(0);
        }

        /// <summary>
        /// The hits, nearest first.
        /// </summary>
        public List<Hit> GetHits()
        {
            _hitz.Sort();
            return _hitz;
        }

        protected abstract Vect3F GetViewDirectionInWorld();

        public override void Visit(VisualNode node)
        {
            _context.EnterNode(node);
            VisitChildren(node);
            _context.LeaveNode();
        }

        public override void VisitBillboardGroup(BillboardGroup billboardGroup)
        {
            _context.EnterNode(billboardGroup);
            var outer = _billboardGroup;
            _billboardGroup = billboardGroup;
            VisitChildren(billboardGroup);
            _billboardGroup = outer;
            _context.LeaveNode();
        }

        public override void VisitCDBGroup(CameraDirectionBasedGroup group)
        {
            _context.EnterNode(group);
            var lookDirection = GetViewDirectionInWorld();
            if (group.Items.Count > 0)
                group.ChooseBestFacing(ref lookDirection).Accept(this);
            _context.LeaveNode();
        }

        /// <summary>
        /// A leaf can be picked unless it is being removed, the filter refuses it, or (when
        /// visibility counts) it or an ancestor is hidden or its layers are not shown.
        /// </summary>
        protected bool CanPickLeaf(LeafNode leaf)
        {
            if (leaf.LocallyDirtyAny(SceneFlags.Deleted))
                return false;
            if (_leafFilter != null && !_leafFilter(leaf))
                return false;
            if (_ignoreVisibilityProperty)
                return true;
            if ((_context.CurrentProperties & VisualNodeProperties.Visible) == 0)
                return false;
            return _scene == null || (_context.CurrentLayer & _scene.VisibleLayers) != Flags64.Empty;
        }

        protected bool IsBillboardBehindNearPlane()
        {
            return _billboardGroup != null && _presentationAdapter != null &&
                   _presentationAdapter.Canvas.Camera.IsBehindTheCamera(_billboardGroup.Position, ref _apx);
        }
    }
}
