// Replacement for the DXF library's WW.Cad.Drawing: transform settings, graphics settings, a tessellator that
// turns entities into world-space outlines, the bounds calculator built on it, and a PDF exporter that draws
// those outlines with PDFsharp. Also the paper sizes, DxfUtil.GetScaleTransform and Arrays.Fill (WW.Cad.Base).
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;
using WW.Drawing;
using WW.Math;

namespace WW.Cad.Drawing
{
    /// <summary>Settings for DxfEntity.TransformMe; this replacement has none to set.</summary>
    public class TransformConfig
    {
    }

    public class GraphicsConfig : ICloneable
    {
        public static readonly GraphicsConfig AcadLikeWithBlackBackground = new GraphicsConfig { BackColor = new ArgbColor(255, 0, 0, 0) };
        public static readonly GraphicsConfig WhiteBackgroundCorrectForBackColor = new GraphicsConfig { BackColor = new ArgbColor(255, 255, 255, 255) };

        public ArgbColor BackColor { get; set; }

        /// <summary>Whether entities on switched-off layers are drawn (and counted in bounds).</summary>
        public bool ShowDisabledLayers { get; set; }

        /// <summary>Segments per full circle when arcs are drawn as polylines.</summary>
        public int NoOfArcLineSegments { get; set; } = 72;

        public object Clone() => MemberwiseClone();

        /// <summary>The colour an entity is drawn in; white (ACI 7) turns black on a light background.</summary>
        internal ArgbColor ColorOf(DxfEntity entity, DxfLayer layer)
        {
            ArgbColor c = entity.Color.ColorType == ColorType.ByLayer || entity.Color.ColorType == ColorType.ByBlock
                ? (layer ?? entity.Layer)?.Color.ToArgbColor(DxfIndexedColorSet.AcadClassicIndexedColors) ?? new ArgbColor(255, 255, 255, 255)
                : entity.Color.ToArgbColor(DxfIndexedColorSet.AcadClassicIndexedColors);
            bool lightBack = BackColor.R + BackColor.G + BackColor.B > 382;
            bool lightInk = c.R + c.G + c.B > 382 + 250;
            if (lightBack && lightInk)
                return new ArgbColor(255, 0, 0, 0);
            return c;
        }
    }

    /// <summary>What the tessellator found: open or closed outlines, filled areas and text, in world space.</summary>
    internal interface IOutlineSink
    {
        void Polyline(DxfEntity entity, IList<Point3D> points, bool closed);
        void Fill(DxfEntity entity, IList<IList<Point3D>> loops);
        void Text(DxfEntity entity, string text, Point3D position, double height, double rotation);
    }

    internal sealed class Tessellator
    {
        private readonly GraphicsConfig _config;
        private readonly IOutlineSink _sink;

        public Tessellator(GraphicsConfig config, IOutlineSink sink)
        {
            _config = config;
            _sink = sink;
        }

        public void Draw(DxfEntity e, Matrix4D m)
        {
            if (!_config.ShowDisabledLayers && e.Layer != null && !e.Layer.Enabled)
                return;
            m = m * e.Transform;
            // Only lines, points, arcs, circles, ellipses, light and 2-D polylines, hatches, text
            // and inserts are drawn here. Any other entity type falls through the switch and
            // yields no outline and no bounds, whereas the library's renderer handles many more
            // entity kinds, such as splines, multiline text and dimensions.
            switch (e)
            {
                case DxfLine l:
                    _sink.Polyline(e, new[] { m.Transform(l.Start), m.Transform(l.End) }, false);
                    break;
                case DxfPoint p:
                    _sink.Polyline(e, new[] { m.Transform(p.Position), m.Transform(p.Position) }, false);
                    break;
                case DxfArc a:
                    _sink.Polyline(e, Arc(a.Center, a.Radius, a.StartAngle, Sweep(a.StartAngle, a.EndAngle)).Select(m.Transform).ToList(), false);
                    break;
                case DxfCircle c:
                    _sink.Polyline(e, Arc(c.Center, c.Radius, 0, 2 * System.Math.PI).Select(m.Transform).ToList(), true);
                    break;
                case DxfEllipse el:
                    _sink.Polyline(e, Ellipse(el).Select(m.Transform).ToList(), false);
                    break;
                case DxfLwPolyline lw:
                    _sink.Polyline(e, Vertices(lw.Vertices, lw.Closed, lw.Elevation).Select(m.Transform).ToList(), lw.Closed);
                    break;
                case DxfPolyline2D pl:
                    _sink.Polyline(e, Vertices(pl.Vertices, pl.Closed, pl.Elevation).Select(m.Transform).ToList(), pl.Closed);
                    break;
                case DxfHatch h:
                    _sink.Fill(e, Loops(h).Select(loop => (IList<Point3D>)loop.Select(m.Transform).ToList()).ToList());
                    break;
                case DxfText t:
                    _sink.Text(e, t.Text, m.Transform(t.AlignmentPoint1), t.Height * Geometry2DScale(m), t.Rotation);
                    break;
                case DxfInsert ins:
                    if (ins.Block == null)
                        break;
                    foreach (var cell in ins.BlockInsertionTransformations)
                    {
                        var cm = m * cell * ins.Block.BaseTransformation;
                        foreach (var child in ins.Block.Entities)
                            Draw(child, cm);
                    }
                    foreach (var attribute in ins.Attributes)
                        Draw(attribute, m);
                    break;
            }
        }

