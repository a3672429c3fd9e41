namespace Castle.Core.Logging
{
    /// <summary>
    /// Extended Logger interface, as an extension to the <see cref="ILogger"/> interface.
    /// </summary>
    public interface IExtendedLogger : ILogger
    {
        /// <summary>
        /// A readonly access to the Global (static) context properties.
        /// </summary>
        IContextProperties GlobalProperties { get;}
        
        /// <summary>
        /// A read-only access to the Thread-specific context properties.
        /// </summary>
        IContextProperties ThreadProperties { get;}

        /// <summary>
        /// A read-only access to the Thread-specific context stacks.
        /// </summary>
        IContextStacks ThreadStacks { get; }
    }
}
