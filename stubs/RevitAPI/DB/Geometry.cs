// Revit API stand-in (stubs/RevitAPI): points, vectors, transforms, curves, planes and faces, with real maths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ() : this(0, 0, 0) { }

        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);

        public double GetLength() => Math.Sqrt(DotProduct(this));
        public bool IsZeroLength() => GetLength() < 1e-9;
        /// <summary>
        /// Internal here, though Revit's Normalize is public.
        /// </summary>
        internal XYZ Normalize() => this / GetLength();
        public double DotProduct(XYZ v) => X * v.X + Y * v.Y + Z * v.Z;
        public XYZ CrossProduct(XYZ v) => new XYZ(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public double DistanceTo(XYZ p) => (this - p).GetLength();
        public bool IsAlmostEqualTo(XYZ p) => DistanceTo(p) < 1e-9;

        /// <summary>The angle to <paramref name="v"/>, 0..pi.</summary>
        public double AngleTo(XYZ v) => Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(v) / (GetLength() * v.GetLength()))));

        /// <summary>The counterclockwise angle, 0..2pi, from this vector to <paramref name="right"/> on the plane
        /// with <paramref name="normal"/>, both projected onto that plane.</summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            var n = normal.Normalize();
            var a = this - n * DotProduct(n);
            var b = right - n * right.DotProduct(n);
            double angle = Math.Atan2(a.CrossProduct(b).DotProduct(n), a.DotProduct(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XYZ operator -(XYZ a) => new XYZ(-a.X, -a.Y, -a.Z);
        public static XYZ operator *(XYZ a, double s) => new XYZ(a.X * s, a.Y * s, a.Z * s);
        public static XYZ operator *(double s, XYZ a) => a * s;
        public static XYZ operator /(XYZ a, double s) => new XYZ(a.X / s, a.Y / s, a.Z / s);

        public override string ToString() => "(" + X + ", " + Y + ", " + Z + ")";
    }

    /// <summary>A coordinate system: p' = Origin + x BasisX + y BasisY + z BasisZ.</summary>
    public class Transform
    {
        public Transform(Transform source)
        {
            Origin = source.Origin; BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ;
        }

        private Transform(XYZ origin, XYZ x, XYZ y, XYZ z) { Origin = origin; BasisX = x; BasisY = y; BasisZ = z; }

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public static Transform Identity => new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

        public static Transform get_Translation(XYZ vector) => new Transform(vector, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

        /// <summary>Rotation by <paramref name="angle"/> (right-handed) about the axis through <paramref name="origin"/>.</summary>
        public static Transform get_Rotation(XYZ origin, XYZ axis, double angle)
        {
            var n = axis.Normalize();
            Func<XYZ, XYZ> rotate = v => v * Math.Cos(angle) + n.CrossProduct(v) * Math.Sin(angle) + n * (n.DotProduct(v) * (1 - Math.Cos(angle)));
            var r = new Transform(XYZ.Zero, rotate(XYZ.BasisX), rotate(XYZ.BasisY), rotate(XYZ.BasisZ));
            r.Origin = origin - r.OfVector(origin);
            return r;
        }

        public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);

        /// <summary>This transform applied after <paramref name="right"/>.</summary>
        public Transform Multiply(Transform right) =>
            new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));

        public static Transform operator *(Transform left, Transform right) => left.Multiply(right);

        public Transform Inverse
        {
            get
            {
                // Rows of the inverse of the 3x3 basis matrix, by cofactors.
                double det = BasisX.DotProduct(BasisY.CrossProduct(BasisZ));
                var r0 = BasisY.CrossProduct(BasisZ) / det;
                var r1 = BasisZ.CrossProduct(BasisX) / det;
                var r2 = BasisX.CrossProduct(BasisY) / det;
                var x = new XYZ(r0.X, r1.X, r2.X);
                var y = new XYZ(r0.Y, r1.Y, r2.Y);
                var z = new XYZ(r0.Z, r1.Z, r2.Z);
                var inv = new Transform(XYZ.Zero, x, y, z);
                inv.Origin = -inv.OfVector(Origin);
                return inv;
            }
        }
    }

    public class Reference
    {
        internal Reference(Element element) { Element = element; }

        public Element Element { get; }
    }

    public abstract class Curve
    {
        public Reference Reference { get; internal set; }

        /// <summary>The start (0) or end (1) point.</summary>
        public abstract XYZ get_EndPoint(int index);

        /// <summary>The point at <paramref name="parameter"/>, 0..1 from start to end when normalized.</summary>
        public abstract XYZ Evaluate(double parameter, bool normalized);

        internal abstract Curve Transformed(Transform transform);

        /// <summary>A copy of the curve placed by <paramref name="transform"/>.</summary>
        public Curve get_Transformed(Transform transform) => Transformed(transform);
    }

    public class Line : Curve
    {
        private readonly XYZ _start, _end;

        internal Line(XYZ start, XYZ end) { _start = start; _end = end; }

        public double Length => _start.DistanceTo(_end);

        /// <summary>
        /// Any index but 0 gives the end point here. Revit takes only 0 or 1 and throws for others.
        /// </summary>
        public override XYZ get_EndPoint(int index) => index == 0 ? _start : _end;

        public override XYZ Evaluate(double parameter, bool normalized) =>
            _start + (_end - _start) * (normalized ? parameter : parameter / Length);

        internal override Curve Transformed(Transform t) => new Line(t.OfPoint(_start), t.OfPoint(_end));
    }

    /// <summary>A circular arc from one end through a point on it to the other end.</summary>
    public class Arc : Curve
    {
        private readonly XYZ _start, _end, _center, _normal, _x, _y;
        private readonly double _radius, _sweep;

        internal Arc(XYZ start, XYZ end, XYZ pointOnArc)
        {
            _start = start; _end = end;
            var a = pointOnArc - start;
            var b = end - start;
            var n = a.CrossProduct(b);
            // Circumcentre of the three points.
            _center = start + (b.CrossProduct(n) * a.DotProduct(a) + n.CrossProduct(a) * b.DotProduct(b)) / (2 * n.DotProduct(n));
            _normal = n.Normalize();
            _radius = start.DistanceTo(_center);
            _x = (start - _center).Normalize();
            _y = _normal.CrossProduct(_x);
            _sweep = (start - _center).AngleOnPlaneTo(end - _center, _normal);
        }

        public double ApproximateLength => _radius * _sweep;

        /// <summary>
        /// As in Line, any index but 0 gives the end here, where Revit throws for indices other
        /// than 0 and 1.
        /// </summary>
        public override XYZ get_EndPoint(int index) => index == 0 ? _start : _end;

        public override XYZ Evaluate(double parameter, bool normalized)
        {
            double angle = normalized ? parameter * _sweep : parameter;
            return _center + _x * (_radius * Math.Cos(angle)) + _y * (_radius * Math.Sin(angle));
        }

        internal override Curve Transformed(Transform t) =>
            new Arc(t.OfPoint(_start), t.OfPoint(_end), t.OfPoint(Evaluate(0.5, true)));
    }

    public class Plane
    {
        public Plane(XYZ normal, XYZ origin)
        {
            Normal = normal.Normalize();
            Origin = origin;
            var helper = Math.Abs(Normal.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX;
            XVec = helper.CrossProduct(Normal).Normalize();
            YVec = Normal.CrossProduct(XVec);
        }

        public Plane(XYZ xVec, XYZ yVec, XYZ origin)
        {
            XVec = xVec.Normalize();
            YVec = yVec.Normalize();
            Normal = XVec.CrossProduct(YVec).Normalize();
            Origin = origin;
        }

        public XYZ Normal { get; }
        public XYZ Origin { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }
    }

    public abstract class Face
    {
    }

    public class PlanarFace : Face
    {
        /// <summary>
        /// A public constructor here, while in Revit faces come only from element geometry and
        /// cannot be built by callers.
        /// </summary>
        public PlanarFace(Element element) { Reference = new Reference(element); }

        internal PlanarFace(Element element, XYZ normal, XYZ origin) : this(element) { Normal = normal; Origin = origin; }

        public Reference Reference { get; }

        /// <summary>The outward normal, unit length.</summary>
        public XYZ Normal { get; }

        /// <summary>A point of the face.</summary>
        public XYZ Origin { get; }
    }

    /// <summary>What the geometry of an element is asked with (detail level, views); the defaults here.</summary>
    public class Options
    {
    }

    public abstract class GeometryObject
    {
    }

    /// <summary>The geometry of an element: its solids.</summary>
    public class GeometryElement : IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> _objects;

        internal GeometryElement(IEnumerable<GeometryObject> objects) { _objects = objects.ToList(); }

        public IEnumerator<GeometryObject> GetEnumerator() => _objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A closed body bounded by its faces.</summary>
    public class Solid : GeometryObject
    {
        internal Solid(IEnumerable<Face> faces) { foreach (var f in faces) Faces.Append(f); }

        /// <summary>
        /// The solid holds faces only, without the edges, volume and surface area that Revit's
        /// Solid reports.
        /// </summary>
        public FaceArray Faces { get; } = new FaceArray();
    }

    /// <summary>An ordered list, numbered from zero.</summary>
    public class RevitArray<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;

        [System.Runtime.CompilerServices.IndexerName("Items")]
        public T this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public T get_Item(int index) => _items[index];
        public void Append(T item) => _items.Add(item);
        /// <summary>
        /// Always appends, duplicates included, and returns nothing. Revit's set Insert returns
        /// whether the item was added, and its array Insert takes a position.
        /// </summary>
        public void Insert(T item) => _items.Add(item);
        public void Clear() => _items.Clear();

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CurveArray : RevitArray<Curve> { }
    public class FaceArray : RevitArray<Face> { }
    public class CurveArrArray : RevitArray<CurveArray> { }
    public class ReferenceArray : RevitArray<Reference> { }
    public class CombinableElementArray : RevitArray<Element> { }
    public class ElementSet : RevitArray<Element> { }
}
