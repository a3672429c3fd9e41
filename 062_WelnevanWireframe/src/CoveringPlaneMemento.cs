/*
 * Holds a snapshot of a covering plane's transforms, outline polygon, edge, arc, face and
 * contour-vertex collections, which CreateMemento fills and SetMemento copies back.
 */
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.Wireframe
{
    class CoveringPlaneMemento
    {
        public Matrix4x4 Transform { get; private set; }
        
        public Matrix4x4 InverseTransform { get; private set; }
        
        public SimplePolygon2 Contour { get; private set; }

        [WeakCollection(WeaknessMode.Strong)]
        public WireframeEdge[] ContourEdges { get; private set; }

        [WeakCollection(WeaknessMode.Strong)]
        public WireframeEdge[] InternalStraightEdges { get; private set; }

        [WeakCollection(WeaknessMode.Strong)]
        public WireframeSegmentedArc[] Arcs { get; private set; }

        [WeakCollection(WeaknessMode.Strong)]
        public WireframeFace[] Faces { get; private set; }

        [WeakCollection(WeaknessMode.Strong)]
        public WireframeVertex[] ContourVertices { get; private set; }

        /// <summary>
        /// Each sequence is copied into its own array, so later changes to the source lists do not
        /// alter the snapshot. The contour polygon is stored as given.
        /// </summary>
        public CoveringPlaneMemento(Matrix4x4 transform, Matrix4x4 invTransform, SimplePolygon2 contour, IEnumerable<WireframeEdge> contourEdges,
            IEnumerable<WireframeVertex> contourVertices, IEnumerable<WireframeEdge> internalStraightEdges, IEnumerable<WireframeSegmentedArc> arcs,
            IEnumerable<WireframeFace> faces)
        {
            Transform = transform;
            InverseTransform = invTransform;
            Contour = contour;
            ContourEdges = contourEdges.ToArray();
            ContourVertices = contourVertices.ToArray();
            InternalStraightEdges = internalStraightEdges.ToArray();
            Arcs = arcs.ToArray();
            Faces = faces.ToArray();
        }
    }
}