        private static double Geometry2DScale(Matrix4D m) => System.Math.Sqrt(System.Math.Abs(m.M00 * m.M11 - m.M01 * m.M10));

        private static double Sweep(double start, double end)
        {
            double s = end - start;
            while (s <= 0) s += 2 * System.Math.PI;
            return s;
        }

        private IEnumerable<Point3D> Arc(Point3D c, double r, double start, double sweep)
        {
            int n = System.Math.Max(2, (int)System.Math.Ceiling(_config.NoOfArcLineSegments * System.Math.Abs(sweep) / (2 * System.Math.PI)));
            for (int i = 0; i <= n; i++)
            {
                double a = start + sweep * i / n;
                yield return new Point3D(c.X + r * System.Math.Cos(a), c.Y + r * System.Math.Sin(a), c.Z);
            }
        }

        private IEnumerable<Point3D> Ellipse(DxfEllipse e)
        {
            double sweep = Sweep(e.StartParameter, e.EndParameter);
            int n = System.Math.Max(2, (int)System.Math.Ceiling(_config.NoOfArcLineSegments * sweep / (2 * System.Math.PI)));
            for (int i = 0; i <= n; i++)
                yield return e.GetPoint(e.StartParameter + sweep * i / n);
        }

        /// <summary>The polyline's points with its bulged segments as arcs.</summary>
        private List<Point3D> Vertices(IVertex2DCollection vs, bool closed, double z)
        {
            var points = new List<Point3D>();
            int count = vs.Count;
            for (int i = 0; i < count; i++)
            {
                var v = vs.GetIVertex2D(i);
                points.Add(new Point3D(v.Position, z));
                if (i == count - 1 && !closed)
                    break;
                var next = vs.GetIVertex2D((i + 1) % count);
                if (v.Bulge != 0)
                    points.AddRange(BulgeArc(v.Position, next.Position, v.Bulge, z).Skip(1).Reverse().Skip(1).Reverse());
            }
            return points;
        }

        private IEnumerable<Point3D> BulgeArc(Point2D from, Point2D to, double bulge, double z)
        {
            Point2D c = DxfVertex2D.GetArcCenterFromEndPointsAndBulge(from, to, bulge);
            double r = (from - c).GetLength();
            double start = System.Math.Atan2(from.Y - c.Y, from.X - c.X);
            double sweep = 4 * System.Math.Atan(bulge);
            return Arc(new Point3D(c, z), r, start, sweep);
        }

        private IEnumerable<List<Point3D>> Loops(DxfHatch h)
        {
            foreach (var path in h.BoundaryPaths)
            {
                var loop = new List<Point3D>();
                if (path.IsPolyline && path.PolylineData != null)
                {
                    var vs = path.PolylineData.Vertices;
                    for (int i = 0; i < vs.Count; i++)
                    {
                        loop.Add(new Point3D(vs[i].Position, h.ElevationZ));
                        if (vs[i].Bulge != 0)
                            loop.AddRange(BulgeArc(vs[i].Position, vs[(i + 1) % vs.Count].Position, vs[i].Bulge, h.ElevationZ).Skip(1).Reverse().Skip(1).Reverse());
                    }
                }
                else if (path.Edges.Count > 0)
                {
                    foreach (var edge in path.Edges)
                        loop.AddRange(EdgePoints(edge, h.ElevationZ));
                }
                else
                {
                    foreach (var o in path.BoundaryObjects)
                    {
                        var collector = new Collector();
                        new Tessellator(_config, collector).Draw(o, h.Transform.GetInverse());
                        loop.AddRange(collector.Points);
                    }
                }
                if (loop.Count > 2)
                    yield return loop;
            }
        }

