/*
 * Serves as the common base of the exception types deriving from it, itself deriving from
 * System.Exception, so one catch on it handles them all.
 */
using System;
using System.Runtime.Serialization;

namespace Welnevan.Wireframe
{
    public class WireframeException : Exception
    {
        public WireframeException()
        {
        }

        public WireframeException(string message)
            : base(message)
        {
        }

        public WireframeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Lets a serialized instance be rebuilt through Exception's deserialization constructor.
        /// </summary>
        public WireframeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
