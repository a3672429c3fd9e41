using System;
using System.Collections;
using System.Collections.Generic;

namespace Welnevan.Collections
{
    /// <summary>
    /// An empty collection that reports a given Count: handed to a collection constructor, it sets
    /// the initial capacity without adding items.
    /// </summary>
    public class FakeCollection<T> : ICollection<T>
    {
        public FakeCollection(int count)
        {
            Count = count;
        }

        public int Count { get; }

        public bool IsReadOnly => true;

        public void Add(T item) => throw new NotSupportedException();

        public void Clear() => throw new NotSupportedException();

        public bool Contains(T item) => false;

        public void CopyTo(T[] array, int arrayIndex)
        {
        }

        public bool Remove(T item) => throw new NotSupportedException();

        public IEnumerator<T> GetEnumerator()
        {
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
