using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
	/// <summary>
	/// interface for any (geometric) object with methods to 
	/// parametrize for contains-point and snap-to operations,
	/// and a method to compute the distance to a point.
	/// </summary>
	public interface IGeometricObject<V>
	{
		/// <summary>
		/// Distance from the point to the object.
		/// </summary>
		double Distance(V point);

		/// <summary>
		/// method to compute a good snap point for the
		/// given point.
		/// 
		/// Returns true iff a snap point has been found.
		/// </summary>
		/// <param name="point"></param>
		/// <param name="eps"></param>
		/// <param name="snapPoint"></param>
		/// <returns></returns>
		bool Snap(V point, double eps, out V snapPoint);

		/// <summary>
		/// Takes no tolerance argument, unlike CurveContainsPoint, which needs a comparer.
		/// </summary>
		bool ContainsPoint(V point);
	}
	
	
}
