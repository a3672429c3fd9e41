/*
 * Edge classifications, with Undefined as the zero default value.
 */
namespace Welnevan.VisualModeler3.GeometryModeling
{
	public enum EdgeType
	{
		Undefined = 0,
		Hidden,
		Inner,
		Smooth,
		Hard
	}
}
