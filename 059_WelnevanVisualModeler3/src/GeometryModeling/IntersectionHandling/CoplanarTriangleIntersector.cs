/*
 * Finds how two coplanar triangles overlap by projecting both onto the 2D plane that drops aData's
 * projection axis, then records for each triangle the pieces of the other triangle's edges that
 * lie inside it or on it. The constructor takes the vertices and fixes the intersection kind.
 * Execute then fills the fixed-size result tables in a set order: orientation, point-to-edge
 * signs, edge-to-edge relations, and finally the per-edge searches that read those tables. Results
 * go into aData and bData as intersection lines, or as one point when no line was found for that
 * triangle, each tagged with the other triangle and with topology codes where 0–2 name a vertex,
 * 3–5 name edge (code − 3), and -1 names no vertex or edge. Execute returns whether anything was
 * recorded.
 */
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils.Collections;
using System;

namespace Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling
{
    public class CoplanarTriangleIntersector
    {
        /// <summary>
        /// Flags for one pair of edges; the two Left flags can combine, while the two intersection
        /// values are assigned on their own and replace any flag.
        /// </summary>
        [Flags]
        private enum S2SInfo
        {
            None = 0,
            /// <summary>
            /// Set when both endpoints of A's edge lie strictly left of B's edge, which is B's
            /// inner side once Orient has run.
            /// </summary>
            AIsLeftFromB = 1,
            BIsLeftFromA = 2,
            PointIntersection = 4,
            ColinearIntersection = 8
        }

        /// <summary>
        /// Where the two endpoints of one edge lie relative to the line through another edge;
        /// PointIntersection covers any straddle or single touch, and Colinear means both endpoints
        /// lie on the line.
        /// </summary>
        private enum SegmentRelation
        {
            Left,
            Right,
            PointIntersection,
            Colinear
        }

        /// <summary>
        /// Endpoints of a colinear overlap: p1 is at the smaller and p2 at the larger coordinate
        /// along the dominant axis of A's edge.
        /// </summary>
        private struct Line
        {
            public readonly Vect2 p1;
            public readonly Vect2 p2;

            public Line(Vect2 p1, Vect2 p2)
            {
                this.p1 = p1;
                this.p2 = p2;
            }
        }

        private readonly TriangleIntersectionObjectCollection aData;
        private readonly TriangleIntersectionObjectCollection bData;

        private bool swappedA; //Triangle is edge-swapped - necessary for tracking back the intersections
        private bool swappedB; //Triangle is edge-swapped - necessary for tracking back the intersections

        /// <summary>
        /// Set once any line is added for that triangle; Execute then drops that triangle's pending
        /// point.
        /// </summary>
        private bool aHasLineIntersection;
        private bool bHasLineIntersection;
        /// <summary>
        /// At most one pending point per triangle; each later AddPointIntersection call overwrites
        /// it, and the -1 set in the constructor marks it as empty.
        /// </summary>
        private IntersectionPoint pointIntersectionA;
        private IntersectionPoint pointIntersectionB;
        private bool Intersecting; //Determines if the two triangles intersect or not
        /// <summary>
        /// Fixed in the constructor and stamped on every recorded line.
        /// </summary>
        private readonly TriangleIntersectionKind intersectionKind;

        /// <summary>
        /// Indexed [A edge, B vertex]: sign of A's edge vector crossed with the vector from the
        /// edge's start to the B vertex, so +1 is left (the inside after Orient), 0 is on the line
        /// and -1 is right.
        /// </summary>
        private readonly int[,] B2A = new int[3, 3]; //Point to segment results
        /// <summary>
        /// Indexed [B edge, A vertex], with the same sign convention and the roles swapped.
        /// </summary>
        private readonly int[,] A2B = new int[3, 3]; //Point to segment results
        /// <summary>
        /// Indexed [A edge, B edge].
        /// </summary>
        private readonly S2SInfo[,] S2S = new S2SInfo[3, 3]; //Segment to segment results

        /// <summary>
        /// Indexed [A edge, B edge]; written only where that pair ends up as a PointIntersection.
        /// </summary>
        private readonly Vect2[,] ISCPoints = new Vect2[3, 3]; //Intersected points

        private readonly int[,] ISCPointTopologyInfosA = new int[3, 3]; //TopologyInformations for point intersections
        private readonly int[,] ISCPointTopologyInfosB = new int[3, 3]; //TopologyInformations for point intersections

