/*
 * Default IPresentationCommandFactory: each method builds one concrete presentation command from
 * its arguments and returns it as the abstract PresentationCommand. Some constructors take the
 * traversal context; AddNodePC shows that they read its current properties, layers and transform
 * stack while they are built. Those methods must therefore be called while the traversal is
 * positioned at the node concerned. The remaining commands carry only the ids, changes or values
 * passed to them.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using Welnevan.VisualModeler3.SceneGraph.Utils;


namespace Welnevan.VisualModeler3.Presentation
{
  public class DefaultPresentationCommandFactory : IPresentationCommandFactory
  {
    public PresentationCommand CreateAddInternalNodePC(TraversalContext updateContext, VisualNode node)
    {
      // Internal nodes get the plain AddNodePC, which holds only id, properties and layers and no
      // world transform.
      return new AddNodePC(updateContext, node);
    }

    public PresentationCommand CreateAddPrimitiveNodePC(TraversalContext updateContext, VisualPrimitive node)
    {
      // For primitive nodes the command takes the VisualPrimitive itself. The creation step that
      // returns an AddNodePC subclass is left to that command.
      return new AddPrimitiveNodePC(updateContext, node);
    }

    public PresentationCommand CreateParametericPrimitiveNodePC(TraversalContext updateContext, IParametricPrimitive node)
    {
      // This method name lacks the "Add" prefix used by the other creation methods, yet it still
      // builds an add command.
      return new AddParametricPrimitiveNodePC(updateContext, node);
    }

    public PresentationCommand CreateAddShapeNodePC(TraversalContext updateContext, VisualShape node, Vect3F? spatialPosition, Vect3F? xDirOverload)
    {
      // spatialPosition and xDirOverload are nullable and are passed on as given; null is
      // forwarded unchanged.
      return new AddShapeNodePC(updateContext, node, spatialPosition, xDirOverload);
    }

    public PresentationCommand CreateAddLabelPC(TraversalContext updateContext, Label label, Vect3F? spatialPosition, Vect3F? xDirOverload)
    {
      return new AddLabelPC(updateContext, label, spatialPosition, xDirOverload);
    }

    public PresentationCommand CreateAddLine3DPC(TraversalContext updateContext, Line3D line)
    {
      return new AddLine3DPC(updateContext, line);
    }

    public PresentationCommand CreateAddOverlayPolyLine2D(TraversalContext updateContext, OverlayPolyLine2D overlayPolyLine2D, Vect3F? spatialPosition, Vect3F? xDirOverload)
    {
      // The 2D overlay polyline takes the same optional position and x-direction as shapes and
      // labels. The 3D variant below takes neither.
      return new AddOverlayPolyLine2DPC(updateContext, overlayPolyLine2D, spatialPosition, xDirOverload);
    }

    public PresentationCommand CreateAddOverlayPolyLine3D(TraversalContext updateContext, OverlayPolyLine3D overlayPolyLine3D)
    {
      return new AddOverlayPolyLine3DPC(updateContext, overlayPolyLine3D);
    }

    public PresentationCommand CreateAddLine3DGroupPC(TraversalContext updateContext, Line3DGroup lineGroup)
    {
      return new AddLine3DGroupPC(updateContext, lineGroup);
    }

    public PresentationCommand CreateAddPolyline3DPC(TraversalContext updateContext, Polyline3D polyline)
    {
      return new AddPolyline3DPC(updateContext, polyline);
    }

    public PresentationCommand CreateAddLine2DPC(TraversalContext updateContext, Line2D line, Vect3F? spatialPosition)
    {
      // Line2D accepts an optional spatial position but no x-direction override.
      return new AddLine2DPC(updateContext, line, spatialPosition);
    }

    public PresentationCommand CreateAddDimensionPC(TraversalContext updateContext, Dimension dimension)
    {
      return new AddDimensionPC(updateContext, dimension);
    }

    public PresentationCommand CreateAddWorkplaneCommand(TraversalContext updateContext, VisualWorkplane visualWorkplane)
    {
      return new AddWorkplaneCommand(updateContext, visualWorkplane);
    }
    
    public PresentationCommand CreateDeleteNodesPC(int[] deletableNodeIds)
    {
      // Only the ids are handed over; no context is needed to describe a deletion.
      return new DeleteNodesPC(deletableNodeIds);
    }

    public PresentationCommand CreateEnterCDBGroupCommand(CameraDirectionBasedGroup node)
    {
      // Entering a camera-direction-based group takes the group node but no context.
      return new EnteredCDBGroupPC(node);
    }

    public PresentationCommand CreateLeftCDBGroupCommand()
    {
      // Leaving a group carries no data; the command type alone conveys the event.
      return new LeftCDBGroupPC();
    }

    public PresentationCommand CreateSetDirectionInCDBGroupCommand(TraversalContext updateContext, Vect3F referenceDirection)
    {
      // The reference direction is forwarded together with the context.
      return new SetDirectionInCDBGroupPC(updateContext, referenceDirection);
    }

    public PresentationCommand CreateUpdatePropertiesPC(PropertyChange[] propertyChanges)
    {
      // The property, layer, visible-layer and bounding-box commands wrap the arrays or values
      // they are given, with no context.
      return new UpdatePropertiesCommand(propertyChanges);
    }

    public PresentationCommand CreateUpdateNodeLayersPC(NodeLayerChange[] layerChanges)
    {
      return new UpdateNodeLayersCommand(layerChanges);
    }

    public PresentationCommand CreateUpdateSceneVisibleLayersPC(Flags64 newLayers)
    {
      return new UpdateSceneVisibleLayersCommand(newLayers);
    }

    public PresentationCommand CreateUpdateSceneBBCommand(MathF.Geometry.AABB3F sceneBB, MathF.Geometry.AABB3F shadowCastersBB)
    {
      // Two boxes are kept apart: one bounds the whole scene and one bounds only the shadow
      // casters.
      return new UpdateSceneBoundingBoxCommand(sceneBB, shadowCastersBB);
    }
    
    public PresentationCommand CreateChangeMaterialsCommand(LeafNode node, int[] changedIncices, VisualMaterial[] newMaterialValues)
    {
      // The node itself is not passed on, only its Id. The index array and material array go
      // through as given.
      return new ChangeMaterialsCommand(node.Id, changedIncices, newMaterialValues);
    }
    public PresentationCommand CreateChangeWorldTransform2DCommand(TraversalContext updateContext, VisualShape node)
    {
      return new ChangeWorldTransform2DCommand(updateContext, node);
    }

    /// <summary>
    /// The 2D transform change is tied to VisualShape and the 3D change to VisualPrimitive,
    /// matching the shape and primitive add commands.
    /// </summary>
    public PresentationCommand CreateChangeWorldTransform3DCommand(TraversalContext updateContext, VisualPrimitive node)
    {
      return new ChangeWorldTransform3DCommand(updateContext, node);
    }

    public PresentationCommand CreateChangeWorkplaneCommand(VisualWorkplane visualWorkplane)
    {
      // Unlike CreateAddWorkplaneCommand, changing a workplane needs only the workplane and no
      // context.
      return new ChangeWorkplaneCommand(visualWorkplane);
    }
  }
}
