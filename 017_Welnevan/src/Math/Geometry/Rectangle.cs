using System;
using System.Globalization;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// An axis-aligned rectangle given by its top-left corner (Left, Top) and its size, as a
    /// pick or text box in device-like coordinates.
    /// </summary>
    [Serializable]
    public struct Rectangle : IEquatable<Rectangle>
    {
        public double Left;
        public double Top;
        public double Width;
        public double Height;

        public Rectangle(double left, double top, double width, double height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public Rectangle(Vect2 topLeftCorner, Vect2 size) : this(topLeftCorner.x, topLeftCorner.y, size.x, size.y) { }

        public Vect2 TopLeftCorner { get { return new Vect2(Left, Top); } }

        public Vect2 Size { get { return new Vect2(Width, Height); } }

        public double Right { get { return Left + Width; } }

        public double Bottom { get { return Top + Height; } }

        public bool Contains(Vect2 p) { return p.x >= Left && p.x <= Right && p.y >= Top && p.y <= Bottom; }

        /// <summary>
        /// The rectangle in whole GDI+ units (the corner and size truncated).
        /// </summary>
        public System.Drawing.Rectangle Convert()
        {
            return new System.Drawing.Rectangle((int)Left, (int)Top, (int)Width, (int)Height);
        }

        public bool Equals(Rectangle o) { return Left == o.Left && Top == o.Top && Width == o.Width && Height == o.Height; }

        public override bool Equals(object obj) { return obj is Rectangle && Equals((Rectangle)obj); }

        public override int GetHashCode() { return unchecked(TopLeftCorner.GetHashCode() * 397 ^ Size.GetHashCode()); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Rectangle({0}, {1}, {2}, {3})", Left, Top, Width, Height);
        }
    }
}
