// Replacement for the DXF library's HATCH entity: boundary paths (polyline data, or line/arc/ellipse/spline
// edges, plus the associated boundary entities), the island style and the fill pattern, with DXF group codes.
using System;
using System.Collections.Generic;
using System.Linq;
using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Math;

namespace WW.Cad.Model.Entities
{
    /// <summary>Island detection (group code 75).</summary>
    public enum HatchStyle
    {
        Normal = 0,
        Outer = 1,
        Outermost = 1,
        Ignore = 2
    }

    /// <summary>Boundary path flags (group code 92).</summary>
    [Flags]
    public enum BoundaryPathType
    {
        Default = 0,
        External = 1,
        Polyline = 2,
        Derived = 4,
        Textbox = 8,
        Outermost = 16
    }

    public class DxfHatch : DxfEntity
    {
        public List<BoundaryPath> BoundaryPaths { get; private set; } = new List<BoundaryPath>();
        public HatchStyle HatchStyle { get; set; }

        /// <summary>The fill pattern; null (or SOLID) fills solid.</summary>
        public DxfPattern Pattern { get; set; }

        public double PatternAngle { get; set; }
        public double PatternScale { get; set; } = 1;
        public double ElevationZ { get; set; }

        public override string EntityType => "HATCH";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            foreach (var path in BoundaryPaths)
                path.TransformMe(m);
            PatternScale *= Geometry2D.Scale(m);
            PatternAngle += Geometry2D.Rotation(m);
        }

        protected override void CopyDeep()
        {
            BoundaryPaths = BoundaryPaths.Select(p => p.Copy()).ToList();
        }

        public class BoundaryPath
        {
            public BoundaryPath()
            {
            }

            public BoundaryPath(BoundaryPathType type)
            {
                Type = type;
            }

            public BoundaryPathType Type { get; set; }
            public bool IsPolyline => (Type & BoundaryPathType.Polyline) != 0;
            public bool IsExternal => (Type & BoundaryPathType.External) != 0;
            public bool IsOutermost => (Type & BoundaryPathType.Outermost) != 0;

            public Polyline PolylineData { get; set; }
            public List<Edge> Edges { get; private set; } = new List<Edge>();

            /// <summary>The entities the boundary was made from (group code 330).</summary>
            public List<DxfEntity> BoundaryObjects { get; private set; } = new List<DxfEntity>();

            internal void TransformMe(Matrix4D m)
            {
                if (PolylineData != null)
                    foreach (var v in PolylineData.Vertices)
                        v.TransformMe(m);
                foreach (var e in Edges)
                    e.TransformMe(m);
            }

            internal BoundaryPath Copy()
            {
                var copy = new BoundaryPath(Type) { BoundaryObjects = new List<DxfEntity>(BoundaryObjects) };
                if (PolylineData != null)
                    copy.PolylineData = new Polyline(PolylineData.Closed, PolylineData.Vertices.Select(v => new Polyline.Vertex(v.Position, v.Bulge)));
                copy.Edges = Edges.Select(e => e.Copy()).ToList();
                return copy;
            }

            public class Polyline
            {
                public Polyline()
                {
                }

                public Polyline(bool closed, IEnumerable<Vertex> vertices)
                {
                    Closed = closed;
                    Vertices.AddRange(vertices);
                }

                public bool Closed { get; set; }
                public List<Vertex> Vertices { get; } = new List<Vertex>();

                public class Vertex
                {
                    public Vertex()
                    {
                    }

                    public Vertex(Point2D position, double bulge = 0)
                    {
                        Position = position;
                        Bulge = bulge;
                    }

                    public Vertex(double x, double y, double bulge) : this(new Point2D(x, y), bulge)
                    {
                    }

                    public Point2D Position { get; set; }
                    public double Bulge { get; set; }
                    public double X => Position.X;
                    public double Y => Position.Y;

                    /// <summary>Transforms the position; a mirroring transform reverses the bulge.</summary>
                    public void TransformMe(Matrix4D m)
                    {
                        Position = m.Transform(Position);
                        if (m.FlipsOrientation())
                            Bulge = -Bulge;
                    }

