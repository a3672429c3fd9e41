namespace Castle.Core.Logging
{
    /// <summary>
    /// A Map of context properties
    /// </summary>
    public interface IContextProperties
    {
        /// <summary>
        /// Gets or sets the this[key] object.
        /// </summary>
        object this[string key] { get; set; }
    }
}
