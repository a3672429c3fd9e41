/*
 * Intersection tests for rays against triangles and for triangles against triangles, in single and
 * double precision. Ray2Triangle meets the ray with the triangle's plane, then accepts the hit by
 * its barycentric weights. IntersectAllTriangles pairs every triangle of one mesh with every
 * triangle of another and passes each pair to FindTriangle2TriangleIntersections. That method
 * finds the segment where the two triangles meet and records it, with vertex or edge codes, in
 * both per-triangle collections, using CalcInterval, T, AlignTopologyData and
 * CalculateIsecLineOrigo. Triangle2Triangle is a standalone yes/no form of the same plane-interval
 * test.
 */
#region Using directives
using System;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Plane3 = Welnevan.Math.Geometry.Plane3;
#endregion

namespace Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling
{
    public static class Intersection
    {
        /// <summary>
        /// Returns 0, 1 or 2 for the largest of the three values. Ties mostly go to the later
        /// index: 5,5,5 gives 2 and 5,3,5 gives 2, but 5,5,3 gives 1.
        /// </summary>
        private static int MaxIdx(double a, double b, double c)
        {
            if (a > b)
            {
                if (a > c) return 0;
                else return 2;
            }
            else
            {
                if (b > c) return 1;
                else return 2;
            }
        }
        /// <summary>
        /// Returns Plane when the ray runs parallel to the triangle's plane and starts in it.
        /// Returns None when it is parallel elsewhere, meets the plane behind Start, or hits
        /// outside the triangle, and Point otherwise.
        /// </summary>
        public static RayTriangleIntersectionKind Ray2Triangle(ref RayF ray, ref Vect3F v0, ref Vect3F v1, ref Vect3F v2, out Vect3F ipoint)
        {
            Vect3F edge1 = v1 - v0;
            Vect3F edge2 = v2 - v0;

            // n need not have unit length, because it appears in both the numerator and the
            // denominator of r, where its length cancels.
            Vect3F n = edge1 | edge2;
            Vect3F d = ray.Direction;

            Vect3F li = ray.Start - v0;

            // rt / rb is the ray parameter at which Start + r * d reaches the plane through v0
            // with normal n.
            float rt = -n * li;
            float rb = n * d;
            // rb near zero means the direction lies along the plane; rt near zero then tells
            // whether Start itself is on the plane.
            if (ApproximateComparerF.Default.IsZero(rb))
            {
                ipoint = Vect3F.NaN;
                if (ApproximateComparerF.Default.IsZero(rt)) return RayTriangleIntersectionKind.Plane;
                else return RayTriangleIntersectionKind.None;
            }
            float r = rt / rb;

            // A negative parameter is a plane hit behind Start, which the ray never reaches; r of
            // exactly 0 (Start on the plane) still counts.
            if (r < 0f) 
            {
                ipoint = Vect3F.NaN;
                return RayTriangleIntersectionKind.None;
            }

            Vect3F p = ray.Start + r * d;
            // ipoint is set before the inside test, so the None results below still leave the
            // plane point in it; it is NaN only on the two earlier exits.
            ipoint = p;


            // a, b and gamma are the scalar products of the two edges, and c and delta project p -
            // v0 onto them; solving that 2x2 system gives p - v0 = beta*edge1 + alpha*edge2.
            float a = edge1 * edge1;
            float b = edge1 * edge2;
            float gamma = edge2 * edge2;

            Vect3F toIntersect = p - v0;
            float c = toIntersect * edge1;
            float delta = toIntersect * edge2;

            // D is the negated determinant of the system, so both numerators below carry flipped
            // signs. Example: v0=(0,0,0), v1=(1,0,0), v2=(0,1,0), p=(0.25,0.5,0) give a=1, b=0,
            // gamma=1, c=0.25, delta=0.5, D=-1, beta=0.25 and alpha=0.5.
            float D = b * b - a * gamma;

            float beta = (b * delta - gamma * c) / D;
            // beta is the weight toward v1. The approximate comparers let points just past an
            // edge, within tolerance, still count as inside.
            if (ApproximateComparerF.Default.IsLess(beta, 0f) || ApproximateComparerF.Default.IsGreater(beta, 1f))
            {
                return RayTriangleIntersectionKind.None;
            }

            float alpha = (b * c - a * delta) / D;
            // alpha is the weight toward v2; alpha + beta above 1 puts p beyond edge v1-v2. In the
            // example the sum 0.75 passes, so the result is Point.
            if (ApproximateComparerF.Default.IsLess(alpha, 0f) || ApproximateComparerF.Default.IsGreater(beta + alpha, 1f))
            {
                return RayTriangleIntersectionKind.None;
            }

            return RayTriangleIntersectionKind.Point;
        }
        /// <summary>
        /// Double-precision twin of the float overload: same steps and same results, using
        /// ApproximateComparer instead.
        /// </summary>
        public static RayTriangleIntersectionKind Ray2Triangle(ref Ray3 ray, ref Vect3 v0, ref Vect3 v1, ref Vect3 v2, out Vect3 ipoint)
        {
            Vect3 edge1 = v1 - v0;
            Vect3 edge2 = v2 - v0;

            Vect3 n = edge1 | edge2;
            Vect3 d = ray.Direction;

            Vect3 li = ray.Start - v0;

            double rt = -n * li;
            double rb = n * d;
            if (ApproximateComparer.Default.IsZero(rb))
            {
                ipoint = Vect3.NaN;
                if (ApproximateComparer.Default.IsZero(rt)) return RayTriangleIntersectionKind.Plane;
                else return RayTriangleIntersectionKind.None;
            }
            double r = rt / rb;

            if (r < 0.0)
            {
                ipoint = Vect3.NaN;
                return RayTriangleIntersectionKind.None;
            }

            Vect3 p = ray.Start + r * d;
            ipoint = p;


            double a = edge1 * edge1;
            double b = edge1 * edge2;
            double gamma = edge2 * edge2;

            Vect3 toIntersect = p - v0;
            double c = toIntersect * edge1;
            double delta = toIntersect * edge2;

            double D = b * b - a * gamma;

            double beta = (b * delta - gamma * c) / D;
            if (ApproximateComparer.Default.IsLess(beta, 0.0) || ApproximateComparer.Default.IsGreater(beta, 1.0))
            {
                return RayTriangleIntersectionKind.None;
            }

            double alpha = (b * c - a * delta) / D;
            if (ApproximateComparer.Default.IsLess(alpha, 0.0) || ApproximateComparer.Default.IsGreater(beta + alpha, 1.0))
            {
                return RayTriangleIntersectionKind.None;
            }

            return RayTriangleIntersectionKind.Point;
        }