        private IEnumerable<Point3D> EdgePoints(DxfHatch.BoundaryPath.Edge edge, double z)
        {
            switch (edge)
            {
                case DxfHatch.BoundaryPath.LineEdge l:
                    return new[] { new Point3D(l.Start, z) };
                case DxfHatch.BoundaryPath.ArcEdge a:
                    double s = a.CounterClockWise ? a.StartAngle : -a.StartAngle, e = a.CounterClockWise ? a.EndAngle : -a.EndAngle;
                    double sweep = a.CounterClockWise ? Sweep(s, e) : -Sweep(e, s);
                    return Arc(new Point3D(a.Center, z), a.Radius, s, sweep).Reverse().Skip(1).Reverse();
                case DxfHatch.BoundaryPath.EllipseEdge el:
                    var ellipse = new DxfEllipse(new Point3D(el.Center, z), new Vector3D(el.MajorAxisEndPoint.X, el.MajorAxisEndPoint.Y, 0), el.MinorToMajorRatio)
                    {
                        StartParameter = el.CounterClockWise ? el.StartAngle : -el.EndAngle,
                        EndParameter = el.CounterClockWise ? el.EndAngle : -el.StartAngle
                    };
                    var pts = Ellipse(ellipse).ToList();
                    if (!el.CounterClockWise) pts.Reverse();
                    return pts.Take(pts.Count - 1);
                case DxfHatch.BoundaryPath.SplineEdge sp:
                    // A spline edge becomes its control points joined by straight segments, so the
                    // hatch boundary follows the control polygon rather than the evaluated curve
                    // that the library uses.
                    return sp.ControlPoints.Select(p => new Point3D(p, z));
                default:
                    return Enumerable.Empty<Point3D>();
            }
        }

        private sealed class Collector : IOutlineSink
        {
            public readonly List<Point3D> Points = new List<Point3D>();
            public void Polyline(DxfEntity entity, IList<Point3D> points, bool closed) => Points.AddRange(points);
            public void Fill(DxfEntity entity, IList<IList<Point3D>> loops) { }
            public void Text(DxfEntity entity, string text, Point3D position, double height, double rotation) { }
        }
    }

    /// <summary>The bounds of entities as drawn (arcs by their outline, blocks through their inserts).</summary>
    public class BoundsCalculator : IOutlineSink
    {
        private readonly GraphicsConfig _config;

        public BoundsCalculator(GraphicsConfig config)
        {
            _config = config;
        }

        public Bounds3D Bounds { get; private set; } = new Bounds3D();

        public void GetBounds(DxfModel model, Matrix4D transform) => GetBounds(model, model.Entities, transform);

        public void GetBounds(DxfModel model, DxfEntity entity, Matrix4D transform) => GetBounds(model, new[] { entity }, transform);

        public void GetBounds(DxfModel model, IEnumerable<DxfEntity> entities, Matrix4D transform)
        {
            var t = new Tessellator(_config, this);
            foreach (var e in entities)
                t.Draw(e, transform);
        }

        void IOutlineSink.Polyline(DxfEntity entity, IList<Point3D> points, bool closed)
        {
            foreach (var p in points)
                Bounds.Update(p);
        }

        void IOutlineSink.Fill(DxfEntity entity, IList<IList<Point3D>> loops)
        {
            foreach (var p in loops.SelectMany(l => l))
                Bounds.Update(p);
        }

        void IOutlineSink.Text(DxfEntity entity, string text, Point3D position, double height, double rotation)
        {
            // Text is estimated as a box of the height and 0.6 height per character along its direction.
            double w = height * 0.6 * (text ?? "").Length;
            double c = System.Math.Cos(rotation), s = System.Math.Sin(rotation);
            Bounds.Update(position);
            Bounds.Update(new Point3D(position.X + w * c, position.Y + w * s, position.Z));
            Bounds.Update(new Point3D(position.X - height * s, position.Y + height * c, position.Z));
            Bounds.Update(new Point3D(position.X + w * c - height * s, position.Y + w * s + height * c, position.Z));
        }
    }

    /// <summary>Draws models onto PDF pages (PDFsharp): outlines as lines, hatches as filled areas, text as text.
    /// The transform maps model coordinates to PDF points with Y up from the page's lower left corner.</summary>
    public class PdfExporter : IOutlineSink
    {
        private readonly Stream _stream;
        private readonly PdfDocument _document = new PdfDocument();
        private XGraphics _g;
        private double _pageHeight;
        private GraphicsConfig _config;

