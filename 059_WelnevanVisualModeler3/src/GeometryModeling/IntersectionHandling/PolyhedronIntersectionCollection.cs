/*
 * Holds one mesh's intersection records, one entry per triangle offset. IntersectAllTriangles
 * fills it through AddOnNeed, and callers read it back by triangle or by enumeration. A triangle
 * added again is merged into the entry already stored.
 */
using System.Collections;
using System.Collections.Generic;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;


namespace Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling
{
    public class PolyhedronIntersectionCollection : IEnumerable<TriangleIntersectionObjectCollection>
    {
        /// <summary>
        /// Uses the Dictionary indexer, so it throws KeyNotFoundException for a triangle that has
        /// no recorded intersections.
        /// </summary>
        public TriangleIntersectionObjectCollection GetObjectsForTriangle(int triangle)
        {
            return _container[triangle];
        }

        private readonly Dictionary<int, TriangleIntersectionObjectCollection> _container = new Dictionary<int, TriangleIntersectionObjectCollection>();

        public int Count
        {
            get { return _container.Count; }
        }

        public IEnumerator<TriangleIntersectionObjectCollection> GetEnumerator()
        {
            return _container.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _container.Values.GetEnumerator();
        }

        /// <summary>
        /// Data whose HasIntersections flag is false is skipped. For a repeated triangle, Join
        /// appends the new lines, points and inner triangles to the stored entry.
        /// </summary>
        internal void AddOnNeed(TriangleIntersectionObjectCollection data)
        {
            if (data.HasIntersections)
            {
                TriangleIntersectionObjectCollection existed;
                if (_container.TryGetValue(data.Triangle, out existed))
                {
                    existed.Join(data);
                    _container[data.Triangle] = existed;
                }
                else
                {
                    _container[data.Triangle] = data;
                }
            }
        }
    }
}
