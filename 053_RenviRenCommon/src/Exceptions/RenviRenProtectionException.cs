/*
 * Declares an exception type under RenviRenException that adds no fields or behaviour, so catch
 * blocks can tell it apart only by its type and message.
 */
namespace RenviRen.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Pairs with the SerializationInfo constructor for runtime serialization.
    /// </summary>
    [Serializable]
    public class RenviRenProtectionException : RenviRenException
    {
        public RenviRenProtectionException()
        {
        }

        public RenviRenProtectionException(string message)
            : base(message)
        {
        }

        public RenviRenProtectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public RenviRenProtectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
