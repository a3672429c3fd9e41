// Welnevan.NativeUtils replacement (stubs/Welnevan.NativeUtils): the triangulation of a polygon with holes and
// Steiner points that the native library did. The loops come as an array of pointers to (x, y) double pairs,
// the contour first and then the holes; the returned indices count through the contour, the holes and the
// Steiner points in that order, three per triangle, each triangle counterclockwise. Holes are joined to the
// contour by bridges and the joined loop is cut into ears; each Steiner point then splits the triangle (or the
// two triangles of the edge) it lies on.
using System;
using System.Collections.Generic;

namespace Welnevan.MathF.Utils
{
    public static class TriangulatorImpl
    {
        public static unsafe int[] Triangulate(double** loops, int* counts, double* steiner, int steinerCount, int holeCount)
        {
            var points = new List<Point>();
            var loopIndices = new List<int>[holeCount + 1];
            for (int l = 0; l <= holeCount; l++)
            {
                loopIndices[l] = new List<int>(counts[l]);
                for (int i = 0; i < counts[l]; i++)
                {
                    loopIndices[l].Add(points.Count);
                    points.Add(new Point(loops[l][2 * i], loops[l][2 * i + 1]));
                }
            }
            var steinerIndices = new List<int>(steinerCount);
            for (int i = 0; i < steinerCount; i++)
            {
                steinerIndices.Add(points.Count);
                points.Add(new Point(steiner[2 * i], steiner[2 * i + 1]));
            }
            var triangulation = new EarClipping(points);
            List<int> triangles = triangulation.Triangulate(loopIndices[0], SubList(loopIndices, 1));
            foreach (int s in steinerIndices)
                triangulation.InsertPoint(triangles, s);
            return triangles.ToArray();
        }

        private static List<List<int>> SubList(List<int>[] loops, int start)
        {
            var result = new List<List<int>>();
            for (int i = start; i < loops.Length; i++)
                result.Add(loops[i]);
            return result;
        }
    }

    internal struct Point
    {
        public readonly double X;
        public readonly double Y;

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Ear clipping of a counterclockwise loop into which the clockwise holes are bridged.
    /// </summary>
    internal class EarClipping
    {
        private readonly List<Point> _points;
        private readonly double _eps;

        public EarClipping(List<Point> points)
        {
            _points = points;
            double extent = 0;
            foreach (var p in points)
                extent = System.Math.Max(extent, System.Math.Max(System.Math.Abs(p.X), System.Math.Abs(p.Y)));
            _eps = 1e-12 * System.Math.Max(1.0, extent * extent);
        }

        private double Cross(int o, int a, int b)
        {
            Point po = _points[o], pa = _points[a], pb = _points[b];
            return (pa.X - po.X) * (pb.Y - po.Y) - (pa.Y - po.Y) * (pb.X - po.X);
        }

        private double SignedArea(List<int> loop)
        {
            double a = 0;
            for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
                a += _points[loop[j]].X * _points[loop[i]].Y - _points[loop[i]].X * _points[loop[j]].Y;
            return a * 0.5;
        }

        private bool SamePosition(int a, int b)
        {
            return _points[a].X == _points[b].X && _points[a].Y == _points[b].Y;
        }

        public List<int> Triangulate(List<int> contour, List<List<int>> holes)
        {
            var loop = new List<int>(contour);
            if (SignedArea(loop) < 0)
                loop.Reverse();
            var cwHoles = new List<List<int>>();
            foreach (var hole in holes)
            {
                if (hole.Count < 3)
                    continue;
                var h = new List<int>(hole);
                if (SignedArea(h) > 0)
                    h.Reverse();
                cwHoles.Add(h);
            }
            // Holes are bridged from right to left, so that each bridge meets the outer loop or a
            // hole already joined to it.
            cwHoles.Sort((a, b) => MaxX(b).CompareTo(MaxX(a)));
            foreach (var hole in cwHoles)
                BridgeHole(loop, hole);
            return ClipEars(loop);
        }

        private double MaxX(List<int> loop)
        {
            double m = double.NegativeInfinity;
            foreach (int i in loop)
                m = System.Math.Max(m, _points[i].X);
            return m;
        }

