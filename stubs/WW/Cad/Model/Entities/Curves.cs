// Replacement for the DXF library's basic entities (LINE, ARC, CIRCLE, ELLIPSE, POINT, TEXT) with their
// geometry, transformation and DXF group codes.
using System;
using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Cad.Model.Tables;
using WW.Math;

namespace WW.Cad.Model.Entities
{
    internal static class Geometry2D
    {
        public static double Angle(double x, double y)
        {
            double a = System.Math.Atan2(y, x);
            return a < 0 ? a + 2 * System.Math.PI : a;
        }

        /// <summary>The uniform scale of the transform in the XY plane.</summary>
        public static double Scale(Matrix4D m) => System.Math.Sqrt(System.Math.Abs(m.M00 * m.M11 - m.M01 * m.M10));

        /// <summary>The direction angle of the transformed X axis.</summary>
        public static double Rotation(Matrix4D m) => System.Math.Atan2(m.M10, m.M00);
    }

    public class DxfLine : DxfEntity
    {
        public DxfLine()
        {
        }

        public DxfLine(Point3D start, Point3D end)
        {
            Start = start;
            End = end;
        }

        public DxfLine(EntityColor color, Point3D start, Point3D end) : this(start, end)
        {
            Color = color;
        }

        public DxfLine(EntityColor color, Point2D start, Point2D end) : this(color, new Point3D(start, 0), new Point3D(end, 0))
        {
        }

        public Point3D Start { get; set; }
        public Point3D End { get; set; }