        /// <summary>
        /// Overlap segment and its (start, end) topology codes per triangle, written only for
        /// ColinearIntersection pairs.
        /// </summary>
        private readonly Line[,] ISCLines = new Line[3, 3]; //Start- and Endpoints of each S2S-Intersection
        private readonly Int32Pair[,] ISCLineTopologyInfosA = new Int32Pair[3, 3]; //TopologyInformations for line intersections
        private readonly Int32Pair[,] ISCLineTopologyInfosB = new Int32Pair[3, 3]; //TopologyInformations for line intersections

        private readonly Vect3[] origA = new Vect3[3]; //Points of two tested triangles
        private readonly Vect3[] origB = new Vect3[3];
        /// <summary>
        /// Orient may swap entries 1 and 2 of these arrays in place.
        /// </summary>
        private readonly Vect2[] A = new Vect2[3]; //Points of two tested triangles
        private readonly Vect2[] B = new Vect2[3];

        /// <summary>
        /// After Orient, La[i] = A[(i+1)%3] - A[i] for each i, and likewise for Lb.
        /// </summary>
        private readonly Vect2[] La = new Vect2[3]; // The edges of a;
        private readonly Vect2[] Lb = new Vect2[3]; // The edges of b;

        /// <summary>
        /// Gives the signs in P2S and the interval comparisons in IntersectColinear.
        /// </summary>
        private ApproximateComparer _apx;

        public CoplanarTriangleIntersector(TriangleIntersectionObjectCollection aData,
            TriangleIntersectionObjectCollection bData, ref ApproximateComparer apx)
        {
            _apx = apx;

            // Only aData's axis is read; B is projected along the same axis so both triangles
            // share one 2D frame.
            Axis axis = aData.ProjectionAxis;

            this.aData = aData;
            this.bData = bData;
            // Execute treats a TargetTriangleIdx below zero as no point recorded.
            pointIntersectionA.TargetTriangleIdx = -1;
            pointIntersectionB.TargetTriangleIdx = -1;

            origA[0] = aData.Vertex0;
            origA[1] = aData.Vertex1;
            origA[2] = aData.Vertex2;
            origB[0] = bData.Vertex0;
            origB[1] = bData.Vertex1;
            origB[2] = bData.Vertex2;

            // The kind is CoplanarCommonNormals when both normals point to the same side of the
            // projection axis, and CoplanarOppositeNormals when they point to opposite sides.
            if (axis == Axis.X)
            {
                intersectionKind = (aData.Plane.Normal.x > 0d) == (bData.Plane.Normal.x > 0d)
                    ? TriangleIntersectionKind.CoplanarCommonNormals
                    : TriangleIntersectionKind.CoplanarOppositeNormals;

                // Drops x; the other branches drop y or z.
                A[0] = aData.Vertex0.YZ;
                A[1] = aData.Vertex1.YZ;
                A[2] = aData.Vertex2.YZ;
                B[0] = bData.Vertex0.YZ;
                B[1] = bData.Vertex1.YZ;
                B[2] = bData.Vertex2.YZ;
            }
            else if (axis == Axis.Y)
            {
                intersectionKind = (aData.Plane.Normal.y > 0d) == (bData.Plane.Normal.y > 0d)
                    ? TriangleIntersectionKind.CoplanarCommonNormals
                    : TriangleIntersectionKind.CoplanarOppositeNormals;

                A[0] = aData.Vertex0.XZ;
                A[1] = aData.Vertex1.XZ;
                A[2] = aData.Vertex2.XZ;
                B[0] = bData.Vertex0.XZ;
                B[1] = bData.Vertex1.XZ;
                B[2] = bData.Vertex2.XZ;
            }
            else
            {
                intersectionKind = (aData.Plane.Normal.z > 0d) == (bData.Plane.Normal.z > 0d)
                    ? TriangleIntersectionKind.CoplanarCommonNormals
                    : TriangleIntersectionKind.CoplanarOppositeNormals;

                A[0] = aData.Vertex0.XY;
                A[1] = aData.Vertex1.XY;
                A[2] = aData.Vertex2.XY;
                B[0] = bData.Vertex0.XY;
                B[1] = bData.Vertex1.XY;
                B[2] = bData.Vertex2.XY;
            }
        }

