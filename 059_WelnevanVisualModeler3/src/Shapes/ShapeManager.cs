/*
 * Base for shape managers: a StaticDefinitionManager that produces ShapeGeometry from duplicatable
 * class parameters, adding no members of its own.
 */
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Shapes
{
	internal abstract class ShapeManager<TParameters> : StaticDefinitionManager<TParameters,ShapeGeometry>
		where TParameters : class, IDuplicatable
	{ }
}
