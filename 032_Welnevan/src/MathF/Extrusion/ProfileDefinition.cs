using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// The base of the definition managers that evaluate a kind of profile shape (the
    /// parameters) into a ProfileShape.
    /// </summary>
    public abstract class ProfileDefinition<TParameters> : StaticDefinitionManager<TParameters, ProfileShape>
        where TParameters : class
    {
    }
}
