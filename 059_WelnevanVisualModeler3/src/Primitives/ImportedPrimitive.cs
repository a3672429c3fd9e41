/*
 * A parametric primitive built from ImportedPrimitiveParameters or directly from a file name. It
 * always passes an empty material array to the base.
 */
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;
namespace Welnevan.VisualModeler3.Primitives
{
	class ImportedPrimitive<TTransform>
		: ParametricPrimitive<ImportedPrimitiveParameters, TTransform>
		where TTransform : Transform3D, new()
	{
		public ImportedPrimitive(ImportedPrimitiveParameters parameters)
			: base(parameters, new IVisualMaterial[0])
		{ }

		public ImportedPrimitive(string fileName)
			: this(new ImportedPrimitiveParameters(fileName))
		{ }
	}
}