                    public override string ToString() => Position + (Bulge != 0 ? " bulge " + Bulge : "");
                }
            }

            public interface IEdgeVisitor
            {
                void Visit(LineEdge edge);
                void Visit(ArcEdge edge);
                void Visit(EllipseEdge edge);
                void Visit(SplineEdge edge);
            }

            public abstract class Edge
            {
                public abstract void Accept(IEdgeVisitor visitor);
                public abstract void TransformMe(Matrix4D m);
                internal Edge Copy() => (Edge)MemberwiseClone();
                internal abstract int EdgeType { get; }
            }

            public class LineEdge : Edge
            {
                public LineEdge()
                {
                }

                public LineEdge(Point2D start, Point2D end)
                {
                    Start = start;
                    End = end;
                }

                public Point2D Start { get; set; }
                public Point2D End { get; set; }

                public override void Accept(IEdgeVisitor visitor) => visitor.Visit(this);
                internal override int EdgeType => 1;

                public override void TransformMe(Matrix4D m)
                {
                    Start = m.Transform(Start);
                    End = m.Transform(End);
                }
            }

            /// <summary>A circular arc edge; the angles (radians) are measured in the edge's own sense, so a
            /// clockwise edge runs from -StartAngle to -EndAngle.</summary>
            public class ArcEdge : Edge
            {
                public Point2D Center { get; set; }
                public double Radius { get; set; }
                public double StartAngle { get; set; }
                public double EndAngle { get; set; }
                public bool CounterClockWise { get; set; } = true;

                public override void Accept(IEdgeVisitor visitor) => visitor.Visit(this);
                internal override int EdgeType => 2;

                public override void TransformMe(Matrix4D m)
                {
                    double sa = CounterClockWise ? StartAngle : -StartAngle, ea = CounterClockWise ? EndAngle : -EndAngle;
                    var s = m.Transform(new Point2D(Center.X + Radius * System.Math.Cos(sa), Center.Y + Radius * System.Math.Sin(sa)));
                    var e = m.Transform(new Point2D(Center.X + Radius * System.Math.Cos(ea), Center.Y + Radius * System.Math.Sin(ea)));
                    Center = m.Transform(Center);
                    Radius *= Geometry2D.Scale(m);
                    if (m.FlipsOrientation())
                        CounterClockWise = !CounterClockWise;
                    double a0 = Geometry2D.Angle(s.X - Center.X, s.Y - Center.Y), a1 = Geometry2D.Angle(e.X - Center.X, e.Y - Center.Y);
                    StartAngle = CounterClockWise ? a0 : -a0;
                    EndAngle = CounterClockWise ? a1 : -a1;
                    if (EndAngle < StartAngle)
                        EndAngle += 2 * System.Math.PI;
                }
            }

            /// <summary>An elliptical arc edge; the major axis end point is relative to the centre.</summary>
            public class EllipseEdge : Edge
            {
                public Point2D Center { get; set; }
                public Vector2D MajorAxisEndPoint { get; set; }
                public double MinorToMajorRatio { get; set; } = 1;
                public double StartAngle { get; set; }
                public double EndAngle { get; set; }
                public bool CounterClockWise { get; set; } = true;

                public override void Accept(IEdgeVisitor visitor) => visitor.Visit(this);
                internal override int EdgeType => 3;

                public override void TransformMe(Matrix4D m)
                {
                    var major = MajorAxisEndPoint;
                    var minor = new Vector2D(-major.Y * MinorToMajorRatio, major.X * MinorToMajorRatio);
                    Center = m.Transform(Center);
                    MajorAxisEndPoint = m.Transform(major);
                    double len = MajorAxisEndPoint.GetLength();
                    if (len > 0)
                        MinorToMajorRatio = m.Transform(minor).GetLength() / len;
                    if (m.FlipsOrientation())
                        CounterClockWise = !CounterClockWise;
                }
            }

