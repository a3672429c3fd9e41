namespace Welnevan.ProductConfigurator.Exceptions
{
    /// <summary>
    /// A saved product refers to a product definition that the current library does not hold; the
    /// message names the library the file was saved with.
    /// </summary>
    public class InvalidLibraryException : System.Exception
    {
        public InvalidLibraryException(string name)
            : base(string.Format("The products were made with library < {0} >, which is not the current library", name))
        {
        }
    }
}
