/*
 * Walks the scene tree once per update and turns dirty flags into calls on the update manager and
 * into lists of deleted ids, property changes and layer changes. Each node is reached through
 * Context.DO, so it is visited only when NeedsUpdate approves it, and it is visited between
 * EnterNode and LeaveNode, which gives it the transforms, appearance modifiers, properties and
 * layer aggregated from its ancestors. On the way down, internal nodes set one "root" field per
 * kind of change at the first dirty node, and clear that field when the same node is left, so
 * every descendant in between is treated as changed. Leaf visits read these roots and their own
 * flags to delete, commit, update materials and transforms, and record changes, then clear their
 * dirty flags. The billboard and camera-direction-based group fields carry the nearest group to
 * commits below it and reject nested groups of the same kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    /// <summary>
    /// This visitor is used as "stateless" (YEAH, IRONICALLY, STATEFUL IS "STATELESS" :D)
    /// traversing tool which passes AABB's, transformations, appearance information,
    /// etc. along the scene tree, updates nodes and passes all the "relevant" data to the scene provider/updater.
    /// </summary>
    internal class UpdateVisitor : SceneVisitor
    {
        /// <summary>
        /// Receives every commit and change call made by this visitor; this class only decides when
        /// and with which context to make them.
        /// </summary>
        private readonly UpdateManager _updateManager;
        private readonly VisualScene _scene;
        /// <summary>
        /// Used to evaluate parametric shape geometry directly and to build the primitive
        /// evaluation context.
        /// </summary>
        private readonly IObjectContext _provider;
        /// <summary>
        /// Built once in the constructor and shared by every parametric primitive evaluated during
        /// the visit.
        /// </summary>
        private readonly PrimitiveEvaluationContext _primitiveEvaluationContext;

        /// <summary>
        /// Stores current visiting state.
        /// </summary>
        public TraversalContext Context { get; private set; }

        /// <summary>
        /// States that no node of current root subtree is marked as deleted.
        /// </summary>
        private bool SubtreeIsNotMarkedForDelete { get { return _deletingRoot == null; } }

        /// <summary>
        /// Each "...Root" field stores node which defines subtree which is needed to traverse 
        /// in order to update the leafes of that given subtree in the update provider.
        /// </summary>
        private VisualNode _commitingRoot; 
        /// <summary>
        /// While non-null, the ids of visited nodes are collected as deleted and commits are
        /// suppressed; it is cleared only when the node that set it is left.
        /// </summary>
        private VisualNode _deletingRoot;
        /// <summary>
        /// Like the other roots, set only at the first qualifying node on the way down (a null
        /// check prevents nested dirty nodes from replacing it) and cleared when that same node is
        /// left, so the whole subtree between is affected.
        /// </summary>
        private VisualNode _appearanceRoot;
        private VisualNode _transformRoot;
        private VisualNode _propertyChangeRoot;
        private VisualNode _layerChangeRoot;

        /// <summary>
        /// Stores the BillboardGroup node reference in order to push transformation
        /// to the update manager.
        /// </summary>
        private BillboardGroup _billboardGroup;

        /// <summary>
        /// Stores the CDBGroup node reference.
        /// </summary>
        private CameraDirectionBasedGroup _cameraDirectionBasedGroup;

        /// <summary>
        /// The constructor requires the scene because its ModelElements feed the primitive
        /// evaluation context and because it is assigned to each node before commit.
        /// </summary>
        public UpdateVisitor(IObjectContext provider, VisualScene scene, UpdateManager updateManager)
        {
            _provider = provider;
            _updateManager = updateManager;
            _scene = scene;
            // The initializer replaces the default visit-everything function set by the
            // TraversalContext constructor, so DO skips subtrees that NeedsUpdate rejects.
            Context = new TraversalContext {NeedVisitFunc = NeedsUpdate};
            // The angular tolerance is one degree expressed in radians (π/180 ≈ 0.017453292).
            _primitiveEvaluationContext = new PrimitiveEvaluationContext(provider, scene.ModelElements, 0.001f, 0.017453292f /*1d degree*/);
        }

        #region Public Interface

        /// <summary>
        /// Each element of returned array stores information about which element
        /// was deleted in the scene with the corresponding node id.
        /// </summary>
        public int[] GetDeletedIds()
        {
            // Ids accumulate over the whole lifetime of this visitor, since nothing here clears
            // the list; ToArray hands the caller a separate array.
            return _deletedIds.ToArray();
        }

        /// <summary>
        /// Each element of the array stores information about properties changes
        /// for the node with the stored id (from 0).
        /// </summary>
        public PropertyChange[] GetPropertyChanges()
        {
            // Same accumulation as the deleted ids; each entry pairs a node id with the properties
            // aggregated from its ancestors at the time it was recorded.
            return _propertyChanges.ToArray();
        }

        /// <summary>
        /// Each element of the array stores information about changes in node layers.
        /// </summary>
        public NodeLayerChange[] GetLayerChanges()
        {
            // Each entry holds the layer mask ANDed down from the subtree root, as computed by the
            // traversal context.
            return _layerChanges.ToArray();
        }
        #endregion //Public Interface

        #region Specialized Visits

        /// <summary>
        /// A node is visited when anything in its own subtree is dirty, or when any root is active,
        /// because an active root makes every descendant part of the change. Example: a parent with
        /// a dirty transform sets _transformRoot, so its clean children still pass this check and
        /// get their transform pushed.
        /// </summary>
        private bool NeedsUpdate(VisualNode node)
        {
            return
                node.SubtreeDirtyAny(SceneFlags.All) ||
                _commitingRoot != null ||
                _deletingRoot != null ||
                _appearanceRoot != null ||
                _transformRoot != null ||
                _propertyChangeRoot != null ||
                _layerChangeRoot != null;
        }

        /// <summary>
        /// Generic visit for internal nodes.
        /// </summary>
        /// <param name="node"></param>
        public override void Visit(VisualNode node)
        {
            // DO calls NeedsUpdate, then EnterNode pushes this node's transform, appearance,
            // properties and layer, runs the lambda, and calls LeaveNode; the commit and
            // bounding-box code inside therefore sees this node already included in the context.
            Context.DO(node, () =>
                       {
                           // Pre-logic must run before the children so that roots started here are
                           // active while they are visited.
                           VisitInternalPreLogic(node);
                           VisitChildren(node);
                           // Post-logic runs after the children so that roots are cleared only
                           // once the whole subtree is done and the bounding box can include the
                           // children's updated boxes.
                           VisitInternalPostLogic(node);
                       });
        }

        private void VisitInternalPreLogic(VisualNode node)
        {
            // Only a committed node can start a deletion, and only when no deletion is already
            // active, so the outermost deleted node owns the root.
            if (SubtreeIsNotMarkedForDelete && node.LocallyDirtyAny(SceneFlags.Deleted) && node.IsCommited)
                _deletingRoot = node;

            // Adds the root itself and each internal node beneath it; leaves report themselves
            // through DeleteLeafOnNeed.
            if (_deletingRoot != null)
                _deletedIds.Add(node.Id);


            // Inside a subtree being deleted no commit, property or layer root is started.
            if (SubtreeIsNotMarkedForDelete)
            {
                if (node.IsCommited)
                {
                    // The null check keeps the outermost property-dirty node as the root.
                    if (node.LocallyDirtyAny(SceneFlags.Properties) && _propertyChangeRoot == null)
                        _propertyChangeRoot = node;

                    if (node.LocallyDirtyAny(SceneFlags.NodeLayers) && _layerChangeRoot == null)
                        _layerChangeRoot = node;
                }
                else if (_commitingRoot == null)
                    _commitingRoot = node;
            }

            if (_commitingRoot != null)
            {
                // The scene is assigned before the commit call, for every internal node under the
                // commit root including the root itself.
                node.Scene = _scene;
                _updateManager.CommitInternalNode(node, Context);
            }

            // Appearance and transform roots are started only by committed nodes and are not
            // guarded by the deletion check, unlike the property and layer roots.
            if (node.IsCommited)
            {
                if (node.LocallyDirtyAny(SceneFlags.Appearance) && _appearanceRoot == null)
                    _appearanceRoot = node;

                if (node.LocallyDirtyAny(SceneFlags.Transformations) && _transformRoot == null)
                    _transformRoot = node;
            }
        }

        private void VisitInternalPostLogic(VisualNode node)
        {
            // Compared by reference, so only the node that started the commit ends it.
            if (_commitingRoot == node)
                _commitingRoot = null;

            // Called after all child visits have run, and before this node's dirty flags are
            // cleared.
            node.FinishRemovingChildren();

            // Captured before the deletion root is cleared so that the node that started the
            // deletion is still treated as deleted when its flags are cleared below.
            var wasDeleted = _deletingRoot != null;
            if (_deletingRoot == node)
                _deletingRoot = null;

            if (_propertyChangeRoot == node)
                _propertyChangeRoot = null;

            if (_layerChangeRoot == node)
                _layerChangeRoot = null;

            // Clearing here, after the children, keeps appearance and transform propagation active
            // for the whole subtree.
            if (_appearanceRoot == node)
                _appearanceRoot = null;

            if (_transformRoot == node)
                _transformRoot = null;

            // Runs before LeaveNode, so Context still holds this node's own transform while its
            // box is rebuilt from the children updated above.
            BBUtil.UpdateInternalNodeBB(Context, node);

            // Clears all dirty flags, including SubtreeDirty information for ancestors' later
            // NeedsUpdate checks, and marks deleted nodes Uncommited.
            ClearDirtyFlags(node, wasDeleted);
        }

        /// <summary>
        /// Visits billboard group internal node.
        /// </summary>
        /// <param name="billboardGroup"></param>
        public override void VisitBillboardGroup(BillboardGroup billboardGroup)
        {
            // Pre-logic runs before the nesting check, so a nested group still starts its roots
            // before the exception is thrown.
            Context.DO(billboardGroup, () =>
                                       {
                                           VisitInternalPreLogic(billboardGroup);

                                           //validation
                                           if(_billboardGroup != null)
                                               throw new SceneGraphSyntaxViolationException("Can not place a BillboardGroup in subtree of another BillboardGroup!");

                                           // Set only while the children are visited, so commits
                                           // of shapes, lines, labels and overlay polylines below
                                           // receive this group's Position (and XDirOverload where
                                           // passed); it is reset before post-logic.
                                           _billboardGroup = billboardGroup;
                                           VisitChildren(billboardGroup);
                                           _billboardGroup = null;

                                           VisitInternalPostLogic(billboardGroup);
                                       });
        }

        /// <summary>
        /// Visits CDBGroup internal node.
        /// </summary>
        /// <param name="group"></param>
        public override void VisitCDBGroup(CameraDirectionBasedGroup group)
        {
            // Items are visited in place of VisitChildren, each keyed entry's subtree being
            // visited after its direction is set in the update manager.
            Context.DO(group, () =>
                                  {
                                      VisitInternalPreLogic(group);

                                      //Validation
                                      if (_cameraDirectionBasedGroup != null)
                                          throw new SceneGraphSyntaxViolationException("Can not place a CameraDirectionBasedGroup in the subtree of another CameraDirectionBasedGroup!");
                                      
                                      _cameraDirectionBasedGroup = group;

                                      // EnterCDBGroupNode and LeaveCDBGroupNode bracket the whole
                                      // item loop, so each item's commits happen inside the group
                                      // on the manager's side.
                                      _updateManager.EnterCDBGroupNode(group);

                                      foreach (var entry in group.Items)
                                      {
                                          // The entry key and the current context are sent before
                                          // the item subtree is visited, so commits made in that
                                          // subtree follow this direction.
                                          _updateManager.SetDirectionInCDBGroup(entry.Key, Context);
                                          // Accept dispatches back to the Visit method matching
                                          // the item's type, which again goes through Context.DO
                                          // and NeedsUpdate.
                                          entry.Value.Accept(this); //node visit
                                      }

                                      _updateManager.LeaveCDBGroupNode();

                                      // Reset before post-logic so sibling subtrees outside this
                                      // group are not treated as nested.
                                      _cameraDirectionBasedGroup = null;

                                      VisitInternalPostLogic(group);
                                  });
        }

        /// <summary>
        /// Visits leaf nonparametric primitive nodes.
        /// </summary>
        /// <param name="primitive"></param>
        public override void VisitPrimitive(VisualPrimitive primitive)
        {
            // Steps run in a fixed order: deletion is decided first because its result suppresses
            // appearance and property updates and is needed to clear flags; commit precedes the
            // transform and bounding-box updates.
            Context.DO(primitive, () =>
                                  {
                                      var wasDeleted = DeleteLeafOnNeed(primitive);

                                      //Sanity checking
                                      if(primitive.LocallyDirtyAny(SceneFlags.Geometry))
                                          throw new Exception("Nonparametric primitive has no geometry (by it's LocalDirtyFlags)!");

                                      // The false argument selects the nonparametric commit path
                                      // in CommitPrimitive.
                                      CommitLeafOnNeed(primitive, () => CommitPrimitive(primitive, false));

                                      UpdateLeafAppearanceAndProperties(primitive, wasDeleted);

                                      UpdateNodeTransform(primitive);

                                      // The primitive box is computed with the context as entered
                                      // for this leaf.
                                      BBUtil.UpdatePrimitiveBB(Context, primitive);

                                      ClearDirtyFlags(primitive, wasDeleted);
                                  });
        }

        /// <summary>
        /// Visits leaf parametric primitive nodes.
        /// </summary>
        /// <param name="primitive"></param>
        public override void VisitParametericPrimitive(IParametricPrimitive primitive)
        {
            // The cast assumes each IParametricPrimitive passed here is also a VisualPrimitive;
            // any other implementation throws InvalidCastException.
            var leaf = (VisualPrimitive) primitive;
            Context.DO(leaf, () =>
                             {
                                 var wasDeleted = DeleteLeafOnNeed(leaf);

                                 // Geometry is evaluated before the commit step so that a newly
                                 // committed primitive is committed with up-to-date geometry.
                                 if (leaf.LocallyDirtyAny(SceneFlags.Geometry))
                                     primitive.EvaluateGeometry(_primitiveEvaluationContext);

                                 CommitLeafOnNeed(leaf, () => CommitPrimitive(leaf, true));

                                 UpdateLeafAppearanceAndProperties(leaf, wasDeleted);

                                 UpdateNodeTransform(leaf);

                                 BBUtil.UpdatePrimitiveBB(Context, leaf);

                                 ClearDirtyFlags(leaf, wasDeleted);
                             });
        }

        /// <summary>
        /// Visits leaf parametric shape nodes.
        /// </summary>
        /// <param name="shape"></param>
        public override void VisitParametericShape<TGeometryParameters, TTransform>(ParametricShape<TGeometryParameters, TTransform> shape)
        {
            // Unlike primitives, shapes evaluate geometry with the provider directly and get no
            // bounding-box update here.
            Context.DO(shape, () =>
                                  {
                                      var wasDeleted = DeleteLeafOnNeed(shape);

                                      if (shape.LocallyDirtyAny(SceneFlags.Geometry))
                                          shape.EvaluateGeometry(_provider);

                                      CommitLeafOnNeed(shape, () => CommitShape(shape));

                                      UpdateLeafAppearanceAndProperties(shape, wasDeleted);

                                      UpdateNodeTransform(shape);

                                      ClearDirtyFlags(shape, wasDeleted);
                                  });
        }

        /// <summary>
        /// Visits leaf Line2D nodes.
        /// </summary>
        /// <param name="line"></param>
        public override void VisitLine2D(Line2D line)
        {
            // Line2D nodes only get deletion, commit and flag clearing; appearance, properties,
            // layers and transforms are not updated for them.
            Context.DO(line, () =>
                             {
                                 var wasDeleted = DeleteLeafOnNeed(line);
                                 CommitLeafOnNeed(line, () => CommitLine2D(line));
                                 ClearDirtyFlags(line, wasDeleted);
                             });
        }

        /// <summary>
        /// Visits leaf VisualWorkplane nodes.
        /// </summary>
        /// <param name="workplane"></param>
        public override void VisitWorkplane(VisualWorkplane workplane)
        {
            Context.DO(workplane, () =>
                                   {
                                       var wasDeleted = DeleteLeafOnNeed(workplane);
                                       CommitLeafOnNeed(workplane, () => CommitWorkplane(workplane));

                                       // Geometry changes of a workplane go to the manager as a
                                       // workplane change rather than as a transform.
                                       if (workplane.LocallyDirtyAny(SceneFlags.Geometry))
                                           _updateManager.ChangeWorkplane(workplane);

                                       UpdateLeafAppearanceAndProperties(workplane, wasDeleted);

                                       // The workplane computes its own bounding box, on every
                                       // visit.
                                       workplane.UpdateBoundingBox();

                                       ClearDirtyFlags(workplane, wasDeleted);
                                   });
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the manager is called either for a committed
        /// node whose own transform is dirty, or for any node while a transform root is active.
        /// Example: a clean leaf under a parent whose transform changed is updated through the
        /// second branch.
        /// </summary>
        private void UpdateNodeTransform(VisualNode node)
        {
            if(node.IsCommited && node.LocallyDirtyAny(SceneFlags.Transformations)
                || _transformRoot != null)
                _updateManager.ChangeTransform(Context, node);
        }

        /// <summary>
        /// Visits Line3DGroup leaf nodes.
        /// </summary>
        /// <param name="line"></param>
        public override void VisitLine3DGroup(Line3DGroup line)
        {
            Context.DO(line, () =>
            {
                var wasDeleted = DeleteLeafOnNeed(line);
                CommitLeafOnNeed(line, () => CommitLine3DGroup(line));

                UpdateLeafAppearanceAndProperties(line, wasDeleted);

                // The box is rebuilt from the raw points on every visit, without applying the
                // context transform.
                line.BoundingBox = new AABB3F(line.Points);
                ClearDirtyFlags(line, wasDeleted);
            });
        }

        /// <summary>
        /// Visits OverlayPolyLine2D leaf nodes.
        /// </summary>
        /// <param name="overlayPolyLine2D"></param>
        public override void VisitOverlayPolyLine2D(OverlayPolyLine2D overlayPolyLine2D)
        {
            Context.DO(overlayPolyLine2D, () =>
                             {
                                 var wasDeleted = DeleteLeafOnNeed(overlayPolyLine2D);
                                 CommitLeafOnNeed(overlayPolyLine2D, () => CommitOverlayPolyLine2D(overlayPolyLine2D));

                                 UpdateLeafAppearanceAndProperties(overlayPolyLine2D, wasDeleted);

                                 // Each 2D point is lifted to z = 0 so the same 3D box type can be
                                 // used.
                                 var points = overlayPolyLine2D.Points.Select(x => new Vect3F(x, 0)).ToArray();
                                 overlayPolyLine2D.BoundingBox = new AABB3F(points);

                                 ClearDirtyFlags(overlayPolyLine2D, wasDeleted);
                             });
        }

        /// <summary>
        /// Visits OverlayPolyLine3D leaf nodes.
        /// </summary>
        /// <param name="overlayPolyLine3D"></param>
        public override void VisitOverlayPolyLine3D(OverlayPolyLine3D overlayPolyLine3D)
        {
            Context.DO(overlayPolyLine3D, () =>
                             {
                                 var wasDeleted = DeleteLeafOnNeed(overlayPolyLine3D);
                                 CommitLeafOnNeed(overlayPolyLine3D, () => CommitOverlayPolyLine3D(overlayPolyLine3D));

                                 UpdateLeafAppearanceAndProperties(overlayPolyLine3D, wasDeleted);

                                 // As for other polylines, the box comes from the point list as
                                 // stored on the node.
                                 overlayPolyLine3D.BoundingBox = new AABB3F(overlayPolyLine3D.Points);

                                 ClearDirtyFlags(overlayPolyLine3D, wasDeleted);
                             });
        }

        /// <summary>
        /// Visits Polyline3D leaf nodes.
        /// </summary>
        /// <param name="polyline"></param>
        public override void VisitPolyline3D(Polyline3D polyline)
        {
            Context.DO(polyline, () =>
                {
                    var wasDeleted = DeleteLeafOnNeed(polyline);
                    CommitLeafOnNeed(polyline, () => CommitPolyline3D(polyline));

                    UpdateLeafAppearanceAndProperties(polyline, wasDeleted);

                    polyline.BoundingBox = new AABB3F(polyline.Points);

                    ClearDirtyFlags(polyline, wasDeleted);
                });
        }

        /// <summary>
        /// Visits dimension class nodes.
        /// </summary>
        /// <param name="dimension"></param>
        public override void VisitDimension(Dimension dimension)
        {
            // Dimensions get no transform or bounding-box update in this visitor.
            Context.DO(dimension, () =>
                                  {
                                      var wasDeleted = DeleteLeafOnNeed(dimension);
                                      CommitLeafOnNeed(dimension, () => CommitDimension(dimension));

                                      UpdateLeafAppearanceAndProperties(dimension, wasDeleted);

                                      ClearDirtyFlags(dimension, wasDeleted);
                                  });
        }

        /// <summary>
        /// Visits label class nodes.
        /// </summary>
        /// <param name="label"></param>
        public override void VisitLabel(Label label)
        {
            Context.DO(label, () =>
                          {
                              var wasDeleted = DeleteLeafOnNeed(label);
                              CommitLeafOnNeed(label, () => CommitLabel(label));

                              UpdateLeafAppearanceAndProperties(label, wasDeleted);

                              ClearDirtyFlags(label, wasDeleted);
                          });
        }

        /// <summary>
        /// Nothing to do with cutplane as we visit node subtrees directly.
        /// </summary>
        /// <param name="cutplane"></param>
        public override void VisitCutplane(Cutplane cutplane)
        {
            // The cutplane is not entered into Context and its subtree is not visited here; its
            // dirty flags are simply cleared.
            cutplane.NotifyUpdated(SceneFlags.All);
        }
        #endregion

        #region Generic

        /// <summary>
        /// Throws exception, as each node type should be catched by more specialized visits.
        /// </summary>
        /// <param name="leafNode"></param>
        public override void VisitLeaf(LeafNode leafNode)
        {
            // Any leaf type without its own override lands here, so adding a new leaf type
            // requires adding a matching Visit method.
            throw new NotImplementedException(String.Format("Commiting nodes of type {0} is not implemented yet :(", leafNode));
        }

        #endregion

        #region Utilities
        private void UpdateLeafAppearanceAndProperties(LeafNode node, bool deleted)
        {
            // Collision-only leaves never report appearance, property or layer changes, just as
            // they never report deletion.
            if (node.IsCollisionOnly)
                return;

            if(deleted || !node.IsCommited)
                return;

            // UpdateMaterialValues returns whether anything changed; only then are the affected
            // indexes and materials sent. The cast assumes a leaf's appearance is a
            // LeafNodeAppearance.
            if (node.LocallyDirtyAny(SceneFlags.Appearance) || _appearanceRoot != null)
            {
                var hasAppearance = node as IHasAppearance;
                int[] affectedIndexes;
                VisualMaterial[] materials;
                if (hasAppearance != null && ((LeafNodeAppearance)hasAppearance.Appearance).UpdateMaterialValues(Context.AppearanceUpdateCache, Context.CurrentGlobalAppearanceModifiers, out materials, out affectedIndexes))
                    _updateManager.ChangeMaterials(node, affectedIndexes, materials);
            }
            
            // The recorded properties are the AND of this leaf's properties with all entered
            // ancestors', taken from the traversal context.
            if (_propertyChangeRoot != null || node.LocallyDirtyAny(SceneFlags.Properties))
                    _propertyChanges.Add(new PropertyChange(node.Id, Context.CurrentProperties));
            
            // The layer is ANDed down the path. Example: parent layer bits 0110 and leaf layer
            // 0011 give 0010 recorded for the leaf.
            if (_layerChangeRoot != null || node.LocallyDirtyAny(SceneFlags.NodeLayers))
                _layerChanges.Add(new NodeLayerChange(node.Id, Context.CurrentLayer));
        }

        /// <summary>
        /// A leaf is committed when it is flagged Uncommited or lies under a commit root, but never
        /// while a deletion is active or when it is itself flagged Deleted; the scene is assigned
        /// before the commit action runs.
        /// </summary>
        private void CommitLeafOnNeed<TLeaf>(TLeaf leaf, Action commitingAction) where TLeaf : LeafNode
        {
            if (leaf.LocallyDirtyAny(SceneFlags.Uncommited) || _commitingRoot !=null)
                if (_deletingRoot == null && !leaf.LocallyDirtyAny(SceneFlags.Deleted))
                {
                    leaf.Scene = _scene;
                    commitingAction();
                }
        }

        /// <summary>
        /// Checks do we need to delete the given node in the provider.
        /// </summary>
        /// <param name="node">Node to check.</param>
        /// <returns>True if we need to perform deleting in provider.</returns>
        private bool DeleteLeafOnNeed(LeafNode node)
        {
            // Collision-only leaves are never reported as deleted.
            if (node.IsCollisionOnly)
                return false;

            // Under a deletion root every leaf is reported, committed or not; outside one only a
            // committed leaf carrying its own Deleted flag is reported.
            if (_deletingRoot != null || (node.LocallyDirtyAny(SceneFlags.Deleted) && node.IsCommited))
            {
                _deletedIds.Add(node.Id);
                return true;
            }
            return false;
        }

        private void CommitWorkplane(VisualWorkplane workplane)
        {
            _updateManager.CommitWorkplane(workplane, Context);
        }

        /// <summary>
        /// Appearance is initialized before the commit so that the manager receives it with the
        /// shape.
        /// </summary>
        private void CommitShape(VisualShape shape)
        {
            shape.InitAppearanceOnNeed();

            // Outside a billboard group both billboard arguments are null; inside, the group's
            // Position and XDirOverload are passed.
            if (_billboardGroup == null)
                _updateManager.CommitShapeNode(shape, Context, null, null);
            else
                _updateManager.CommitShapeNode(shape, Context, _billboardGroup.Position, _billboardGroup.XDirOverload);
        }

        private void CommitLine2D(Line2D line)
        {
            // Only the billboard position is passed for 2D lines, not the X direction.
            _updateManager.CommitLine2D(Context, line, _billboardGroup == null ? null : _billboardGroup.Position);
        }

        /// <summary>
        /// The flag picks between the nonparametric and parametric commit calls; appearance is
        /// initialized for both.
        /// </summary>
        private void CommitPrimitive(VisualPrimitive primitive, bool parameteric)
        {
            primitive.InitAppearanceOnNeed();

            if (!parameteric)
            {
                _updateManager.CommitPrimitiveNode(primitive, Context);
                return;
            }

            _updateManager.CommitParametericPrimitiveNode((IParametricPrimitive)primitive, Context);
        }

        private void CommitLine3DGroup(Line3DGroup line)
        {
            _updateManager.CommitLine3D(line, Context);
        }

        private void CommitOverlayPolyLine2D(OverlayPolyLine2D line)
        {
            _updateManager.CommitOverlayPolyLine2D(line, Context,
                _billboardGroup == null ? null : _billboardGroup.Position,
                _billboardGroup == null ? null : _billboardGroup.XDirOverload);
        }

        private void CommitOverlayPolyLine3D(OverlayPolyLine3D line)
        {
            _updateManager.CommitOverlayPolyLine3D(line, Context);
        }

        private void CommitPolyline3D(Polyline3D polyline)
        {
            _updateManager.CommitPolyline3D(polyline, Context);
        }

        private void CommitDimension(Dimension dimension)
        {
            _updateManager.CommitDimension(dimension, Context);
        }

        private void CommitLabel(Label label)
        {
            label.InitAppearanceOnNeed();

            // Labels pass both billboard values, like shapes and 2D overlay polylines.
            _updateManager.CommitLabel(label, Context,
                                       _billboardGroup == null ? null : _billboardGroup.Position,
                                       _billboardGroup == null ? null : _billboardGroup.XDirOverload);
        }

        private static void ClearDirtyFlags(VisualNode node, bool wasDeleted)
        {
            // NotifyUpdated(SceneFlags.All) runs first, so the Uncommited flag set below for
            // deleted nodes is not cleared again in this call.
            node.NotifyUpdated(SceneFlags.All);

            //this clears the uncommited flag of the node (if needed) and it's completely desirable from this
            //visiting context (this mean that node doesn't need to update bounding box because it's already done
            //in "idxing pass" and also material assignmets and the same things :))
            if(wasDeleted)
                node.Invalidate(SceneFlags.Uncommited);
        }
        #endregion

        #region Update results info
        /// <summary>
        /// Stores ids of deletion results for corresponding nodes.
        /// </summary>
        private readonly List<int> _deletedIds = new List<int>();

        /// <summary>
        /// Stores gathered property changes for the treated nodes.
        /// </summary>
        private readonly List<PropertyChange> _propertyChanges = new List<PropertyChange>();

        /// <summary>
        /// Stores gathered layer changes for the treated nodes.
        /// </summary>
        private readonly List<NodeLayerChange> _layerChanges = new List<NodeLayerChange>();
        #endregion //Update results info
    }
}
