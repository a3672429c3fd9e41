using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// The base of the definition managers that evaluate a kind of profile shape (the
    /// parameters) into a ProfileShape. A shape built on another one has that one evaluated in
    /// the creation context, or else in the library the manager is registered with.
    /// </summary>
    public abstract class ProfileDefinition<TParameters> : StaticDefinitionManager<TParameters, ProfileShape>
        where TParameters : class
    {
    }
}
