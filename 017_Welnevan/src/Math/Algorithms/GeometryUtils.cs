/*
 * Computes measures of closed vertex lists whose last entry repeats the first: the shoelace signed
 * area, the vertex average, the bounding box, and a test of whether two closed lists trace the
 * same loop from different start vertices. Measures come in IVertex2 overloads, read through
 * Position, and Vect2 overloads with the same arithmetic. The arc-merging entry points pass
 * straight to ArcMerger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Algorithms
{
    public static class GeometryUtils
    {
        #region Algoritmen

        #region Positive or Negative Area => polygon direction

        // f[i](x,y) = x * y[i+1] – x[i+1] * y
        //             |         |
        //            x-value  y-value of 
        // the polygon is negativ if the result is less than Zero otherwise the polygon is positive

        //for the ccw or cw property in tangle searches
        public static double SignedPolygonArea<TVertex>(IList<TVertex> polyVerticesLastRepeated) where TVertex : IVertex2
        {
            // Shoelace sum over consecutive pairs up to the repeated last vertex; the repeat
            // supplies the closing edge, so none is added here. Example:
            // (0,0),(1,0),(1,1),(0,1),(0,0) sums 0+1+1+0 = 2, giving area 1, positive for
            // counterclockwise order with y pointing up.
            double res = 0;
            for (int i = 0; i < polyVerticesLastRepeated.Count - 1; i++)
            {
                var current = polyVerticesLastRepeated[i].Position;
                var next = polyVerticesLastRepeated[i + 1].Position;
                res += ( ( current.x * next.y) - (next.x * current.y ) );
            }
            return res * 0.5;
        }

        /// <summary>
        /// Same shoelace sum over raw positions.
        /// </summary>
        public static double SignedPolygonArea(IList<Vect2> polyVerticesLastRepeated)
        {
            double res = 0;
            for (int i = 0; i < polyVerticesLastRepeated.Count - 1; i++)
            {
                var current = polyVerticesLastRepeated[i];
                var next = polyVerticesLastRepeated[i + 1];
                res += ((current.x * next.y) - (next.x * current.y));
            }
            return res * 0.5;
        }

        /// <summary>
        /// One pass gathers the shoelace sum, the vertex sum and the coordinate extremes. The box
        /// bounds start at the opposite extreme values, so the first vertex sets both corners.
        /// </summary>
        public static void CalcCenterBBSignedArea<TVertex>(IList<TVertex> polyVerticesLastRepeated, out Vect2 center, out AABB2 bb, out double signedArea) where TVertex : IVertex2
        {
            signedArea = 0;
            center = Vect2.Zero;
            var bbStart = Vect2.MaxValues;
            var bbEnd = Vect2.MinValues;
            //probably using LINQ would be prettier...

            for (int i = 0; i < polyVerticesLastRepeated.Count - 1; i++)
            {
                var current = polyVerticesLastRepeated[i].Position;
                var next = polyVerticesLastRepeated[i + 1].Position;
                signedArea += ((current.x * next.y) - (next.x * current.y));
                center += current;
                bbStart.x = System.Math.Min(bbStart.x, current.x);
                bbStart.y = System.Math.Min(bbStart.y, current.y);
                bbEnd.x = System.Math.Max(bbEnd.x, current.x);
                bbEnd.y = System.Math.Max(bbEnd.y, current.y);
            }
            // Divides by Count - 1 so the repeated closing vertex is not counted twice. The result
            // is the mean of the vertices, not the area centroid. Example: the unit square above
            // gives (2,2)/4 = (0.5,0.5).
            center *= (1.0 / (polyVerticesLastRepeated.Count - 1.0));
            bb = new AABB2(bbStart, bbEnd);
            signedArea *= 0.5;
        }

        /// <summary>
        /// Same single pass over raw positions.
        /// </summary>
        public static void CalcCenterBBSignedArea(IList<Vect2> polyVerticesLastRepeated, out Vect2 center, out AABB2 bb, out double signedArea)
        {
            signedArea = 0;
            center = Vect2.Zero;
            var bbStart = Vect2.MaxValues;
            var bbEnd = Vect2.MinValues;
            //probably using LINQ would be prettier...

            for (int i = 0; i < polyVerticesLastRepeated.Count - 1; i++)
            {
                var current = polyVerticesLastRepeated[i];
                var next = polyVerticesLastRepeated[i + 1];
                signedArea += ((current.x * next.y) - (next.x * current.y));
                center += current;
                bbStart.x = System.Math.Min(bbStart.x, current.x);
                bbStart.y = System.Math.Min(bbStart.y, current.y);
                bbEnd.x = System.Math.Max(bbEnd.x, current.x);
                bbEnd.y = System.Math.Max(bbEnd.y, current.y);
            }
            center *= (1.0 / (polyVerticesLastRepeated.Count - 1.0));
            bb = new AABB2(bbStart, bbEnd);
            signedArea *= 0.5;
        }

        /// <summary>
        /// Magnitude of the signed area, whatever the winding.
        /// </summary>
        public static double UnsignedPolygonArea<TVertex>(IList<TVertex> polyVerticesLastRepeated) where TVertex : IVertex2
        {
            return System.Math.Abs(SignedPolygonArea(polyVerticesLastRepeated));
        }

        public static double UnsignedPolygonArea(IList<Vect2> polyVerticesLastRepeated)
        {
            return System.Math.Abs(SignedPolygonArea(polyVerticesLastRepeated));
        }

        #endregion


        /// <summary>
        /// Uses ApproximateComparer.Default as the tolerance.
        /// </summary>
        public static bool EqualRegionsByVertexGeometry(IList<Vect2> vertices1LastRepeated, IList<Vect2> vertices2LastRepeated)
        {
            return EqualRegionsByVertexGeometry(vertices1LastRepeated, vertices2LastRepeated, ref ApproximateComparer.Default);
        }

        /// <summary>
        /// True when both closed lists hold the same vertices in the same cyclic order, possibly
        /// from a different start. The same loop in reversed order gives false.
        /// </summary>
        public static bool EqualRegionsByVertexGeometry(IList<Vect2> vertices1LastRepeated, IList<Vect2> vertices2LastRepeated, ref ApproximateComparer apx)
        {
            if (vertices1LastRepeated.Count != vertices2LastRepeated.Count)
                return false;

            // Finds the first non-repeated entry of the second list that matches the first list's
            // start vertex.
            int n2 = 0;
            while (n2 < vertices2LastRepeated.Count - 1 && !apx.Equals(vertices2LastRepeated[n2], vertices1LastRepeated[0]))
            {
                n2++;
            }
            // When nothing matches, the search stops at Count - 1. The walk below wraps that index
            // to 0, which is already known to differ, so the result is still false.
            if(n2 >= vertices2LastRepeated.Count)
                return false;

            int n1 = 0;
            int n2BecauseC = n2;
            // Walks Count - 1 vertices. Index Count - 1 of the second list is the repeated start,
            // so it wraps to 0. Example: A,B,C,A against B,C,A,B aligns at index 2, compares A
            // with A, then B with wrapped index 0, then C with C.
            while (n1 < vertices1LastRepeated.Count - 1)
            {
                if(n2BecauseC == vertices2LastRepeated.Count - 1)
                    n2BecauseC = 0;
                if(!apx.Equals(vertices1LastRepeated[n1], vertices2LastRepeated[n2BecauseC]))
                    return false;
                n1++;
                n2BecauseC++;
            }
            return true;
        }

        /// <summary>
        /// Same cyclic test with a vertex list on the first side.
        /// </summary>
        public static bool EqualRegionsByVertexGeometry<TVertex>(this IList<TVertex> vertices1LastRepeated, IList<Vect2> vertices2LastRepeated, ref ApproximateComparer apx) where TVertex : IVertex2
        {
            if (vertices1LastRepeated.Count != vertices2LastRepeated.Count)
                return false;

            int n2 = 0;
            while (n2 < vertices2LastRepeated.Count - 1 && !apx.Equals(vertices2LastRepeated[n2], vertices1LastRepeated[0].Position))
            {
                n2++;
            }
            if (n2 >= vertices2LastRepeated.Count)
                return false;

            int n1 = 0;
            int n2BecauseC = n2;
            while (n1 < vertices1LastRepeated.Count - 1)
            {
                if (n2BecauseC == vertices2LastRepeated.Count - 1)
                    n2BecauseC = 0;
                if (!apx.Equals(vertices1LastRepeated[n1].Position, vertices2LastRepeated[n2BecauseC]))
                    return false;
                n1++;
                n2BecauseC++;
            }
            return true;
        }

        /// <summary>
        /// Same cyclic test with vertex lists on both sides.
        /// </summary>
        public static bool EqualRegionsByVertexGeometry<TVertex1, TVertex2>(IList<TVertex1> vertices1LastRepeated, IList<TVertex2> vertices2LastRepeated, ref ApproximateComparer apx)
                        where TVertex1 : IVertex2
                        where TVertex2 : IVertex2
        {
            if (vertices1LastRepeated.Count != vertices2LastRepeated.Count)
                return false;

            int n2 = 0;
            while (n2 < vertices2LastRepeated.Count - 1 && !apx.Equals(vertices2LastRepeated[n2].Position, vertices1LastRepeated[0].Position))
            {
                n2++;
            }
            if (n2 >= vertices2LastRepeated.Count)
                return false;

            int n1 = 0;
            int n2BecauseC = n2;
            while (n1 < vertices1LastRepeated.Count - 1)
            {
                if (n2BecauseC == vertices2LastRepeated.Count - 1)
                    n2BecauseC = 0;
                if (!apx.Equals(vertices1LastRepeated[n1].Position, vertices2LastRepeated[n2BecauseC].Position))
                    return false;
                n1++;
                n2BecauseC++;
            }
            return true;
        }

        /// <summary>
        /// Same cyclic test on two regions, read through VertexCountLastRepeated and the vertex
        /// indexer.
        /// </summary>
        public static bool EqualRegionsByVertexGeometry(IRegion2 region1, IRegion2 region2, ref ApproximateComparer apx)
        {
            if (region1.VertexCountLastRepeated != region2.VertexCountLastRepeated)
                return false;

            Vect2 reg1start = region1[0].Position;
            int n2 = 0;
            for (; (n2 < region2.VertexCountLastRepeated - 1) && !apx.Equals(ref reg1start, region2[n2].Position); n2++)
            {
            }

            if (n2 >= region2.VertexCountLastRepeated)
                return false;

            int n1 = 0;
            int n2BecauseC = n2;
            while (n1 < region1.VertexCountLastRepeated - 1)
            {
                if (n2BecauseC == region2.VertexCountLastRepeated - 1)
                    n2BecauseC = 0;
                if (!apx.Equals(region1[n1].Position, region2[n2BecauseC].Position))
                    return false;
                n1++;
                n2BecauseC++;
            }
            return true;
        }

        /// <summary>
        /// Same cyclic walk using the default approximate equality of positions. Counts are not
        /// compared, and the walk covers nodes.Count - 1 entries of the first list.
        /// </summary>
        public static bool HaveEqualGeometry(IList<IVertex2> nodes, IList<Vect2> positions)
        {
            int n2 = 0;
            while (n2 < positions.Count - 1 && !positions[n2].ApproximateEquals(nodes[0].Position))
            {
                n2++;
            }
            if (n2 >= positions.Count)
                return false;

            int n1 = 0;
            int n2BecauseC = n2;
            while (n1 < nodes.Count - 1)
            {
                if (n2BecauseC == positions.Count - 1)
                    n2BecauseC = 0;
                if (!nodes[n1].Position.ApproximateEquals(positions[n2BecauseC]))
                    return false;
                n1++;
                n2BecauseC++;
            }
            return true;
        }

        /// <summary>
        /// Passes straight to ArcMerger, which builds a fresh merger for each call.
        /// </summary>
        public static List<Arc> GetMergedArcs(IEnumerable<Arc> inputArcs)
        {
            return ArcMerger.GetMergedArcs(inputArcs);
        }

        public static List<Arc> GetMergedArcs(params Arc[] inputArcs)
        {
            return GetMergedArcs((IEnumerable<Arc>)inputArcs);
        }
        #endregion 
    }
}