        /// <summary>
        /// triangles1 and triangles2 hold offsets into indices1 and indices2, each the position of
        /// a triangle's first of three vertex indices. Every pair is tested, so the work grows with
        /// triangles1.Length times triangles2.Length.
        /// </summary>
        public static void IntersectAllTriangles(Vect3[] vertices1,
            int[] indices1, int[] triangles1, Vect3[] vertices2,
            int[] indices2, int[] triangles2, PolyhedronIntersectionCollection intersections1,
            PolyhedronIntersectionCollection intersections2, ref ApproximateComparer apx)
        {
            // Intersections2 contains every triangle of 'vertices2' if it intersects triangles of 'vertices1',
            //  triangles which  do not intersect any triangles, will not be added to intersections2.


            TriangleIntersectionObjectCollection[] coll2 = new TriangleIntersectionObjectCollection[triangles2.Length];

            // A new tri1 on each outer step gathers hits from all of mesh 2's triangles before it
            // is offered to intersections1.
            for (int i = 0; i < triangles1.Length; ++i)
            {
                TriangleIntersectionObjectCollection tri1 = new TriangleIntersectionObjectCollection(vertices1, indices1, triangles1[i]);
                for (int j = 0; j < triangles2.Length; ++j)
                {
                    // Each mesh-2 collection is created lazily on first use and kept across all
                    // outer steps, so a mesh-2 triangle accumulates hits from every mesh-1
                    // triangle.
                    TriangleIntersectionObjectCollection tri2 = coll2[j];
                    if (tri2 == null)
                    {
                        tri2 = new TriangleIntersectionObjectCollection(vertices2, indices2, triangles2[j]);
                        coll2[j] = tri2;
                    }

                    bool has_isec_points = FindTriangle2TriangleIntersections(tri1, tri2, ref apx);
                    // The flags are ORed, so a later miss never clears an earlier hit.
                    tri1.HasIntersections |= has_isec_points;
                    tri2.HasIntersections |= has_isec_points;
                }

                if (tri1.HasIntersections)
                {
                    intersections1.AddOnNeed(tri1);
                }
            }

            // A slot stays null only when triangles1 is empty, because the first outer step fills
            // every slot.
            for (int i = 0; i < coll2.Length; ++i)
            {
                var tri2 = coll2[i];
                if (tri2 != null && tri2.HasIntersections)
                {
                    intersections2.AddOnNeed(tri2);
                }
            }
        }

