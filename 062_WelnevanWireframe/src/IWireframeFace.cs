/*
 * Wireframe face that adds its vertices, edges, bounding box and center to the 3D face's polygon,
 * transforms and normal.
 */
using System.Collections.Generic;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Wireframe
{
    public interface IWireframeFace : IFace3D, IAlu3DWireframeElement
    {
        IEnumerable<IWireframeVertex> Vertices { get; }
        IEnumerable<IWireframeEdge> Edges { get; }
        AABB3 BoundingBox { get; }
        Vect3 Center { get; }
    }
}
