/*
 * Declares the cuboid scene node in three forms: a generic class over any Transform3D that has a
 * parameterless constructor, and two closed forms that fix the transform to CompositeTransform3D
 * or MatrixTransform3D. Every constructor that takes a rectangle and a thickness packs them into a
 * CuboidParameters and passes that on to ParametricPrimitive, so the node itself holds no geometry
 * code. Only the closed forms override Accept, and both route it to SceneVisitor.VisitCuboid.
 * Cloning goes through the protected or private bool constructor, and each class overrides
 * CreateClone so the clone has the node's own concrete type.
 */
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Primitives
{
	public class Cuboid<TTransform>
		: ParametricPrimitive<CuboidParameters, TTransform>
		where TTransform : Transform3D, new()
	{
		public Cuboid( RectangleShape rectangle, double thickness, params IVisualMaterial[] materialParameters )
			: this( new CuboidParameters( rectangle, thickness ), materialParameters )
		{}

		public Cuboid( CuboidParameters parameters, params IVisualMaterial[] materialParameters )
			: base( parameters, materialParameters )
		{}

		public Cuboid( RectangleShape rectangle, double thickness, TTransform transform, params IVisualMaterial[] materialParameters )
			: this( new CuboidParameters( rectangle, thickness ), transform, materialParameters )
		{}

		public Cuboid( CuboidParameters parameters, TTransform transform, params IVisualMaterial[] materialParameters )
			: base( parameters, transform, materialParameters )
		{}

		protected Cuboid( bool areYouSureThatYouAreCloning )
			: base( areYouSureThatYouAreCloning )
		{}

		protected override VisualNode CreateClone()
		{
			// Only a blank node is made here; none of this node's state is passed to it.
			return new Cuboid<TTransform>( true );
		}
	}

	/// <summary>
	/// Closed form with CompositeTransform3D, the form that the SceneVisitor reaches through
	/// VisitCuboid.
	/// </summary>
	public class Cuboid : Cuboid<CompositeTransform3D>
	{
		/// <summary>
		/// Calls the base constructor that takes CuboidParameters directly instead of the generic
		/// rectangle overload, but both paths end in the same ParametricPrimitive constructor.
		/// </summary>
		public Cuboid( RectangleShape rectangle, double thickness, params IVisualMaterial[] materialParameters )
			: base( new CuboidParameters( rectangle, thickness ), materialParameters )
		{ }

		public Cuboid( CuboidParameters parameters, params IVisualMaterial[] materialParameters )
			: base( parameters, materialParameters )
		{ }

		public Cuboid( RectangleShape rectangle, double thickness, CompositeTransform3D transform, params IVisualMaterial[] materialParameters )
			: base( new CuboidParameters( rectangle, thickness ), transform, materialParameters )
		{ }

		public Cuboid( CuboidParameters parameters, CompositeTransform3D transform, params IVisualMaterial[] materialParameters )
			: base( parameters, transform, materialParameters )
		{ }

		public override void Accept( SceneVisitor visitor )
		{
			visitor.VisitCuboid( this );
		}

		private Cuboid( bool areYouSureThatYouAreCloning )
			: base( areYouSureThatYouAreCloning )
		{ }

		/// <summary>
		/// Overridden again so that a clone of a Cuboid is a Cuboid; the inherited version would
		/// create a Cuboid&lt;CompositeTransform3D&gt;.
		/// </summary>
		protected override VisualNode CreateClone()
		{
			return new Cuboid( true );
		}
	}

	/// <summary>
	/// Mirrors Cuboid with MatrixTransform3D and is visited through the same VisitCuboid call.
	/// </summary>
	public class MCuboid : Cuboid<MatrixTransform3D>
	{
		public MCuboid( RectangleShape rectangle, double thickness, params IVisualMaterial[] materialParameters )
			: base( new CuboidParameters( rectangle, thickness ), materialParameters )
		{ }

		public MCuboid( CuboidParameters parameters, params IVisualMaterial[] materialParameters )
			: base( parameters, materialParameters )
		{ }

		public MCuboid( RectangleShape rectangle, double thickness, MatrixTransform3D transform, params IVisualMaterial[] materialParameters )
			: base( new CuboidParameters( rectangle, thickness ), transform, materialParameters )
		{ }

		public MCuboid( CuboidParameters parameters, MatrixTransform3D transform, params IVisualMaterial[] materialParameters )
			: base( parameters, transform, materialParameters )
		{ }

		public override void Accept( SceneVisitor visitor )
		{
			visitor.VisitCuboid( this );
		}

		private MCuboid( bool areYouSureThatYouAreCloning )
			: base( areYouSureThatYouAreCloning )
		{ }

		protected override VisualNode CreateClone()
		{
			return new MCuboid( true );
		}
	}
}
