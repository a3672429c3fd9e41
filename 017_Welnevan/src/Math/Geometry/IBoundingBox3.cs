/*
 * 3D box giving corners, center, a point test, and transformation by a 4x4 matrix passed by
 * reference.
 */
namespace Welnevan.Math.Geometry
{
	using Welnevan.Math.LinearAlgebra;

	public interface IBoundingBox3
	{
		Vect3[] Corners { get; }

		Vect3 Center { get; }

		bool ContainsPoint(Vect3 p);

		IBoundingBox3 Transform(ref Matrix4x4 m);
	}
}
