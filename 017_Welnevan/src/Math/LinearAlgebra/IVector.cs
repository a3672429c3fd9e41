/*
 * Vector with a dimension count, coordinate access by index, squared distance to another vector,
 * and named X, Y, Z and W components.
 */
namespace Welnevan.Math.LinearAlgebra
{
	public interface IVector
	{
		int DimensionCount { get; }

		double SquaredDistanceTo(IVector other);

		double GetCoord(int idx);

		void SetCoord(int idx, double value);

		double X { get; }

		double Y { get; }

		double Z { get; }

		double W { get; }
	}
}
