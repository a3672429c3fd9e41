using System;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// An axis-aligned rectangle whose anchor lies at the origin: BottomLeft gives [0, Width] x
    /// [0, Height], Center and CenterCenter center it, and so on. It is evaluated
    /// (RectProfileManager) as the counterclockwise loop of its corners from the bottom left one.
    /// </summary>
    [Serializable]
    public class RectangleShape : ProfileShapeBase, IEquatable<RectangleShape>
    {
        public double Width { get; }
        public double Height { get; }
        public AnchorType Anchor { get; }

        public RectangleShape(double width, double height, AnchorType anchor)
        {
            Width = width;
            Height = height;
            Anchor = anchor;
        }

        public override IDefinitionManager ProfileDefinition { get { return RectProfileManager.Instance; } }

        public override void Accept(IProfileShapeVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override IProfileShape Duplicate(DuplicationContext context)
        {
            return new RectangleShape(Width, Height, Anchor);
        }

        public bool Equals(RectangleShape other)
        {
            return other != null && other.Width == Width && other.Height == Height && other.Anchor == Anchor;
        }

        public override bool Equals(object obj) { return Equals(obj as RectangleShape); }

        public override int GetHashCode() { return unchecked(Width.GetHashCode() * 397 ^ Height.GetHashCode() ^ (int)Anchor); }

        public override string ToString() { return string.Format("(Rectangle, w:{0}, h:{1}, anchor:{2})", Width, Height, Anchor); }
    }
}