        /// <remarks> Conditional updating of intercept structures!!! </remarks>
        public static bool FindTriangle2TriangleIntersections(TriangleIntersectionObjectCollection uData,
            TriangleIntersectionObjectCollection vData, ref ApproximateComparer apx)
        {
            // First test: signed distances of vData's vertices to uData's plane. Matching nonzero
            // signs put vData wholly on one side, so there is no hit; all-zero signs mean coplanar
            // triangles, which go to CoplanarTriangleIntersector.
            Plane3 p1 = uData.Plane;
            Vect3 v0 = vData.Vertex0;
            Vect3 v1 = vData.Vertex1;
            Vect3 v2 = vData.Vertex2;


            double d0 = p1.SignedDistance(ref v0);
            double d1 = p1.SignedDistance(ref v1);
            double d2 = p1.SignedDistance(ref v2);

            int s0 = apx.Sign(d0);
            int s1 = apx.Sign(d1);
            int s2 = apx.Sign(d2);

            if (s0 == s1 && s1 == s2)
            {
                if (s0 == 0) return new CoplanarTriangleIntersector(uData, vData, ref apx).Execute();
                return false;
            }

            Plane3 p2 = vData.Plane;
            Vect3 u0 = uData.Vertex0;
            Vect3 u1 = uData.Vertex1;
            Vect3 u2 = uData.Vertex2;

            // Second test, the other way round: uData's vertices against vData's plane. If all
            // three share a sign, the triangles cannot meet.
            double _d0 = p2.SignedDistance(ref u0);
            double _d1 = p2.SignedDistance(ref u1);
            double _d2 = p2.SignedDistance(ref u2);

            int _s0 = apx.Sign(_d0);
            int _s1 = apx.Sign(_d1);
            int _s2 = apx.Sign(_d2);

            if (_s0 == _s1 && _s1 == _s2) return false;


            // Only magnitudes are needed by T, because CalcInterval only interpolates along edges
            // whose ends lie on opposite sides.
            double abs__d0 = System.Math.Abs(_d0);
            double abs__d1 = System.Math.Abs(_d1);
            double abs__d2 = System.Math.Abs(_d2);

            double absd0 = System.Math.Abs(d0);
            double absd1 = System.Math.Abs(d1);
            double absd2 = System.Math.Abs(d2);

            // i points along the line where both planes meet. Projecting onto its
            // largest-magnitude axis keeps isecDenom below as far from zero as possible.
            Vect3 i = p2.Normal | p1.Normal;
            double absix = System.Math.Abs(i.x);
            double absiy = System.Math.Abs(i.y);
            double absiz = System.Math.Abs(i.z);

            int maxidx = MaxIdx(absix, absiy, absiz);

            // Taking one coordinate stands in for projecting onto the line: p0..p2 belong to uData
            // and V0..V2 to vData.
            double p0, p1_, p2_, V0, V1, V2;
            if (maxidx == 0)
            {
                p0 = u0.x;
                V0 = v0.x;

                p1_ = u1.x;
                V1 = v1.x;

                p2_ = u2.x;
                V2 = v2.x;
            }
            else if (maxidx == 1)
            {
                p0 = u0.y;
                V0 = v0.y;

                p1_ = u1.y;
                V1 = v1.y;

                p2_ = u2.y;
                V2 = v2.y;
            }
            else
            {
                p0 = u0.z;
                V0 = v0.z;

                p1_ = u1.z;
                V1 = v1.z;

                p2_ = u2.z;
                V2 = v2.z;
            }

            double min_t1;
            double max_t1;
            int min_i1;
            int max_i1;
            // Each triangle's crossing of the other plane becomes an interval on the chosen axis,
            // with a code for each end: 0 to 2 for a vertex, 3 for edge 0-1, 4 for edge 1-2 and 5
            // for edge 2-0. uData uses its distances to vData's plane, and vice versa.
            CalcInterval(p0, p1_, p2_, abs__d0, abs__d1, abs__d2, _s0, _s1, _s2, out min_t1, out max_t1, out min_i1, out max_i1);

            double min_t2;
            double max_t2;
            int min_i2;
            int max_i2;
            CalcInterval(V0, V1, V2, absd0, absd1, absd2, s0, s1, s2, out min_t2, out max_t2, out min_i2, out max_i2);

            // This is the shared part of both intervals: [0,4] and [2,6] give isec_t1=2 and
            // isec_t2=4. Disjoint intervals mean the triangles miss each other.
            double isec_t1 = System.Math.Max(min_t1, min_t2);
            double isec_t2 = System.Math.Min(max_t1, max_t2);
            if (apx.IsGreater(isec_t1, isec_t2)) return false;

            // The codes are redone for the clipped ends, so each triangle's codes say where the
            // shared segment touches that triangle.
            AlignTopologyData(isec_t1, isec_t2, min_t1, max_t1, ref min_i1, ref max_i1, ref apx);
            AlignTopologyData(isec_t1, isec_t2, min_t2, max_t2, ref min_i2, ref max_i2, ref apx);


            // new Vect3() leaves the coordinate along maxidx at 0, and CalculateIsecLineOrigo
            // fills only the other two, so the origin lies on the projection plane.
            Vect3 isecLineOrigo = new Vect3();
            double isecDenom;

            // np1..nr1 and nd1 come from vData's plane (p2), and np2..nr2 and nd2 from uData's
            // plane (p1), in the same order as the cross product that gives i.
            double np1 = p2.Normal.x;
            double nq1 = p2.Normal.y;
            double nr1 = p2.Normal.z;

            double np2 = p1.Normal.x;
            double nq2 = p1.Normal.y;
            double nr2 = p1.Normal.z;

            double nd1 = p2.D;
            double nd2 = p1.D;

            if (maxidx == 0)
            {
                CalculateIsecLineOrigo(nq1, nr1, nq2, nr2, nd1, nd2, out isecLineOrigo.y, out isecLineOrigo.z);
                isecDenom = i.x;
            }
            else if (maxidx == 1)
            {
                CalculateIsecLineOrigo(np1, nr1, np2, nr2, nd1, nd2, out isecLineOrigo.x, out isecLineOrigo.z);
                isecDenom = i.y;
            }
            else
            {
                CalculateIsecLineOrigo(np1, nq1, np2, nq2, nd1, nd2, out isecLineOrigo.x, out isecLineOrigo.y);
                isecDenom = i.z;
            }

            // Dividing by the component of i on the projection axis makes each point's coordinate
            // there equal the interval end. Example: i=(0,0,2), origin (1,1,0) and isec_t1=3 give
            // t1=1.5 and pt1=(1,1,3).
            double t1 = isec_t1 / isecDenom;
            double t2 = isec_t2 / isecDenom;

            Vect3 pt1 = isecLineOrigo + t1 * i;
            Vect3 pt2 = isecLineOrigo + t2 * i;

            // A zero-length overlap is stored as a point, otherwise as a Regular segment. Each
            // side records the other triangle's index together with its own codes, and repeated
            // records are not merged.
            if (apx.Equals(isec_t1, isec_t2))
            {
                uData.AddIntersectionPoint(new IntersectionPoint(vData.Triangle, ref pt1, min_i1));
                vData.AddIntersectionPoint(new IntersectionPoint(uData.Triangle, ref pt1, min_i2));
            }
            else
            {
                uData.AddIntersecionLine(new IntersectionLine(TriangleIntersectionKind.Regular, vData.Triangle, ref pt1, ref pt2, min_i1, max_i1));
                vData.AddIntersecionLine(new IntersectionLine(TriangleIntersectionKind.Regular, uData.Triangle, ref pt1, ref pt2, min_i2, max_i2));
            }
            return true;
        }