        /// <summary>
        /// Meant to run once per instance: the tables are never reset, so a second call would OR
        /// Left flags onto the old ones and record the results again.
        /// </summary>
        public bool Execute()
        {
            // Orient comes first so the left side of every edge is the triangle's inside; every
            // later sign test depends on this.
            swappedA = Orient(A, La);
            swappedB = Orient(B, Lb);

            // Fills B2A for every B vertex against every A edge; the last two arguments are the
            // point index and then the edge index.
            P2S(B2A, La, B, A, 0, 0);
            P2S(B2A, La, B, A, 1, 0);
            P2S(B2A, La, B, A, 2, 0);
            P2S(B2A, La, B, A, 0, 1);
            P2S(B2A, La, B, A, 1, 1);
            P2S(B2A, La, B, A, 2, 1);
            P2S(B2A, La, B, A, 0, 2);
            P2S(B2A, La, B, A, 1, 2);
            P2S(B2A, La, B, A, 2, 2);

            // The same for A vertices against B edges.
            P2S(A2B, Lb, A, B, 0, 0);
            P2S(A2B, Lb, A, B, 1, 0);
            P2S(A2B, Lb, A, B, 2, 0);
            P2S(A2B, Lb, A, B, 0, 1);
            P2S(A2B, Lb, A, B, 1, 1);
            P2S(A2B, Lb, A, B, 2, 1);
            P2S(A2B, Lb, A, B, 0, 2);
            P2S(A2B, Lb, A, B, 1, 2);
            P2S(A2B, Lb, A, B, 2, 2);

            // Needs both sign tables to be complete, because each pair reads two entries from each
            // table.
            SetS2S(0, 0);
            SetS2S(0, 1);
            SetS2S(0, 2);
            SetS2S(1, 0);
            SetS2S(1, 1);
            SetS2S(1, 2);
            SetS2S(2, 0);
            SetS2S(2, 1);
            SetS2S(2, 2);

            // Clips each B edge against A and records the pieces on A.
            SearchIntersectionsForA(0);
            SearchIntersectionsForA(1);
            SearchIntersectionsForA(2);

            // A lone point is kept only when no line was found for A.
            if (!aHasLineIntersection && pointIntersectionA.TargetTriangleIdx >= 0)
            {
                aData.AddIntersectionPoint(pointIntersectionA);
            }

            SearchIntersectionsForB(0);
            SearchIntersectionsForB(1);
            SearchIntersectionsForB(2);

            if (!bHasLineIntersection && pointIntersectionB.TargetTriangleIdx >= 0)
            {
                bData.AddIntersectionPoint(pointIntersectionB);
            }

            return Intersecting;
        }

        /// <summary>
        /// Returns the index of the first overlapping relation, or -1; a colinear pair that only
        /// touches is stored as PointIntersection and is not found here.
        /// </summary>
        private static int TryFindColinear(S2SInfo c0, S2SInfo c1, S2SInfo c2)
        {
            if (c0 == S2SInfo.ColinearIntersection)
            {
                return 0;
            }

            if (c1 == S2SInfo.ColinearIntersection)
            {
                return 1;
            }

            if (c2 == S2SInfo.ColinearIntersection)
            {
                return 2;
            }

            return -1;
        }

        /// <summary>
        /// Gives the vertex shared by two distinct edges when s1 &lt; s2. Edge i runs from vertex i
        /// to i+1, so edges 0 and 1 share vertex 1, edges 1 and 2 share vertex 2, and edges 0 and 2
        /// share vertex 0.
        /// </summary>
        private static int CommonPoint(int s1, int s2)
        {
            if (s1 == 0 && s2 == 2)
            {
                return 0;
            }
            else
            {
                return s2;
            }
        }

        /// <summary>
        /// B2A gives where the endpoints sB and sB+1 of B's edge fall relative to A's edge sA, and
        /// A2B gives the reverse.
        /// </summary>
        private void SetS2S(int sA, int sB)
        {
            SegmentRelation s2SInfoA = GetSegmentRelation(B2A[sA, sB], B2A[sA, (sB + 1) % 3]);
            SegmentRelation s2SInfoB = GetSegmentRelation(A2B[sB, sA], A2B[sB, (sA + 1) % 3]);

            // The segments meet only if each edge straddles or touches the other's line; one edge
            // straddling on its own is not enough.
            if (s2SInfoA == SegmentRelation.PointIntersection && s2SInfoB == SegmentRelation.PointIntersection)
            {
                IntersectPoint(sA, sB);
                return;
            }
            // Tested after the straddle case; Colinear on either side means both endpoints of one
            // edge lie on the other's line.
            if (s2SInfoA == SegmentRelation.Colinear || s2SInfoB == SegmentRelation.Colinear)
            {
                IntersectColinear(sA, sB);
                return;
            }

            // Only the all-left cases are flagged; Right and a one-sided straddle leave no flag,
            // which the searches read as not inside.
            if (s2SInfoA == SegmentRelation.Left)
            {
                S2S[sA, sB] |= S2SInfo.BIsLeftFromA;
            }

            if (s2SInfoB == SegmentRelation.Left)
            {
                S2S[sA, sB] |= S2SInfo.AIsLeftFromB;
            }
        }

