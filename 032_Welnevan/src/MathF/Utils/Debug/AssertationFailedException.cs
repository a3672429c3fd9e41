using System;

namespace Welnevan.MathF.Utils.Debug
{
    /// <summary>
    /// Represents an exception that is thrown when an exceptional case that is assumed to not happen happens...
    /// Can be used for debugging and in situatons in which restarting a process can fix the problem.
    /// </summary>
    public class AssertationFailedException : Exception
    {
        /// <summary>
        /// A null message uses fixed text. Otherwise the message is a composite format string, and
        /// string.Format throws FormatException if a placeholder refers to an argument that is
        /// missing.
        /// </summary>
        public AssertationFailedException(string message, params object[] args) : base(message == null ? "Assertation failed!" : "Assertation failed: " + string.Format(message, args))
        {
        }
    }
}
