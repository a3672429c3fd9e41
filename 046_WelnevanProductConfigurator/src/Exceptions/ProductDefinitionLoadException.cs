/*
 * Reports a product that cannot be loaded; the inner exception is optional and defaults to null.
 */
namespace Welnevan.ProductConfigurator.Exceptions
{
    public class ProductDefinitionLoadException : System.Exception
    {
        public ProductDefinitionLoadException(string name, System.Exception innerException = null)
            : base(string.Format("Product < {0} > cannot be loaded!", name), innerException)
        {
        }
    }
}