        /// <summary>
        /// Solves p*w1 + q*w2 = -d1 and r*w1 + s*w2 = -d2 by Cramer's rule, giving the two free
        /// coordinates of a point on both planes. The determinant p*s - q*r is the same expression
        /// as the chosen component of i, so it is nonzero unless the planes are parallel.
        /// </summary>
        private static void CalculateIsecLineOrigo(double p, double q, double r, double s, double d1, double d2, out double w1, out double w2)
        {
            double D = 1.0 / (p * s - q * r);
            double d1d = d1 * D;
            double d2d = d2 * D;

            w1 = d2d * q - d1d * s;
            w2 = d1d * r - d2d * p;
        }

        /// <summary>
        /// Indexed by code + 1, so a code of -1 reads row or column 0, which hold only -1. Vertex
        /// codes 0 and 1 read MidInfos[1,2] = 3, the code CalcInterval gives edge 0-1; codes 3 and
        /// 4 read MidInfos[4,5] = -1.
        /// </summary>
        private static readonly int[,] MidInfos = new int[,]
        { 
            {-1, -1, -1, -1, -1, -1, -1},
            {-1, 0, 3, 5, 3, -1,  5},
            {-1, 3, 1, 4, 3,  4, -1},
            {-1, 5, 4, 2, -1, 4, 5},

            {-1, 3, 3, -1, 3, -1, -1},
            {-1, -1, 4, 4, -1, 4, -1},
            {-1, 5, -1, 5, -1, -1, 5}
        };

