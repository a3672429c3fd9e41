/*
 * An orientable 2D curve that also reports its enclosed area.
 */
namespace Welnevan.Math.Geometry
{
	public interface IClosedCurve2 : IOrientableCurve2
	{
		double Area { get; }
	}
}
