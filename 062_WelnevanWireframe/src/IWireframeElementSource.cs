/*
 * Source of wireframe elements: all elements, plus vertices, and edges and faces in two sets each,
 * a plain one and an All one.
 */
using System.Collections.Generic;

namespace Welnevan.Wireframe
{
    public interface IWireframeElementSource
    {
        IEnumerable<WireframeElement> Elements { get; }
        IEnumerable<WireframeVertex> Verts { get; }
        IEnumerable<WireframeEdge> Edges { get; }
        IEnumerable<WireframeEdge> AllEdges { get; }
        IEnumerable<WireframeFace> Faces { get; }
        IEnumerable<WireframeFace> AllFaces { get; }
    }
}