        /// <summary>
        /// Adapts one triangle's end codes i1 and i2, made for its own interval orig_t1..orig_t2,
        /// to the overlap t1..t2. An end that matches the original keeps its code; an end that
        /// moved inward gets the MidInfos entry for the two codes.
        /// </summary>
        private static void AlignTopologyData(double t1, double t2, double orig_t1, double orig_t2, ref int i1, ref int i2, ref ApproximateComparer apx)
        {
            // For a single-point overlap, both codes become one value: the start code, the end
            // code, or the MidInfos entry when the point lies strictly inside.
            if (apx.Equals(t1, t2))
            {
                if (apx.Equals(t1, orig_t1))
                {
                    i2 = i1;
                }
                else if (apx.Equals(t2, orig_t2))
                {
                    i1 = i2;
                }
                else
                {
                    i1 = i2 = MidInfos[i1 + 1, i2 + 1];
                }
            }
            else
            {
                if (!apx.Equals(t1, orig_t1))
                {
                    i1 = MidInfos[i1 + 1, i2 + 1];
                }
                // This lookup reads i1 after it may have been replaced above, so the two updates
                // must stay in this order.
                if (!apx.Equals(t2, orig_t2))
                {
                    i2 = MidInfos[i1 + 1, i2 + 1];
                }
            }
        }

