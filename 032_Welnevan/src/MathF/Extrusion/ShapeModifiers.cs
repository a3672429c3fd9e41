using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// What a ModifiedShape does to its base profile: the contour's and holes' edges are moved
    /// by offsets first, then the planar transformations are applied in turn. A positive offset
    /// moves an edge away from the inside of its own loop, so the contour grows and a hole
    /// widens; one offset can hold for all edges of a loop, or one is given an edge (from vertex
    /// i to i + 1 of the counterclockwise loop; missing ones are 0).
    /// </summary>
    [Serializable]
    public class ShapeModifiers : IDuplicatable, IEquatable<ShapeModifiers>
    {
        private double[] _contourOffsets;
        private readonly Dictionary<int, double[]> _holeOffsets = new Dictionary<int, double[]>();

        public TransformChain2D PlanarTransformations { get; private set; }

        public ShapeModifiers()
        {
            PlanarTransformations = new TransformChain2D();
        }

        /// <summary>
        /// True when there are no offsets, only transformations.
        /// </summary>
        public bool IsTransformOnly { get { return _contourOffsets == null && _holeOffsets.Count == 0; } }

        /// <summary>
        /// True when nothing has been added.
        /// </summary>
        public bool IsEmpty { get { return IsTransformOnly && PlanarTransformations.Count == 0; } }

        public void OffsetContour(double offset)
        {
            _contourOffsets = new[] { offset };
        }

        public void OffsetContour(IEnumerable<double> edgeOffsets)
        {
            _contourOffsets = PerEdge(edgeOffsets);
        }

        public void OffsetHole(int holeIndex, double offset)
        {
            _holeOffsets[holeIndex] = new[] { offset };
        }

        public void OffsetHole(int holeIndex, IEnumerable<double> edgeOffsets)
        {
            _holeOffsets[holeIndex] = PerEdge(edgeOffsets);
        }

        /// <summary>
        /// A one element array stands for a single offset, so a per-edge list gets a second
        /// (never read) element when it has one edge.
        /// </summary>
        private static double[] PerEdge(IEnumerable<double> edgeOffsets)
        {
            var offsets = edgeOffsets.ToList();
            if (offsets.Count == 1)
                offsets.Add(0);
            return offsets.ToArray();
        }

        /// <summary>
        /// The modified profile of the evaluated base profile (triangulated anew on use).
        /// </summary>
        public ProfileShape Apply(ProfileShape profile)
        {
            Loop contour = profile.Contour;
            Loop[] holes = profile.Holes;
            if (!IsTransformOnly)
            {
                contour = Offset(contour, _contourOffsets);
                holes = holes.Select((h, i) => Offset(h, _holeOffsets.TryGetValue(i, out var o) ? o : null)).ToArray();
            }
            if (PlanarTransformations.Count > 0)
            {
                contour = Transform(contour);
                holes = holes.Select(Transform).ToArray();
            }
            return new ProfileShape(contour, holes);
        }

        private Loop Transform(Loop loop)
        {
            return new Loop(loop.Vertices.Select(v => PlanarTransformations.Apply(v)).ToArray(), new SmoothByMask(loop.SmoothMask));
        }

        /// <summary>
        /// Each edge's line is moved along its outward normal and the new vertices are where
        /// neighbouring lines meet; between parallel edges the vertex moves along their normal.
        /// </summary>
        private static Loop Offset(Loop loop, double[] offsets)
        {
            if (offsets == null)
                return loop;
            Vect2[] v = loop.Vertices;
            int n = v.Length;
            double sign = loop.IsCounterClockwise ? 1 : -1;
            var normals = new Vect2[n];
            var shift = new double[n];
            for (int i = 0; i < n; i++)
            {
                Vect2 d = v[(i + 1) % n] - v[i];
                normals[i] = Vect2.Normalize(new Vect2(d.y, -d.x)) * sign;
                shift[i] = offsets.Length == 1 ? offsets[0] : i < offsets.Length ? offsets[i] : 0;
            }
            var result = new Vect2[n];
            for (int i = 0; i < n; i++)
            {
                int p = (i + n - 1) % n;
                Vect2 a = v[i] + normals[p] * shift[p], da = v[i] - v[p];
                Vect2 b = v[i] + normals[i] * shift[i], db = v[(i + 1) % n] - v[i];
                double cross = Vect2.Cross(da, db);
                if (System.Math.Abs(cross) < 1e-12 * da.Length * db.Length)
                {
                    result[i] = (a + b) * 0.5;
                    continue;
                }
                double t = Vect2.Cross(b - a, db) / cross;
                result[i] = a + da * t;
            }
            return new Loop(result, new SmoothByMask(loop.SmoothMask));
        }

        public object Duplicate(DuplicationContext context)
        {
            var copy = new ShapeModifiers
            {
                _contourOffsets = _contourOffsets == null ? null : (double[])_contourOffsets.Clone(),
                PlanarTransformations = (TransformChain2D)PlanarTransformations.Duplicate(context)
            };
            foreach (var kv in _holeOffsets)
                copy._holeOffsets[kv.Key] = (double[])kv.Value.Clone();
            return copy;
        }

        public bool Equals(ShapeModifiers other)
        {
            if (other == null || !PlanarTransformations.Equals(other.PlanarTransformations))
                return false;
            if ((_contourOffsets == null) != (other._contourOffsets == null)
                || (_contourOffsets != null && !_contourOffsets.SequenceEqual(other._contourOffsets)))
                return false;
            return _holeOffsets.Count == other._holeOffsets.Count
                && _holeOffsets.All(kv => other._holeOffsets.TryGetValue(kv.Key, out var o) && o.SequenceEqual(kv.Value));
        }

        public override bool Equals(object obj) { return Equals(obj as ShapeModifiers); }

        public override int GetHashCode() { return PlanarTransformations.GetHashCode() * 31 + _holeOffsets.Count; }
    }
}
