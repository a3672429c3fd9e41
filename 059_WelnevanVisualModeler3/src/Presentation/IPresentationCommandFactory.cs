/*
 * Declares a factory that turns scene-graph changes into PresentationCommand objects, one creation
 * method per kind of change. The kinds cover adding nodes, shapes, labels, lines, dimensions and
 * workplanes, deleting nodes, and entering or leaving a camera-direction-based group. They also
 * cover updating properties, layers, scene bounding boxes, materials, transforms and workplanes.
 * Most add and transform methods take a TraversalContext, so the caller supplies the traversal
 * state for the node. The delete, property, layer and material methods take only the changed data.
 */
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.Utils;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using Welnevan.MathF.Transformations;
namespace Welnevan.VisualModeler3.Presentation
{
  public interface IPresentationCommandFactory
  {
    PresentationCommand CreateAddInternalNodePC(TraversalContext updateContext, VisualNode node);
    PresentationCommand CreateAddPrimitiveNodePC(TraversalContext updateContext, VisualPrimitive node);
    PresentationCommand CreateParametericPrimitiveNodePC(TraversalContext updateContext, IParametricPrimitive node);
    /// <summary>
    /// spatialPosition and xDirOverload are nullable, so a caller may give no position or direction
    /// override; what null means is up to the implementation.
    /// </summary>
    PresentationCommand CreateAddShapeNodePC(TraversalContext updateContext, VisualShape node, Vect3F? spatialPosition, Vect3F? xDirOverload);
    PresentationCommand CreateAddLabelPC(TraversalContext updateContext, Label label, Vect3F? spatialPosition, Vect3F? xDirOverload);
    PresentationCommand CreateAddLine3DPC(TraversalContext updateContext, Line3D line);
    PresentationCommand CreateAddOverlayPolyLine2D(TraversalContext updateContext, OverlayPolyLine2D overlayPolyLine2D, Vect3F? spatialPosition, Vect3F? xDirOverload);
    PresentationCommand CreateAddOverlayPolyLine3D(TraversalContext updateContext, OverlayPolyLine3D overlayPolyLine3D);
    PresentationCommand CreateAddLine3DGroupPC(TraversalContext updateContext, Line3DGroup lineGroup);
    PresentationCommand CreateAddPolyline3DPC(TraversalContext updateContext, Polyline3D polyline);
    /// <summary>
    /// Unlike the shape, label and 2D overlay methods, this one takes a nullable position but no
    /// xDirOverload.
    /// </summary>
    PresentationCommand CreateAddLine2DPC(TraversalContext updateContext, Line2D line, Vect3F? spatialPosition);
    PresentationCommand CreateAddDimensionPC(TraversalContext updateContext, Dimension dimension);
    PresentationCommand CreateAddWorkplaneCommand(TraversalContext updateContext, VisualWorkplane visualWorkplane);
    /// <summary>
    /// Deletion is keyed by integer node ids rather than node objects.
    /// </summary>
    PresentationCommand CreateDeleteNodesPC(int[] nodeIds);
    PresentationCommand CreateEnterCDBGroupCommand(CameraDirectionBasedGroup node);
    /// <summary>
    /// Takes no argument, so the caller does not name the group being left, unlike the enter
    /// method.
    /// </summary>
    PresentationCommand CreateLeftCDBGroupCommand();
    PresentationCommand CreateSetDirectionInCDBGroupCommand(TraversalContext updateContext, Vect3F referenceDirection);
    PresentationCommand CreateUpdatePropertiesPC(PropertyChange[] propertyChanges);
    PresentationCommand CreateUpdateNodeLayersPC(NodeLayerChange[] layerChanges);
    /// <summary>
    /// The layers come as one whole Flags64 value, while the node-layer method above takes an array
    /// of per-node changes.
    /// </summary>
    PresentationCommand CreateUpdateSceneVisibleLayersPC(Flags64 newLayers);
    /// <summary>
    /// Takes two boxes: the scene bounds and a separate box for shadow casters.
    /// </summary>
    PresentationCommand CreateUpdateSceneBBCommand(AABB3F sceneBB, AABB3F shadowCastersBB);
    /// <summary>
    /// Takes an array of changed indices alongside an array of new VisualMaterial values for one
    /// LeafNode.
    /// </summary>
    PresentationCommand CreateChangeMaterialsCommand(LeafNode node, int[] changedIncices, VisualMaterial[] newMaterialValues);
    PresentationCommand CreateChangeWorldTransform2DCommand(TraversalContext updateContext, VisualShape node);
    PresentationCommand CreateChangeWorldTransform3DCommand(TraversalContext updateContext, VisualPrimitive node);
    PresentationCommand CreateChangeWorkplaneCommand(VisualWorkplane visualWorkplane);
  }
}
