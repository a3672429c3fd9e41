/*
 * Declares the write side of a key-value mapping: a context that stores primitives, composite
 * objects, collections and blobs into a node of type TNode under a key. The self-referencing
 * constraint on TDerivedContext lets each implementation name its own concrete type through
 * IMappingContext.
 */
using System.Collections.Generic;
using Welnevan.ModelMapping;

namespace Welnevan.ModelMapping.Data
{
    public interface IKeyValueSerializerContext<in TDerivedContext, in TNode>
        : IMappingContext<TDerivedContext>
        where TDerivedContext : IKeyValueSerializerContext<TDerivedContext, TNode>
        where TNode : class
    {
        void            StorePrimitive                          <T>
            (
                T source,
                TNode destination,
                string key
            );

        void            StoreComposite                          <T>
            (T source, TNode destination, string key);

        /// <summary>
        /// Only reference-type items are accepted here, and both the child key and the per-item key
        /// resolver are optional, defaulting to null.
        /// </summary>
        void            StoreCollectionOfCompositeObjects<T>
            (
                IEnumerable<T> collection,
                TNode destination,
                string keyIfAddingAsChild = null,
                System.Func<T, string> itemKeyResolver = null
            )
            where T : class;
        
        /// <summary>
        /// Unlike the composite variant, items here may be value types, and the optional delegate
        /// gives a name hint instead of a key.
        /// </summary>
        void            StoreCollectionOfPrimitiveObjects<T>
            (
                IEnumerable<T>  collection,
                TNode           destination,
                string          keyIfAddingAsChild      = null,
                System.Func<T, string> itemNameHintIfNecessary = null
            );
        
        /// <summary>
        /// Takes the value as object, for callers that know its type only at run time.
        /// </summary>
        void            StorePrimitiveTypeless(
            object              typelessSource,
            TNode               destination,
            string              key
        );

        void            StoreBlob<T>(
            T                   data,
            TNode               destination,
            string              key = null)
            ;
    }
}
