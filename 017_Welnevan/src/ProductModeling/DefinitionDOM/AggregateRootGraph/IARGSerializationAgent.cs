/*
 * Loads, saves and deletes repository proxies per aggregate type for a write-only aggregate root
 * graph. Init takes a root directory and a delegate that rebuilds a reference between aggregate
 * roots from a definition and a string.
 */
namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph
{
    public interface IARGSerializationAgent
    {
        AggregateRootGraph Graph { set; }

        Welnevan.Serialization.Proxies.ARGRepositoryProxy LoadProxy(System.Type aggregateType); 
        
        void SaveProxy(System.Type aggregateType);

        bool DeleteProxy(System.Type aggregateType);

        void Init(
            string rootDirectory,
            System.Func<ProductComponentDefinition /*aggregateRootDefinition*/ , string /*safeOpRepr*/ , SafeOperations.IReferenceBetweenAggregateRoots> restoreJsonReferenceFromString
        );
    }
}
