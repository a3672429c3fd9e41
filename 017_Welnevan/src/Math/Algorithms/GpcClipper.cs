/*
 * Builds up a polygon by chaining boolean operations through PolygonClipping. The first Union
 * stores its polygon as the running result. Every later Union, Intersection or Difference clips
 * the running result against a newly built single-contour polygon and replaces the result with the
 * output, so Intersection and Difference throw until some Union has run. Inputs can be Vect2
 * sequences, IVertex2 positions or SimplePolygon2 vertices, and CreatePolygonClippingPolygon
 * converts each of them. GetCurrentResult turns the running polygon back into outer contours, each
 * with the holes whose first vertex lies inside it, and DoIntersect uses a throwaway clipper as an
 * overlap test.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Welnevan.GenericPolygonClipping;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Polygon = Welnevan.GenericPolygonClipping.PolygonClipping.Polygon;
using VertexList = Welnevan.GenericPolygonClipping.PolygonClipping.VertexList;
using AABB2 = Welnevan.Math.Geometry.AABB2;
using Geom2 = Welnevan.Math.Geometry;

namespace Welnevan.Math.Algorithms
{
    public class GpcClipper
    {
        #region members
        /// <summary>
        /// Tolerance used for duplicate-vertex removal, closing-vertex detection and the hole
        /// containment test; it is passed by reference to the static helpers.
        /// </summary>
        private ApproximateComparer _apx;
        /// <summary>
        /// Running result; it is null until the first Union, and the operation methods use that to
        /// detect the empty state.
        /// </summary>
        private Polygon _currentResult;
        /// <summary>
        /// Clipping engine shared by all operations of this instance.
        /// </summary>
        private readonly PolygonClipping _pc = new PolygonClipping();
        #endregion

        #region contructors
        /// <summary>
        /// Uses the shared default tolerance.
        /// </summary>
        public GpcClipper() : this(ref ApproximateComparer.Default) { }
        
        public GpcClipper(ref ApproximateComparer apx)
        {
            _apx = apx;
        }

        /// <summary>
        /// Starts with initialContour as the running result, so Intersection and Difference can be
        /// called right away.
        /// </summary>
        public GpcClipper(IEnumerable<Vect2> initialContour, ref ApproximateComparer apx) : this(ref apx)
        {
            Union(initialContour);
        }

        #endregion

        #region Operations

        public void Union(params Vect2[] vertices)
        {
            Union((IEnumerable<Vect2>)vertices);
        }

        public void Union(IEnumerable<Vect2> vertices)
        {
            var pp = CreatePolygonClippingPolygon(vertices, ref _apx);
            UnionImpl(pp);
        }

        public void Union(Geom2.SimplePolygon2 polygon)
        {
            var pp = CreatePolygonClippingPolygon(polygon.Vertices, ref _apx);
            UnionImpl(pp);
        }

        public void Union(IEnumerable<IVertex2> vertices)
        {
            var pp = CreatePolygonClippingPolygon(vertices.Select(v => v.Position), ref _apx);
            UnionImpl(pp);
        }

        /// <summary>
        /// A union with nothing yields the operand itself, so the first polygon is stored directly
        /// without calling the engine.
        /// </summary>
        private void UnionImpl(Polygon poly)
        {
            if (_currentResult == null)
            {
                _currentResult = poly;
                return;
            }
            
            DoOperation(poly, PolygonClipping.Operation.Union);
        }

        public void Intersection(Geom2.SimplePolygon2 polygon)
        {
            Intersection(polygon.Vertices);
        }

        public void Intersection(IEnumerable<IVertex2> vertices)
        {
            Intersection(vertices.Select(v => v.Position));
        }

        public void Intersection(IEnumerable<Vect2> vertices)
        {
            // Throws while the running result is null, since there is no first operand to clip
            // against.
            if (_currentResult == null)
            {
                throw new InvalidOperationException("Union() must be the first operation, if empty PolygonClippingUtil constructed!");
            }

            var pp = CreatePolygonClippingPolygon(vertices, ref _apx);
            DoOperation(pp, PolygonClipping.Operation.Intersection);
        }

        public void Difference(Geom2.SimplePolygon2 polygon)
        {
            Difference(polygon.Vertices);
        }

        public void Difference(IEnumerable<IVertex2> vertices)
        {
            Difference(vertices.Select(v => v.Position));
        }

        public void Difference(IEnumerable<Vect2> vertices)
        {
            // Same precondition as Intersection: at least one Union must have run.
            if (_currentResult == null)
            {
                throw new InvalidOperationException("Union() must be the first operation, if empty PolygonClippingUtil constructed!");
            }

            var pp = CreatePolygonClippingPolygon(vertices, ref _apx);
            DoOperation(pp, PolygonClipping.Operation.Difference);
        }

        public void Difference(params Vect2[] vertices)
        {
            Difference((IEnumerable<Vect2>)vertices);
        }

        /// <summary>
        /// The running result is the subject and poly is the clip polygon, which matters for
        /// Difference: the output is the current result minus poly. A fresh Polygon receives the
        /// output and then replaces the running result.
        /// </summary>
        private void DoOperation(Polygon poly, PolygonClipping.Operation operation)
        {
            var newResult = new Polygon();
            _pc.PolygonClip(operation, ref _currentResult, ref poly, ref newResult);
            _currentResult = newResult;
        }
        #endregion

        #region results

        /// <summary>
        /// Only outer contours are returned; the holes that GetCurrentResult assigns are dropped
        /// here.
        /// </summary>
        public IEnumerable<Geom2.SimplePolygon2> GetCurrentResultContours()
        {
            return GetCurrentResult().Select(p => p.ContourPolygon);
        }

        /// <summary>
        /// One outer contour with the holes found inside it; Contour is open, so its first vertex
        /// is not repeated at the end.
        /// </summary>
        public class ResultPolygon
        {
            public Vect2[] Contour;
            public Vect2[][] Holes;

            /// <summary>
            /// Produces C: followed by the contour and, only when holes exist, H:{hole,hole,...},
            /// with Vect2.ToString formatting each ring.
            /// </summary>
            public override string ToString()
            {
                var sb = new StringBuilder();
                sb.Append("C:");
                sb.Append(Vect2.ToString(Contour));
                if (Holes.Length != 0)
                {
                    sb.Append(" H:{");
                    for (int i = 0; i < Holes.Length; i++)
                    {
                        sb.Append(Vect2.ToString(Holes[i]));
                        if (i < Holes.Length - 1)
                            sb.Append(',');
                    }
                    sb.Append("}");
                }
                return sb.ToString();
            }

            public Geom2.SimplePolygon2 ContourPolygon
            {
                get
                {
                    return new Geom2.SimplePolygon2(Contour);
                }
            }

            /// <summary>
            /// Returns null instead of a polygon when the contour has two or fewer vertices.
            /// </summary>
            public Geom2.SimplePolygon2 ContourPolygonOrNull
            {
                get
                {
                    return Contour.Length > 2 ? new Geom2.SimplePolygon2(Contour) : null;
                }
            }

            public Geom2.SimplePolygon2[] HolePolygons
            {
                get
                {
                    return Holes.Select(h => new Geom2.SimplePolygon2(h)).ToArray();
                }
            }
        }

        /// <summary>
        /// this class DOES do it even if only one contour found, no support for Polygons without countours! (PolygonClipping supports this)
        /// </summary>
        public ResultPolygon[] GetCurrentResult()
        {
            // Holes are collected in a first pass and assigned in a second, so a hole is matched
            // even if it comes before its outer contour in the engine's list.
            var holeStructerResult = new List<ResultHolder>();
            var holes = new List<Vect2[]>();
            if (_currentResult.contour != null)
            {
                for (int i = 0; i < _currentResult.contour.Count; i++)
                {
                    var contour = ToVect2List(_currentResult.contour[i]);
                    if (_currentResult.hole[i])
                        holes.Add(contour.ToArray());
                    else
                    {
                        // The outer contour is closed by repeating its first vertex for the
                        // containment test below; ToResultPolygon removes that extra vertex again.
                        contour.Add(contour[0]);
                        var resHolder = new ResultHolder
                            {
                                Contour = contour,
                                Holes = new List<Vect2[]>()
                            };
                        holeStructerResult.Add(resHolder);
                    }
                }
            }

            // Each hole goes to the first outer contour that contains its first vertex, and only
            // to that one; a hole whose first vertex lies in no contour is attached to no result.
            foreach (var hole in holes)
            {
                foreach (var res in holeStructerResult)
                {
                    if (Geom2.SimplePolygon2.ContainsPoint(res.Contour, hole[0], ref _apx))
                    {
                        res.Holes.Add(hole);
                        break;
                    }
                }
            }
            return holeStructerResult.Select(rh => rh.ToResultPolygon()).ToArray();
        }

        private class ResultHolder
        {
            public List<Vect2> Contour;
            public List<Vect2[]> Holes;

            public ResultPolygon ToResultPolygon()
            {
                Contour.RemoveAt(Contour.Count-1);
                return new ResultPolygon
                    {
                        Contour = Contour.ToArray(),
                        Holes = Holes.ToArray()
                    };
            }
        }

        /// <summary>
        /// Drops each vertex that is approximately equal to the one before it, so A, A', B with A'
        /// within tolerance of A gives A, B. Vect2.MaxValues serves as a starting value that an
        /// ordinary first vertex does not match. The last vertex is not compared with the first.
        /// </summary>
        private List<Vect2> ToVect2List(VertexList vertexList)
        {
            var vectors = new List<Vect2>();
            var prev = Vect2.MaxValues;
            foreach (var vertex in vertexList.vertex)
            {
                Vect2 current = Vect2.FromPolygonClippingVertex(vertex);
                if (!_apx.Equals(ref current, ref prev))
                {
                    vectors.Add(current);
                }
                prev = current;
            }
            return vectors;
        }
        #endregion

        #region static

        /// <summary>
        /// Builds a single non-hole contour, since hole[0] defaults to false. vertices is
        /// enumerated twice, once by Count and once by the loop. A closing vertex equal to the
        /// first within tolerance is removed only when more than three vertices were given: the
        /// closed triangle A,B,C,A loses its last A, while A,B,A keeps all three.
        /// </summary>
        public static Polygon CreatePolygonClippingPolygon(IEnumerable<Vect2> vertices, ref ApproximateComparer apx)
        {
            var poly = new Polygon { numContours = 1, hole = new bool[1], contour = new List<VertexList>() };
            var contour = new VertexList { numVertices = vertices.Count(), vertex = new List<PolygonClipping.Vertex>() };
            foreach (var vertex in vertices)
            {
                contour.vertex.Add(Vect2.ToPolygonClippingVertex(vertex));
            }
            if (contour.vertex.Count > 3)
            {
                var last = contour.vertex[contour.vertex.Count-1];
                if (apx.IsZero(contour.vertex[0].x - last.x) && apx.IsZero(contour.vertex[0].y - last.y))
                {
                    contour.vertex.RemoveAt(contour.vertex.Count-1);
                    contour.numVertices--;
                }
            }
            poly.contour.Add(contour);
            return poly;
        }

        /// <summary>
        /// Compares bounding boxes first and returns false without clipping when they are disjoint
        /// within tolerance. Otherwise it computes the intersection, which counts as overlap only
        /// if it has at least one outer contour.
        /// </summary>
        public static bool DoIntersect(IEnumerable<Vect2> polyVertices1, IEnumerable<Vect2> polyVertices2, ref ApproximateComparer apx)
        {
            var aabb1 = new AABB2(polyVertices1);
            var aabb2 = new AABB2(polyVertices2);
            if (!AABB2.Intersect(ref aabb1, ref aabb2, ref apx))
                return false;

            var clipper = new GpcClipper(ref apx);
            clipper.Union(polyVertices1);
            clipper.Intersection(polyVertices2);
            var result = clipper.GetCurrentResult();
            return result.Length != 0;
        }
        #endregion
    }
}
