namespace Castle.Core.Logging
{
    using System;

    /// <summary>
    /// Extended logger factories are allowed to define extra needed methods to retrieve and 
    /// configure a new logger.
    /// </summary>
    public interface IExtendedLoggerFactory : ILoggerFactory
    {
        /// <summary>
        /// Creates the specified type.
        /// </summary>
        IExtendedLogger Create(Type type);

        /// <summary>
        /// Creates the specified name.
        /// </summary>
        IExtendedLogger Create(string name);

        /// <summary>
        /// Creates the specified type.
        /// </summary>
        IExtendedLogger Create(Type type, LoggerLevel level);

        /// <summary>
        /// Creates the specified name.
        /// </summary>
        IExtendedLogger Create(string name, LoggerLevel level);
    }
}
