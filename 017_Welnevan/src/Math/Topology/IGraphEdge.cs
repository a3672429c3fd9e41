/*
 * Graph edge with start and end vertices and a length.
 */
namespace Welnevan.Math.Topology
{
	public interface IGraphEdge
	{
		IGraphVertex StartVertex { get; }

		IGraphVertex EndVertex { get; }

		double Length { get; }
	}
}
