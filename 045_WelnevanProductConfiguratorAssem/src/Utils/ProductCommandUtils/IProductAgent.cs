/*
 * Defines which products a command refreshes, and the agent that converts between root products
 * and untyped owner objects. The agent also reports parameter changes and updates, can wrap
 * product commands, and says whether error dialogs are shown.
 */
using Welnevan.Commands;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils
{
    /// <summary>
    /// None has the same value as DoNotUpdate, so the two compare equal and a switch cannot use
    /// both as case labels.
    /// </summary>
    public enum ProductUpdateSettings
    {
        DoNotUpdate,
        UpdateRootProducts,
        UpdateChangedProducts,

        // The name the RenviRen sash division uses.
        None = DoNotUpdate
    }

    public interface IProductAgent
    {
        /// <summary>
        /// These conversions are meant as inverses: a root product maps to an owner, and the owner
        /// maps back to the product and its root parameters.
        /// </summary>
        object RootProduct2ProductOwner(ProductInstance rootProduct);
        ProductInstance ProductOwner2RootProduct(object productOwner);
        ParameterInstanceCollection ProductOwner2RootParameters(object productOwner);
        void NotifyProductParameterChanged(ProductReference productReference);
        void NotifyProductUpdated(ProductReference productReference);
        Command ExtendProductUpdateCommand(ProductCommand command);
        bool ShowErrorMessageDialog { get;}
    }
}
