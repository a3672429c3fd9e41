/*
 * A 2D curve with start and end points, its unbounded base curve, and a merge with another bounded
 * curve under an approximate comparer.
 */
namespace Welnevan.Math.Geometry
{
	using Welnevan.Math.LinearAlgebra;
	
	public interface IBoundedCurve2 : ICurve2
	{
		Vect2 Start { get; }
		Vect2 End { get; }
		
		ICurve2 UnboundedCurve { get; }

		IBoundedCurve2 TryMerge(IBoundedCurve2 other, ref ApproximateComparer apx);
	}
}
