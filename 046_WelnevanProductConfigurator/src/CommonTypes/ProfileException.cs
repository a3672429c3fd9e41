/*
 * Exception type whose constructor passes a message and optional inner exception straight to
 * Exception.
 */
using System;

namespace Welnevan.ProductConfigurator.CommonTypes
{
    public class ProfileException : Exception
    {
        public ProfileException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
}
