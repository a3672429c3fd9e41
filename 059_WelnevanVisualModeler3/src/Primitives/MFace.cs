using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	/// A flat face of a profile in the XY plane, placed by a matrix; double sided when asked.
	/// </summary>
	public class MFace : ParametricPrimitive<FaceParameters, MatrixTransform3D>
	{
		public MFace(IProfileShape shape, bool doubleSide, IVisualMaterial material)
			: base(new FaceParameters(shape, doubleSide), material)
		{
		}

		protected MFace(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
		{
		}

		protected override VisualNode CreateClone()
		{
			return new MFace(true);
		}
	}
}