        static PdfExporter()
        {
            if (PdfSharp.Fonts.GlobalFontSettings.FontResolver == null)
                PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        public PdfExporter(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>Adds a page of the paper size (hundredths of an inch) with the model drawn on it.</summary>
        public void DrawPage(DxfModel model, GraphicsConfig config, Matrix4D transform, PaperSize paperSize)
        {
            var page = _document.AddPage();
            page.Width = XUnit.FromPoint(paperSize.Width * 0.72);
            page.Height = XUnit.FromPoint(paperSize.Height * 0.72);
            _pageHeight = page.Height.Point;
            _config = config;
            using (_g = XGraphics.FromPdfPage(page))
            {
                var t = new Tessellator(config, this);
                foreach (var e in model.Entities)
                    t.Draw(e, transform);
            }
            _g = null;
        }

        public void EndDocument()
        {
            if (_document.PageCount == 0)
                _document.AddPage();
            _document.Save(_stream, false);
        }

        private XColor Color(DxfEntity e)
        {
            var c = _config.ColorOf(e, e.Layer);
            return XColor.FromArgb(c.R, c.G, c.B);
        }

        private XPoint Map(Point3D p) => new XPoint(p.X, _pageHeight - p.Y);

        void IOutlineSink.Polyline(DxfEntity entity, IList<Point3D> points, bool closed)
        {
            if (points.Count < 2)
                return;
            double width = entity.LineWeight > 0 ? entity.LineWeight * 72 / 2540.0 : 0.25;
            var pen = new XPen(Color(entity), width);
            var pts = points.Select(Map).ToArray();
            if (closed)
                _g.DrawPolygon(pen, pts);
            else
                _g.DrawLines(pen, pts);
        }

        void IOutlineSink.Fill(DxfEntity entity, IList<IList<Point3D>> loops)
        {
            var path = new XGraphicsPath { FillMode = XFillMode.Alternate };
            foreach (var loop in loops)
            {
                path.StartFigure();
                path.AddPolygon(loop.Select(Map).ToArray());
                path.CloseFigure();
            }
            _g.DrawPath(new XSolidBrush(Color(entity)), path);
        }

        void IOutlineSink.Text(DxfEntity entity, string text, Point3D position, double height, double rotation)
        {
            if (string.IsNullOrEmpty(text) || height <= 0)
                return;
            var p = Map(position);
            var state = _g.Save();
            _g.RotateAtTransform(-rotation * 180 / System.Math.PI, p);
            // Every text is set in Arial at the given height, whatever its text style or font
            // file, while the library draws text in the font of the entity's style.
            _g.DrawString(text, new XFont("Arial", height), new XSolidBrush(Color(entity)), p);
            _g.Restore(state);
        }
    }

    public static class PaperSizes
    {
        /// <summary>The size of the paper kind in hundredths of an inch (portrait).</summary>
        public static PaperSize GetPaperSize(PaperKind kind)
        {
            switch (kind)
            {
                case PaperKind.A3: return new PaperSize("A3", 1169, 1654) { RawKind = (int)kind };
                case PaperKind.A4: return new PaperSize("A4", 827, 1169) { RawKind = (int)kind };
                case PaperKind.A5: return new PaperSize("A5", 583, 827) { RawKind = (int)kind };
                case PaperKind.Letter: return new PaperSize("Letter", 850, 1100) { RawKind = (int)kind };
                case PaperKind.Legal: return new PaperSize("Legal", 850, 1400) { RawKind = (int)kind };
                default: throw new NotSupportedException("No size is known for paper kind " + kind + ".");
            }
        }
    }
}

namespace WW.Cad.Base
{
    public static class DxfUtil
    {
        /// <summary>The transform that maps from1 to to1 and from2 to to2, scaling X and Y each on its own
        /// (an axis without extent takes the other's scale), placed so that fromRef lands on toRef.</summary>
        public static Matrix4D GetScaleTransform(Point3D from1, Point3D from2, Point3D fromRef, Point3D to1, Point3D to2, Point3D toRef)
        {
            double dx = from2.X - from1.X, dy = from2.Y - from1.Y;
            double sx = dx != 0 ? (to2.X - to1.X) / dx : double.NaN;
            double sy = dy != 0 ? (to2.Y - to1.Y) / dy : double.NaN;
            if (double.IsNaN(sx)) sx = double.IsNaN(sy) ? 1 : System.Math.Abs(sy) * System.Math.Sign(to2.X - to1.X == 0 ? 1 : to2.X - to1.X);
            if (double.IsNaN(sy)) sy = System.Math.Abs(sx) * System.Math.Sign(to2.Y - to1.Y == 0 ? 1 : to2.Y - to1.Y);
            return new Matrix4D(sx, 0, 0, toRef.X - sx * fromRef.X,
                                0, sy, 0, toRef.Y - sy * fromRef.Y,
                                0, 0, 1, toRef.Z - fromRef.Z,
                                0, 0, 0, 1);
        }
    }

}
