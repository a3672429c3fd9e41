/*
 * Contract for turning a planar graph's vertices, edges and regions into wireframe elements;
 * callers run Init first, then the Create methods, then FinalizeIt.
 */
using System.Collections.Generic;
using Welnevan.Math.Topology;

namespace Welnevan.Wireframe.Commands
{
    public interface IPlanarGeometryConverter
    {
        void Init<TVertex>(IPlanarGeometricGraphExt<TVertex> sourceGraph)
            where TVertex : IVertex2;

        void FinalizeIt();

        WireframeVertex CreateVertex(IVertex2 vertex2);

        WireframeEdge CreateEdge(WireframeVertex startVertex, WireframeVertex endVertex, IEdge2 edge2);

        WireframeFace CreateFace(IEnumerable<WireframeVertex> vertices, IEnumerable<WireframeEdge> edges, IRegion2 region);
    }
}
