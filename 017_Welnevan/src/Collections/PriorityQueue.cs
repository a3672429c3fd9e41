/*
 * A binary min-heap kept in a List: the children of index i sit at 2i+1 and 2i+2. Add sifts the
 * new item up, and Remove moves the last item into the gap and sifts it either way. Peek gives the
 * item the comparer ranks first.
 */
using System.Collections.Generic;

namespace Welnevan.Collections
{
    /// <summary>
    /// A binary min-heap: Peek gives the item the comparer ranks first.
    /// </summary>
    public class PriorityQueue<T>
    {
        private readonly List<T> _heap = new List<T>();
        private readonly IComparer<T> _comparer;

        public PriorityQueue(IComparer<T> comparer)
        {
            // A null comparer falls back to the default comparer for T.
            _comparer = comparer ?? Comparer<T>.Default;
        }

        public int Count => _heap.Count;

        public void Add(T item)
        {
            _heap.Add(item);
            SiftUp(_heap.Count - 1);
        }

        public T Peek()
        {
            if (_heap.Count == 0)
                throw new System.InvalidOperationException("The queue is empty.");
            return _heap[0];
        }

        public bool Remove(T item)
        {
            // IndexOf uses T's default equality, not the comparer, and searches linearly.
            int index = _heap.IndexOf(item);
            if (index < 0)
                return false;
            int last = _heap.Count - 1;
            _heap[index] = _heap[last];
            _heap.RemoveAt(last);
            // Nothing needs repairing when the removed item was the last one. Otherwise the item
            // moved into the gap may belong higher or lower in the heap, so both sifts run.
            if (index < _heap.Count)
            {
                SiftDown(index);
                SiftUp(index);
            }
            return true;
        }

        private void SiftUp(int i)
        {
            while (i > 0)
            {
                // Example: index 5 has parent (5 - 1) / 2 = 2.
                int parent = (i - 1) / 2;
                // An item equal to its parent stays in place, so equal items keep their positions.
                if (_comparer.Compare(_heap[i], _heap[parent]) >= 0)
                    break;
                Swap(i, parent);
                i = parent;
            }
        }

        private void SiftDown(int i)
        {
            while (true)
            {
                int left = 2 * i + 1, right = left + 1, smallest = i;
                // Picks the smaller child, or keeps i when neither child is smaller.
                if (left < _heap.Count && _comparer.Compare(_heap[left], _heap[smallest]) < 0)
                    smallest = left;
                if (right < _heap.Count && _comparer.Compare(_heap[right], _heap[smallest]) < 0)
                    smallest = right;
                if (smallest == i)
                    return;
                Swap(i, smallest);
                i = smallest;
            }
        }

        private void Swap(int a, int b)
        {
            T t = _heap[a];
            _heap[a] = _heap[b];
            _heap[b] = t;
        }
    }
}
