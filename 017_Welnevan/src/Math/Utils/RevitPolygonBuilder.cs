using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Utils
{
    /// <summary>
    /// Represents a simple polygon constructed from individual vertices and filters out too short curves between vertices.
    /// Since the ends of a too short curve would be about the same point, the second of these points is dropped.
    /// This reduces also the number of vertices that a user of <c>RevitPolygonBuilder</c> has to take into account
    /// and simplifies the handling of the simple polygon.
    /// </summary>
    public class RevitPolygonBuilder
    {
        private ApproximateComparer _shortCurveApx;
        private List<Vect2> _filteredVertices;
  
        /// <summary>
        /// minimumCurveLength is the tolerance below which the distance between two consecutive
        /// vertices counts as zero, so the later vertex is dropped.
        /// </summary>
        public RevitPolygonBuilder(double minimumCurveLength)
        {
            _shortCurveApx = new ApproximateComparer(minimumCurveLength);
        }

        /// <summary>
        /// Compares only against the last kept vertex, so a run of tiny steps can add up to more
        /// than the tolerance before a vertex survives; returns whether the candidate was kept.
        /// </summary>
        private bool AddVertexIfNotTooClose(Vect2 candidateVertex)
        {
            var lastVertex = _filteredVertices.Last();
            var d = Vect2.Distance(lastVertex, candidateVertex);
            var keepIt = !_shortCurveApx.IsZero(d);
            if (keepIt)
                _filteredVertices.Add(candidateVertex);

            return keepIt;
        }

        /// <summary>
        /// Throws when vertices is empty because vertices[0] is read first. The loop runs Count
        /// times starting at index 1 and wraps, so the last candidate is vertices[0] again, which
        /// closes the ring when the final point is far enough away.
        /// </summary>
        public SimplePolygon2 FilterVertices(IList<Vect2> vertices)
        {
            // The first vertex is always kept and is the reference for both the wrap-around and
            // the trailing check.
            _filteredVertices = new List<Vect2>(vertices.Count) {vertices[0]};
            var i = 0;
            var candidateIndex = 1;
            while (i < vertices.Count)
            {
                AddVertexIfNotTooClose(vertices[candidateIndex]);
                i++;
                // The modulo wraps the candidate back to index 0 on the last pass; for 4 vertices
                // the candidates are 1, 2, 3, 0.
                candidateIndex = (candidateIndex + 1) % vertices.Count;
            }

            // ensure the polygon is closed
            if (!_filteredVertices[0].ApproximateEquals(_filteredVertices[_filteredVertices.Count-1]))
                _filteredVertices.Add(_filteredVertices[0]);
            
            // check if the last legs are too short
            for (var k = _filteredVertices.Count - 2;
                k > 0 && _shortCurveApx.IsZero(Vect2.Distance(_filteredVertices[0], _filteredVertices[k])); 
                k--)
                _filteredVertices.RemoveAt(k);

            // The list is handed straight to the polygon, and the next call to FilterVertices
            // replaces it with a new list.
            return new SimplePolygon2(_filteredVertices, true);
        }
    }
}
