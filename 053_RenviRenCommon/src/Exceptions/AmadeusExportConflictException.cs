/*
 * Declares an exception type deriving from RenviRenException, so handlers that catch that base
 * type also receive it; each constructor only forwards its arguments to the matching base
 * constructor.
 */
namespace RenviRen.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class AmadeusExportConflictException : RenviRenException
    {
        public AmadeusExportConflictException()
        {
        }

        public AmadeusExportConflictException(string message)
            : base(message)
        {
        }

        public AmadeusExportConflictException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data.
        /// </summary>
        public AmadeusExportConflictException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
