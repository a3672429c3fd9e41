/*
 * Supplies a further WireframeException subclass with the usual four exception constructors, each
 * forwarding its arguments unchanged to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Welnevan.Wireframe
{
    public class WireframeConsistencyException : WireframeException
    {
        public WireframeConsistencyException()
        {
        }

        public WireframeConsistencyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the given exception as InnerException so its stack trace is kept when this one is
        /// thrown.
        /// </summary>
        public WireframeConsistencyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public WireframeConsistencyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
