/*
 * A list held in one array whose size is fixed when the list is created. Add fills the next slot,
 * and Count marks how many slots hold items.
 */
using System.Collections;
using System.Collections.Generic;

namespace Welnevan.Collections
{
    /// <summary>
    /// A list of at most the capacity given when it is made, held in one array that never grows.
    /// </summary>
    public class LimitedFastList<T> : IEnumerable<T>
    {
        private readonly T[] _items;

        public LimitedFastList(int capacity)
        {
            // The array never grows, so an Add beyond this capacity throws
            // IndexOutOfRangeException from the array.
            _items = new T[capacity];
        }

        public int Count { get; private set; }

        public T this[int index]
        {
            // The index is checked against the array's length, not against Count.
            get { return _items[index]; }
        }

        public void Add(T item)
        {
            _items[Count++] = item;
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
        }

        public T[] ToArray()
        {
            var result = new T[Count];
            // Copies only the first Count items, so unused slots stay out of the result.
            System.Array.Copy(_items, result, Count);
            return result;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return _items[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
