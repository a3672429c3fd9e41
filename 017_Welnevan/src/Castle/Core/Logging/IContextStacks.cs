namespace Castle.Core.Logging
{
    /// <summary>
    /// A Map of context stacks.
    /// </summary>
    public interface IContextStacks
    {
        /// <summary>
        /// Gets the <see cref="Castle.Core.Logging.IContextStack"/> with the specified key.
        /// </summary>
        IContextStack this[string key] { get; }
    }
}
