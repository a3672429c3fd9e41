/*
 * Reconstruction outcomes: Undefined is zero, then Success and three error kinds.
 */
namespace Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation
{
	public enum ResultType
	{
		Undefined = 0,
		Success,
		SimpleTopologyError,
		SeriousTopologyError,
		DegenerateTriangles
	}
}
