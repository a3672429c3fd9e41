using System;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.Utils.Topology
{
    /// <summary>
    /// A triangulator which checks whether the surface is convex and falls back to the default triangulator otherwise.
    /// </summary>
    public class DetectConvexCasesTriangulator : ITriangulator
    {
        private readonly DefaultTriangulator _fallbackTriangulator;

        public DetectConvexCasesTriangulator() : this(ApproximateComparer.Default)
        {
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="apx">A comparer to resolve numerical issues.</param>
        public DetectConvexCasesTriangulator(ApproximateComparer apx)
        {
            _fallbackTriangulator = new DefaultTriangulator(apx);
        }

        /// <summary>
        /// Static factory method creating a new instance.
        /// </summary>
        public static ITriangulator Create(ApproximateComparer apx)
        {
            return new DetectConvexCasesTriangulator(apx);
        }

        /// <summary>
        /// Triangulates a polygon which may have holes.
        /// </summary>
        /// <param name="vertices">Array containing all polygon vertices of the outer boundary line.</param>
        /// <param name="holes">Array containing holes, i.e. inner boundary lines.</param>
        /// <param name="steinerVertices">Array of vertices.</param>
        /// <returns>A array of indices describing triangle triples.</returns>
        public int[] Triangulate(Vect2[] vertices, Vect2[][] holes, Vect2[] steinerVertices, out int vertexCount)
        {
            // The fan shortcut is taken only for convex polygons with positive signed area, no
            // holes and no Steiner points. Any other input, including clockwise input, goes to the
            // fallback triangulator.
            if (holes.Length == 0 && steinerVertices.Length == 0
                && BaseMath.SignedPolygonAreaLastNotRepeated(vertices) > 0d
                && BaseMath.IsConvexPolygonLastNotRepeated(vertices))
            {
                // This is a fan from vertex 0. For example, a pentagon gives 3 triangles: (0,1,2),
                // (0,2,3) and (0,3,4). The winding of the output follows the input order.
                int triangleCount = vertices.Length - 2;
                var indices = new int[triangleCount * 3];
                const int firstIdx = 0;
                for (int i = 0; i < triangleCount; i++)
                {
                    indices[i * 3] = firstIdx;
                    indices[i * 3 + 1] = i + 1;
                    indices[i * 3 + 2] = i + 2;
                }
                vertexCount = vertices.Length;
                return indices;
            }

            // The fallback triangulator uses the same comparer that was passed to the constructor.
            return _fallbackTriangulator.Triangulate(vertices, holes, steinerVertices, out vertexCount);
        }
    }
}