        /// <summary>
        /// Builds the interval where a triangle crosses the other plane from its projected
        /// coordinates, absolute distances and signs. A vertex with sign 0 is used directly;
        /// otherwise the vertex alone on its side decides which two edges are crossed. The caller
        /// has already returned when all three signs match.
        /// </summary>
        private static void CalcInterval(double p0, double p1, double p2, double abs_d0, double abs_d1, double abs_d2,
            int s0, int s1, int s2, out double t1, out double t2, out int i1, out int i2)
        {
            if (s0 == 0)
            {
                if (s1 == 0)
                {
                    t1 = p0;
                    t2 = p1;
                    i1 = 0;
                    i2 = 1;
                }
                else if (s2 == 0)
                {
                    t1 = p2;
                    t2 = p0;
                    i1 = 2;
                    i2 = 0;
                }
                else if (s1 == s2)
                {
                    // Vertex 0 touches the plane while the other two lie on the same side, giving
                    // a zero-length interval.
                    t1 = t2 = p0;
                    i1 = i2 = 0;
                }
                else
                {
                    t1 = p0;
                    t2 = T(p1, p2, abs_d1, abs_d2);
                    i1 = 0;
                    i2 = 4;
                }
            }
            else if (s1 == 0)
            {
                if (s2 == 0)
                {
                    t1 = p1;
                    t2 = p2;
                    i1 = 1;
                    i2 = 2;
                }
                else if (s0 == s2)
                {
                    t1 = t2 = p1;
                    i1 = i2 = 1;
                }
                else
                {
                    t1 = p1;
                    t2 = T(p2, p0, abs_d2, abs_d0);
                    i1 = 1;
                    i2 = 5;
                }
            }
            else if (s2 == 0)
            {
                if (s1 == s0)
                {
                    t1 = t2 = p2;
                    i1 = i2 = 2;
                }
                else
                {
                    t1 = p2;
                    t2 = T(p0, p1, abs_d0, abs_d1);
                    i1 = 2;
                    i2 = 3;
                }
            }
            else if (s1 == s2)
            {
                // Vertex 0 is alone on its side, so edges 2-0 and 0-1 are crossed (codes 5 and 3).
                t1 = T(p0, p2, abs_d0, abs_d2);
                t2 = T(p0, p1, abs_d0, abs_d1);
                i1 = 5;
                i2 = 3;
            }
            else if (s0 == s2)
            {
                t1 = T(p1, p0, abs_d1, abs_d0);
                t2 = T(p1, p2, abs_d1, abs_d2);
                i1 = 3;
                i2 = 4;
            }
            else
            {
                t1 = T(p2, p1, abs_d2, abs_d1);
                t2 = T(p2, p0, abs_d2, abs_d0);
                i1 = 4;
                i2 = 5;
            }

            // Sorting the ends keeps t1 <= t2 and carries the codes along, which the caller's
            // overlap test and AlignTopologyData rely on.
            if (t1 > t2)
            {
                MathX.Swap(ref t1, ref t2);
                MathX.Swap(ref i1, ref i2);
            }
        }

        /// <summary>
        /// Where an edge crosses the plane, found by linear interpolation on the distances.
        /// Example: Pj0=0, Pj1=10, abs_Dj0=1, abs_Dj1=3 give 0 + 10*1/4 = 2.5.
        /// </summary>
        private static double T(double Pj0, double Pj1, double abs_Dj0, double abs_Dj1)
        {
            return Pj0 + (Pj1 - Pj0) * abs_Dj0 / (abs_Dj0 + abs_Dj1);
        }


