namespace Welnevan.Math.Geometry
{
	using Welnevan.Math.LinearAlgebra;

	/// <summary>
	/// A generic plain curve in two dimensional space
	/// </summary>
	public interface ICurve2 : IGeometricObject<Vect2>, IApproximateEquatable<ICurve2>
	{
		/// <summary>
		/// Determines whether the point is on the specified curve.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if [curve contains point] [the specified point]; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='point'>
		/// Point.
		/// </param>
		/// <param name='apx'>
		/// The approximate comparer.
		/// </param>
		bool CurveContainsPoint(Vect2 point, ref ApproximateComparer apx);

		/// <summary>
		/// General purpose intersection method that can intersect any two curves and report back info about what
		/// happened
		/// </summary>
		/// <returns>
		/// The intersection.
		/// </returns>
		/// <param name='other'>
		/// Other.
		/// </param>
		/// <param name='apx'>
		/// Apx.
		/// </param>
		Intersection Intersect(ICurve2 other, ref ApproximateComparer apx);
		
		/// <summary>
		/// These overloads cover each concrete curve kind alongside the general ICurve2 one, and
		/// all of them take the same comparer.
		/// </summary>
		Intersection Intersect(LineSegment2 segment, ref ApproximateComparer apx);

		Intersection Intersect(Line2 line, ref ApproximateComparer apx);
		
		Intersection Intersect(Ray2 ray, ref ApproximateComparer apx);
		
		/// <summary>
		/// With circles and arcs, the result may carry Tangent, since IntersectionInfo keeps that
		/// flag for those two kinds.
		/// </summary>
		Intersection Intersect(Circle circle, ref ApproximateComparer apx);
		
		Intersection Intersect(Arc arc, ref ApproximateComparer apx);
	}
}
