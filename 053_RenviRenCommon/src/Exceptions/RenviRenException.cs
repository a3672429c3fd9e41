/*
 * Defines the root exception type that the other exception classes here derive from; it adds no
 * members beyond constructors forwarding to System.Exception.
 */
namespace RenviRen.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class RenviRenException : Exception
    {
        public RenviRenException()
        {
        }

        public RenviRenException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException.
        /// </summary>
        public RenviRenException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public RenviRenException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
