/*
 * Wireframe edge as 3D and graph edge, with contour flag and adjacent faces.
 */
using System.Collections.Generic;
using Welnevan.Math.Topology;

namespace Welnevan.Wireframe
{
    public interface IWireframeEdge : IAlu3DWireframeElement, IEdge3, IGraphEdge
    {
        bool IsContour { get; }
        IEnumerable<IWireframeFace> Faces { get; }
    }
}
