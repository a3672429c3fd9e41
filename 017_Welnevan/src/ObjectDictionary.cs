/*
 * Wraps a Dictionary keyed by case-sensitive strings. Its indexer returns null for a missing name
 * instead of throwing, and its singleton helpers key each value by the full name of the type
 * argument.
 */
using System.Collections;
using System.Collections.Generic;

namespace Welnevan
{
    /// <summary>
    /// Named values attached to an object or a context. A missing name reads as null; singletons
    /// are stored under their type's full name.
    /// </summary>
    public class ObjectDictionary : ICollection, IEnumerable<KeyValuePair<string, object>>
    {
        private Dictionary<string, object> _data = new Dictionary<string, object>();

        public object this[string key]
        {
            get
            {
                object value;
                // A missing key leaves value at null, so a missing name and a stored null read
                // alike.
                _data.TryGetValue(key, out value);
                return value;
            }
            set { _data[key] = value; }
        }

        public IEnumerable<string> Keys => _data.Keys;

        public IEnumerable<object> Values => _data.Values;

        public int Count => _data.Count;

        public bool ContainsKey(string key) => _data.ContainsKey(key);

        public bool TryGetValue(string key, out object value) => _data.TryGetValue(key, out value);

        public bool Remove(string key) => _data.Remove(key);

        public void Clear() => _data.Clear();

        public void SetSingleton<T>(T value)
        {
            // The key comes from T, not from the value's runtime type, so a value set with
            // SetSingleton<Base> is read back only with GetSingleton<Base>.
            _data[typeof(T).FullName] = value;
        }

        public T GetSingleton<T>()
        {
            // For a value-type T with nothing stored, unboxing null throws NullReferenceException;
            // a reference-type T just gets null.
            return (T)this[typeof(T).FullName];
        }

        bool ICollection.IsSynchronized => false;

        object ICollection.SyncRoot => ((ICollection)_data).SyncRoot;

        void ICollection.CopyTo(System.Array array, int index) => ((ICollection)_data).CopyTo(array, index);

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _data.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
