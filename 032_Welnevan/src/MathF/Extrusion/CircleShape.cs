/*
 * Holds the parameters of a circular profile. Profile evaluation is routed to the shared
 * CircleProfileDefinition instance, and visitors are dispatched through Accept. Every property
 * except Smoothing is fixed at construction, and ChangeSmoothing is the only mutator. Value
 * equality covers all five fields, while the hash leaves Smoothing out.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// A circle of the given radius about the center, evaluated (CircleProfileDefinition) as a
    /// counterclockwise polygon of Resolution vertices on the circle, the first at angle 0.
    /// </summary>
    [Serializable]
    public class CircleShape : ProfileShapeBase, IEquatable<CircleShape>
    {
        public double Radius { get; }
        public int Resolution { get; }
        public Vect2 Center { get; }
        public SmoothingTechnique Smoothing { get; private set; }

        /// <summary>
        /// The two-argument form centers the circle on the origin and uses Rude smoothing for every
        /// vertex.
        /// </summary>
        public CircleShape(double radius, int resolution) : this(radius, resolution, Vect2.Zero, SmoothingTechniques.Rude) { }

        public CircleShape(double radius, int resolution, bool smooth) : this(radius, resolution, Vect2.Zero, smooth) { }

        public CircleShape(double radius, int resolution, Vect2 center, bool smooth)
            : this(radius, resolution, center, SmoothingTechniques.GetHomogene(smooth)) { }

        public CircleShape(double radius, int resolution, Vect2 center, SmoothingTechnique smoothing)
        {
            Radius = radius;
            Resolution = resolution;
            Center = center;
            Smoothing = smoothing;
        }

        public override IDefinitionManager ProfileDefinition { get { return CircleProfileDefinition.Instance; } }

        /// <summary>
        /// The idx argument is ignored because one SmoothingTechnique applies to the whole loop, so
        /// a change at any index replaces it for all vertices.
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
        /// The context is not consulted. The copy shares the same Smoothing reference and has equal
        /// values.
        /// </summary>
        public override IProfileShape Duplicate(DuplicationContext context)
        {
            return new CircleShape(Radius, Resolution, Center, Smoothing);
        }

        public bool Equals(CircleShape other)
        {
            return other != null && other.Radius == Radius && other.Resolution == Resolution && other.Center == Center
                && Equals(other.Smoothing, Smoothing);
        }

        public override bool Equals(object obj) { return Equals(obj as CircleShape); }

        /// <summary>
        /// Smoothing is not part of the hash, so ChangeSmoothing never moves a shape to another
        /// hash bucket, while Equals still compares it. Since * binds tighter than ^, the result is
        /// (Radius hash × 397) ^ Resolution ^ Center hash.
        /// </summary>
        public override int GetHashCode() { return unchecked(Radius.GetHashCode() * 397 ^ Resolution ^ Center.GetHashCode()); }

        public override string ToString() { return string.Format("(Circle, r:{0}, res:{1}, center:{2})", Radius, Resolution, Center); }
    }
}
