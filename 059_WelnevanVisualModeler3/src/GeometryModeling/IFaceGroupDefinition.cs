/*
 * Exposes a face group as an array of all its polygonal faces.
 */
namespace Welnevan.VisualModeler3.GeometryModeling
{
	public interface IFaceGroupDefinition
	{
		PolygonalFace[] GetAllFaces();
	}
}
