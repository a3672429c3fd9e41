/*
 * Runs repeated reconstruction attempts over a mesh and optional polyhedron, face and edge data,
 * and picks the best outcome. ReconstructMissingModelElements first derives a distance tolerance
 * from a representative edge length. It then loops: the current result yields a next result, a
 * ReconstructionContext runs on it, and the tolerance doubles whenever the iteration level rises.
 * Every result is kept, and the result properties prefer the first success, then the first simple
 * topology error, then the strongest result seen. The static helpers compute per-halfedge lengths
 * from a polyhedron or, lacking one, from the mesh triangles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation;
using LinearAlgebra = Welnevan.Math.LinearAlgebra;

namespace Welnevan.VisualModeler3.GeometryModeling
{
    public class GeometryReconstructor
    {
        /// <summary>
        /// Holds every result in creation order, starting with the input; GetBestResult searches it
        /// front to back.
        /// </summary>
        private readonly List<ReconstructionResult> _resultList = new List<ReconstructionResult>();

        public const float DefaultRelativeDistanceEps = 0.001f;
        public const float DefaultPolarEpsilonRad = 0.017453292f;

        public ModelElements ModelElementsToReconstruct { get; set; }
        public bool CheckOppositeContainer { get; set; }
        public int MaxAttemptCount { get; set; }

        /// <summary>
        /// Set on each ReconstructMissingModelElements call and passed by reference to every
        /// context.
        /// </summary>
        private ApproximateComparer _polarApx;

        /// <summary>
        /// Strongest result so far; each new attempt is derived from it.
        /// </summary>
        private ReconstructionResult _currentResult;

        public GeometryReconstructor(
            Mesh mesh,
            Polyhedron polyhedron = null,
            FaceData faceData = null,
            EdgeData edgeData = null)
        {
            // Default attempt limit for the loop in ReconstructMissingModelElements.
            MaxAttemptCount = 8;
            this.ModelElementsToReconstruct = ModelElements.All;
            this._currentResult = new ReconstructionResult(mesh, polyhedron, faceData, edgeData);
            this._resultList.Add(this._currentResult);
        }

        public ResultType ResultType => this.GetBestResult()?.Type ?? ResultType.Undefined;
        /// <summary>
        /// Reads the geometry of the same result that ResultType reports.
        /// </summary>
        public Geometry ResultGeometry => this.GetBestResult().GetGeometry();

        public ResultType ReconstructMissingModelElements(
            float relativeDistanceEps = DefaultRelativeDistanceEps,
            float polarEpsilonRad = DefaultPolarEpsilonRad)
        {
            // The distance tolerance scales with the model: a representative length of 2 and the
            // default 0.001 give 0.002.
            var representativeLength =
                CalculateRepresentativeSideLength(this._currentResult.Polyhedron, this._currentResult.Mesh);

            var distanceApx = new ApproximateComparer(representativeLength * relativeDistanceEps);
            this._polarApx = new ApproximateComparer(polarEpsilonRad);

            var attempt = 0;
            // Stops at the first success or once the iteration level reaches MaxAttemptCount. The
            // counter follows the result's level, not the number of loops run.
            while (_currentResult.Type != ResultType.Success && attempt < this.MaxAttemptCount)
            {
                // The next result comes from the strongest result so far and is built with the
                // current tolerance.
                var result = this._currentResult.Next(attempt, ref distanceApx);
                var context = new ReconstructionContext(
                    result,
                    ref distanceApx,
                    ref this._polarApx,
                    this.ModelElementsToReconstruct,
                    this.CheckOppositeContainer);

                context.ExecuteReconstruction();

                attempt = result.IterationLevel;

                // Doubles the distance tolerance when the new result reached a higher level than
                // the current one; for example, 0.002 becomes 0.004.
                if (attempt > this._currentResult.IterationLevel)
                {
                    distanceApx *= 2;
                }

                // Only a stronger result replaces the current one, but every result is kept for
                // GetBestResult.
                if (result.IsStrongerThan(this._currentResult))
                {
                    this._currentResult = result;
                }

                this._resultList.Add(result);
            }

            return this._currentResult.Type;
        }

        private ReconstructionResult GetBestResult()
        {
            // Prefers the earliest success, then the earliest simple topology error, else the
            // current result, which may be neither.
            var result = this._resultList.FirstOrDefault(r => r.Type == ResultType.Success);
            if (result == null)
            {
                result = this._resultList.FirstOrDefault(r =>
                    r.Type == ResultType.SimpleTopologyError);
            }

            if (result == null)
            {
                result = this._currentResult;
            }

            return result;
        }

        public static double CalculateRepresentativeSideLength(Polyhedron poly, Mesh fallbackMesh)
        {
            double[] approx;
            return CalculateRepresentativeSideLength(poly, fallbackMesh, out approx);
        }

        public static double CalculateRepresentativeSideLength(Polyhedron poly, Mesh fallbackMesh,
            out double[] approximateSideLengths)
        {
            // Uses the polyhedron's halfedges when available, else the mesh triangles.
            approximateSideLengths = poly != null
                ? CalculateApproximateEdgeLengths(poly)
                : CalculateApproximateEdgeLengths(fallbackMesh);

            return CalculateRepresentativeSideLength(approximateSideLengths);
        }

        /// <summary>
        /// Sums the shortest side of each triangle and divides by the entry count, which is three
        /// per triangle. For example, two triangles with shortest sides 1 and 2 give 3 / 6 = 0.5;
        /// an empty array gives NaN.
        /// </summary>
        internal static double CalculateRepresentativeSideLength(double[] lengths)
        {
            double representativeLength = 0;

            for (var i = 0; i < lengths.Length; i += 3)
            {
                // Expects three lengths per triangle, in halfedge order.
                var minLen = BaseMath.Min(lengths[i], lengths[i + 1], lengths[i + 2]);
                representativeLength += minLen;
            }

            representativeLength /= lengths.Length;
            return representativeLength;
        }

        private static double[] CalculateApproximateEdgeLengths(Polyhedron polyhedron)
        {
            var h2v = polyhedron.Halfedge2Vertex;
            var opp = polyhedron.OppositeHalfedges;

            // One entry per halfedge, where zero means not yet computed.
            var lengths = new double[h2v.Length];

            var verts = polyhedron.Vertices;

            for (var h = 0; h < h2v.Length; h += 3)
            {
                var h1 = h + 1;
                var h2 = h + 2;
                var v0 = h2v[h];
                var v1 = h2v[h1];
                var v2 = h2v[h2];

                // Skips halfedges already filled through their opposite, so each shared edge is
                // measured once.
                if (lengths[h] == 0)
                {
                    var len = Vect3.Distance(ref verts[v0], ref verts[v1]);
                    lengths[h] = len;
                    // Copies the length to the opposite halfedge when one exists; a negative value
                    // marks a boundary.
                    var oppH = opp[h];
                    if (oppH >= 0)
                    {
                        lengths[oppH] = len;
                    }
                }

                if (lengths[h1] == 0)
                {
                    var len = Vect3.Distance(ref verts[v1], ref verts[v2]);
                    lengths[h1] = len;
                    var oppH = opp[h1];
                    if (oppH >= 0)
                    {
                        lengths[oppH] = len;
                    }
                }

                if (lengths[h2] == 0)
                {
                    var len = Vect3.Distance(ref verts[v2], ref verts[v0]);
                    lengths[h2] = len;
                    var oppH = opp[h2];
                    if (oppH >= 0)
                    {
                        lengths[oppH] = len;
                    }
                }
            }

            return lengths;
        }


        /// <summary>
        /// Mesh triangles carry no adjacency, so each triangle measures all its own sides,
        /// including sides shared with neighbours.
        /// </summary>
        internal static double[] CalculateApproximateEdgeLengths(Mesh mesh)
        {
            var tris = mesh.Indices;

            var lengths = new double[tris.Length];

            var verts = mesh.Vertices;

            for (var t = 0; t < tris.Length; t += 3)
            {
                var t1 = t + 1;
                var t2 = t + 2;
                var v0 = tris[t];
                var v1 = tris[t1];
                var v2 = tris[t2];

                if (lengths[t] == 0)
                {
                    var len = MathF.LinearAlgebra.Vect3F.Distance(ref verts[v0].Position, ref verts[v1].Position);
                    lengths[t] = len;
                }

                if (lengths[t1] == 0)
                {
                    var len = MathF.LinearAlgebra.Vect3F.Distance(ref verts[v1].Position, ref verts[v2].Position);
                    lengths[t1] = len;
                }

                if (lengths[t2] == 0)
                {
                    var len = MathF.LinearAlgebra.Vect3F.Distance(ref verts[v2].Position, ref verts[v0].Position);
                    lengths[t2] = len;
                }
            }

            return lengths;
        }
    }
}
