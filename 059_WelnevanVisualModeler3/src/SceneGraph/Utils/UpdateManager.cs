/*
 * Fans out scene changes to every presentation listener. Each method asks a listener's
 * PresentationCommandFactory for a command and runs it on that listener's PresentationAdapter,
 * once per listener. Most commit methods first drop collision-only nodes, and the bulk updates
 * drop empty arrays. Positions anchored in space are moved into world space once, through the
 * current 3D transform, before any command is built. Begin and end commit calls pass straight to
 * each adapter, either one after another or, in the async forms, all at once and awaited together.
 */
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
	class UpdateManager
	{
		readonly IList<PresentationListener> _presentationListeners;

		/// <summary>
		/// Succeeds whenever at least one listener exists, whatever idx is. The index itself is not
		/// range-checked, so an idx outside the list makes the indexer throw.
		/// </summary>
		public bool TryGetTextureCache(int idx, out TextureCache cache)
		{
			cache = null;

			if (_presentationListeners.Count < 1)
				return false;

			cache = _presentationListeners[idx].PresentationAdapter.TextureCache;
			return true;
		}
		
		internal TextureCache GetTextureCache(int idx)
		{
			return _presentationListeners[idx].PresentationAdapter.TextureCache;
		}

		internal IPresentationAdapter GetPresentationAdapter(int idx)
		{
			return _presentationListeners[idx].PresentationAdapter;
		}

		/// <summary>
		/// The params array itself is stored as the list, not copied. SetPresentationAdapter
		/// therefore writes into the caller's array, and the listener count is fixed, because an
		/// array used as an IList cannot grow.
		/// </summary>
		public UpdateManager(params PresentationListener[] presentationListeners)
		{
			_presentationListeners = presentationListeners;
		}

		/// <summary>
		/// Replaces the listener at an existing index. The number of listeners never changes.
		/// </summary>
		public void SetPresentationAdapter(int idx, PresentationListener listener)
		{
			_presentationListeners[idx] = listener;
		}

		/// <summary>
		/// Runs the listeners one after another in list order. An exception from one listener stops
		/// the ones after it.
		/// </summary>
		void ExecForEachListener(Action<PresentationListener> action)
		{
			foreach (var presentationListener in _presentationListeners)
				action(presentationListener);
		}

		Task ExecForEachListenerAsync(Func<PresentationListener, Task> asyncAction)
		{
			// ToArray forces Select to run, so every listener's task is started before any is
			// awaited.
			var tasks = _presentationListeners.Select(asyncAction).ToArray();
			// The returned task completes when all tasks finish, and faults if any listener's task
			// faulted.
			return Task.WhenAll(tasks);
		}

		public void BeginCommit()
		{
			ExecForEachListener(pl => pl.PresentationAdapter.BeginCommit());
		}

		public Task BeginCommitAsync()
		{
			return ExecForEachListenerAsync(l => l.PresentationAdapter.BeginCommitAsync());
		}

		public void EndCommit()
		{
			ExecForEachListener(pl => pl.PresentationAdapter.EndCommit());
		}

		public Task EndCommitAsync()
		{
			return ExecForEachListenerAsync(l => l.PresentationAdapter.EndCommitAsync());
		}

		internal void CommitInternalNode(VisualNode sceneNode, TraversalContext traversalContext)
		{
			// Collision-only nodes never reach presentation. The same early return guards every
			// commit method except CommitWorkplane and CommitLine2D.
			if (sceneNode.IsCollisionOnly)
				return;

			// Each listener builds its own command from its own factory, so no command object is
			// shared between adapters.
			ExecForEachListener(pl =>
				{
					var presentationCmd = pl.PresentationCommandFactory.CreateAddInternalNodePC(traversalContext, sceneNode);
					pl.PresentationAdapter.Execute(presentationCmd);
				});
		}

		internal void CommitPrimitiveNode(VisualPrimitive primitiveNode, TraversalContext traversalContext)
		{
			if (primitiveNode.IsCollisionOnly)
				return;

			ExecForEachListener(pl =>
			{
				var presentationCmd = pl.PresentationCommandFactory.CreateAddPrimitiveNodePC(traversalContext, primitiveNode);
				pl.PresentationAdapter.Execute(presentationCmd);
			});
		}

		internal void CommitParametericPrimitiveNode(IParametricPrimitive primitiveNode, TraversalContext updateContext)
		{
			// The parametric primitive is cast to VisualNode only to read IsCollisionOnly.
			if ((primitiveNode as VisualNode).IsCollisionOnly)
				return; 
			
			ExecForEachListener(pl =>
			{
				var presentationCmd = pl.PresentationCommandFactory.CreateParametericPrimitiveNodePC(updateContext, primitiveNode);
				pl.PresentationAdapter.Execute(presentationCmd);
			});
		}

		internal void CommitShapeNode(VisualShape shapeNode, TraversalContext updateContext, Vect3F? spatialPosition, Vect3F? xDirOverload)
		{
			if (shapeNode.IsCollisionOnly)
				return;

			// The position is transformed once, before the loop, so every listener gets the same
			// world-space point. xDirOverload is passed on untransformed.
			spatialPosition = TransformSpatialPosition(updateContext, spatialPosition);
			ExecForEachListener(pl =>
			{
				var presentationCmd = pl.PresentationCommandFactory.CreateAddShapeNodePC(updateContext, shapeNode, spatialPosition, xDirOverload);
				pl.PresentationAdapter.Execute(presentationCmd);
			});
		}

		internal void CommitLabel(Label label, TraversalContext updateContext, Vect3F? spatialPosition, Vect3F? xDirOverload)
		{
			if (label.IsCollisionOnly)
				return;

			spatialPosition = TransformSpatialPosition(updateContext, spatialPosition);
			ExecForEachListener(pl =>
			{
				var presentationCmd = pl.PresentationCommandFactory.CreateAddLabelPC(updateContext, label, spatialPosition, xDirOverload);
				pl.PresentationAdapter.Execute(presentationCmd);
			});
		}

		internal void CommitLine3D(Line3DGroup line, TraversalContext updateContext)
		{			
			if (line.IsCollisionOnly)
				return; 
		
			ExecForEachListener(pl =>
			{				
				var presentationCmd = pl.PresentationCommandFactory.CreateAddLine3DGroupPC(updateContext, line);					
				pl.PresentationAdapter.Execute(presentationCmd);
			});
		}

		/// <summary>
		/// Unlike the 3D overlay, the 2D overlay takes a spatial anchor, which is transformed just
		/// as for shapes and labels.
		/// </summary>
		internal void CommitOverlayPolyLine2D(OverlayPolyLine2D overlayPolyLine2D, TraversalContext updateContext, Vect3F? spatialPosition, Vect3F? xDirOverload)
		{
			if (overlayPolyLine2D.IsCollisionOnly)
				return; 

			spatialPosition = TransformSpatialPosition(updateContext, spatialPosition);

			ExecForEachListener(pl =>
			{
				var presentationCmd = pl.PresentationCommandFactory.CreateAddOverlayPolyLine2D(updateContext, overlayPolyLine2D, spatialPosition, xDirOverload);
				pl.PresentationAdapter.Execute(presentationCmd);
			});
		}

		internal void CommitOverlayPolyLine3D(OverlayPolyLine3D overlayPolyLine3D, TraversalContext updateContext)
		{
			if (overlayPolyLine3D.IsCollisionOnly)
				return; 
			
			ExecForEachListener(pl =>
			{
				var presentationCmd = pl.PresentationCommandFactory.CreateAddOverlayPolyLine3D(updateContext, overlayPolyLine3D);
				pl.PresentationAdapter.Execute(presentationCmd);
			});
		}

		internal void CommitPolyline3D(Polyline3D polyline, TraversalContext updateContext)
		{				
			if (polyline.IsCollisionOnly)
				return; 
			
			ExecForEachListener(pl =>
			{
				var presentationCmd = pl.PresentationCommandFactory.CreateAddPolyline3DPC(updateContext, polyline);
				pl.PresentationAdapter.Execute(presentationCmd);
			});
		}
		
		internal void CommitDimension(Dimension dimension, TraversalContext updateContext)
		{
			if (dimension.IsCollisionOnly)
				return;

			ExecForEachListener(pl =>
			{
				var presentationCmd = pl.PresentationCommandFactory.CreateAddDimensionPC(updateContext, dimension);
				pl.PresentationAdapter.Execute(presentationCmd);
			});
		}

		internal void DeleteNodes(int[] nodeIds)
		{
			// An empty id array sends no command to any listener.
			if (nodeIds.Length != 0)
				ExecForEachListener(pl =>
					{
						var presentationCmd = pl.PresentationCommandFactory.CreateDeleteNodesPC(nodeIds);
						pl.PresentationAdapter.Execute(presentationCmd);
					});
		}

		/// <summary>
		/// The enter command is built from the group node alone, without a traversal context.
		/// </summary>
		internal void EnterCDBGroupNode(CameraDirectionBasedGroup node)
		{
			ExecForEachListener(pl =>
				{
					var presentationCommand = pl.PresentationCommandFactory.CreateEnterCDBGroupCommand(node);
					pl.PresentationAdapter.Execute(presentationCommand);
				});
		}

		internal void LeaveCDBGroupNode()
		{
			ExecForEachListener(pl =>
				{
					var presentationCommand = pl.PresentationCommandFactory.CreateLeftCDBGroupCommand();
					pl.PresentationAdapter.Execute(presentationCommand);
				});
		}

		internal void SetDirectionInCDBGroup(Vect3F referenceDirection, TraversalContext updateContext)
		{
			ExecForEachListener(pl =>
				{
					var presentationCommand = pl.PresentationCommandFactory.CreateSetDirectionInCDBGroupCommand(updateContext, referenceDirection);
					pl.PresentationAdapter.Execute(presentationCommand);
				});
		}

		internal void UpdateProperties(PropertyChange[] propertyChanges)
		{
			// With no property changes, no command is created.
			if (propertyChanges.Length == 0)
				return;

			ExecForEachListener(pl =>
				{
					var presentationCommand = pl.PresentationCommandFactory.CreateUpdatePropertiesPC(propertyChanges);
					pl.PresentationAdapter.Execute(presentationCommand);
				});
		}

		internal void UpdateNodeLayers(NodeLayerChange[] layerChanges)
		{
			// With no layer changes, no command is created.
			if (layerChanges.Length == 0)
				return;

			ExecForEachListener(pl =>
				{
					var presentationCommand = pl.PresentationCommandFactory.CreateUpdateNodeLayersPC(layerChanges);
					pl.PresentationAdapter.Execute(presentationCommand);
				});
		}

		internal void UpdateSceneVisibleLayers(Flags64 newLayers)
		{
			// There is no empty or collision check here, so every call reaches every listener.
			ExecForEachListener(pl =>
				{
					var presentationCmd = pl.PresentationCommandFactory.CreateUpdateSceneVisibleLayersPC(newLayers);
					pl.PresentationAdapter.Execute(presentationCmd);
				});
		}


		/// <summary>
		/// Both bounding boxes travel in one command, sent unconditionally.
		/// </summary>
		internal void UpdateSceneBB(AABB3F sceneBB, AABB3F shadowCastersBB)
		{
			ExecForEachListener(pl =>
			{
				var presentationCmd = pl.PresentationCommandFactory.CreateUpdateSceneBBCommand(sceneBB, shadowCastersBB);
				pl.PresentationAdapter.Execute(presentationCmd);
			});
		}

		/// <summary>
		/// Node, indices and new values are passed to each factory unchanged.
		/// </summary>
		internal void ChangeMaterials(LeafNode node, int[] changedIndices, VisualMaterial[] newMaterialValues)
		{
			ExecForEachListener(pl =>
			{
				var presentationCommand = pl.PresentationCommandFactory.CreateChangeMaterialsCommand(node, changedIndices, newMaterialValues);
				pl.PresentationAdapter.Execute(presentationCommand);
			});
		}

		internal void ChangeTransform(TraversalContext updateContext, VisualNode node)
		{
			ExecForEachListener(pl =>
			{
				// Any node that is not a VisualShape is cast to VisualPrimitive. A node that is
				// neither makes the cast throw InvalidCastException.
				var presentationCommand = (node is VisualShape) ?
					pl.PresentationCommandFactory.CreateChangeWorldTransform2DCommand(updateContext, (VisualShape)node) :
					pl.PresentationCommandFactory.CreateChangeWorldTransform3DCommand(updateContext, (VisualPrimitive)node);

				pl.PresentationAdapter.Execute(presentationCommand);
			});
		}

		internal void CommitWorkplane(VisualWorkplane workplane, TraversalContext updateContext)
		{
			ExecForEachListener(pl =>
				{
					var presentationCommand = pl.PresentationCommandFactory.CreateAddWorkplaneCommand(updateContext, workplane);
					pl.PresentationAdapter.Execute(presentationCommand);
				});
		}

		internal void ChangeWorkplane(VisualWorkplane workplane)
		{
			ExecForEachListener(pl =>
			{
				var presentationCommand = pl.PresentationCommandFactory.CreateChangeWorkplaneCommand(workplane);
				pl.PresentationAdapter.Execute(presentationCommand);
			});
		}

		/// <summary>
		/// Null is returned as given. Otherwise the point is mapped by the current product of the
		/// 3D transform stack as a homogeneous point. For example, under a pure translation by
		/// (1,0,0), the point (2,3,4) becomes (3,3,4). The caller's nullable is a value type, so it
		/// is left untouched.
		/// </summary>
		static Vect3F? TransformSpatialPosition(TraversalContext updateContext, Vect3F? spatialPosition)
		{
			if (spatialPosition.HasValue)
			{
				var posVect = spatialPosition.Value;
				// The stack's current product is cast to Matrix4F, because HomogeneTransform takes
				// matrices by ref.
				var transformMatrix = (Matrix4F)updateContext.TransformStack3D.CurrentProduct;
				spatialPosition = Matrix4F.HomogeneTransform(ref posVect, ref transformMatrix);
			}

			return spatialPosition;
		}

		/// <summary>
		/// There is no collision-only check here, so every Line2D is sent, with its optional anchor
		/// moved into world space first.
		/// </summary>
		internal void CommitLine2D(TraversalContext updateContext, Line2D line, Vect3F? spatialPosition)
		{
			spatialPosition = TransformSpatialPosition(updateContext, spatialPosition);

			ExecForEachListener(pl =>
				{
					var presentationCmd = pl.PresentationCommandFactory.CreateAddLine2DPC(updateContext, line, spatialPosition);
					pl.PresentationAdapter.Execute(presentationCmd);
				});
		}
	}
}