        /// <summary>
        /// Yes/no form of the plane-interval test for six loose points. Unlike
        /// FindTriangle2TriangleIntersections it records nothing, and planes that are approximately
        /// equal return false.
        /// </summary>
        public static bool Triangle2Triangle(Vect3 u0, Vect3 u1, Vect3 u2, Vect3 v0, Vect3 v1, Vect3 v2)
        {
            Plane3 p1 = new Plane3(u0, u1, u2);
            double d0 = p1.SignedDistance(ref v0);
            double d1 = p1.SignedDistance(ref v1);
            double d2 = p1.SignedDistance(ref v2);

            int s0 = ApproximateComparer.Default.Sign(d0);
            int s1 = ApproximateComparer.Default.Sign(d1);
            int s2 = ApproximateComparer.Default.Sign(d2);

            if (s0 == s1 && s1 == s2) return false;


            Plane3 p2 = new Plane3(v0, v1, v2);
            double _d0 = p2.SignedDistance(ref u0);
            double _d1 = p2.SignedDistance(ref u1);
            double _d2 = p2.SignedDistance(ref u2);

            int _s0 = ApproximateComparer.Default.Sign(_d0);
            int _s1 = ApproximateComparer.Default.Sign(_d1);
            int _s2 = ApproximateComparer.Default.Sign(_d2);

            if (_s0 == _s1 && _s1 == _s2) return false;

            if (p2.ApproximateEquals(ref p1))
            {
                System.Console.WriteLine("COPLANÁÁÁÁR");
                return false;
            }

            // When no sign is zero, the swaps bring the vertex that lies alone on its side to
            // index 1: (+,+,-) becomes (+,-,+) here, and (-,+,+) does so at the next step. The
            // second test also moves a zero-distance vertex to index 0 when the other two lie on
            // opposite sides.
            if (s0 == s1)
            {
                MathX.Swap(ref v1, ref v2);
                MathX.Swap(ref d1, ref d2);
            }

            if (s1 == s2 || (s1 == 0 && s0 * s2 < 0))
            {
                MathX.Swap(ref v0, ref v1);
                MathX.Swap(ref d0, ref d1);
            }


            if (_s0 == _s1)
            {
                MathX.Swap(ref u1, ref u2);
                MathX.Swap(ref _d1, ref _d2);
            }

            if (_s1 == _s2 || (_s1 == 0 && _s0 * _s2 < 0))
            {
                MathX.Swap(ref u0, ref u1);
                MathX.Swap(ref _d0, ref _d1);
            }


            Vect3 i = p2.Normal | p1.Normal;
            double p0, p1_, p2_, V0, V1, V2;
            
            double absix = System.Math.Abs(i.x);
            double absiy = System.Math.Abs(i.y);
            double absiz = System.Math.Abs(i.z);

            int maxidx = MaxIdx(absix, absiy, absiz);
            if (maxidx == 0)
            {
                p0 = u0.x;
                V0 = v0.x;

                p1_ = u1.x;
                V1 = v1.x;

                p2_ = u2.x;
                V2 = v2.x;
            }
            else if (maxidx == 1)
            {
                p0 = u0.y;
                V0 = v0.y;

                p1_ = u1.y;
                V1 = v1.y;

                p2_ = u2.y;
                V2 = v2.y;
            }
            else
            {
                p0 = u0.z;
                V0 = v0.z;

                p1_ = u1.z;
                V1 = v1.z;

                p2_ = u2.z;
                V2 = v2.z;
            }

            // With that order, edges 0-1 and 2-1 cross the plane, and interpolating on the signed
            // distances gives their projected crossing points.
            double _t1 = V0 + (V1 - V0) * d0 / (d0 - d1);
            double _t2 = V2 + (V1 - V2) * d2 / (d2 - d1);

            if (_t1 > _t2)
            {
                MathX.Swap(ref _t1, ref _t2);
            }

            double t1 = p0 + (p1_ - p0) * _d0 / (_d0 - _d1);
            double t2 = p2_ + (p1_ - p2_) * _d2 / (_d2 - _d1);

            if (t1 > t2)
            {
                MathX.Swap(ref t1, ref t2);
            }

            // Touching intervals count as overlapping, since both comparisons include equality
            // within tolerance.
            return ApproximateComparer.Default.IsLessOrEqual(_t1, t2) && ApproximateComparer.Default.IsGreaterOrEqual(_t2, t1);
        }
    }
}