        /// <summary>
        /// Joins the hole to the loop through its rightmost vertex M and a vertex P of the loop
        /// that M sees: the loop becomes ..., P, M, (hole from M around to M), M, P, ....
        /// </summary>
        private void BridgeHole(List<int> loop, List<int> hole)
        {
            int mi = 0;
            for (int i = 1; i < hole.Count; i++)
                if (_points[hole[i]].X > _points[hole[mi]].X)
                    mi = i;
            int m = hole[mi];
            Point pm = _points[m];

            // The nearest crossing of the ray from M to +x with an edge of the loop that runs
            // upwards there (the loop is counterclockwise, so such an edge faces M).
            double bestX = double.PositiveInfinity;
            int edge = -1;
            for (int i = 0; i < loop.Count; i++)
            {
                Point a = _points[loop[i]], b = _points[loop[(i + 1) % loop.Count]];
                if (a.Y > pm.Y || b.Y < pm.Y)
                    continue;
                double x = a.Y == b.Y ? System.Math.Min(a.X, b.X) : a.X + (pm.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y);
                if (x >= pm.X && x < bestX)
                {
                    bestX = x;
                    edge = i;
                }
            }
            if (edge < 0)
                throw new InvalidOperationException("A hole lies outside the contour.");

            // A crossing at an endpoint of that edge is the bridge end. Otherwise the endpoint
            // farther right is the candidate; a reflex vertex inside the triangle (M, crossing,
            // candidate) would hide it, and then the one of those seen under the smallest angle
            // to the ray is taken.
            int ia = edge, ib = (edge + 1) % loop.Count;
            Point ip = new Point(bestX, pm.Y);
            int pIdx;
            if (_points[loop[ia]].X == ip.X && _points[loop[ia]].Y == ip.Y)
                pIdx = ia;
            else if (_points[loop[ib]].X == ip.X && _points[loop[ib]].Y == ip.Y)
                pIdx = ib;
            else
            {
                pIdx = _points[loop[ia]].X > _points[loop[ib]].X ? ia : ib;
                Point cand = _points[loop[pIdx]];
                double bestAngle = double.PositiveInfinity;
                double bestDist = double.PositiveInfinity;
                int best = pIdx;
                for (int i = 0; i < loop.Count; i++)
                {
                    if (i == pIdx)
                        continue;
                    Point q = _points[loop[i]];
                    if (!InTriangle(pm, ip, cand, q) || (q.X == pm.X && q.Y == pm.Y))
                        continue;
                    int prev = loop[(i + loop.Count - 1) % loop.Count], next = loop[(i + 1) % loop.Count];
                    if (Cross(prev, loop[i], next) > _eps)
                        continue;
                    double dx = q.X - pm.X, dy = q.Y - pm.Y;
                    double angle = System.Math.Abs(System.Math.Atan2(dy, dx));
                    double dist = dx * dx + dy * dy;
                    if (angle < bestAngle || (angle == bestAngle && dist < bestDist))
                    {
                        bestAngle = angle;
                        bestDist = dist;
                        best = i;
                    }
                }
                pIdx = best;
            }

            var bridged = new List<int>(loop.Count + hole.Count + 2);
            for (int i = 0; i <= pIdx; i++)
                bridged.Add(loop[i]);
            for (int i = 0; i <= hole.Count; i++)
                bridged.Add(hole[(mi + i) % hole.Count]);
            bridged.Add(loop[pIdx]);
            for (int i = pIdx + 1; i < loop.Count; i++)
                bridged.Add(loop[i]);
            loop.Clear();
            loop.AddRange(bridged);
        }

        private static bool InTriangle(Point a, Point b, Point c, Point p)
        {
            double d1 = (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X);
            double d2 = (c.X - b.X) * (p.Y - b.Y) - (c.Y - b.Y) * (p.X - b.X);
            double d3 = (a.X - c.X) * (p.Y - c.Y) - (a.Y - c.Y) * (p.X - c.X);
            bool hasNeg = d1 < 0 || d2 < 0 || d3 < 0;
            bool hasPos = d1 > 0 || d2 > 0 || d3 > 0;
            return !(hasNeg && hasPos);
        }

