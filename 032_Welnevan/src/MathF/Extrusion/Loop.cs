using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// A closed polygon of a profile in the plane (its last vertex joins the first), with the
    /// smoothing flags of its vertices. For the side walls of an extrusion it gives the outward
    /// normals (on the right of the running direction, so outward for a counterclockwise loop)
    /// and the edge lengths: a smooth vertex has one normal, the mean of its two edges' normals;
    /// a sharp one has the normal of its incoming edge followed by that of its outgoing edge;
    /// vertex 0 opens the list with its outgoing normal and closes it with its incoming one.
    /// </summary>
    [Serializable]
    public class Loop : Path
    {
        private Vect2[] _vertices;

        public Loop(IEnumerable<Vect2> vertices) : this(vertices, SmoothingTechniques.Rude) { }

        public Loop(IEnumerable<Vect2> vertices, bool smooth) : this(vertices, SmoothingTechniques.GetHomogene(smooth)) { }

        public Loop(SimplePolygon2 polygon, bool smooth) : this(polygon.Vertices, smooth) { }

        /// <summary>
        /// No smoothing technique (null) means no vertex is smooth.
        /// </summary>
        public Loop(IEnumerable<Vect2> vertices, SmoothingTechnique smoothing)
        {
            SetVertices(vertices.ToArray());
            ChangeSmoothing(smoothing);
        }

        /// <summary>
        /// The loop of the x and y of the vertices.
        /// </summary>
        public static Loop FromSpatialVertices(Vect3[] vertices, SmoothingTechnique smoothing)
        {
            return new Loop(vertices.Select(v => v.XY), smoothing);
        }

        private void SetVertices(Vect2[] vertices)
        {
            _vertices = vertices;
            PathVertices = vertices.Select(v => new Vect3(v, 0)).ToArray();
        }

        public override bool Closed { get { return true; } }

        public Vect2[] Vertices { get { return _vertices; } }

        /// <summary>
        /// Twice the area enclosed, positive for a counterclockwise loop.
        /// </summary>
        public double SignedArea
        {
            get
            {
                double a = 0;
                for (int i = 0, j = _vertices.Length - 1; i < _vertices.Length; j = i++)
                    a += Vect2.Cross(_vertices[j], _vertices[i]);
                return a * 0.5;
            }
        }

        public bool IsCounterClockwise { get { return SignedArea > 0; } }

        /// <summary>
        /// The length of each edge, the edge from vertex i to vertex i + 1 (the last to the first).
        /// </summary>
        public double[] DistanceData
        {
            get
            {
                int n = _vertices.Length;
                var d = new double[n];
                for (int i = 0; i < n; i++)
                    d[i] = Vect2.Distance(_vertices[i], _vertices[(i + 1) % n]);
                return d;
            }
        }

        /// <summary>
        /// The side wall normals, as the class describes: vertex count + 1 + one more a sharp vertex
        /// after the first.
        /// </summary>
        public Vect2[] Normals
        {
            get
            {
                int n = _vertices.Length;
                bool[] smooth = SmoothMask;
                var edgeNormals = new Vect2[n];
                for (int i = 0; i < n; i++)
                {
                    Vect2 d = _vertices[(i + 1) % n] - _vertices[i];
                    edgeNormals[i] = Vect2.Normalize(new Vect2(d.y, -d.x));
                }
                var normals = new List<Vect2>(2 * n + 1);
                Vect2 first = smooth[0] ? Mean(edgeNormals[n - 1], edgeNormals[0]) : edgeNormals[0];
                normals.Add(first);
                for (int i = 1; i < n; i++)
                {
                    if (smooth[i])
                        normals.Add(Mean(edgeNormals[i - 1], edgeNormals[i]));
                    else
                    {
                        normals.Add(edgeNormals[i - 1]);
                        normals.Add(edgeNormals[i]);
                    }
                }
                normals.Add(smooth[0] ? first : edgeNormals[n - 1]);
                return normals.ToArray();
            }
        }

        /// <summary>
        /// The loop as a polygon (which repeats its first vertex at the end).
        /// </summary>
        public SimplePolygon2 GetSimplePolygon()
        {
            return new SimplePolygon2(_vertices, false);
        }

        private static Vect2 Mean(Vect2 a, Vect2 b)
        {
            Vect2 m = a + b;
            return m.LengthSquared > 0 ? Vect2.Normalize(m) : a;
        }

        public override bool TryReverse()
        {
            Array.Reverse(_vertices);
            SetVertices(_vertices);
            Array.Reverse(SmoothMask);
            return true;
        }

        public override object Duplicate(ProductModeling.DuplicationContext context)
        {
            var copy = (Loop)base.Duplicate(context);
            copy._vertices = (Vect2[])_vertices.Clone();
            return copy;
        }

        public string ToString(IFormatProvider provider)
        {
            var sb = new StringBuilder("[");
            for (int i = 0; i < _vertices.Length; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                sb.Append(_vertices[i].ToString(provider));
                if (SmoothMask[i])
                    sb.Append('~');
            }
            return sb.Append(']').ToString();
        }

        public override string ToString()
        {
            return ToString(CultureInfo.InvariantCulture);
        }
    }
}