        /// <summary>
        /// Intersects the infinite lines through the two edges, whose direction vectors are la and
        /// lb, then records where that point sits on each triangle.
        /// </summary>
        private  void IntersectPoint(int sA, int sB)
        {
            int indexA0 = sA;
            int indexA1 = (sA + 1) % 3;

            int indexB0 = sB;
            int indexB1 = (sB + 1) % 3;

            Vect2 a0 = A[indexA0];
            Vect2 a1 = A[indexA1];
            Vect2 b0 = B[indexB0];
            Vect2 b1 = B[indexB1];
            Vect2 la = La[sA];
            Vect2 lb = Lb[sB];

            // Cross product la × lb; it is inverted two lines below.
            double inverseDenominator = la.x * lb.y - la.y * lb.x;

            // With la and lb these give the two-line intersection (det2·lb − det1·la)/(la × lb).
            // Example: A edge (0,0)→(2,2) and B edge (0,2)→(2,0) give la=(2,2), lb=(2,-2),
            // denominator -8, det2=0 and det1=4, so px=(0−8)/−8=1 and py=(0−8)/−8=1.
            double det2 = a1.x * a0.y - a1.y * a0.x;
            double det1 = b1.x * b0.y - b1.y * b0.x;

            inverseDenominator = 1.0d / inverseDenominator;

            double px = (det2 * lb.x - la.x * det1) * inverseDenominator;
            double py = (det2 * lb.y - la.y * det1) * inverseDenominator;

            ISCPoints[sA, sB] = new Vect2(px, py);
            S2S[sA, sB] = S2SInfo.PointIntersection;

            // A vertex code takes priority when that endpoint lies on B's edge line within
            // tolerance; otherwise sA+3 marks the inside of A's edge sA.
            if (A2B[sB, indexA0] == 0) //0 for A means, the point is on B
            {
                ISCPointTopologyInfosA[sA, sB] = indexA0;
            }
            else if (A2B[sB, indexA1] == 0)
            {
                ISCPointTopologyInfosA[sA, sB] = indexA1;
            }
            else
            {
                ISCPointTopologyInfosA[sA, sB] = sA + 3;
            }

            // The same for B, reading B2A for B's endpoints against A's edge sA.
            if (B2A[sA, indexB0] == 0)
            {
                ISCPointTopologyInfosB[sA, sB] = indexB0;
            }
            else if (B2A[sA, indexB1] == 0)
            {
                ISCPointTopologyInfosB[sA, sB] = indexB1;
            }
            else
            {
                ISCPointTopologyInfosB[sA, sB] = sB + 3;
            }
        }

