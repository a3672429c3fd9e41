/*
 * Exception types for failures while creating or updating a product. Each records the product
 * definition, and the product instance when one is given, and passes the definition name to
 * ScriptExecuteException. ProductUpdateException and ProductCreationException add nothing but
 * their type and forward to these constructors.
 */
using Welnevan.RubyScripting;

namespace Welnevan.ProductConfigurator.Exceptions
{

    public class ProductExecutionException : ScriptExecuteException
    {
        public ProductDefinition ProductDefinition { get; private set; }
        public ProductInstance Product { get; private set; }

        /// <summary>
        /// productDefinition must not be null, since its Name is read in the base call; Product
        /// stays null with this constructor.
        /// </summary>
        public ProductExecutionException(ProductDefinition productDefinition, System.Exception innerException = null)
            : base(innerException, productDefinition.Name)
        {
            ProductDefinition = productDefinition;
        }

        /// <summary>
        /// Both product and product.Definition must be non-null, because the definition name is
        /// read in the base call.
        /// </summary>
        public ProductExecutionException(ProductInstance product, System.Exception innerException = null)
            : base(innerException, product.Definition.Name)
        {
            ProductDefinition = product.Definition;
            Product = product;
        }
    }

    public class ProductUpdateException : ProductExecutionException
    {
        public ProductUpdateException(ProductDefinition ProductDefinition, System.Exception innerException = null)
            : base(ProductDefinition, innerException)
        {
        }
        
        public ProductUpdateException(ProductInstance product, System.Exception innerException = null)
            : base(product, innerException)
        {
        }
    }

    public class ProductCreationException : ProductExecutionException
    {
        public ProductCreationException(ProductDefinition ProductDefinition, System.Exception innerException = null)
            : base(ProductDefinition, innerException)
        {
        }

        public ProductCreationException(ProductInstance product, System.Exception innerException = null)
            : base(product, innerException)
        {
        }
    }
}
