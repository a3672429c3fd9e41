/*
 * Holds the custom deserialization context and last change message that
 * FileCollectionRepositoryBase sets and exposes to subclasses.
 */
namespace Welnevan.ModelMapping.Data
{
    using Welnevan.ProductModeling;
    using Welnevan.ProductModeling.Data;

    internal class HackyClass
    {
        public IProductContext _customContextForXMLDeserialization;
        public RepositoryChangedMessage _msg;
    }
}
