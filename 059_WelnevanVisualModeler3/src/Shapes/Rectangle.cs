/*
 * Rectangle shapes defined by width and height, generic over a 2D transform type, plus a
 * non-generic Rectangle fixed to Translation2D that exposes the translation as Offset. Both public
 * constructors default to a 1 by 1 rectangle and hand a material, possibly null, to
 * ParametricShape. Each class overrides CreateClone so that a clone keeps its exact type.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Shapes
{
	public class Rectangle<TTransform> : ParametricShape<RectangleParameters, TTransform> where TTransform : Transform2D, new()
    {
        public Rectangle(float width = 1, float height = 1, IVisualMaterial materialParameter = null)
			: base(new RectangleParameters(width, height), materialParameter) { }

        protected Rectangle(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) { }

        protected override VisualNode CreateClone()
        { return new Rectangle<TTransform>(true); }
	}

	/// <summary>
	/// a float-based rectangle with a translation-transformation
	/// </summary>
	public class Rectangle : Rectangle<Translation2D>
    {
        public Rectangle(float width = 1, float height = 1, IVisualMaterial materialParameter = null)
            : base(width, height, materialParameter) { }

        protected Rectangle(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) { }

        /// <summary>
        /// Without this override, cloning a Rectangle would produce a
        /// Rectangle&lt;Translation2D&gt;.
        /// </summary>
        protected override VisualNode CreateClone()
        { return new Rectangle(true); }

        /// <summary>
        /// quick access to the translation component
        /// </summary>
        public Vect2F Offset
        {
            // The translation is stored as Vect2, so each read converts to Vect2F and each write
            // converts back.
            get { return (Vect2F)Transform.Translation; }
            set { Transform.Translation = (Vect2)value; }
        }
    }
}