        /// <summary>
        /// Projects both edges onto the coordinate axis along which A's edge varies most,
        /// intersects the two intervals, and stores either a touch point or an overlap segment.
        /// </summary>
        private void IntersectColinear(int sA, int sB)
        {
            // indexA1 and indexB2 hold A's endpoints sA and sA+1, and indexB1 and indexA2 hold B's
            // endpoints sB and sB+1; each pair is swapped together with its interval bounds below
            // so the indices follow them.
            int indexA1 = sA;
            int indexB2 = (sA + 1) % 3;
            int indexB1 = sB;
            int indexA2 = (sB + 1) % 3;

            Vect2 a1 = A[indexA1];
            Vect2 a2 = A[indexB2];
            Vect2 b1 = B[indexB1];
            Vect2 b2 = B[indexA2];

            Vect2 lv = a2 - a1;

            double s, e, s2, e2;

            // Choosing the larger component means the slope below divides by the larger of lv's
            // two components.
            bool alongX = System.Math.Abs(lv.x) > System.Math.Abs(lv.y);

            if (alongX)
            {
                s = a1.x;
                e = a2.x;
                s2 = b1.x;
                e2 = b2.x;
            }
            else
            {
                s = a1.y;
                e = a2.y;
                s2 = b1.y;
                e2 = b2.y;
            }

            // swapA records that a1 now sits at e rather than s; B needs no such flag because only
            // A's vertices are returned as touch points.
            bool swapA = false;
            if (s > e)
            {
                MathX.Swap(ref s, ref e);
                MathX.Swap(ref indexA1, ref indexB2);
                swapA = true;
            }
            if (s2 > e2)
            {
                MathX.Swap(ref s2, ref e2);
                MathX.Swap(ref indexB1, ref indexA2);
            }

            // Example: A on 0..4 and B on 2..6 give mStart 2 and mEnd 4.
            double mStart = System.Math.Max(s, s2);
            double mEnd = System.Math.Min(e, e2);

            // Zero within tolerance means the intervals meet at one coordinate; negative means
            // they are apart, and S2S then stays None.
            int cmp = _apx.Sign(mEnd - mStart);

            if (cmp == 0)
            {
                // Either A's start meets B's end, or otherwise A's end is taken to meet B's start;
                // the stored point is A's vertex at that coordinate.
                if (_apx.Equals(s, e2))
                {
                    ISCPointTopologyInfosA[sA, sB] = indexA1;
                    ISCPointTopologyInfosB[sA, sB] = indexA2;
                    ISCPoints[sA, sB] = swapA ? a2 : a1;
                }
                else
                {
                    ISCPointTopologyInfosA[sA, sB] = indexB2;
                    ISCPointTopologyInfosB[sA, sB] = indexB1;
                    ISCPoints[sA, sB] = swapA ? a1 : a2;
                }
                S2S[sA, sB] = S2SInfo.PointIntersection;
                return;
            }
            if (cmp < 0)
                return;

            // Rebuilds the 2D overlap endpoints on A's edge line from the axis coordinate; for
            // example a1=(0,0), lv=(4,2) and mStart 2 give f 0.5 and mv1 (2,1).
            Vect2 mv1, mv2;

            if (alongX)
            {
                double dx = mStart - a1.x;
                double f = lv.y / lv.x;
                mv1 = new Vect2(mStart, a1.y + dx * f);
                dx = mEnd - a1.x;
                mv2 = new Vect2(mEnd, a1.y + dx * f);
            }
            else
            {
                double dy = mStart - a1.y;
                double f0 = (lv.x) / (lv.y);
                mv1 = new Vect2(a1.x + dy * f0, mStart);
                dy = mEnd - a1.y;
                mv2 = new Vect2(a1.x + dy * f0, mEnd);
            }

            ISCLines[sA, sB] = new Line(mv1, mv2);
            // An end strictly inside an edge's interval takes that edge's code (index + 3), and an
            // end at a bound keeps the vertex index. In the 0..4 / 2..6 example, A gets (sA+3, A's
            // vertex at 4) and B gets (B's vertex at 2, sB+3).
            if (_apx.IsGreater(mStart, s))
            {
                indexA1 = sA + 3;
            }
            if (_apx.IsLess(mEnd, e))
            {
                indexB2 = sA + 3;
            }

            if (_apx.IsGreater(mStart, s2))
            {
                indexB1 = sB + 3;
            }
            if (_apx.IsLess(mEnd, e2))
            {
                indexA2 = sB + 3;
            }

            // Each pair is ordered start then end, to match p1 and p2 of ISCLines.
            ISCLineTopologyInfosA[sA, sB] = new Int32Pair(indexA1, indexB2);
            ISCLineTopologyInfosB[sA, sB] = new Int32Pair(indexB1, indexA2);
            S2S[sA, sB] = S2SInfo.ColinearIntersection;
        }

        /// <summary>
        /// p and q are the signs of one edge's two endpoints against another edge's line. The same
        /// strict side gives Left or Right, two zeros give Colinear, and every other mix, including
        /// one zero such as (1, 0) or (0, -1), gives PointIntersection.
        /// </summary>
        private static SegmentRelation GetSegmentRelation(int p, int q)
        {
            //only check upper location relations.
            if (p > 0)
            {
                if (q > 0)
                {
                    return SegmentRelation.Left;
                }

                return SegmentRelation.PointIntersection;
            }

            //only check under location relations.
            if (p < 0)
            {
                if (q < 0)
                {
                    return SegmentRelation.Right;
                }

                return SegmentRelation.PointIntersection;
            }

            if (q == 0)
            {
                return SegmentRelation.Colinear;
            }

            return SegmentRelation.PointIntersection;
        }

        /// <summary>
        /// Stores in p2s[lIdx, pIdx] the sign of l[lIdx] × (p[pIdx] − o[lIdx]), which says on which
        /// side of o's edge lIdx the point pIdx lies; positive means left.
        /// </summary>
        private void P2S(int[,] p2s, Vect2[] l, Vect2[] p, Vect2[] o, int pIdx, int lIdx)
        {
            Vect2 ol = p[pIdx] - o[lIdx];
            Vect2 lf = l[lIdx];

            double det = lf.x * ol.y - lf.y * ol.x;

            p2s[lIdx, pIdx] = _apx.Sign(det);
        }

