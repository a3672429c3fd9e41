/*
 * Declares an exception derived from WireframeException, so a handler catching that base type also
 * receives it; every constructor just passes its arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Welnevan.Wireframe
{
    public class DetachedElementCannotBeChangedException : WireframeException
    {
        public DetachedElementCannotBeChangedException()
        {
        }

        public DetachedElementCannotBeChangedException(string message)
            : base(message)
        {
        }

        public DetachedElementCannotBeChangedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor; the base restores the stored message and inner exception.
        /// </summary>
        public DetachedElementCannotBeChangedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
