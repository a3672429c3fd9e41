/*
 * Ray-triangle intersection outcomes None, Point and Plane, with the explicit values 0, 1 and 2.
 */
namespace Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling
{
	public enum RayTriangleIntersectionKind
	{
		None = 0,
		Point = 1,
		Plane = 2
	}
}
