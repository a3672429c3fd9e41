/*
 * Adds another subclass of WireframeException with no fields of its own, so its message and inner
 * exception come only from the base constructors it calls.
 */
using System;
using System.Runtime.Serialization;

namespace Welnevan.Wireframe
{
    public class WireframeArgumentException : WireframeException
    {
        public WireframeArgumentException()
        {
        }

        public WireframeArgumentException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The wrapped exception stays reachable as InnerException.
        /// </summary>
        public WireframeArgumentException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public WireframeArgumentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
