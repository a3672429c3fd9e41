/*
 * Visitor-style receiver with one Accept overload for each presentation command type, bracketed by
 * BeginCommit and EndCommit and by their async variants.
 */
using Welnevan.VisualModeler3.GeometryModeling;
using System.Threading.Tasks;

namespace Welnevan.VisualModeler3.Presentation
{
	public interface IPresentationCommandAcceptor
	{
		void BeginCommit();
		Task BeginCommitAsync();

		/// <summary>
		/// These overloads add scene content: nodes, primitives, shapes, labels, 2D and 3D lines
		/// and polylines, dimensions and workplanes.
		/// </summary>
		void Accept(AddNodePC command);
		void Accept(AddPrimitiveNodePC command);
		void Accept(AddParametricPrimitiveNodePC command);
		void Accept(AddLine2DPC command);
		void Accept(AddShapeNodePC command);
		void Accept(AddLabelPC command);
		void Accept(AddOverlayPolyLine2DPC command);
		void Accept(AddOverlayPolyLine3DPC command);
		void Accept(AddLine3DPC command);
		void Accept(AddLine3DGroupPC command);
		void Accept(AddPolyline3DPC command);
		void Accept(AddDimensionPC command);
		void Accept(AddWorkplaneCommand command);
		/// <summary>
		/// The remaining overloads delete nodes, track CDB group entry, exit and direction, and
		/// update the bounding box, properties, layers, materials, transforms and workplanes.
		/// </summary>
		void Accept(DeleteNodesPC command);
		void Accept(EnteredCDBGroupPC command);
		void Accept(LeftCDBGroupPC command);
		void Accept(SetDirectionInCDBGroupPC command);
		void Accept(UpdateSceneBoundingBoxCommand command);
		void Accept(UpdatePropertiesCommand command);
		void Accept(UpdateNodeLayersCommand command);
		void Accept(UpdateSceneVisibleLayersCommand command);
		void Accept(ChangeMaterialsCommand command);
		void Accept(ChangeWorldTransform2DCommand command);
		void Accept(ChangeWorldTransform3DCommand command);
		void Accept(ChangeWorkplaneCommand command);

		void EndCommit();
		Task EndCommitAsync();
	}
}
