/*
 * Converts polygons whose contours are vertex lists into Clipper2 double paths, runs one boolean
 * operation with the even-odd rule into a tree, and flattens that tree back into a new Polygon.
 * PolygonClip drives this path: ToPaths for both inputs, ToClipType for the operation, Collect for
 * the tree walk, and ToVertexList for each output path. Subject and clip are only read. The result
 * is always replaced by a fresh Polygon.
 */
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace Welnevan.GenericPolygonClipping
{
    /// <summary>
    /// Boolean operations (union, intersection, difference, xor) on polygons made of contours,
    /// each either an outline or a hole; the contours are read with the even-odd rule. The
    /// clipping itself is handed on to the Clipper2 package.
    /// </summary>
    public class PolygonClipping
    {
        /// <summary>
        /// Decimal digits kept when coordinates are clipped.
        /// </summary>
        private const int Precision = 6;

        /// <summary>
        /// DIFF, INTERSECT, XOR and UNION are aliases with the same values, so ToClipType maps them
        /// like the named members.
        /// </summary>
        public enum Operation
        {
            Difference,
            Intersection,
            Xor,
            Union,
            DIFF = Difference,
            INTERSECT = Intersection,
            XOR = Xor,
            UNION = Union
        }

        public struct Vertex
        {
            public double x;
            public double y;

            public Vertex(double x, double y)
            {
                this.x = x;
                this.y = y;
            }
        }

        public class VertexList
        {
            public int numVertices;
            public List<Vertex> vertex;
        }

        public class Polygon
        {
            public int numContours;
            /// <summary>
            /// hole[i] flags contour[i]; AddContour keeps this array, numContours and contour the
            /// same length, and direct writes to the fields must do the same.
            /// </summary>
            public bool[] hole;
            public List<VertexList> contour;

            public void AddContour(VertexList list, bool isHole)
            {
                if (contour == null)
                    contour = new List<VertexList>();
                contour.Add(list);
                hole = (hole ?? new bool[0]).Concat(new[] { isHole }).ToArray();
                numContours = contour.Count;
            }
        }

        /// <summary>
        /// result = subject op clip. Outlines come before holes in the result.
        /// </summary>
        public void PolygonClip(Operation op, ref Polygon subject, ref Polygon clip, ref Polygon result)
        {
            // With Precision 6, Clipper2 works on coordinates rounded to six decimals, so result
            // vertices carry at most that many.
            var clipper = new ClipperD(Precision);
            clipper.AddSubject(ToPaths(subject));
            clipper.AddClip(ToPaths(clip));
            var tree = new PolyTreeD();
            // Only vertex paths reach the clipper, since ToPaths drops the hole flags. Under
            // even-odd, a point is filled when it lies inside an odd number of contours; the
            // tree's nesting then yields the output hole flags.
            clipper.Execute(ToClipType(op), FillRule.EvenOdd, tree);

            var outlines = new List<PathD>();
            var holes = new List<PathD>();
            Collect(tree, outlines, holes);
            result = new Polygon();
            foreach (var path in outlines)
                result.AddContour(ToVertexList(path), false);
            foreach (var path in holes)
                result.AddContour(ToVertexList(path), true);
            // An empty result never reaches AddContour, so this sets an empty list and array in
            // place of nulls, with numContours 0.
            if (result.contour == null)
            {
                result.contour = new List<VertexList>();
                result.hole = new bool[0];
            }
        }

        private static void Collect(PolyPathD node, List<PathD> outlines, List<PathD> holes)
        {
            // Depth-first: an outline's holes follow it, and islands inside a hole follow that
            // hole, each sorted into its list in tree order.
            foreach (PolyPathD child in node)
            {
                (child.IsHole ? holes : outlines).Add(child.Polygon);
                Collect(child, outlines, holes);
            }
        }

        private static ClipType ToClipType(Operation op)
        {
            switch (op)
            {
                case Operation.Difference: return ClipType.Difference;
                case Operation.Intersection: return ClipType.Intersection;
                case Operation.Xor: return ClipType.Xor;
                default: return ClipType.Union;
            }
        }

        private static PathsD ToPaths(Polygon polygon)
        {
            var paths = new PathsD();
            // A null polygon or contour list gives no paths, so, for example, a union with a null
            // clip returns the subject alone.
            if (polygon == null || polygon.contour == null)
                return paths;
            foreach (var c in polygon.contour)
                paths.Add(new PathD(c.vertex.Take(c.numVertices).Select(v => new PointD(v.x, v.y))));
            return paths;
        }

        private static VertexList ToVertexList(PathD path)
        {
            return new VertexList { numVertices = path.Count, vertex = path.Select(p => new Vertex(p.x, p.y)).ToList() };
        }
    }
}
