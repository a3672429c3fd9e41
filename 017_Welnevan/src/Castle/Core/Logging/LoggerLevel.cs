namespace Castle.Core.Logging
{
    /// <summary>
    /// Defines the logger level options.
    /// </summary>
    public enum LoggerLevel
    {
        /// <summary>
        /// Used to instrument logging systems
        /// to ignore all messages
        /// </summary>
        Off,
        /// <summary>
        /// Fatal logging level
        /// </summary>
        Fatal,
        /// <summary>
        /// Error logging level
        /// </summary>
        Error,
        /// <summary>
        /// Warning logging level
        /// </summary>
        Warn,
        /// <summary>
        /// Information logging level
        /// </summary>
        Info,
        /// <summary>
        /// Debug logging level
        /// </summary>
        Debug,
    }
}
