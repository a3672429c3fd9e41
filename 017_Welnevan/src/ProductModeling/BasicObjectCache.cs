/*
 * Caches objects on two levels: a dictionary from Type to Bucket, and inside each bucket a
 * dictionary from Key to the cached value, where a Key is an id matched case-insensitively plus a
 * parameters object. Each level has its own lock: _buckets for finding or creating a bucket, and
 * each bucket's _entries for its contents. Every lookup holds the outer lock only long enough to
 * get the bucket and then works under the bucket's own lock, so the two are never held together.
 * Only StoreObject creates buckets, so reads and removals on a type never stored do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductModeling.Utils;

namespace Welnevan.ProductModeling
{
    /// <summary>
    /// The object cache: one bucket per type, holding objects by id (case-insensitive) and
    /// parameters. A lookup that misses gives null; stores, hits and misses go to the stats.
    /// </summary>
    public class BasicObjectCache : IObjectCache
    {
        protected readonly IDictionary<Type, Bucket> _buckets;

        /// <summary>
        /// Stats is given this cache, and Library stays null until Init is called.
        /// </summary>
        public BasicObjectCache()
        {
            _buckets = CreateDictionary();
            Stats = new CacheStats(this);
        }

        public ILibrary Library { get; private set; }

        public IObjectContainer ParentContainer => null;

        public CacheStats Stats { get; }

        public void Init(ILibrary library)
        {
            Library = library;
        }

        protected virtual IDictionary<Type, Bucket> CreateDictionary()
        {
            return new Dictionary<Type, Bucket>();
        }

        protected virtual Bucket GetOrCreateBucket(Type type)
        {
            lock (_buckets)
            {
                Bucket bucket;
                // The bucket is created under the same lock as the lookup, so two threads storing
                // the first object of a type get the same bucket.
                if (!_buckets.TryGetValue(type, out bucket))
                    _buckets[type] = bucket = new Bucket(type);
                return bucket;
            }
        }

        private Bucket TryGetBucket(Type type)
        {
            Bucket bucket;
            lock (_buckets)
                return _buckets.TryGetValue(type, out bucket) ? bucket : null;
        }

        public object GetObject(Type type, string id, object parameters = null, ICreationContext creationContext = null)
        {
            var key = new Key(id, parameters);
            object result = TryGetBucket(type)?.Get(key);
            // A hit is any non-null result, so a stored null counts as a miss.
            Stats.Notify(result != null ? CacheUsageEntryType.Hit : CacheUsageEntryType.Miss, type, key, result);
            return result;
        }

        public void StoreObject(Type type, object obj, string id, object parameters = null)
        {
            var key = new Key(id, parameters);
            GetOrCreateBucket(type).Store(key, obj);
            Stats.Notify(CacheUsageEntryType.Store, type, key, obj);
        }

        public bool RemoveObject(Type type, string id, object parameters = null)
        {
            return TryGetBucket(type)?.Remove(new Key(id, parameters)) ?? false;
        }

        public void RemoveAllVariantsOf(Type type, string id, bool dispose = false)
        {
            TryGetBucket(type)?.RemoveAllVariantsOf(id, dispose);
        }

        public void Clear(bool disposeContent = false)
        {
            Bucket[] buckets;
            // The buckets are copied under the outer lock and cleared outside it, so each bucket's
            // lock is taken without the outer one held.
            lock (_buckets)
                buckets = _buckets.Values.ToArray();
            foreach (var bucket in buckets)
                bucket.Clear(disposeContent);
        }

        public void ObjectIdChanged(IObjectManager manager, object obj, string prevId)
        {
            // The new id is read from the manager after the change, and every entry under prevId
            // in the bucket of the manager's type moves, whichever object it holds.
            TryGetBucket(manager.ObjectType)?.ChangeId(prevId, manager.GetObjectId(obj));
        }

        /// <summary>
        /// What an object is cached under besides its type.
        /// </summary>
        public struct Key : IEquatable<Key>, IDuplicatable
        {
            public Key(string id, object parameters)
            {
                Id = id;
                Parameters = parameters;
            }

            public string Id { get; }

            public object Parameters { get; }

            public bool Equals(Key other)
            {
                // Parameters are compared with the static object.Equals: two nulls match, and
                // otherwise the parameters' own Equals decides, so distinct parameter objects
                // match only if they define value equality. Key("Door", null) equals Key("DOOR",
                // null).
                return string.Equals(Id, other.Id, StringComparison.OrdinalIgnoreCase) && Equals(Parameters, other.Parameters);
            }

            public override bool Equals(object obj) => obj is Key && Equals((Key)obj);

            public override int GetHashCode()
            {
                // The id is hashed with the same case-insensitive comparer that Equals uses, so
                // keys that differ only in case get the same hash.
                return HashCodeUtil.Combine(Id == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Id), Parameters == null ? 0 : Parameters.GetHashCode());
            }

            /// <summary>
            /// Only the parameters are duplicated through the context; the id string is kept.
            /// </summary>
            public object Duplicate(DuplicationContext ctx) => new Key(Id, ctx.Duplicate(Parameters));

            public override string ToString() => string.Format("{0} {1}", Id, Parameters);
        }

        /// <summary>
        /// The cached objects of one type.
        /// </summary>
        public class Bucket
        {
            protected readonly IDictionary<Key, object> _entries;

            public Bucket(Type type)
            {
                Type = type;
                _entries = CreateDictionary();
            }

            public Type Type { get; }

            protected virtual IDictionary<Key, object> CreateDictionary()
            {
                return new Dictionary<Key, object>();
            }

            public object Get(Key key)
            {
                object value;
                lock (_entries)
                    return _entries.TryGetValue(key, out value) ? value : null;
            }

            public void Store(Key key, object value)
            {
                lock (_entries)
                    _entries[key] = value;
            }

            public bool Remove(Key key)
            {
                lock (_entries)
                    return _entries.Remove(key);
            }

            public virtual void RemoveAllVariantsOf(string id, bool disposeContent)
            {
                lock (_entries)
                {
                    // The matching keys are copied with ToArray first, because removing from the
                    // dictionary while enumerating its Keys would throw; with disposeContent, each
                    // value is disposed before its entry is removed.
                    foreach (var key in _entries.Keys.Where(k => string.Equals(k.Id, id, StringComparison.OrdinalIgnoreCase)).ToArray())
                    {
                        if (disposeContent)
                            (_entries[key] as IDisposable)?.Dispose();
                        _entries.Remove(key);
                    }
                }
            }

            public virtual void Clear(bool disposeContent)
            {
                lock (_entries)
                {
                    if (disposeContent)
                    {
                        foreach (var value in _entries.Values.OfType<IDisposable>())
                            value.Dispose();
                    }
                    _entries.Clear();
                }
            }

            public void ChangeId(string prevId, string newId)
            {
                lock (_entries)
                {
                    foreach (var key in _entries.Keys.Where(k => string.Equals(k.Id, prevId, StringComparison.OrdinalIgnoreCase)).ToArray())
                    {
                        object value = _entries[key];
                        _entries.Remove(key);
                        // Each variant keeps its parameters under the new id, so entries ("a", P1)
                        // and ("A", P2) become (newId, P1) and (newId, P2); an existing entry with
                        // the new id and the same parameters is overwritten.
                        _entries[new Key(newId, key.Parameters)] = value;
                    }
                }
            }
        }
    }
}
