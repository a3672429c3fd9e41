/*
 * Acts as the root group of a scene graph and pushes its pending changes to one or more
 * presentation listeners through an UpdateManager. Edits mark nodes dirty. A commit first
 * evaluates geometry and transforms and sends changed visible layers. It then walks the tree with
 * an UpdateVisitor between BeginCommit and EndCommit and sends deletions, property and layer
 * changes, and the scene bounding boxes. Commits are serialised by a lock, and child deletion is
 * refused while changes are still pending.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.Utils;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    public class VisualScene : VisualGroup
    {
        /// <summary>
        /// Pairs BeginCommit at construction with EndCommit at Dispose, so a using block ends the
        /// commit even when an exception leaves it early.
        /// </summary>
        private class CommitScopeGuard : IDisposable
        {
            private readonly UpdateManager _um;

            public CommitScopeGuard(UpdateManager um)
            {
                _um = um;
                _um.BeginCommit();
            }

            public void Dispose()
            {
                _um.EndCommit();
            }
        }

        private static readonly ILog Log = Welnevan.Utils.Log.ForClass<VisualScene>(false);

        private readonly UpdateManager _updateManager;

        public IObjectCache Cache { get; }

        public IObjectContext ObjectContext { get; }

        public ModelElements ModelElements { get; set; }

        private Flags64 _visibleLayers;

        /// <summary>
        /// Any change marks the scene's VisibleLayers flag dirty, and the next commit sends the new
        /// mask to the update manager.
        /// </summary>
        public Flags64 VisibleLayers
        {
            get
            {
                return _visibleLayers;
            }

            set
            {
                // Assigning the same mask is a no-op and leaves no dirty flag.
                if (value == _visibleLayers)
                {
                    return;
                }

                _visibleLayers = value;
                Invalidate(SceneFlags.VisibleLayers);
            }
        }

        public VisualScene(ILibrary library) : this(library, new PresentationListener[] { }) { }

        public VisualScene(ILibrary library, params IRenderer[] renderers) :
            this(library, renderers.Select(PresentationListener.CreateLocal).ToArray()) { }

        public VisualScene(ILibrary library, IPresentationAdapter presentationAdapter) :
            this(library.Cache, library, presentationAdapter, new DefaultPresentationCommandFactory()) { }

        public VisualScene(IObjectCache cache, IObjectContext provider, IPresentationAdapter presentationAdapter) :
            this(cache, provider, presentationAdapter, new DefaultPresentationCommandFactory()) { }

        public VisualScene(ILibrary library, params PresentationListener[] presentationListeners)
            : this(library.Cache, library, presentationListeners)
        {

        }

        private readonly object _syncObject = new object();

        /// <summary>
        /// All other constructors end here.
        /// </summary>
        public VisualScene(IObjectCache cache, IObjectContext provider, params PresentationListener[] presentationListeners)
        {
            // Defaults to meshes only.
            ModelElements = ModelElements.Meshes;
            Cache = cache;
            ObjectContext = provider;
            _updateManager = new UpdateManager(presentationListeners);
            // Goes through the setter, so the scene starts with every layer visible and the layer
            // flag dirty unless the mask already equals All.
            VisibleLayers = Flags64.All;
        }

        public VisualScene(IObjectCache cache, IObjectContext provider, IPresentationAdapter presentationAdapter, IPresentationCommandFactory presentationCommandFactory) 
            : this(cache, provider, new[] {new PresentationListener(presentationAdapter, presentationCommandFactory)}) { }

        /// <summary>
        /// This evaluates all geometries and transformations attached to the nodes.
        /// Usually this is done when CommitChanges() is called, but there may also be reason to call it before a bounding box is needed.
        /// </summary>
        public void EvaluateSubtree(bool evalBoundingBoxes = true, ModelElements modelElements = ModelElements.SceneDefaults)
        {
            // Delegates to the geometry utilities over the whole scene subtree.
            VisualNode_GeometryUtils.EvaluateSubtree(this, evalBoundingBoxes, modelElements);
        }
        
        /// <summary>
        /// use this for debug purposes
        /// </summary>
        public bool TryGetTextureCache(int presentationListenerIdx, out TextureCache cache)
        {
            return _updateManager.TryGetTextureCache(presentationListenerIdx, out cache);
        }

        /// <summary>
        /// use this for debug purposes
        /// </summary>
        public TextureCache GetTextureCache(int presentationListenerIdx = 0)
        {
            return _updateManager.GetTextureCache(presentationListenerIdx);
        }

        
        public IPresentationAdapter GetPresentationAdapter(int idx)
        {
            // Returns the adapter of the listener at the given index.
            return _updateManager.GetPresentationAdapter(idx);
        }
       
        public void SetPresentationAdapter(int idx, PresentationListener listener)
        {
            // Replaces the listener at idx inside the update manager.
            _updateManager.SetPresentationAdapter(idx, listener);
        }

        private static void PrintSceneCommitCalled(string calleeName4Debug, string callerName4Debug)
        {
            // Logging happens only when the caller passes a name, so default calls stay silent.
            if (callerName4Debug == null) return;
            var funcName = $"{calleeName4Debug} called from {callerName4Debug}";
            Log.Debug(funcName);
        }

        public Task CommitChangesAsync(string callerName4Debug = null)
        {
            PrintSceneCommitCalled(nameof(CommitChangesAsync), callerName4Debug);
            // A clean scene returns an already completed task and starts no work.
            if (!this.SubtreeDirtyAny(SceneFlags.All)) return TaskUtils.CompletedTask;
            // The commit runs on a pool thread through CommitChanges, under its lock, so an
            // asynchronous and a synchronous commit cannot overlap.
            return Task.Factory.StartNew(() => CommitChanges());
        }
        
        public void CommitChanges(string callerName4Debug = null)
        {
            // The lock serialises commits against each other, CommitChangesAsync's included.
            lock (_syncObject)
            {
                PrintSceneCommitCalled(nameof(CommitChanges), callerName4Debug);
                // Checked again under the lock because another commit may have cleaned the tree
                // while this one waited.
                if (!this.SubtreeDirtyAny(SceneFlags.All)) return;

                // Evaluation must come before the visitor pass so the visitor sees current
                // geometry, transforms and bounding boxes.
                CommitImpl0();
                CommitImpl1();
            }
        }

        private void CommitImpl0()
        {
            // Bounding boxes are not requested here.
            EvaluateSubtree(false);
            // Only the scene's own flag is tested, because the layer mask lives on the scene node.
            if (LocallyDirtyAny(SceneFlags.VisibleLayers))
            {
                _updateManager.UpdateSceneVisibleLayers(VisibleLayers);
            }
        }

        private void CommitImpl1()
        {
            using (new CommitScopeGuard(_updateManager))
            {
                var visitor = new UpdateVisitor(ObjectContext, this, _updateManager);
                Accept(visitor);
                // These three updates are sent after the traversal, since the visitor only
                // collects them while walking.
                _updateManager.DeleteNodes(visitor.GetDeletedIds());
                _updateManager.UpdateProperties(visitor.GetPropertyChanges());
                _updateManager.UpdateNodeLayers(visitor.GetLayerChanges());
                // A scene without a bounding box and a missing shadow-caster box are both sent as
                // AABB3F.Zero.
                var bbox = HasBoundingBox ? BoundingBox : AABB3F.Zero;
                var shadowCasterBBox = ShadowCasterBoundingBox ?? AABB3F.Zero;
                _updateManager.UpdateSceneBB(bbox, shadowCasterBBox);
            }
        }

        /// <summary>
        /// hides objects and their children from the scene
        /// </summary>
        public void HideLayers(Flags64 layers)
        {
            // Clears the given bits. For example, visible 0b111 with layers 0b010 gives 0b101, and
            // the setter then marks the change.
            VisibleLayers &= ~layers;
        }

        /// <summary>
        /// shows objects of previously hidden layers in the scene
        /// </summary>
        public void ShowLayers(Flags64 layers)
        {
            // Sets the given bits; showing layers that are already visible changes nothing and
            // dirties nothing.
            VisibleLayers |= layers;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitScene(this);
        }

        protected override void NotifyChildDeleted(VisualNode child)
        {
            // Deleting a child needs a clean subtree; callers must commit first or this throws.
            if (SubtreeDirtyAny(SceneFlags.Uncommited))
            {
                throw new InvalidOperationException($"Trying to delete elements from a {nameof(VisualScene)} while there are uncommited changes. Call scene.CommitChanges() first!");
            }

            base.NotifyChildDeleted(child);
        }
    }
}
