/*
 * Reads a primitive from a node by key when its type is known only as a run-time Type, and returns
 * it boxed as object. The context must be a key-value deserializer context over the same TNode.
 */
using System;
using Welnevan.ModelMapping;

namespace Welnevan.ModelMapping.Data
{
    public interface ITypelessDeserializationHelper<in TContext, in TNode> 
        where TContext : IKeyValueDeserializerContext<TContext, TNode>
        where TNode : class
    {
        object LookupPrimitive(
            TContext            ctx,
            Type                type,
            TNode               node,
            string              key
        );
    }
}
