/*
 * Snapshot of a hit query: the constructor runs the given sequences, drops duplicate elements and
 * stores them as arrays; a default instance holds null arrays.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.Wireframe.Queries
{
    public struct WireframeQueryResult
    {
        public readonly WireframeVertex[] Vertices;
        public readonly WireframeEdge[] Edges;
        public readonly WireframeFace[] Faces;

        public WireframeQueryResult(IEnumerable<WireframeVertex> vertices, IEnumerable<WireframeEdge> edges,
                                    IEnumerable<WireframeFace> faces)
        {
            Vertices = vertices.Distinct().ToArray();
            Edges = edges.Distinct().ToArray();
            Faces = faces.Distinct().ToArray();
        }
    }
}