        public override string EntityType => "LINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            Start = m.Transform(Start);
            End = m.Transform(End);
        }

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbLine");
            w.Write(10, Start);
            w.Write(11, End);
            WriteExtrusion(w);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            if (r.ReadPoint(10, Start, out Point3D s)) { Start = s; return true; }
            if (r.ReadPoint(11, End, out Point3D e)) { End = e; return true; }
            return base.ReadCode(r);
        }
    }

    public class DxfPoint : DxfEntity
    {
        public DxfPoint()
        {
        }

        public DxfPoint(Point3D position)
        {
            Position = position;
        }

        public DxfPoint(EntityColor color, double x, double y) : this(new Point3D(x, y, 0))
        {
            Color = color;
        }

        public Point3D Position { get; set; }

        public override string EntityType => "POINT";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            Position = m.Transform(Position);
        }

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbPoint");
            w.Write(10, Position);
            WriteExtrusion(w);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            if (r.ReadPoint(10, Position, out Point3D p)) { Position = p; return true; }
            return base.ReadCode(r);
        }
    }

    public class DxfCircle : DxfEntity
    {
        public DxfCircle()
        {
        }

        public DxfCircle(Point3D center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        public DxfCircle(EntityColor color, Point2D center, double radius) : this(new Point3D(center, 0), radius)
        {
            Color = color;
        }

        public Point3D Center { get; set; }
        public double Radius { get; set; }

        public override string EntityType => "CIRCLE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            Center = m.Transform(Center);
            Radius *= Geometry2D.Scale(m);
        }

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbCircle");
            w.Write(10, Center);
            w.Write(40, Radius);
            WriteExtrusion(w);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            if (r.ReadPoint(10, Center, out Point3D c)) { Center = c; return true; }
            if (r.Code == 40) { Radius = r.DoubleValue; return true; }
            return base.ReadCode(r);
        }
    }

    /// <summary>A circular arc; angles in radians, counterclockwise from StartAngle to EndAngle.</summary>
    public class DxfArc : DxfCircle
    {
        public DxfArc()
        {
        }

        public DxfArc(Point3D center, double radius, double startAngle, double endAngle) : base(center, radius)
        {
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

        public override string EntityType => "ARC";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            var start = new Point2D(Center.X + Radius * System.Math.Cos(StartAngle), Center.Y + Radius * System.Math.Sin(StartAngle));
            var end = new Point2D(Center.X + Radius * System.Math.Cos(EndAngle), Center.Y + Radius * System.Math.Sin(EndAngle));
            base.TransformMe(config, m);
            Point2D s = m.Transform(start), e = m.Transform(end);
            double a0 = Geometry2D.Angle(s.X - Center.X, s.Y - Center.Y), a1 = Geometry2D.Angle(e.X - Center.X, e.Y - Center.Y);
            // A mirror reverses the direction, so the transformed end becomes the start.
            if (m.FlipsOrientation())
            {
                StartAngle = a1;
                EndAngle = a0;
            }
            else
            {
                StartAngle = a0;
                EndAngle = a1;
            }
        }

        internal override void WriteDxf(DxfCodeWriter w)
        {
            base.WriteDxf(w);
            w.Write(100, "AcDbArc");
            w.Write(50, StartAngle * 180 / System.Math.PI);
            w.Write(51, EndAngle * 180 / System.Math.PI);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            if (r.Code == 50) { StartAngle = r.DoubleValue * System.Math.PI / 180; return true; }
            if (r.Code == 51) { EndAngle = r.DoubleValue * System.Math.PI / 180; return true; }
            return base.ReadCode(r);
        }
    }

    /// <summary>An ellipse or elliptical arc; the major axis end point is relative to the centre, parameters in radians.</summary>
    public class DxfEllipse : DxfEntity
    {
        public DxfEllipse()
        {
        }

        public DxfEllipse(Point3D center, Vector3D majorAxisEndPoint, double minorToMajorRatio)
        {
            Center = center;
            MajorAxisEndPoint = majorAxisEndPoint;
            MinorToMajorRatio = minorToMajorRatio;
        }

        public Point3D Center { get; set; }
        public Vector3D MajorAxisEndPoint { get; set; }
        public double MinorToMajorRatio { get; set; } = 1;
        public double StartParameter { get; set; }
        public double EndParameter { get; set; } = 2 * System.Math.PI;

        public override string EntityType => "ELLIPSE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        /// <summary>The point of the ellipse at <paramref name="parameter"/>.</summary>
        public Point3D GetPoint(double parameter)
        {
            Vector3D major = MajorAxisEndPoint;
            // The minor axis is the major axis turned by 90 degrees about the extrusion (Z) and scaled by the ratio.
            var minor = new Vector3D(-major.Y * MinorToMajorRatio, major.X * MinorToMajorRatio, 0);
            return Center + major * System.Math.Cos(parameter) + minor * System.Math.Sin(parameter);
        }

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            var major = MajorAxisEndPoint;
            // As in GetPoint, the minor axis is built about Z whatever the entity's extrusion. In
            // DXF it is the extrusion direction crossed with the major axis, which gives this same
            // (-Y, X, 0) direction only for an extrusion of (0, 0, 1).
            var minor = new Vector3D(-major.Y * MinorToMajorRatio, major.X * MinorToMajorRatio, 0);
            Center = m.Transform(Center);
            MajorAxisEndPoint = m.Transform(major);
            double majorLength = MajorAxisEndPoint.GetLength();
            if (majorLength > 0)
                MinorToMajorRatio = m.Transform(minor).GetLength() / majorLength;
            if (m.FlipsOrientation())
            {
                double s = StartParameter;
                StartParameter = 2 * System.Math.PI - EndParameter;
                EndParameter = 2 * System.Math.PI - s;
            }
        }

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbEllipse");
            w.Write(10, Center);
            w.Write(11, MajorAxisEndPoint);
            WriteExtrusion(w);
            w.Write(40, MinorToMajorRatio);
            w.Write(41, StartParameter);
            w.Write(42, EndParameter);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            if (r.ReadPoint(10, Center, out Point3D c)) { Center = c; return true; }
            if (r.ReadPoint(11, MajorAxisEndPoint.ToPoint(), out Point3D a)) { MajorAxisEndPoint = (Vector3D)a; return true; }
            switch (r.Code)
            {
                case 40: MinorToMajorRatio = r.DoubleValue; return true;
                case 41: StartParameter = r.DoubleValue; return true;
                case 42: EndParameter = r.DoubleValue; return true;
            }
            return base.ReadCode(r);
        }
    }

    internal static class VectorExtensions
    {
        public static Point3D ToPoint(this Vector3D v) => new Point3D(v.X, v.Y, v.Z);
    }

    public class DxfText : DxfEntity
    {
        public DxfText()
        {
        }

        public DxfText(string text, Point3D alignmentPoint1, double height)
        {
            Text = text;
            AlignmentPoint1 = alignmentPoint1;
            Height = height;
        }

        public string Text { get; set; } = "";
        public Point3D AlignmentPoint1 { get; set; }
        public double Height { get; set; } = 1;

        /// <summary>Rotation in radians.</summary>
        public double Rotation { get; set; }

        public DxfTextStyle Style { get; set; }

        public override string EntityType => "TEXT";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            AlignmentPoint1 = m.Transform(AlignmentPoint1);
            Height *= Geometry2D.Scale(m);
            Rotation += Geometry2D.Rotation(m);
        }

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbText");
            WriteText(w);
            w.Write(100, "AcDbText");
        }

        /// <summary>
        /// Only the first alignment point, height, text, rotation and style are written. The DXF
        /// TEXT groups 41 (width factor), 72 and 73 (justification) and 11 (second alignment point)
        /// are left out, so a reader of the output takes their defaults.
        /// </summary>
        internal void WriteText(DxfCodeWriter w)
        {
            w.Write(10, AlignmentPoint1);
            w.Write(40, Height);
            w.Write(1, Text);
            if (Rotation != 0)
                w.Write(50, Rotation * 180 / System.Math.PI);
            if (Style != null)
                w.Write(7, Style.Name);
            WriteExtrusion(w);
        }

        /// <summary>
        /// The TEXT justification groups 72 and 73 and the second alignment point (group 11) are
        /// not kept by this reader and go on to the base entity's reader, so a justified text keeps
        /// only its first alignment point.
        /// </summary>
        internal override bool ReadCode(DxfCodeReader r)
        {
            if (r.ReadPoint(10, AlignmentPoint1, out Point3D p)) { AlignmentPoint1 = p; return true; }
            switch (r.Code)
            {
                case 1: Text = r.Value; return true;
                case 40: Height = r.DoubleValue; return true;
                case 50: Rotation = r.DoubleValue * System.Math.PI / 180; return true;
                case 7: Style = r.Context.TextStyle(r.Value); return true;
            }
            return base.ReadCode(r);
        }
    }
}
