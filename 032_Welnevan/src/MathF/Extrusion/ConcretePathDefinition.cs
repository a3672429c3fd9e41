/*
 * Lets an already evaluated path pass through the definition-manager machinery unchanged: the
 * shared Instance returns the very IEvaluatedPath it is given as the product object.
 */
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// An evaluated path evaluates to itself.
    /// </summary>
    public class ConcretePathDefinition : StaticDefinitionManager<IEvaluatedPath, IEvaluatedPath>
    {
        public static readonly ConcretePathDefinition Instance = new ConcretePathDefinition();

        protected override IEvaluatedPath CreateProductObject(IEvaluatedPath parameters)
        {
            return parameters;
        }
    }
}
