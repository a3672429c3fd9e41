/*
 * A list struct that stores items in an array, doubling the array's size or growing it to the
 * needed size, whichever is larger. Being a value type, each copy has its own count but shares the
 * array, so adds made through one copy do not change another copy's Count. A default instance has
 * no array until the first add, and EnsureCapacity allocates it then.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Welnevan.Collections
{
    /// <summary>
    /// A growable array list kept as a value; the first storage holds cacheSize items.
    /// </summary>
    public struct ExtendableFastList<T> : IEnumerable<T>
    {
        private T[] _items;
        private int _count;

        public ExtendableFastList(int cacheSize)
        {
            // The size is raised to at least 1, so a cacheSize of 0 or less still yields a usable
            // array.
            _items = new T[System.Math.Max(1, cacheSize)];
            _count = 0;
        }

        public int Count => _count;

        public T this[int index]
        {
            get
            {
                // The check is against _count, not the array length, so slots above Count that
                // have been allocated but not filled cannot be read.
                if (index < 0 || index >= _count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return _items[index];
            }
            set
            {
                if (index < 0 || index >= _count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                _items[index] = value;
            }
        }

        public void Add(T item)
        {
            EnsureCapacity(_count + 1);
            _items[_count++] = item;
        }

        public void Add(params T[] items)
        {
            AddArray(items);
        }

        public void AddArray(T[] items)
        {
            // Example: with an array of 4 holding 4 items, adding 10 needs 14. Doubling would give
            // only 8, so the array grows to 14.
            EnsureCapacity(_count + items.Length);
            Array.Copy(items, 0, _items, _count, items.Length);
            _count += items.Length;
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void Clear()
        {
            // Only the count is reset. The array keeps its size and still holds references to the
            // old items.
            _count = 0;
        }

        public T[] ToArray()
        {
            var result = new T[_count];
            // The guard skips the copy when nothing has been added yet, which covers a default
            // instance whose array is still null.
            if (_count > 0)
                Array.Copy(_items, result, _count);
            return result;
        }

        private void EnsureCapacity(int capacity)
        {
            // For a default instance the first array holds at least 4 items.
            if (_items == null)
                _items = new T[System.Math.Max(4, capacity)];
            else if (_items.Length < capacity)
                Array.Resize(ref _items, System.Math.Max(capacity, _items.Length * 2));
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < _count; i++)
                yield return _items[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
