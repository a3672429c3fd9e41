/*
 * Switches BasicObjectCache to concurrent dictionaries, both for the map from type to bucket and
 * for each bucket's entries, by overriding the factory methods the base class calls. Buckets are
 * created atomically per type through GetOrAdd. The two bulk bucket operations take a per-bucket
 * lock, so they do not interleave with each other.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Welnevan.ProductModeling.Utils
{
    /// <summary>
    /// An ObjectCache implementation built upon ConcurrentDictionary.
    /// 
    /// Neither the ObjectCache nor the per-type ObjectBuckets are locked 
    /// because the underlying ConcurrentDictionaries are thread safe.
    /// </summary>
    public class ConcurrentObjectCache : BasicObjectCache
    {
        protected override IDictionary<Type, BasicObjectCache.Bucket> CreateDictionary()
        {
            return new ConcurrentDictionary<Type, BasicObjectCache.Bucket>();
        }

        protected override BasicObjectCache.Bucket GetOrCreateBucket(Type type)
        {
            // Under contention GetOrAdd may run the factory more than once, but only one bucket is
            // stored and returned for each type.
            return Buckets.GetOrAdd(type, t => new ConcurrentBucket(t));
        }

        /// <summary>
        /// The cast holds because CreateDictionary produced _buckets.
        /// </summary>
        protected ConcurrentDictionary<Type, BasicObjectCache.Bucket> Buckets { get { return (ConcurrentDictionary<Type, BasicObjectCache.Bucket>)_buckets; } }

        protected class ConcurrentBucket : BasicObjectCache.Bucket
        {
            /// <summary>
            /// Guards only RemoveAllVariantsOf and Clear; single-entry operations rely on the
            /// concurrent dictionary alone.
            /// </summary>
            private readonly object _syncRoot = new object();
            protected override IDictionary<BasicObjectCache.Key, object> CreateDictionary() 
            {
                return new ConcurrentDictionary<BasicObjectCache.Key, object>();
            }
            protected ConcurrentDictionary<BasicObjectCache.Key, object> Entries { get { return (ConcurrentDictionary<BasicObjectCache.Key, object>)_entries; } }

            public ConcurrentBucket(Type type) : base(type) { }

            public override void RemoveAllVariantsOf(string id, bool disposeContent) 
            {
                lock(_syncRoot) 
                {
                    base.RemoveAllVariantsOf(id, disposeContent);
                }
            }

            public override void Clear(bool disposeContent)
            {
                lock (_syncRoot)
                {
                    base.Clear(disposeContent);
                }
            }
        }
    }
}
