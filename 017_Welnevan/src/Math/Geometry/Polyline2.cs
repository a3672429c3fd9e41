using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// An open chain of line segments through its vertices.
    /// </summary>
    public class Polyline2
    {
        protected readonly List<Vect2> mVertices;

        public Polyline2(IEnumerable<Vect2> vertices)
        {
            mVertices = vertices.ToList();
        }

        public IList<Vect2> Vertices { get { return mVertices; } }

        public IEnumerable<LineSegment2> Segments
        {
            get
            {
                for (int i = 0; i + 1 < mVertices.Count; i++)
                    yield return new LineSegment2(mVertices[i], mVertices[i + 1]);
            }
        }

        public double Length { get { return Segments.Sum(s => s.Length); } }

        public AABB2 BoundingBox { get { return new AABB2(mVertices); } }

        /// <summary>
        /// True when the segment from the last vertex to end would meet a segment of the chain
        /// other than the last one (which it joins at the last vertex).
        /// </summary>
        public static bool CausesIntersection(IList<Vect2> vertices, Vect2 end)
        {
            if (vertices.Count < 2)
                return false;
            var newSegment = new LineSegment2(vertices[vertices.Count - 1], end);
            for (int i = 0; i + 2 < vertices.Count; i++)
            {
                var isec = IntersectionUtil.Intersect(newSegment, new LineSegment2(vertices[i], vertices[i + 1]));
                if (isec.IntersectionType != IntersectionType.None)
                    return true;
            }
            // A new segment that folds back over the last one overlaps it.
            var last = new LineSegment2(vertices[vertices.Count - 2], vertices[vertices.Count - 1]);
            return IntersectionUtil.Intersect(newSegment, last).IntersectionType == IntersectionType.LineSegment;
        }
    }
}
