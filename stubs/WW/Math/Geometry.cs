// Replacement for the DXF library's WW.Math geometry helpers: B-spline basis functions, intervals, 2-D lines
// and polygons (union and outset handed on to Clipper2), and triangulation of polygons with holes (Clipper2).
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace WW.Math
{
    public struct Interval
    {
        public Interval(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; }
        public double Max { get; }
        public double Length => Max - Min;
    }

    /// <summary>B-spline basis functions over a knot vector.</summary>
    public class BSplineD
    {
        private readonly double[] _knots;

        public BSplineD(int degree, IList<double> knots)
        {
            Degree = degree;
            _knots = knots.ToArray();
        }

        /// <summary>Uniform knots: clamped at both ends, or (periodic) evenly spaced throughout.</summary>
        public BSplineD(int degree, int controlPointCount, bool periodic)
        {
            Degree = degree;
            int n = controlPointCount + degree + 1;
            _knots = new double[n];
            for (int i = 0; i < n; i++)
                _knots[i] = periodic ? i : System.Math.Min(System.Math.Max(i - degree, 0), controlPointCount - degree);
        }

        public int Degree { get; }
        public double MinU => _knots[Degree];
        public double MaxU => _knots[_knots.Length - Degree - 1];

        /// <summary>The index i with knot[i] &lt;= u &lt; knot[i + 1] within the domain.</summary>
        public int GetKnotSpanIndex(double u)
        {
            int n = _knots.Length - Degree - 2;
            if (u >= _knots[n + 1])
                return n;
            if (u <= _knots[Degree])
                return Degree;
            int low = Degree, high = n + 1;
            int mid = (low + high) / 2;
            while (u < _knots[mid] || u >= _knots[mid + 1])
            {
                if (u < _knots[mid]) high = mid;
                else low = mid;
                mid = (low + high) / 2;
            }
            return mid;
        }

        /// <summary>The Degree + 1 non-zero basis functions at u (Cox-de Boor).</summary>
        public void EvaluateBasisFunctions(int span, double u, double[] result)
        {
            var left = new double[Degree + 1];
            var right = new double[Degree + 1];
            result[0] = 1;
            for (int j = 1; j <= Degree; j++)
            {
                left[j] = u - _knots[span + 1 - j];
                right[j] = _knots[span + j] - u;
                double saved = 0;
                for (int r = 0; r < j; r++)
                {
                    double d = right[r + 1] + left[j - r];
                    double t = d == 0 ? 0 : result[r] / d;
                    result[r] = saved + right[r + 1] * t;
                    saved = left[j - r] * t;
                }
                result[j] = saved;
            }
        }

        /// <summary>The basis functions weighted by the control points' weights and normalised.</summary>
        public void EvaluateRationalBasisFunctions(int span, double u, double[] weights, double[] result)
        {
            EvaluateBasisFunctions(span, u, result);
            double sum = 0;
            for (int j = 0; j <= Degree; j++)
            {
                result[j] *= weights[(span - Degree + j) % weights.Length];
                sum += result[j];
            }
            if (sum != 0)
                for (int j = 0; j <= Degree; j++)
                    result[j] /= sum;
        }
    }
}

namespace WW.Math.Geometry
{
    public class Line2D
    {
        public Line2D(Point2D start, Point2D end)
        {
            Start = start;
            End = end;
        }

        public Point2D Start { get; }
        public Point2D End { get; }

        /// <summary>Whether the point lies on the infinite line within the distance.</summary>
        public bool Contains(Point2D p, double eps)
        {
            Vector2D d = End - Start;
            double len = d.GetLength();
            if (len == 0)
                return Point2D.AreApproxEqual(p, Start, eps);
            double distance = System.Math.Abs(d.X * (p.Y - Start.Y) - d.Y * (p.X - Start.X)) / len;
            return distance <= eps;
        }
    }

    /// <summary>A closed polygon (last point joins the first).</summary>
    public class Polygon2D : List<Point2D>
    {
        private const int Precision = 6;

        public Polygon2D()
        {
        }

        public Polygon2D(IEnumerable<Point2D> points) : base(points)
        {
        }

        /// <summary>Grows the polygon by the distance on every side (shrinks for a negative one).</summary>
        public void Outset(double distance)
        {
            var result = Clipper.InflatePaths(new PathsD { ToPath(this) }, distance, JoinType.Miter, EndType.Polygon, 2, Precision);
            Clear();
            if (result.Count > 0)
                AddRange(result.OrderByDescending(p => System.Math.Abs(Clipper.Area(p))).First().Select(p => new Point2D(p.x, p.y)));
        }

        /// <summary>The union of both sets of polygons, as outlines and holes.</summary>
        public static List<Polygon2D> GetUnion(IEnumerable<Polygon2D> a, IEnumerable<Polygon2D> b, double eps)
        {
            int precision = eps > 0 ? System.Math.Max(0, System.Math.Min(8, (int)System.Math.Ceiling(-System.Math.Log10(eps)))) : Precision;
            var result = Clipper.Union(new PathsD(a.Select(ToPath)), new PathsD(b.Select(ToPath)), FillRule.NonZero, precision);
            return result.Select(p => new Polygon2D(p.Select(pt => new Point2D(pt.x, pt.y)))).ToList();
        }

        internal static PathD ToPath(IEnumerable<Point2D> points) => new PathD(points.Select(p => new PointD(p.X, p.Y)));
    }

    public static class Triangulator2D
    {
        public struct Triangle
        {
            public Triangle(int i0, int i1, int i2)
            {
                I0 = i0;
                I1 = i1;
                I2 = i2;
            }

            public int I0 { get; }
            public int I1 { get; }
            public int I2 { get; }
        }

        /// <summary>Triangulates the region inside the first boundary and outside the others. Triangle indices
        /// count the boundaries' points in order, then <paramref name="createdPoints"/> (points the
        /// triangulation had to add). Triangles are counterclockwise.</summary>
        public static void Triangulate(IList<IList<Point2D>> boundaries, List<Triangle> triangles, List<Point2D> createdPoints)
        {
            const int decimals = 6;
            var all = boundaries.SelectMany(b => b).ToList();
            var paths = new PathsD(boundaries.Select(b => Polygon2D.ToPath(b)));
            var outcome = Clipper.Triangulate(paths, decimals, out PathsD solution);
            if (outcome != TriangulateResult.success)
                throw new ArgumentException("The boundaries cannot be triangulated: " + outcome, nameof(boundaries));
            double tolerance = System.Math.Pow(10, -decimals) * 2;
            foreach (var t in solution)
            {
                if (t.Count != 3)
                    continue;
                int[] idx = t.Select(p => IndexOf(all, createdPoints, new Point2D(p.x, p.y), tolerance)).ToArray();
                double area = Clipper.Area(t);
                triangles.Add(area >= 0 ? new Triangle(idx[0], idx[1], idx[2]) : new Triangle(idx[0], idx[2], idx[1]));
            }
        }

        private static int IndexOf(List<Point2D> points, List<Point2D> created, Point2D p, double tolerance)
        {
            for (int i = 0; i < points.Count; i++)
                if (Point2D.AreApproxEqual(points[i], p, tolerance))
                    return i;
            for (int i = 0; i < created.Count; i++)
                if (Point2D.AreApproxEqual(created[i], p, tolerance))
                    return points.Count + i;
            created.Add(p);
            return points.Count + created.Count - 1;
        }
    }
}
