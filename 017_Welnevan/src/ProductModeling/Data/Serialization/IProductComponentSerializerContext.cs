/*
 * A serialization context for product component definitions. It adds the repository operation
 * under way and an EntityId for renamed entities to the key-value serializer context.
 */
using Welnevan.ModelMapping.Data;
using Welnevan.ModelMapping;

namespace Welnevan.ProductModeling.Data.Serialization
{
    public interface IProductComponentSerializerContext<in TDerivedContext, in TNode>
    : IKeyValueSerializerContext<TDerivedContext, TNode>, IMappingContext<TDerivedContext>, IProductComponentSerializaionContextBase
        where TDerivedContext : IKeyValueSerializerContext<TDerivedContext, TNode>
        where TNode : class
    {
        RepositoryChangeInfo AggregateOperationUnderProgress { get; }

        EntityId OriginalIdIfRenamed { get; }
    }
}
