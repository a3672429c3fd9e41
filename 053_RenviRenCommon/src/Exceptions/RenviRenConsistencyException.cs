namespace RenviRen.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Derives from RenviRenException rather than Exception, so handlers for the common base type
    /// also catch it.
    /// </summary>
    [Serializable]
    public class RenviRenConsistencyException : RenviRenException
    {
        public RenviRenConsistencyException()
        {
        }

        public RenviRenConsistencyException(string message)
            : base(message)
        {
        }

        public RenviRenConsistencyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public RenviRenConsistencyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
