// Replacement for the DXF library's 2-D polylines: LWPOLYLINE (DxfLwPolyline) and POLYLINE/VERTEX/SEQEND
// (DxfPolyline2D, DxfVertex2D, DxfSequenceEnd), with bulge arithmetic, transformation and DXF group codes.
using System;
using System.Collections.Generic;
using System.Linq;
using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Math;

namespace WW.Cad.Model.Entities
{
    public interface IVertex2D
    {
        Point2D Position { get; set; }

        /// <summary>tan(included angle / 4) of the arc to the next vertex; positive is counterclockwise.</summary>
        double Bulge { get; set; }

        double StartWidth { get; set; }
        double EndWidth { get; set; }
    }

    public interface IVertex2DCollection
    {
        int Count { get; }
        IVertex2D GetIVertex2D(int index);
    }

    internal static class Bulges
    {
        /// <summary>Transforms the vertices' positions; a mirroring transform reverses the bulges' sense.</summary>
        public static void Transform(IEnumerable<IVertex2D> vertices, Matrix4D m)
        {
            bool flip = m.FlipsOrientation();
            double scale = Geometry2D.Scale(m);
            foreach (var v in vertices)
            {
                v.Position = m.Transform(v.Position);
                v.StartWidth *= scale;
                v.EndWidth *= scale;
                if (flip)
                    v.Bulge = -v.Bulge;
            }
        }
    }

    public class DxfVertex2D : DxfEntity, IVertex2D
    {
        public DxfVertex2D()
        {
        }

        public DxfVertex2D(Point2D position)
        {
            Position = position;
        }

        public DxfVertex2D(double x, double y) : this(new Point2D(x, y))
        {
        }

        public double X => Position.X;
        public double Y => Position.Y;

        public Point2D Position { get; set; }
        public double Bulge { get; set; }
        public double StartWidth { get; set; }
        public double EndWidth { get; set; }

        public override string EntityType => "VERTEX";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            Bulges.Transform(new IVertex2D[] { this }, m);
        }

        /// <summary>The centre of the arc from <paramref name="start"/> to <paramref name="end"/> with the bulge.</summary>
        public static Point2D GetArcCenterFromEndPointsAndBulge(Point2D start, Point2D end, double bulge)
        {
            double dx = end.X - start.X, dy = end.Y - start.Y;
            double d = System.Math.Sqrt(dx * dx + dy * dy);
            if (d == 0 || bulge == 0)
                return new Point2D((start.X + end.X) / 2, (start.Y + end.Y) / 2);
            // Distance from the chord's midpoint to the centre, along the chord's left normal.
            double h = d * (1 - bulge * bulge) / (4 * bulge);
            return new Point2D((start.X + end.X) / 2 - dy / d * h, (start.Y + end.Y) / 2 + dx / d * h);
        }

        /// <summary>The bulge of the arc about <paramref name="center"/> from start to end, clockwise or not.</summary>
        public static double GetBulgeFromEndPoints(Point2D center, Point2D start, Point2D end, bool clockwise)
        {
            double a0 = Geometry2D.Angle(start.X - center.X, start.Y - center.Y);
            double a1 = Geometry2D.Angle(end.X - center.X, end.Y - center.Y);
            double sweep = clockwise ? a0 - a1 : a1 - a0;
            if (sweep <= 0)
                sweep += 2 * System.Math.PI;
            return GetBulgeFromIncludedAngle(clockwise ? -sweep : sweep);
        }

