using Welnevan.Commands;

namespace RenviRen.Structure.Templates
{
    /// <summary>
    /// Schnittstelle zur Beschreibung der generischen Erzeugung einer template-basierten ElectricNetwork.
    /// </summary>
    public interface ITemplateDefinition
    {
        /// <summary>
        /// The given command processor receives the changes made while the product is being
        /// created.
        /// </summary>
        TemplateProduct CreateTemplateProduct(ICommandProcessor commandProcessor);
    }
}
