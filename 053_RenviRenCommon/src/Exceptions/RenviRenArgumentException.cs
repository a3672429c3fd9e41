/*
 * Declares an argument-error exception under RenviRenException rather than
 * System.ArgumentException, so catch blocks for ArgumentException do not see it while
 * RenviRenException handlers do.
 */
namespace RenviRen.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class RenviRenArgumentException : RenviRenException
    {
        /// <summary>
        /// Leaves the message to the default text that Exception supplies.
        /// </summary>
        public RenviRenArgumentException()
        {
        }

        public RenviRenArgumentException(string message)
            : base(message)
        {
        }

        public RenviRenArgumentException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public RenviRenArgumentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