        /// <summary>
        /// Fills l with the three edge vectors and makes the triangle counter-clockwise. A negative
        /// cross product of the first two edges swaps vertices 1 and 2, after which the new l[1] is
        /// −old l[1], the new l[2] is −old l[0] and l[0] is rebuilt. A zero result counts as not
        /// swapped. Returns true on a swap so that topology codes can be mapped back.
        /// </summary>
        private bool Orient(Vect2[] v, Vect2[] l)
        {
            bool status;

            Vect2 l0 = l[0] = v[1] - v[0];
            Vect2 l1 = l[1] = v[2] - v[1];

            double det = l0.x * l1.y - l0.y * l1.x;

            if (det < 0.0d)
            {
                MathX.Swap(v, 1, 2);

                l0.Negate();
                l1.Negate();

                l[1] = l1;
                l[2] = l0;
                l[0] = v[1] - v[0];

                status = true;
            }
            else
            {
                l[2] = v[0] - v[2];

                status = false;
            }

            return status;
        }

        /// <summary>
        /// Finds the part of B's edge sB that lies in or on A, using column sB of S2S, and records
        /// it on A. The cases are tried in order and the first match returns: a colinear overlap,
        /// the edge lying wholly inside A, and then cases chosen by how many A edges it crosses or
        /// touches.
        /// </summary>
        private void SearchIntersectionsForA(int sB)
        {
            S2SInfo c0 = S2S[0, sB];
            S2SInfo c1 = S2S[1, sB];
            S2SInfo c2 = S2S[2, sB];

            int colIdx = TryFindColinear(c0, c1, c2);
            if (colIdx >= 0)
            {
                Line l = ISCLines[colIdx, sB];
                Int32Pair topoPair = ISCLineTopologyInfosA[colIdx, sB];

                AddIntersectionLineA(topoPair.First, topoPair.Second, l.p1, l.p2);

                return;
            }

            // B's edge lies strictly on the inner side of every A edge, so it is wholly inside A
            // and neither end is on A's boundary (-1).
            if ((c0 & c1 & c2 & S2SInfo.BIsLeftFromA) == S2SInfo.BIsLeftFromA)
            {
                AddIntersectionLineA(-1, -1, B[sB], B[(sB + 1) % 3]);

                return;
            }

            int s1;
            int s2;
            int s3;
            GetPointIntersectionsA(sB, out s1, out s2, out s3);

            // Three reports mean the edge passes through an A vertex that two reporting edges
            // share. The first pair whose shared vertex lies on B's edge line gives a segment from
            // that vertex to the crossing on the remaining edge; the last pair is used without
            // that check.
            if (s1 >= 0 && s2 >= 0 && s3 >= 0)
            {
                int commonPoint = CommonPoint(s1, s2);

                if (A2B[sB, commonPoint] == 0)
                {
                    Vect2 v1 = ISCPoints[s3, sB];

                    AddIntersectionLineA(commonPoint, s3 + 3, A[commonPoint], v1);
                    return;
                }

                commonPoint = CommonPoint(s1, s3);

                if (A2B[sB, commonPoint] == 0)
                {
                    Vect2 v1 = ISCPoints[s2, sB];

                    AddIntersectionLineA(commonPoint, s2 + 3, A[commonPoint], v1);
                    return;
                }

                commonPoint = CommonPoint(s2, s3);

                Vect2 v2 = ISCPoints[s1, sB];

                AddIntersectionLineA(commonPoint, s1 + 3, A[commonPoint], v2);
            }
            else if (s1 >= 0 && s2 >= 0)
            {
                int cpIdx = CommonPoint(s1, s2);

                if (A2B[sB, cpIdx] == 0)
                {
                    int wps1 = sB;
                    int wps2 = (sB + 1) % 3;

                    if (B2A[0, wps1] > 0 && B2A[1, wps1] > 0 && B2A[2, wps1] > 0)
                    {
                        AddIntersectionLineA(cpIdx, -1, A[cpIdx], B[wps1]);
                        return;
                    }
                    else if (B2A[0, wps2] > 0 && B2A[1, wps2] > 0 && B2A[2, wps2] > 0)
                    {
                        AddIntersectionLineA(cpIdx, -1, A[cpIdx], B[wps2]);
                        return;
                    }
                    else if (!aHasLineIntersection)
                    {
                        AddPointIntersectionA(A[cpIdx], cpIdx);
                        return;
                    }
                }
                else
                {
                    // The shared vertex is off the line, so the edge enters through one A edge and
                    // leaves through the other.
                    AddIntersectionLineA(s1 + 3, s2 + 3, ISCPoints[s1, sB], ISCPoints[s2, sB]);
                    return;
                }

            }
            else if (s1 >= 0)
            {
                // The B endpoint with the larger sign against A's edge s1 is taken as the one on
                // A's side.
                int wps1 = sB;
                int wps2 = (sB + 1) % 3;

                if (B2A[s1, wps2] > B2A[s1, wps1])
                {
                    MathX.Swap(ref wps1, ref wps2);
                }

                // If even that endpoint only lies on the line, the edge touches A there and a
                // point is recorded with A's edge code.
                if (B2A[s1, wps1] == 0)
                {
                    AddPointIntersectionA(B[wps1], s1 + 3);
                    return;
                }
                else
                {
                    AddIntersectionLineA(-1, s1 + 3, B[wps1], ISCPoints[s1, sB]);
                    return;
                }
            }
        }