        /// <summary>The bulge of an arc with the included angle (radians, positive counterclockwise).</summary>
        public static double GetBulgeFromIncludedAngle(double includedAngle)
        {
            return System.Math.Tan(includedAngle / 4);
        }

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbVertex");
            w.Write(100, "AcDb2dVertex");
            w.Write(10, new Point3D(Position, 0));
            if (StartWidth != 0) w.Write(40, StartWidth);
            if (EndWidth != 0) w.Write(41, EndWidth);
            if (Bulge != 0) w.Write(42, Bulge);
            // This stub always writes the VERTEX flags (group code 70) as 0, and ReadCode does not
            // store code 70, so a vertex's flags are not kept through a read and write.
            w.Write(70, 0);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            if (r.ReadPoint(10, new Point3D(Position, 0), out Point3D p)) { Position = (Point2D)p; return true; }
            switch (r.Code)
            {
                case 40: StartWidth = r.DoubleValue; return true;
                case 41: EndWidth = r.DoubleValue; return true;
                case 42: Bulge = r.DoubleValue; return true;
            }
            return base.ReadCode(r);
        }

        public override string ToString() => Position + (Bulge != 0 ? " bulge " + Bulge : "");
    }

    public class DxfVertex2DCollection : List<DxfVertex2D>, IVertex2DCollection
    {
        public void Add(Point2D position) => Add(new DxfVertex2D(position));
        public IVertex2D GetIVertex2D(int index) => this[index];
    }

    /// <summary>SEQEND, the end of a POLYLINE's vertices.</summary>
    public class DxfSequenceEnd : DxfEntity
    {
        public override string EntityType => "SEQEND";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
        internal override void WriteDxf(DxfCodeWriter w) => WriteCommon(w, null);
    }

    /// <summary>A 2-D POLYLINE with VERTEX entities and SEQEND.</summary>
    public class DxfPolyline2D : DxfEntity
    {
        public DxfPolyline2D()
        {
        }

        public DxfPolyline2D(EntityColor color)
        {
            Color = color;
        }

        public DxfVertex2DCollection Vertices { get; private set; } = new DxfVertex2DCollection();
        public bool Closed { get; set; }
        public double Elevation { get; set; }

        internal DxfSequenceEnd SequenceEnd { get; private set; } = new DxfSequenceEnd();

        public override string EntityType => "POLYLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            Bulges.Transform(Vertices.Cast<IVertex2D>(), m);
        }

        protected override void CopyDeep()
        {
            var vertices = new DxfVertex2DCollection();
            foreach (var v in Vertices)
                vertices.Add(new DxfVertex2D(v.Position) { Bulge = v.Bulge, StartWidth = v.StartWidth, EndWidth = v.EndWidth, Layer = v.Layer });
            Vertices = vertices;
            SequenceEnd = new DxfSequenceEnd();
        }

        internal override IEnumerable<DxfEntity> OwnedEntities() => Vertices.Cast<DxfEntity>().Concat(new[] { SequenceEnd });

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDb2dPolyline");
            w.Write(66, 1);
            w.Write(10, new Point3D(0, 0, Elevation));
            w.Write(70, Closed ? 1 : 0);
            WriteExtrusion(w);
            foreach (var v in Vertices)
            {
                v.Layer = v.Layer ?? Layer;
                v.OwnerObjectSoftReference = OwnerObjectSoftReference;
                v.WriteDxf(w);
            }
            SequenceEnd.Layer = Layer;
            SequenceEnd.OwnerObjectSoftReference = OwnerObjectSoftReference;
            SequenceEnd.WriteDxf(w);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            switch (r.Code)
            {
                case 30: Elevation = r.DoubleValue; return true;
                case 10:
                case 20:
                case 66: return true;
                // This stub keeps only bit 1 (closed) of the POLYLINE flags, so any other bits
                // read from group code 70 are lost and written back as 0 or 1.
                case 70: Closed = (r.IntValue & 1) != 0; return true;
            }
            return base.ReadCode(r);
        }
    }

    public class DxfLwPolyline : DxfEntity
    {
        public class Vertex : IVertex2D
        {
            public Vertex()
            {
            }

            public Vertex(Point2D position, double bulge = 0)
            {
                Position = position;
                Bulge = bulge;
            }

            public Point2D Position { get; set; }
            public double Bulge { get; set; }
            public double StartWidth { get; set; }
            public double EndWidth { get; set; }
            public double X => Position.X;
            public double Y => Position.Y;

            public void CopyFrom(Vertex other)
            {
                Position = other.Position;
                Bulge = other.Bulge;
                StartWidth = other.StartWidth;
                EndWidth = other.EndWidth;
            }

            public override string ToString() => Position + (Bulge != 0 ? " bulge " + Bulge : "");
        }

        public class VertexCollection : List<Vertex>, IVertex2DCollection
        {
            public void Add(Point2D position) => Add(new Vertex(position));
            public IVertex2D GetIVertex2D(int index) => this[index];
        }

        public DxfLwPolyline()
        {
        }

        public VertexCollection Vertices { get; private set; } = new VertexCollection();
        public bool Closed { get; set; }
        public double Elevation { get; set; }
        public double ConstantWidth { get; set; }

        public override string EntityType => "LWPOLYLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            Bulges.Transform(Vertices.Cast<IVertex2D>(), m);
            ConstantWidth *= Geometry2D.Scale(m);
        }

        protected override void CopyDeep()
        {
            var vertices = new VertexCollection();
            foreach (var v in Vertices)
            {
                var copy = new Vertex();
                copy.CopyFrom(v);
                vertices.Add(copy);
            }
            Vertices = vertices;
        }

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbPolyline");
            w.Write(90, Vertices.Count);
            w.Write(70, Closed ? 1 : 0);
            if (ConstantWidth != 0) w.Write(43, ConstantWidth);
            if (Elevation != 0) w.Write(38, Elevation);
            foreach (var v in Vertices)
            {
                w.Write(10, v.Position.X);
                w.Write(20, v.Position.Y);
                if (v.StartWidth != 0) w.Write(40, v.StartWidth);
                if (v.EndWidth != 0) w.Write(41, v.EndWidth);
                if (v.Bulge != 0) w.Write(42, v.Bulge);
            }
            WriteExtrusion(w);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            Vertex last = Vertices.Count > 0 ? Vertices[Vertices.Count - 1] : null;
            switch (r.Code)
            {
                case 90: return true;
                // This stub keeps only the closed bit of the LWPOLYLINE flags, so other bits such
                // as plinegen (128) are lost and written back as 0.
                case 70: Closed = (r.IntValue & 1) != 0; return true;
                case 43: ConstantWidth = r.DoubleValue; return true;
                case 38: Elevation = r.DoubleValue; return true;
                case 10: Vertices.Add(new Vertex(new Point2D(r.DoubleValue, 0))); return true;
                case 20: if (last != null) last.Position = new Point2D(last.Position.X, r.DoubleValue); return true;
                case 40: if (last != null) last.StartWidth = r.DoubleValue; return true;
                case 41: if (last != null) last.EndWidth = r.DoubleValue; return true;
                case 42: if (last != null) last.Bulge = r.DoubleValue; return true;
            }
            return base.ReadCode(r);
        }
    }
}
