/*
 * Holds the parameters of an axis-aligned elliptical profile. Profile evaluation is routed to
 * EllipseProfileDefinition.Instance, and visitors are dispatched through Accept. Semi-axes,
 * resolution and center are fixed at construction, and only the smoothing can be replaced
 * afterwards. Equality compares all five fields, but the hash uses only the semi-axes and the
 * resolution.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// An axis-aligned ellipse with the semi-axes a (along x) and b (along y) about the center,
    /// evaluated (EllipseProfileDefinition) as a counterclockwise polygon of Resolution vertices
    /// on the ellipse, the first at angle 0.
    /// </summary>
    [Serializable]
    public class EllipseShape : ProfileShapeBase, IEquatable<EllipseShape>
    {
        public double SemiAxisA { get; }
        public double SemiAxisB { get; }
        public int Resolution { get; }
        public Vect2 Center { get; }
        public SmoothingTechnique Smoothing { get; private set; }

        /// <summary>
        /// The bool form expands smooth into one homogeneous SmoothingTechnique applied to every
        /// vertex.
        /// </summary>
        public EllipseShape(double a, double b, int resolution, Vect2 center, bool smooth)
            : this(a, b, resolution, center, SmoothingTechniques.GetHomogene(smooth)) { }

        public EllipseShape(double a, double b, int resolution, Vect2 center, SmoothingTechnique smoothing)
        {
            SemiAxisA = a;
            SemiAxisB = b;
            Resolution = resolution;
            Center = center;
            Smoothing = smoothing;
        }

        public override IDefinitionManager ProfileDefinition { get { return EllipseProfileDefinition.Instance; } }

        /// <summary>
        /// The index is ignored, and the single smoothing applied to the whole outline is replaced.
        /// </summary>
        public override void ChangeSmoothing(int idx, SmoothingTechnique smoothingTechnique)
        {
            Smoothing = smoothingTechnique;
        }

        public override void Accept(IProfileShapeVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Builds a new shape from the same values. The context plays no part, and the Smoothing
        /// instance is shared with the original.
        /// </summary>
        public override IProfileShape Duplicate(DuplicationContext context)
        {
            return new EllipseShape(SemiAxisA, SemiAxisB, Resolution, Center, Smoothing);
        }

        public bool Equals(EllipseShape other)
        {
            return other != null && other.SemiAxisA == SemiAxisA && other.SemiAxisB == SemiAxisB && other.Resolution == Resolution
                && other.Center == Center && Equals(other.Smoothing, Smoothing);
        }

        public override bool Equals(object obj) { return Equals(obj as EllipseShape); }

        /// <summary>
        /// Center and Smoothing are left out, so two ellipses that differ only in position hash
        /// alike, yet Equals still tells them apart. Changing the smoothing keeps the hash stable.
        /// </summary>
        public override int GetHashCode() { return unchecked(SemiAxisA.GetHashCode() * 397 ^ SemiAxisB.GetHashCode() ^ Resolution); }

        public override string ToString() { return string.Format("(Ellipse, a:{0}, b:{1}, res:{2}, center:{3})", SemiAxisA, SemiAxisB, Resolution, Center); }
    }
}