        /// <summary>
        /// Maps the codes back to the input vertex order, then records the segment on A with B's
        /// triangle as target.
        /// </summary>
        private void AddIntersectionLineA(int i1, int i2, Vect2 v1, Vect2 v2)
        {
            UnswapA(ref i1);
            UnswapA(ref i2);

            aData.AddIntersecionLine(new IntersectionLine(intersectionKind, bData.Triangle, v1, v2, i1, i2));

            Intersecting = true;
            aHasLineIntersection = true;
        }
        private void AddPointIntersectionA(Vect2 point, int i)
        {
            UnswapA(ref i);
            pointIntersectionA = new IntersectionPoint(bData.Triangle, point, i);
            Intersecting = true;
        }

        /// <summary>
        /// Undoes Orient's swap of vertices 1 and 2. Vertex codes 1 and 2 trade places, and so do
        /// edge codes 3 and 5, because after the swap edge 0 covers the input's edge 2 and edge 2
        /// covers its edge 0; codes 0, 4 and -1 stay unchanged.
        /// </summary>
        private void UnswapA(ref int i)
        {
            if (swappedA)
            {
                if (i == 1)
                {
                    i = 2;
                }
                else if (i == 2)
                {
                    i = 1;
                }
                else if (i == 3)
                {
                    i = 5;
                }
                else if (i == 5)
                {
                    i = 3;
                }
            }
        }

        /// <summary>
        /// Lists in ascending order the A edges whose pair with B's edge sB is a PointIntersection,
        /// padded with -1; so s2 &gt;= 0 implies s1 &gt;= 0 and s1 &lt; s2.
        /// </summary>
        private void GetPointIntersectionsA(int sB, out int s1, out int s2, out int s3)
        {
            int i = 0;
            int[] wps = new int[] { -1, -1, -1 };

            for (int j = 0; j < 3; j++)
            {
                if ((S2S[j, sB] & S2SInfo.PointIntersection) == S2SInfo.PointIntersection)
                {
                    wps[i++] = j;
                }
            }

            s1 = wps[0];
            s2 = wps[1];
            s3 = wps[2];
        }

