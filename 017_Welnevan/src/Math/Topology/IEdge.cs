/*
 * 2D and 3D edges that hide the graph edge's start and end vertices with new, typed as vertices of
 * the matching dimension.
 */
namespace Welnevan.Math.Topology
{
    public interface IEdge2 : IGraphEdge
    {
        new IVertex2 StartVertex { get; }
        new IVertex2 EndVertex { get; }
    }

    public interface IEdge3 : IGraphEdge
    {
        new IVertex3 StartVertex { get; }
        new IVertex3 EndVertex { get; }
    }
}