            public class SplineEdge : Edge
            {
                public int Degree { get; set; } = 3;
                public bool Rational { get; set; }
                public bool Periodic { get; set; }
                public List<double> Knots { get; } = new List<double>();
                public List<Point2D> ControlPoints { get; } = new List<Point2D>();
                public List<double> Weights { get; } = new List<double>();

                public override void Accept(IEdgeVisitor visitor) => visitor.Visit(this);
                internal override int EdgeType => 4;

                public override void TransformMe(Matrix4D m)
                {
                    for (int i = 0; i < ControlPoints.Count; i++)
                        ControlPoints[i] = m.Transform(ControlPoints[i]);
                }
            }
        }

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbHatch");
            w.Write(10, new Point3D(0, 0, ElevationZ));
            w.Write(210, ZAxis);
            bool solid = Pattern == null || Pattern.Name.ToUpperInvariant() == "SOLID";
            w.Write(2, solid ? "SOLID" : Pattern.Name);
            w.Write(70, solid ? 1 : 0);
            w.Write(71, BoundaryPaths.Any(p => p.BoundaryObjects.Count > 0) ? 1 : 0);
            w.Write(91, BoundaryPaths.Count);
            foreach (var path in BoundaryPaths)
                WritePath(w, path);
            w.Write(75, (int)HatchStyle);
            w.Write(76, 1);
            if (!solid)
            {
                w.Write(52, PatternAngle * 180 / System.Math.PI);
                w.Write(41, PatternScale);
                w.Write(77, 0);
                w.Write(78, Pattern.Lines.Count);
                foreach (var line in Pattern.Lines)
                {
                    w.Write(53, line.Angle * 180 / System.Math.PI);
                    w.Write(43, line.BasePoint.X);
                    w.Write(44, line.BasePoint.Y);
                    // The offset is stored in the line's frame; DXF holds it in drawing coordinates.
                    double c = System.Math.Cos(line.Angle), sn = System.Math.Sin(line.Angle);
                    w.Write(45, line.Offset.X * c - line.Offset.Y * sn);
                    w.Write(46, line.Offset.X * sn + line.Offset.Y * c);
                    w.Write(79, line.DashLengths.Count);
                    foreach (var d in line.DashLengths)
                        w.Write(49, d);
                }
            }
            w.Write(98, 0);
        }

        private static void WritePath(DxfCodeWriter w, BoundaryPath path)
        {
            w.Write(92, (int)path.Type);
            if (path.IsPolyline)
            {
                var data = path.PolylineData ?? new BoundaryPath.Polyline();
                bool bulges = data.Vertices.Any(v => v.Bulge != 0);
                w.Write(72, bulges ? 1 : 0);
                w.Write(73, data.Closed ? 1 : 0);
                w.Write(93, data.Vertices.Count);
                foreach (var v in data.Vertices)
                {
                    w.Write(10, v.Position.X);
                    w.Write(20, v.Position.Y);
                    if (bulges) w.Write(42, v.Bulge);
                }
            }
            else
            {
                w.Write(93, path.Edges.Count);
                foreach (var edge in path.Edges)
                {
                    w.Write(72, edge.EdgeType);
                    switch (edge)
                    {
                        case BoundaryPath.LineEdge l:
                            w.Write(10, l.Start.X); w.Write(20, l.Start.Y);
                            w.Write(11, l.End.X); w.Write(21, l.End.Y);
                            break;
                        case BoundaryPath.ArcEdge a:
                            w.Write(10, a.Center.X); w.Write(20, a.Center.Y);
                            w.Write(40, a.Radius);
                            w.Write(50, a.StartAngle * 180 / System.Math.PI); w.Write(51, a.EndAngle * 180 / System.Math.PI);
                            w.Write(73, a.CounterClockWise ? 1 : 0);
                            break;
                        case BoundaryPath.EllipseEdge e:
                            w.Write(10, e.Center.X); w.Write(20, e.Center.Y);
                            w.Write(11, e.MajorAxisEndPoint.X); w.Write(21, e.MajorAxisEndPoint.Y);
                            w.Write(40, e.MinorToMajorRatio);
                            w.Write(50, e.StartAngle * 180 / System.Math.PI); w.Write(51, e.EndAngle * 180 / System.Math.PI);
                            w.Write(73, e.CounterClockWise ? 1 : 0);
                            break;
                        case BoundaryPath.SplineEdge s:
                            w.Write(94, s.Degree); w.Write(73, s.Rational ? 1 : 0); w.Write(74, s.Periodic ? 1 : 0);
                            w.Write(95, s.Knots.Count); w.Write(96, s.ControlPoints.Count);
                            foreach (var k in s.Knots) w.Write(40, k);
                            for (int i = 0; i < s.ControlPoints.Count; i++)
                            {
                                w.Write(10, s.ControlPoints[i].X); w.Write(20, s.ControlPoints[i].Y);
                                if (s.Rational) w.Write(42, i < s.Weights.Count ? s.Weights[i] : 1.0);
                            }
                            break;
                    }
                }
            }
            w.Write(97, path.BoundaryObjects.Count);
            foreach (var o in path.BoundaryObjects)
                w.WriteHandle(330, o.Handle);
        }

        // Reading: the hatch's groups arrive in order; this state says what the next vertex, edge or
        // pattern-line group belongs to.
        private BoundaryPath _path;
        private BoundaryPath.Edge _edge;
        private DxfPattern.Line _patternLine;
        private bool _inPattern;
        internal readonly List<KeyValuePair<BoundaryPath, ulong>> BoundaryHandles = new List<KeyValuePair<BoundaryPath, ulong>>();

        internal override bool ReadCode(DxfCodeReader r)
        {
            switch (r.Code)
            {
                case 30 when _path == null: ElevationZ = r.DoubleValue; return true;
                case 2: Pattern = r.Value.ToUpperInvariant() == "SOLID" ? null : new DxfPattern(r.Value); return true;
                case 91: return true;
                case 92:
                    _path = new BoundaryPath((BoundaryPathType)r.IntValue);
                    if (_path.IsPolyline) _path.PolylineData = new BoundaryPath.Polyline();
                    BoundaryPaths.Add(_path);
                    _edge = null;
                    return true;
                case 75: HatchStyle = (HatchStyle)r.IntValue; _path = null; return true;
                case 52: PatternAngle = r.DoubleValue * System.Math.PI / 180; return true;
                case 41 when _path == null: PatternScale = r.DoubleValue; return true;
                case 78: _inPattern = true; return true;
                case 53 when _inPattern:
                    _patternLine = new DxfPattern.Line { Angle = r.DoubleValue * System.Math.PI / 180 };
                    Pattern?.Lines.Add(_patternLine);
                    return true;
                case 43 when _patternLine != null: _patternLine.BasePoint = new Point2D(r.DoubleValue, 0); return true;
                case 44 when _patternLine != null: _patternLine.BasePoint = new Point2D(_patternLine.BasePoint.X, r.DoubleValue); return true;
                case 45 when _patternLine != null: _patternLine.Offset = new Vector2D(r.DoubleValue, 0); return true;
                case 46 when _patternLine != null:
                    double x = _patternLine.Offset.X, y = r.DoubleValue, ca = System.Math.Cos(_patternLine.Angle), sa = System.Math.Sin(_patternLine.Angle);
                    _patternLine.Offset = new Vector2D(x * ca + y * sa, -x * sa + y * ca);
                    return true;
                case 49 when _patternLine != null: _patternLine.DashLengths.Add(r.DoubleValue); return true;
                case 330 when _path != null: BoundaryHandles.Add(new KeyValuePair<BoundaryPath, ulong>(_path, r.HandleValue)); return true;
            }
            if (_path != null && !_inPattern && ReadPathCode(r))
                return true;
            return base.ReadCode(r);
        }

        private bool ReadPathCode(DxfCodeReader r)
        {
            if (_path.IsPolyline)
            {
                var vs = _path.PolylineData.Vertices;
                switch (r.Code)
                {
                    case 72: case 93: case 97: return true;
                    case 73: _path.PolylineData.Closed = r.IntValue != 0; return true;
                    case 10: vs.Add(new BoundaryPath.Polyline.Vertex(new Point2D(r.DoubleValue, 0))); return true;
                    case 20: if (vs.Count > 0) vs[vs.Count - 1].Position = new Point2D(vs[vs.Count - 1].Position.X, r.DoubleValue); return true;
                    case 42: if (vs.Count > 0) vs[vs.Count - 1].Bulge = r.DoubleValue; return true;
                }
                return false;
            }
            if (r.Code == 72)
            {
                switch (r.IntValue)
                {
                    case 1: _edge = new BoundaryPath.LineEdge(); break;
                    case 2: _edge = new BoundaryPath.ArcEdge(); break;
                    case 3: _edge = new BoundaryPath.EllipseEdge(); break;
                    default: _edge = new BoundaryPath.SplineEdge(); break;
                }
                _path.Edges.Add(_edge);
                return true;
            }
            if (r.Code == 93 || r.Code == 97)
                return true;
            double v = r.Code >= 10 && r.Code < 60 ? r.DoubleValue : 0;
            switch (_edge)
            {
                case BoundaryPath.LineEdge l:
                    if (r.Code == 10) l.Start = new Point2D(v, l.Start.Y);
                    else if (r.Code == 20) l.Start = new Point2D(l.Start.X, v);
                    else if (r.Code == 11) l.End = new Point2D(v, l.End.Y);
                    else if (r.Code == 21) l.End = new Point2D(l.End.X, v);
                    else return false;
                    return true;
                case BoundaryPath.ArcEdge a:
                    if (r.Code == 10) a.Center = new Point2D(v, a.Center.Y);
                    else if (r.Code == 20) a.Center = new Point2D(a.Center.X, v);
                    else if (r.Code == 40) a.Radius = v;
                    else if (r.Code == 50) a.StartAngle = v * System.Math.PI / 180;
                    else if (r.Code == 51) a.EndAngle = v * System.Math.PI / 180;
                    else if (r.Code == 73) a.CounterClockWise = r.IntValue != 0;
                    else return false;
                    return true;
                case BoundaryPath.EllipseEdge e:
                    if (r.Code == 10) e.Center = new Point2D(v, e.Center.Y);
                    else if (r.Code == 20) e.Center = new Point2D(e.Center.X, v);
                    else if (r.Code == 11) e.MajorAxisEndPoint = new Vector2D(v, e.MajorAxisEndPoint.Y);
                    else if (r.Code == 21) e.MajorAxisEndPoint = new Vector2D(e.MajorAxisEndPoint.X, v);
                    else if (r.Code == 40) e.MinorToMajorRatio = v;
                    else if (r.Code == 50) e.StartAngle = v * System.Math.PI / 180;
                    else if (r.Code == 51) e.EndAngle = v * System.Math.PI / 180;
                    else if (r.Code == 73) e.CounterClockWise = r.IntValue != 0;
                    else return false;
                    return true;
                case BoundaryPath.SplineEdge s:
                    if (r.Code == 94) s.Degree = r.IntValue;
                    else if (r.Code == 73) s.Rational = r.IntValue != 0;
                    else if (r.Code == 74) s.Periodic = r.IntValue != 0;
                    else if (r.Code == 95 || r.Code == 96 || r.Code == 97) { }
                    else if (r.Code == 40) s.Knots.Add(v);
                    else if (r.Code == 10) s.ControlPoints.Add(new Point2D(v, 0));
                    else if (r.Code == 20 && s.ControlPoints.Count > 0) s.ControlPoints[s.ControlPoints.Count - 1] = new Point2D(s.ControlPoints[s.ControlPoints.Count - 1].X, v);
                    else if (r.Code == 42) s.Weights.Add(v);
                    else return false;
                    return true;
            }
            return false;
        }
    }
}
