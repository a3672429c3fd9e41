/*
 * Contract for an object that exposes a ProductLibrary, can change a named parameter's value and
 * can update the product.
 */
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.GUI
{
    public interface IProductUpdateManager
    {
        ProductLibrary Library { get; }
        
        void UpdateProduct();
        void ChangeParameter(NamedParameterIndex idx, object value);
    }
}
