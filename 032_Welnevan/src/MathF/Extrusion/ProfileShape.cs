using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Utils;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// An evaluated profile: a contour loop, hole loops inside it and the triangulation of the
    /// area between them. The triangle indices count through the contour's vertices and then
    /// each hole's (TotalVertexCount in all), three a triangle, counterclockwise. It is computed
    /// on first use unless it was given.
    /// </summary>
    [Serializable]
    public class ProfileShape : ProfileShapeBase
    {
        /// <summary>
        /// Makes the triangulators log each profile before they triangulate it.
        /// </summary>
        public static bool LogBeforeTriangulation { get; set; }

        private Loop _contour;
        private Loop[] _holes;
        private int[] _triangulation;

        public ProfileShape(Loop contour) : this(contour, new Loop[0]) { }

        public ProfileShape(Loop contour, IEnumerable<Loop> holes) : this(contour, holes, null) { }

        public ProfileShape(Loop contour, int[] triangulation) : this(contour, new Loop[0], triangulation) { }

        /// <summary>
        /// A given triangulation must index the contour's and holes' vertices as the class says.
        /// </summary>
        public ProfileShape(Loop contour, IEnumerable<Loop> holes, int[] triangulation)
        {
            _contour = contour;
            _holes = holes.ToArray();
            _triangulation = triangulation;
        }

        /// <summary>
        /// With triangulate, the triangulation is made at once (and fails here for a degenerate
        /// profile), else on first use.
        /// </summary>
        public ProfileShape(bool triangulate, Loop contour, IEnumerable<Loop> holes) : this(contour, holes, null)
        {
            if (triangulate)
                TriangulateOnNeed();
        }

        public ProfileShape(IList<Vect2> contour) : this(new Loop(contour)) { }

        public ProfileShape(IList<Vect2> contour, IList<Vect2>[] holes) : this(new Loop(contour), holes.Select(h => new Loop(h))) { }

        /// <summary>
        /// The profile of the polygons, which repeat their first vertex at the end.
        /// </summary>
        public ProfileShape(SimplePolygon2 contour, IEnumerable<SimplePolygon2> holes)
            : this(new Loop(contour.GetVerticesFirstNotRepeated()), holes.Select(h => new Loop(h.GetVerticesFirstNotRepeated()))) { }

        public Loop Contour { get { return _contour; } }

        public Loop[] Holes { get { return _holes; } }

        /// <summary>
        /// The contour, then the holes.
        /// </summary>
        public Loop[] AllPolygons
        {
            get
            {
                var all = new Loop[_holes.Length + 1];
                all[0] = _contour;
                _holes.CopyTo(all, 1);
                return all;
            }
        }

        public int TotalVertexCount { get { return AllPolygons.Sum(l => l.Vertices.Length); } }

        public int TotalNormalCount { get { return AllPolygons.Sum(l => l.Normals.Length); } }

        public int[] Triangulation
        {
            get
            {
                TriangulateOnNeed();
                return _triangulation;
            }
        }

        /// <summary>
        /// Triangulates the profile unless that is done. TriangulationUtilsException when it
        /// cannot be triangulated.
        /// </summary>
        public void TriangulateOnNeed()
        {
            if (_triangulation != null)
                return;
            var triangulator = Triangulator.Create();
            var defaultTriangulator = triangulator as DefaultTriangulator;
            if (defaultTriangulator != null)
                defaultTriangulator.DebugLogEnabled = LogBeforeTriangulation;
            try
            {
                _triangulation = triangulator.Triangulate(_contour.Vertices, _holes.Select(h => h.Vertices).ToArray());
            }
            catch (Exception e)
            {
                throw new TriangulationUtilsException(this, e);
            }
        }

        /// <summary>
        /// Turns the contour and every hole counterclockwise; a triangulation made before is
        /// dropped when a loop turns.
        /// </summary>
        public void OrientCounterClockwise()
        {
            Orient(true);
        }

        /// <summary>
        /// Turns the contour and every hole clockwise, as OrientCounterClockwise the other way.
        /// </summary>
        public void OrientClockwise()
        {
            Orient(false);
        }

        private void Orient(bool counterClockwise)
        {
            foreach (var loop in AllPolygons)
            {
                if (loop.IsCounterClockwise == counterClockwise)
                    continue;
                loop.TryReverse();
                _triangulation = null;
            }
        }

        public override IDefinitionManager ProfileDefinition { get { return VeryConcreteProfileDefinition.Instance; } }

        public override void ChangeSmoothing(int idx, SmoothingTechnique smoothingTechnique)
        {
            if (idx == -2 || idx == -1)
                _contour.ChangeSmoothing(smoothingTechnique);
            if (idx == -2)
                foreach (var hole in _holes)
                    hole.ChangeSmoothing(smoothingTechnique);
            else if (idx >= 0)
                _holes[idx].ChangeSmoothing(smoothingTechnique);
        }

        public override void Accept(IProfileShapeVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Reverses every loop; a triangulation made before is dropped.
        /// </summary>
        public override bool TryReverse()
        {
            foreach (var loop in AllPolygons)
                loop.TryReverse();
            _triangulation = null;
            return true;
        }

        public override IProfileShape Duplicate(DuplicationContext context)
        {
            return new ProfileShape((Loop)_contour.Duplicate(context), _holes.Select(h => (Loop)h.Duplicate(context)),
                _triangulation == null ? null : (int[])_triangulation.Clone());
        }

        public override bool Equals(object obj)
        {
            var other = obj as ProfileShape;
            return other != null && other._contour.Equals(_contour) && other._holes.SequenceEqual(_holes);
        }

        public override int GetHashCode()
        {
            return _contour.GetHashCode() * 31 + _holes.Length;
        }

        /// <summary>
        /// The loops as text; with allVertices every vertex is listed, else only their counts.
        /// </summary>
        public string ToString(IFormatProvider provider, bool allVertices)
        {
            var sb = new StringBuilder("(ProfileShape, contour: ");
            sb.Append(allVertices ? _contour.ToString(provider) : _contour.Vertices.Length + " vertices");
            for (int i = 0; i < _holes.Length; i++)
            {
                sb.Append(", hole ").Append(i).Append(": ");
                sb.Append(allVertices ? _holes[i].ToString(provider) : _holes[i].Vertices.Length + " vertices");
            }
            return sb.Append(')').ToString();
        }

        public override string ToString()
        {
            return ToString(CultureInfo.InvariantCulture, false);
        }
    }
}
