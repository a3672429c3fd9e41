namespace Castle.Core.Logging
{
    using System;

    /// <summary>
    /// Logger factories used by <see cref="IKernel"/> must extend this interface.
    /// </summary>
    public interface ILoggerFactory
    {
        /// <summary>
        /// Creates the specified type.
        /// </summary>
        ILogger Create(Type type);

        /// <summary>
        /// Creates the specified name.
        /// </summary>
        ILogger Create(string name);

        /// <summary>
        /// Creates the specified type.
        /// </summary>
        ILogger Create(Type type, LoggerLevel level);

        /// <summary>
        /// Creates the specified name.
        /// </summary>
        ILogger Create(string name, LoggerLevel level);
    }
}