        /// <summary>
        /// Mirrors SearchIntersectionsForA with the roles swapped: it clips A's edge sA against B,
        /// reads row sA of S2S and the opposite sign tables, and records the result on B with B's
        /// codes.
        /// </summary>
        private void SearchIntersectionsForB(int sA)
        {
            S2SInfo c0 = S2S[sA, 0];
            S2SInfo c1 = S2S[sA, 1];
            S2SInfo c2 = S2S[sA, 2];

            int colIdx = TryFindColinear(c0, c1, c2);
            if (colIdx >= 0)
            {
                Line l = ISCLines[sA, colIdx];
                Int32Pair topoPair = ISCLineTopologyInfosB[sA, colIdx];

                AddIntersectionLineB(topoPair.First, topoPair.Second, l.p1, l.p2);

                return;
            }

            if ((c0 & c1 & c2 & S2SInfo.AIsLeftFromB) == S2SInfo.AIsLeftFromB)
            {
                AddIntersectionLineB(-1, -1, A[sA], A[(sA + 1) % 3]);
                return;
            }

            int s1;
            int s2;
            int s3;
            GetPointIntersectionsB(sA, out s1, out s2, out s3);

            if (s1 >= 0 && s2 >= 0 && s3 >= 0)
            {
                int commonPoint = CommonPoint(s1, s2);

                // Here B2A tests whether B's shared vertex lies on A's edge line.
                if (B2A[sA, commonPoint] == 0)
                {
                    Vect2F v1 = (Vect2F)ISCPoints[sA, s3];

                    AddIntersectionLineB(commonPoint, s3 + 3, B[commonPoint], (Vect2)v1);
                    return;
                }

                commonPoint = CommonPoint(s1, s3);

                if (B2A[sA, commonPoint] == 0)
                {
                    Vect2F v1 = (Vect2F)ISCPoints[sA, s2];

                    AddIntersectionLineB(commonPoint, s2 + 3, B[commonPoint], (Vect2)v1);
                    return;
                }

                commonPoint = CommonPoint(s2, s3);

                Vect2F v2 = (Vect2F)ISCPoints[sA, s1];

                AddIntersectionLineB(commonPoint, s1 + 3, B[commonPoint], (Vect2)v2);
            }
            else if (s1 >= 0 && s2 >= 0)
            {
                int cpIdx = CommonPoint(s1, s2);

                if (B2A[sA, cpIdx] == 0)
                {
                    int wps1 = sA;
                    int wps2 = (sA + 1) % 3;

                    // A2B[k, v] > 0 for every k means A's vertex v is strictly inside B.
                    if (A2B[0, wps1] > 0 && A2B[1, wps1] > 0 && A2B[2, wps1] > 0)
                    {
                        AddIntersectionLineB(cpIdx, -1, B[cpIdx], A[wps1]);
                        return;
                    }
                    else if (A2B[0, wps2] > 0 && A2B[1, wps2] > 0 && A2B[2, wps2] > 0)
                    {
                        AddIntersectionLineB(cpIdx, -1, B[cpIdx], A[wps2]);
                        return;
                    }
                    else if (!bHasLineIntersection)
                    {
                        AddPointIntersectionB(B[cpIdx], cpIdx);
                        return;
                    }
                }
                else
                {
                    AddIntersectionLineB(s1 + 3, s2 + 3, ISCPoints[sA, s1], ISCPoints[sA, s2]);
                    return;
                }

            }
            else if (s1 >= 0)
            {
                int wps1 = sA;
                int wps2 = (sA + 1) % 3;

                // Picks the endpoint of A's edge that lies on the inner side of B's edge s1.
                if (A2B[s1, wps2] > A2B[s1, wps1])
                {
                    MathX.Swap(ref wps1, ref wps2);
                }

                if (A2B[s1, wps1] == 0)
                {
                    AddPointIntersectionB(A[wps1], s1 + 3);
                    return;
                }
                else
                {
                    AddIntersectionLineB(-1, s1 + 3, A[wps1], ISCPoints[sA, s1]);
                    return;
                }
            }
        }

        /// <summary>
        /// Records the segment on B with A's triangle as target, after mapping the codes through
        /// UnswapB.
        /// </summary>
        private void AddIntersectionLineB(int i1, int i2, Vect2 v1, Vect2 v2)
        {
            UnswapB(ref i1);
            UnswapB(ref i2);

            bData.AddIntersecionLine(new IntersectionLine(intersectionKind, aData.Triangle, v1, v2, i1, i2));

            Intersecting = true;
            bHasLineIntersection = true;
        }
        private void AddPointIntersectionB(Vect2 point, int i)
        {
            UnswapB(ref i);
            pointIntersectionB = new IntersectionPoint(aData.Triangle, point, i);
            Intersecting = true;
        }

        /// <summary>
        /// Uses the same mapping as UnswapA, for B's swap.
        /// </summary>
        private void UnswapB(ref int i)
        {
            if (swappedB)
            {
                if (i == 1)
                {
                    i = 2;
                }
                else if (i == 2)
                {
                    i = 1;
                }
                else if (i == 3)
                {
                    i = 5;
                }
                else if (i == 5)
                {
                    i = 3;
                }
            }
        }

        /// <summary>
        /// Lists in ascending order the B edges whose pair with A's edge sA is a PointIntersection,
        /// padded with -1.
        /// </summary>
        private void GetPointIntersectionsB(int sA, out int s1, out int s2, out int s3)
        {
            int i = 0;
            int[] wps = new int[] { -1, -1, -1 };

            for (int j = 0; j < 3; j++)
            {
                if ((S2S[sA, j] & S2SInfo.PointIntersection) == S2SInfo.PointIntersection)
                {
                    wps[i++] = j;
                }
            }

            s1 = wps[0];
            s2 = wps[1];
            s3 = wps[2];
        }
    }
}
