/*
 * Wireframe vertex that is also a 3D topological and graph vertex, listing its incident edges and
 * faces.
 */
using System.Collections.Generic;
using Welnevan.Math.Topology;

namespace Welnevan.Wireframe
{
    public interface IWireframeVertex : IAlu3DWireframeElement, IVertex3, IGraphVertex
    {
        IEnumerable<IWireframeEdge> Edges { get; }
        IEnumerable<IWireframeFace> Faces { get; }
    }
}
