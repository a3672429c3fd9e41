// The contour-edge mapping of 055's resource preservation. 039's class of this name is bound to 039's VertexMemento and
// WireframeGroupResourceSnapshot; 055's own (first commit) build and read this one with theirs, so 039's cannot serve them.
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;

namespace RenviRen.Tools.GridManager.ResourcePreservation
{
    /// <summary>
    /// Builds an edge mapping when only contour edges and contour vertices need to be mapped to each other.
    /// </summary>
    internal class ContourEdgeMappingBuilder : SegmentMappingBuilder<WireframeVertex, VertexMemento, WireframeEdge, EdgeMemento, Line3>
    {
        /// <summary>
        /// Tolerance for the point-on-line tests. It is passed by ref to ContainsPoint.
        /// </summary>
        private ApproximateComparer _apx;
        private HashSet<WireframeEdge> _contourEdges;
        /// <summary>
        /// Filled once in the constructor. The edge set is kept by reference, so later edits to it
        /// change SkipEdge but not this vertex set.
        /// </summary>
        private HashSet<WireframeVertex> _contourVertices = new HashSet<WireframeVertex>();

        public ContourEdgeMappingBuilder(HashSet<WireframeEdge> contourEdges)
        {
            _apx = new ApproximateComparer(0.001);
            _contourEdges = contourEdges;
            // Endpoints shared by several contour edges end up here once.
            foreach (WireframeEdge e in _contourEdges)
            {
                _contourVertices.Add(e.StartVertex);
                _contourVertices.Add(e.EndVertex);
            }
        }

        /// <summary>
        /// Only edges in the contour set are mapped.
        /// </summary>
        protected override bool SkipEdge(WireframeEdge edge)
        {
            return !_contourEdges.Contains(edge);
        }

        /// <summary>
        /// Only endpoints of contour edges are mapped.
        /// </summary>
        protected override bool SkipVertex(WireframeVertex v)
        {
            return !_contourVertices.Contains(v);
        }
        
        /// <summary>
        /// A vertex belongs to an edge when its coordinates lie on the Line3 built from that edge,
        /// within 0.001.
        /// </summary>
        protected override bool ContainsVertex(Line3 geometry, WireframeVertex vertex)
        {
            return geometry.ContainsPoint(vertex.Coords, ref _apx);
        }

        protected override bool ContainsVertexMemento(Line3 geometry, VertexMemento vertexMemento)
        {
            return geometry.ContainsPoint(vertexMemento.Coords, ref _apx);
        }

        protected override Line3 GetEdgeGeometry(WireframeEdge edge)
        {
            return new Line3(edge);
        }

        protected override Line3 GetEdgeMementoGeometry(EdgeMemento edgeMemento)
        {
            return new Line3(edgeMemento);
        }
    }
}
