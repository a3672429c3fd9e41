using System.Collections.Generic;
using System.Linq;

using Welnevan.Collections;
using Welnevan.Utils;

namespace Welnevan.ProductModeling
{
    /// <summary>
    /// This class actually performs the duplication of objects.
    /// Its main purpose is to eliminate possible endless recursion resulting from circular dependencies.
    /// </summary>
    public class DuplicationContext : ObjectContainer, IProductContext, IKnowsLibrary
    {
        /// <summary>
        /// Persists the mapping of a result to its originiator.
        /// This is used to eliminate circular dependencies.
        /// </summary>
        private readonly Dictionary<object, object> _store = new Dictionary<object, object>(new ReferenceEqualityComparer());

        /// <summary>
        /// Gets the <see cref="ProductModeling.CreationContext"/> where this duplication was taking place.
        /// </summary>
        public ICreationContext CreationContext { get; }

        /// <summary>
        /// Singletons of the current container, remembering definition.
        /// </summary>
        public SingletonContainer Settings { get; } = new SingletonContainer();

        /// <summary>
        /// Indicates that all products requested to be duplicated, even if they are promised not to be modified
        /// (e.g. they do not result from creators).
        /// </summary>
        public bool ForceDeepCopy { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DuplicationContext"/> class.
        /// </summary>
        public DuplicationContext(ILibrary library = null, IObjectContainer parentContainer = null,
            ICreationContext creationContext = null)
            : base(library, parentContainer)
        {
            // Kept as given; it may be null when the copy is made outside any creation, as
            // DuplicateSingle does by default.
            CreationContext = creationContext;
            // Without a library the shared default settings are used; with one, the library's
            // settings are cloned so changes made through this context do not reach the library.
            CreationSettings = Library?.CreationSettings.Clone() ?? Welnevan.ProductModeling.CreationSettings.Default;
        }

        /// <summary>
        /// Indicates whether the passed object contains no mutable components, so that the original can be
        /// returned instead of a duplicate.
        /// </summary>
        private static bool IsTrivialDuplicatable<T>(T obj)
        {
            // Boxed value types and strings are returned as they are, so they never take a slot in
            // the store and never reach IDuplicatable.Duplicate.
            return obj == null
                || obj is System.ValueType
                || obj is string;
        }

        /// <summary>
        /// Tries to find a clone for the specified object. If no clone was found, then null will be returned.
        /// </summary>
        public T TryFindClone<T>(T original) where T : class
        {
            object possibleClone;
            // Lookup is by reference, so two equal but distinct originals each map to their own
            // clone.
            if (_store.TryGetValue(original, out possibleClone))
            {
                return (T)possibleClone;
            }
            return null;
        }

        /// <summary>
        /// Returns an already seen clone of the specified object. If no clone was seen yet, then an exception will
        /// be thrown.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">No clone was seen of the specified object
        /// yet.</exception>
        public T FindClone<T>(T original)
        {
            object possibleClone;
            // Throws rather than returning null, so a caller that expects the original to have
            // been copied earlier fails at this point.
            if (!_store.TryGetValue(original, out possibleClone))
                throw new System.InvalidOperationException(string.Format("Could not find duplicate for {0}!", original));
            return (T)possibleClone;
        }

        /// <summary>
        /// Returns all currently known clones in the same order as the specified objects.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">No clone was seen of one of the specified objects
        /// yet.</exception>
        public IEnumerable<T> FindAllClones<T>(IEnumerable<T> original)
        {
            // Lazy: nothing is looked up and nothing throws until the sequence is enumerated, and
            // a clone stored after this call is still found.
            return original.Select(FindClone);
        }

        /// <summary>
        /// Generic duplication method for <see cref="IDuplicatable"/> objects. Subclasses might override this
        /// to perform additional tasks after the duplication has been performed.
        /// </summary>
        public virtual T Duplicate<T>(T obj)
        {
            // A null obj ends here, so the store below never receives a null key.
            if (IsTrivialDuplicatable(obj))
                return obj;

            // if there are circular references, this part of the method takes care of them by only
            // calling Duplicate() on a certain object once and only returning the results afterwards.
            object duplicate;
            // Each original is copied once per context; a second reference to it, including a
            // cycle back to it, gets the same clone.
            if (!_store.TryGetValue(obj, out duplicate))
            {
                var duplicatable = obj as IDuplicatable;
                // Objects that are not IDuplicatable map to themselves, so they are shared with
                // the copy and not copied.
                duplicate = duplicatable?.Duplicate(this) ?? obj;
                // This is stored only after Duplicate(this) returns. An IDuplicatable that refers
                // back to itself through a cycle should call StoreClone on its new instance before
                // duplicating its members, or the cycle will recurse again.
                _store[obj] = duplicate;
            }
            return (T)duplicate;
        }

        /// <summary>
        /// Duplicates a single object, not taking other objects in the graph into account.
        /// </summary>
        public static T DuplicateSingle<T>(T obj, ICreationContext creationContext = null)
        {
            // A fresh context with no library and an empty store, so nothing is shared with any
            // other duplication in progress.
            return new DuplicationContext(creationContext: creationContext).Duplicate(obj);
        }

        /// <summary>
        /// Specific duplication method for array duplication.
        /// </summary>
        public T[] Duplicate<T>(T[] array)
        {
            if (array == null)
            {
                return null;
            }

            // Returns the clone made earlier for this same array, so an array referenced twice
            // stays one shared array in the copy.
            if (_store.TryGetValue(array, out object possibleClone))
                return (T[])possibleClone;

            var duplicate = new T[array.Length];
            for (var i = 0; i < array.Length; i++)
            {
                // Elements go through the generic overload; for an element typed object the static
                // type is object, so nested arrays or lists are handled as IDuplicatable or kept
                // as they are, not by the collection overloads.
                duplicate[i] = Duplicate(array[i]);
            }
            // Registered only after all elements are copied; an element that refers back to this
            // array creates a second copy instead of reusing this one.
            _store[array] = duplicate;
            return duplicate;
        }

        /// <summary>
        /// Specific duplication method for hash set duplication.
        /// </summary>
        public HashSet<T> Duplicate<T>(HashSet<T> set)
        {
            if (set == null)
            {
                return null;
            }

            if (_store.TryGetValue(set, out object possibleClone))
                return (HashSet<T>)possibleClone;

            // Keeps the original's comparer. The set is given its capacity up front using
            // set.Count with no element copies, which avoids growing it during UnionWith.
            var duplicate = new HashSet<T>(new FakeCollection<T>(set.Count), set.Comparer);
            // Copied elements that the comparer treats as equal collapse, so the copy can end up
            // with fewer items than the original.
            duplicate.UnionWith(set.Select(Duplicate));
            _store[set] = duplicate;
            return duplicate;
        }

        /// <summary>
        /// Specific duplication method for list duplication.
        /// </summary>
        public List<T> Duplicate<T>(List<T> list)
        {
            if (list == null)
            {
                return null;
            }

            if (_store.TryGetValue(list, out object possibleClone))
                return (List<T>)possibleClone;

            var duplicate = new List<T>(list.Count);
            duplicate.AddRange(list.Select(Duplicate));
            // As with arrays, the list is registered only after its items are copied.
            _store[list] = duplicate;
            return duplicate;
        }

        /// <summary>
        /// Specific duplication method for list duplication.
        /// </summary>
        public IList<T> Duplicate<T>(IList<T> list)
        {
            switch (list)
            {
                case List<T> l:
                    return Duplicate(l);
                case T[] a:
                    return Duplicate(a);
            }
            // Other IList implementations must implement IDuplicatable themselves; otherwise the
            // same instance comes back uncopied.
            return (IList<T>)Duplicate<object>(list);
        }

        /// <summary>
        /// Specific duplication method for dictionary duplication.
        /// </summary>
        public Dictionary<TKey, TValue> Duplicate<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
        {
            if (dictionary == null)
            {
                return null;
            }

            if (_store.TryGetValue(dictionary, out object possibleClone))
                return (Dictionary<TKey, TValue>)possibleClone;

            // Keeps the comparer, so key lookups in the copy behave like the original.
            var duplicate = new Dictionary<TKey, TValue>(dictionary.Count, dictionary.Comparer);
            foreach (var pair in dictionary)
            {
                var key = Duplicate(pair.Key);
                var value = Duplicate(pair.Value);
                // The indexer, not Add, so two keys whose copies compare equal overwrite each
                // other rather than throw.
                duplicate[key] = value;
            }
            _store[dictionary] = duplicate;
            return duplicate;
        }

        /// <summary>
        /// Specific duplication method for dictionary duplication.
        /// </summary>
        public SortedDictionary<TKey, TValue> Duplicate<TKey, TValue>(SortedDictionary<TKey, TValue> dictionary)
        {
            if (dictionary == null)
            {
                return null;
            }

            if (_store.TryGetValue(dictionary, out object possibleClone))
                return (SortedDictionary<TKey, TValue>)possibleClone;

            var duplicate = new SortedDictionary<TKey, TValue>(dictionary.Comparer);
            foreach (var pair in dictionary)
            {
                var key = Duplicate(pair.Key);
                var value = Duplicate(pair.Value);
                duplicate[key] = value;
            }
            _store[dictionary] = duplicate;
            return duplicate;
        }

        /// <summary>
        /// Specific duplication method for dictionary duplication.
        /// </summary>
        public IDictionary<TKey, TValue> Duplicate<TKey, TValue>(IDictionary<TKey, TValue> dictionary)
        {
            switch (dictionary)
            {
                case Dictionary<TKey, TValue> d:
                    return Duplicate(d);
                case SortedDictionary<TKey, TValue> s:
                    return Duplicate(s);
            }
            // As for IList: a custom IDictionary is copied only if it is IDuplicatable, otherwise
            // it is shared.
            return (IDictionary<TKey, TValue>)Duplicate<object>(dictionary);
        }

        /// <summary>
        /// Stores a clone of the specified object so it can later be re-used.
        /// </summary>
        public virtual void StoreClone(object original, object clone)
        {
            // Overwrites any clone already recorded for this original; later Duplicate calls for
            // it return this clone.
            _store[original] = clone;
        }

        /// <summary>
        /// temporary/legacy accessor that returns value from current library (or default).
        /// </summary>
        public CreationSettings CreationSettings { get; set; }
    }
}
