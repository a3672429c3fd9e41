/*
 * Triangle intersection kinds as bit values; each coplanar combination ORs Coplanar with a
 * normal-orientation flag, giving 6 and 10.
 */
namespace Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling
{
	public enum TriangleIntersectionKind
	{
		None = 0,
		Regular = 1,
		Coplanar = 2,
		CommonNormals = 4,
		OppositeNormals = 8,
		CoplanarCommonNormals = Coplanar | CommonNormals,
		CoplanarOppositeNormals = Coplanar | OppositeNormals
	}
}
