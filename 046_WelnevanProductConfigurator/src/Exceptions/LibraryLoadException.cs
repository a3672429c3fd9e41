/*
 * Exception naming a library that cannot be loaded, wrapping the underlying cause.
 */
using System;

namespace Welnevan.ProductConfigurator.Exceptions
{
    public class LibraryLoadException : System.Exception
    {
        public LibraryLoadException(string name, Exception innerException)
            : base(string.Format("Cannot load library < {0} >", name), innerException)
        {
        }
    }
}
