/*
 * Tri-state manifold classification, with Unknown as the zero default.
 */
namespace Welnevan.VisualModeler3.GeometryModeling
{
	public enum ManifoldInfo
	{
		Unknown, Manifold, Nonmanifold
	}
}
