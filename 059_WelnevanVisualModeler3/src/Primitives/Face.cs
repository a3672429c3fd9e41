using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	/// A flat face of a profile in the XY plane, placed by a composite transform; double sided
	/// when asked. MFace is the matrix-placed one.
	/// </summary>
	public class Face : ParametricPrimitive<FaceParameters, CompositeTransform3D>
	{
		public Face(FaceParameters parameters, params IVisualMaterial[] materialParameters)
			: base(parameters, materialParameters)
		{
		}

		public Face(IProfileShape shape, bool doubleSide, params IVisualMaterial[] materialParameters)
			: this(new FaceParameters(shape, doubleSide), materialParameters)
		{
		}

		protected Face(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
		{
		}

		protected override VisualNode CreateClone()
		{
			return new Face(true);
		}
	}
}