        private List<int> ClipEars(List<int> loop)
        {
            var result = new List<int>((loop.Count - 2) * 3);
            var ring = new List<int>(loop);
            int guard = 0;
            int i = 0;
            while (ring.Count > 3)
            {
                int n = ring.Count;
                int prev = ring[(i + n - 1) % n], cur = ring[i % n], next = ring[(i + 1) % n];
                if (IsEar(ring, i % n))
                {
                    result.Add(prev);
                    result.Add(cur);
                    result.Add(next);
                    ring.RemoveAt(i % n);
                    guard = 0;
                    continue;
                }
                i = (i + 1) % n;
                if (++guard > n)
                {
                    // No proper ear within the tolerance (a degenerate loop): a vertex on a
                    // straight stretch or a spike is cut off without a triangle; otherwise the
                    // first convex vertex is taken.
                    int cut = FindDegenerate(ring);
                    if (cut >= 0)
                    {
                        ring.RemoveAt(cut);
                        guard = 0;
                        continue;
                    }
                    int convex = FindConvex(ring);
                    if (convex < 0)
                        throw new InvalidOperationException("The polygon cannot be triangulated.");
                    n = ring.Count;
                    result.Add(ring[(convex + n - 1) % n]);
                    result.Add(ring[convex]);
                    result.Add(ring[(convex + 1) % n]);
                    ring.RemoveAt(convex);
                    guard = 0;
                }
            }
            if (Cross(ring[0], ring[1], ring[2]) > _eps)
            {
                result.Add(ring[0]);
                result.Add(ring[1]);
                result.Add(ring[2]);
            }
            return result;
        }

        private bool IsEar(List<int> ring, int i)
        {
            int n = ring.Count;
            int a = ring[(i + n - 1) % n], b = ring[i], c = ring[(i + 1) % n];
            if (Cross(a, b, c) <= _eps)
                return false;
            Point pa = _points[a], pb = _points[b], pc = _points[c];
            for (int k = 0; k < n; k++)
            {
                int q = ring[k];
                if (q == a || q == b || q == c || SamePosition(q, a) || SamePosition(q, b) || SamePosition(q, c))
                    continue;
                if (InTriangle(pa, pb, pc, _points[q]))
                    return false;
            }
            return true;
        }

        private int FindDegenerate(List<int> ring)
        {
            int n = ring.Count;
            for (int i = 0; i < n; i++)
            {
                int a = ring[(i + n - 1) % n], b = ring[i], c = ring[(i + 1) % n];
                if (System.Math.Abs(Cross(a, b, c)) <= _eps)
                    return i;
            }
            return -1;
        }

        private int FindConvex(List<int> ring)
        {
            int n = ring.Count;
            for (int i = 0; i < n; i++)
                if (Cross(ring[(i + n - 1) % n], ring[i], ring[(i + 1) % n]) > 0)
                    return i;
            return -1;
        }

        /// <summary>
        /// Adds the point p to the triangulation: the triangle that holds it is split into three,
        /// or, when p lies on an edge, each triangle of that edge into two. A point outside all
        /// triangles is left out.
        /// </summary>
        public void InsertPoint(List<int> triangles, int p)
        {
            Point pp = _points[p];
            for (int t = 0; t < triangles.Count; t += 3)
            {
                int a = triangles[t], b = triangles[t + 1], c = triangles[t + 2];
                if (!InTriangle(_points[a], _points[b], _points[c], pp))
                    continue;
                int[] v = { a, b, c };
                for (int e = 0; e < 3; e++)
                {
                    int s = v[e], f = v[(e + 1) % 3], o = v[(e + 2) % 3];
                    if (System.Math.Abs(Cross(s, f, p)) > _eps)
                        continue;
                    // On the edge s-f: this triangle becomes (s, p, o) and (p, f, o).
                    SetTriangle(triangles, t, s, p, o);
                    triangles.Add(p); triangles.Add(f); triangles.Add(o);
                    for (int u = 0; u < triangles.Count - 3; u += 3)
                    {
                        if (u == t)
                            continue;
                        for (int g = 0; g < 3; g++)
                        {
                            int x = triangles[u + g], y = triangles[u + (g + 1) % 3], z = triangles[u + (g + 2) % 3];
                            if (x == f && y == s)
                            {
                                SetTriangle(triangles, u, f, p, z);
                                triangles.Add(p); triangles.Add(s); triangles.Add(z);
                                return;
                            }
                        }
                    }
                    return;
                }
                SetTriangle(triangles, t, a, b, p);
                triangles.Add(b); triangles.Add(c); triangles.Add(p);
                triangles.Add(c); triangles.Add(a); triangles.Add(p);
                return;
            }
        }

        private static void SetTriangle(List<int> triangles, int t, int a, int b, int c)
        {
            triangles[t] = a;
            triangles[t + 1] = b;
            triangles[t + 2] = c;
        }
    }
}
