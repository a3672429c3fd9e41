/*
 * Stored vertex forms; Both, value 3, combines Spatial 1 and Projected 2.
 */
namespace Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling
{
	public enum StoredVertexKind
	{
		Spatial = 1,
		Projected = 2,
		Both = 3
	}
}
