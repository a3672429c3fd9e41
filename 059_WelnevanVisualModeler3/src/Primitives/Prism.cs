/*
 * Scene nodes for prisms defined by a profile shape and a height, generic over their transform
 * type. Prism uses a CompositeTransform3D and MPrism a MatrixTransform3D. Each constructor wraps
 * shape and height in PrismParameters and passes the materials on to ParametricPrimitive. Cloning
 * goes through a protected bool constructor, so CreateClone makes a bare instance of the exact
 * subtype for the base class to fill.
 */
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.MathF.Extrusion;
using Welnevan.VisualModeler3.Primitives;

namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	///		Visual node to represent any prism (also cylinder, pyramide, cone). It is defined by 
	///		its base shape and its height.
	/// </summary>
	public class Prism<TTransform> : ParametricPrimitive<PrismParameters, TTransform> where TTransform : Transform3D, new()
	{
		/// <summary>
		/// The shape and height are wrapped in new PrismParameters before the parameter-based
		/// constructor runs.
		/// </summary>
		public Prism(IProfileShape shape, double height, params IVisualMaterial[] materialParameters)
			: this(new PrismParameters(shape, height), materialParameters
			)
		{
		}

		public Prism(PrismParameters parameters, params IVisualMaterial[] materialParameters) : base(parameters, materialParameters)
		{
		}

		public Prism(PrismParameters parameters, TTransform transform, params IVisualMaterial[] materialParameters) : base(parameters, transform, materialParameters)
		{
		}

		/// <summary>
		/// The argument's value is ignored; base(true) is always passed, selecting the cloning path
		/// of the base constructor.
		/// </summary>
		protected Prism(bool areYouSureThatYouAreCloning) : base(true) { }
		protected override VisualNode CreateClone()
		{ return new Prism<TTransform>(true); }
	}

	public class Prism : Prism<CompositeTransform3D>
	{
		public Prism(IProfileShape shape, double height, params IVisualMaterial[] materialParameters)
			: base(new PrismParameters(shape, height), materialParameters
			)
		{
		}

		public Prism(PrismParameters parameters, params IVisualMaterial[] materialParameters) : base(parameters, materialParameters)
		{
		}

		public Prism(PrismParameters parameters, CompositeTransform3D transform, params IVisualMaterial[] materialParameters) : base(parameters, transform, materialParameters)
		{
		}

		/// <summary>
		/// Both concrete prism classes call VisitPrism, so visitors handle composite and matrix
		/// transformed prisms through the same method.
		/// </summary>
		public override void Accept(SceneVisitor visitor)
		{
			visitor.VisitPrism(this);
		}

		protected Prism(bool areYouSureThatYouAreCloning) : base(true) { }
		protected override VisualNode CreateClone()
		{ return new Prism(true); }
	}

	public class MPrism : Prism<MatrixTransform3D>
	{
		public MPrism(IProfileShape shape, double height, params IVisualMaterial[] materialParameters)
			: base(new PrismParameters(shape, height), materialParameters
			)
		{
		}

		public MPrism(PrismParameters parameters, params IVisualMaterial[] materialParameters) : base(parameters, materialParameters)
		{
		}

		public MPrism(PrismParameters parameters, MatrixTransform3D transform, params IVisualMaterial[] materialParameters) : base(parameters, transform, materialParameters)
		{
		}

		public override void Accept(SceneVisitor visitor)
		{
			visitor.VisitPrism(this);
		}

		protected MPrism(bool areYouSureThatYouAreCloning) : base(true) { }
		protected override VisualNode CreateClone()
		{ return new MPrism(true); }
	}
}
