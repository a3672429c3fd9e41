/*
 * A leaf node describing a polyline in one of three line styles. The public constructors choose
 * Solid with zero dash length, Dashed with a given dash length, or CameraDependent with an added
 * reference direction. All of them lead into one private constructor that stores points, color,
 * style and dash length. Cloning copies every property, sharing the points array by reference.
 * Construction marks geometry and appearance as modified.
 */
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.SceneGraph
{
    public class Polyline3D : LeafNode
    {
        public Vect3F[] Points { get; private set; }
        public Vect4F Color { get; private set; }
        /// <summary>
        /// Only the CameraDependent constructor sets this; every other constructor leaves it at its
        /// default value.
        /// </summary>
        public Vect3F ReferenceDir { get; private set; }
        public LineStyle Style { get; private set; }
        public float DashLength { get; private set; }

        public Polyline3D(Vect3F[] points, Vect4F color)
            : this(points, color, 0, LineStyle.Solid) { }

        public Polyline3D(Vect3F[] points, Vect4F color, float dashLength)
            : this(points, color, dashLength, LineStyle.Dashed) { }

        public Polyline3D(Vect3F[] points, Vect4F color, float dashLength, Vect3F referenceDir)
            : this(points, color, dashLength, LineStyle.CameraDependent)
        { ReferenceDir = referenceDir; }

        /// <summary>
        /// Private so that style and dash length can only be combined through the three public
        /// overloads.
        /// </summary>
        private Polyline3D(Vect3F[] points, Vect4F color, float dashLength, LineStyle style)
        {
            Points = points;
            Color = color;
            Style = style;
            DashLength = dashLength;
        }

        /// <summary>
        /// Used only by CreateClone with true. Passing false throws, and with true every property
        /// stays default until CopyDataIntoClone copies it.
        /// </summary>
        protected Polyline3D(bool areYouSureThatYouAreCloning)
        {
            if (!areYouSureThatYouAreCloning)
                throw new System.Exception("Everybody is sad now :(");
        }

        protected override VisualNode CreateClone()
        { return new Polyline3D(true); }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var instance = (Polyline3D) clone;
            instance.Points = Points;
            instance.ReferenceDir = ReferenceDir;
            instance.DashLength = DashLength;
            instance.Style = Style;
            instance.Color = Color;
        }

		public override void Accept(SceneVisitor visitor)
        { visitor.VisitPolyline3D(this); }

        protected override SceneFlags ModifiedFlagsOnConstruction
        { get { return SceneFlags.Geometry | SceneFlags.Appearance; } }

		public override bool HasBoundingBox
        { get { return true; } }
    }
}
