/*
 * An exception type derived from ApplicationException that adds no state of its own; each
 * constructor hands its arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Welnevan.ParametricBlocks
{
    public class InvalidSynchronizedParameterException : System.ApplicationException
    {
        public InvalidSynchronizedParameterException() { }
        public InvalidSynchronizedParameterException(string message) : base(message) { }
        public InvalidSynchronizedParameterException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Rebuilds the exception from serialized data, leaving the restoration of the message and
        /// inner exception to the base class.
        /// </summary>
        public InvalidSynchronizedParameterException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
