/*
 * Builds WireframeDimension objects and copies the display and world units from the target
 * builder, so targetBuilder must not be null.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.Wireframe.Scripting
{
    public class WireframeDimensionFactory : IDimensionFactory
    {
        public IDimension CreateDimension(Vect3F start, Vect3F end, NamedParameterIndex parameterIndex, string description, SceneBuilderBase targetBuilder)
        {
            // The result's Transform is identity until a caller changes it.
            return new WireframeDimension(parameterIndex, start, end, description, targetBuilder.DimensionDisplayUnit, targetBuilder.DimensionWorldCoordUnit);
        }
    }
}
