/*
 * Writes a primitive held as object into a node under a key, through a key-value serializer
 * context over the same TNode. It is the write counterpart of the typeless lookup helper.
 */
using Welnevan.ModelMapping;

namespace Welnevan.ModelMapping.Data
{
    public interface ITypelessSerializationHelper<in TContext, in TNode> 
        where TContext : IKeyValueSerializerContext<TContext, TNode>
        where TNode : class
    {
        void StorePrimitive(
            TContext            ctx,
            object              typelessSource,
            TNode               destination,
            string              key
        );
    }
}
