/*
 * Generic pyramid node over any Transform3D with a parameterless constructor. The profile, height
 * and apex constructors pack their arguments into a PyramidParameters and chain to the
 * ParametricPrimitive base. Cloning goes through the protected bool constructor, which passes true
 * to the base whatever it is given.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Primitives
{
	public class Pyramid<TTransform> : ParametricPrimitive<PyramidParameters, TTransform>
		where TTransform : Transform3D, new()
	{
		public Pyramid( IProfileShape profileParameters, double height, Vect2 apex, params IVisualMaterial[] materialParameters )
			: this( new PyramidParameters( profileParameters, height, apex ), materialParameters )
		{ }

		public Pyramid( IProfileShape profileParameters, double height, Vect2 apex, TTransform transform, params IVisualMaterial[] materialParameters )
			: this( new PyramidParameters( profileParameters, height, apex ), transform, materialParameters )
		{ }

		public Pyramid( PyramidParameters parameters, params IVisualMaterial[] materialParameters )
			: base( parameters, materialParameters )
		{ }

		public Pyramid( PyramidParameters parameters, TTransform transform, params IVisualMaterial[] materialParameters )
			: base( parameters, transform, materialParameters )
		{ }

		protected Pyramid( bool areYouSureThatYouAreCloning )
			: base( true )
		{ }

		protected override VisualNode CreateClone()
		{
			// Returns a blank generic node; the closed subclasses override this so that their
			// clones keep their own type.
			return new Pyramid<TTransform>( true );
		}
	}
}
