/*
 * Collects 2D vertices through chained Append calls and turns them into a Polyline2 when Build
 * runs. Single-point appends skip a repeat of the last vertex. Unless AllowSelfIntersections is
 * set, they also reject a point that would make the path cross itself. Bulk appends only strip
 * consecutive near-duplicates. Build cleans the list through EnsureCorrect, then calls the
 * overridable Construct, so subclasses can return a derived polyline from the same vertices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    public class Polyline2Builder
    {
#region fields
        protected readonly List<Vect2> _vertices;
        #endregion
#region properties
        public int VertexCount => _vertices.Count;
        public Vect2 LastVertex => _vertices.Last();
        #endregion
        public bool AllowSelfIntersections { get; set; }
#region constructors
        public Polyline2Builder()
        {
            _vertices = new List<Vect2>();
        }
#endregion
#region methods
        public Polyline2 Build(bool allowCollinear = false)
        {
            EnsureCorrect(allowCollinear);
            return Construct();
        }

        /// <summary>
        /// The walk starts from the last vertex, or from the origin when the builder is empty. The
        /// starting heading is that of the last segment, or 0 with fewer than two vertices. Each
        /// length moves along a heading that accumulates the counter-clockwise deltas. Pairing
        /// stops at the shorter sequence, and the new points go through the bulk Append.
        /// </summary>
        public Polyline2Builder Append(IEnumerable<double> lengths, IEnumerable<double> deltaAnglesCCW)
        {
            List<Vect2> toAppend = new List<Vect2>();
            if (_vertices.Count == 0)
                _vertices.Add(Vect2.Zero);
            Vect2 lastVertex = _vertices.Last();
            double lastAngle;
            if (_vertices.Count > 1)
                lastAngle = (_vertices[_vertices.Count-1] - _vertices[_vertices.Count - 2]).Angle;
            else
                lastAngle = 0;
            using (var iterator = deltaAnglesCCW.GetEnumerator())
            {
                foreach (double length in lengths)
                {
                    if (!iterator.MoveNext())
                        break;
                    var deltaAngle = iterator.Current;
                    // Example from an empty builder: lengths 1, 1 with deltas 0, π/2 give headings
                    // 0 then π/2, so the second step turns a quarter turn counter-clockwise.
                    var polar = new PolarCoords(lastAngle + deltaAngle, length);
                    var newVertex = lastVertex + polar.ToCartesian();
                    toAppend.Add(newVertex);
                    lastVertex = newVertex;
                    lastAngle = polar.Azimuth;
                }
            }
            this.Append(toAppend);
            return this;
        }

        public Polyline2Builder Append(IEnumerable<Vect2> vertices)
        {
            // Starts one before the new points so the seam with the old last vertex is checked
            // too; on an empty list this is -1, which DropDuplicateVertices clamps to 0.
            int firstNewOne = _vertices.Count - 1;
            _vertices.AddRange(vertices);
            DropDuplicateVertices(firstNewOne);
            return this;
        }

        public Polyline2Builder Append(Vect2 end)
        {
            // A point approximately equal to the last vertex is ignored before any intersection
            // test.
            if (_vertices.Count > 0)
                if (_vertices[_vertices.Count - 1].ApproximateEquals(end))
                    return this;
            if (!AllowSelfIntersections&&Polyline2.CausesIntersection(_vertices, end))
                throw new ArgumentException($"Adding point [{end}] would cause the polyline to self-intersect.", nameof(end));
            _vertices.Add(end);
            return this;
        }

        public Polyline2Builder RemoveLast()
        {
            _vertices.RemoveAt(_vertices.Count - 1);
            return this;
        }

        public void Reset()
        {
            _vertices.Clear();
        }

        protected virtual Polyline2 Construct()
        {
            return new Polyline2(_vertices);
        }

        protected void EnsureCorrect(bool allowCollinear = false)
        {
            if (_vertices.Count < 2)
                throw new InvalidOperationException(
                    "Cannot build a polyline from less than 2 vertices. Vertex count: " + _vertices.Count);
            if (!allowCollinear)
                DropCollinearAdjacentVertices();
            else
                DropDuplicateVertices();
            // Checked again because dropping duplicates or collinear points can shrink the list
            // below two.
            if (_vertices.Count < 2)
                throw new InvalidOperationException(
                    "Cannot build a polyline from less than 2 vertices. Vertex count: " + _vertices.Count);
        }

        private void DropDuplicateVertices(int startIndex = 0)
        {
            for (int i = System.Math.Max(0, startIndex); i < _vertices.Count - 1; i++)
            {
                if (_vertices[i].ApproximateEquals(_vertices[i + 1]))
                {
                    _vertices.RemoveAt(i);
                    // Stepping back re-tests the same index against its new neighbour, so a run of
                    // equal points collapses to its last member.
                    i--;
                }
            }
        }

        private void DropCollinearAdjacentVertices(int startIndex = 0)
        {
            // Matching ends mark the polyline as closed, and indices wrap modulo the count so the
            // segments around the closing point are simplified too.
            bool firstAndLastAreSame = _vertices[0].ApproximateEquals(_vertices.Last());
            for (int i = startIndex; i < _vertices.Count; i++)
            {
                var v1 = _vertices[i];
                var v2 = _vertices[(i + 1) % _vertices.Count];
                if (v1.ApproximateEquals(v2))
                {
                    _vertices.RemoveAt(i);
                    i--;
                }
                else
                {
                    if (!firstAndLastAreSame && i >= _vertices.Count - 2)//only look past the last if first is last so we loop once around
                        break;
                    var line = Line2.From2Points(v1, v2);
                    var surplus = _vertices[(i + 2) % _vertices.Count];
                    // The line stays fixed through v1 and the original v2, and each following
                    // point lying on it removes the point before it. For example,
                    // (0,0),(1,0),(2,0),(3,1) drops (1,0), then stops at (3,1). At least two
                    // vertices are always kept.
                    while (_vertices.Count > 2)
                    {
                        if (i < (firstAndLastAreSame ? _vertices.Count : _vertices.Count - 1) && v1.ApproximateEquals(v2))
                        {
                            v1 = v2;
                            _vertices.RemoveAt(i);
                        }
                        else if (i < (firstAndLastAreSame ? _vertices.Count : _vertices.Count - 2) && line.ContainsPoint(surplus))
                        {
                            _vertices.RemoveAt((i + 1) % _vertices.Count); // instead of i+1 to check modulo
                            //can't remove nor anything so no i--; in this case
                        }
                        else
                        {
                            break;
                        }
                        v2 = surplus;
                        surplus = _vertices[(i + 2) % _vertices.Count];
                    }
                }
            }
        }
#endregion
    }
}
