using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Collections
{
    /// <summary>
    /// A map from vectors to values in which keys that are equal under the comparer (every
    /// coordinate within its epsilon) are one key. Keys are bucketed on a grid of epsilon-sized
    /// cells, so a lookup only compares the keys of the neighbouring cells.
    /// </summary>
    public class VectorMap<TVector, TValue> where TVector : IVector
    {
        private readonly ApproximateComparer _apx;
        private readonly Dictionary<CellKey, List<KeyValuePair<TVector, TValue>>> _cells = new Dictionary<CellKey, List<KeyValuePair<TVector, TValue>>>();

        public VectorMap(ApproximateComparer apx)
        {
            _apx = apx;
        }

        public int Count => _cells.Values.Sum(cell => cell.Count);

        public IEnumerable<TVector> Keys => _cells.Values.SelectMany(cell => cell).Select(pair => pair.Key);

        public IEnumerable<TValue> Values => _cells.Values.SelectMany(cell => cell).Select(pair => pair.Value);

        /// <summary>
        /// Setting a key replaces the value of an equal key that is already held.
        /// </summary>
        public TValue this[TVector key]
        {
            get
            {
                TValue value;
                if (!TryGetValue(key, out value))
                    throw new KeyNotFoundException("No key is equal to " + key + ".");
                return value;
            }
            set
            {
                List<KeyValuePair<TVector, TValue>> cell;
                int index;
                if (Find(key, out cell, out index))
                {
                    cell[index] = new KeyValuePair<TVector, TValue>(cell[index].Key, value);
                    return;
                }
                CellKey cellKey = CellOf(key);
                if (!_cells.TryGetValue(cellKey, out cell))
                    _cells.Add(cellKey, cell = new List<KeyValuePair<TVector, TValue>>());
                cell.Add(new KeyValuePair<TVector, TValue>(key, value));
            }
        }

        public bool TryGetValue(TVector key, out TValue value)
        {
            List<KeyValuePair<TVector, TValue>> cell;
            int index;
            bool found = Find(key, out cell, out index);
            value = found ? cell[index].Value : default(TValue);
            return found;
        }

        public bool ContainsKey(TVector key) => TryGetValue(key, out _);

        public bool Remove(TVector key)
        {
            List<KeyValuePair<TVector, TValue>> cell;
            int index;
            if (!Find(key, out cell, out index))
                return false;
            cell.RemoveAt(index);
            return true;
        }

        public void Clear()
        {
            _cells.Clear();
        }

        /// <summary>
        /// The value of the key nearest to the position; the default value when the map is empty.
        /// </summary>
        public TValue FindNearest(TVector position)
        {
            var nearest = _cells.Values.SelectMany(cell => cell)
                .OrderBy(pair => pair.Key.SquaredDistanceTo(position))
                .FirstOrDefault();
            return nearest.Value;
        }

        private bool Find(TVector key, out List<KeyValuePair<TVector, TValue>> foundCell, out int foundIndex)
        {
            CellKey center = CellOf(key);
            foreach (CellKey cellKey in center.Neighbours(key.DimensionCount))
            {
                List<KeyValuePair<TVector, TValue>> cell;
                if (!_cells.TryGetValue(cellKey, out cell))
                    continue;
                for (int i = 0; i < cell.Count; i++)
                {
                    if (AreEqual(cell[i].Key, key))
                    {
                        foundCell = cell;
                        foundIndex = i;
                        return true;
                    }
                }
            }
            foundCell = null;
            foundIndex = -1;
            return false;
        }

        private bool AreEqual(TVector a, TVector b)
        {
            for (int i = 0; i < a.DimensionCount; i++)
            {
                if (!_apx.IsZero(a.GetCoord(i) - b.GetCoord(i)))
                    return false;
            }
            return true;
        }

        private CellKey CellOf(TVector key)
        {
            var cell = new long[4];
            for (int i = 0; i < key.DimensionCount && i < 4; i++)
                cell[i] = (long)System.Math.Floor(key.GetCoord(i) / _apx.Eps);
            return new CellKey(cell[0], cell[1], cell[2], cell[3]);
        }

        /// <summary>
        /// The cell of a key: keys equal under the comparer lie at most one cell apart in every
        /// coordinate.
        /// </summary>
        private struct CellKey
        {
            private readonly long _x, _y, _z, _w;

            public CellKey(long x, long y, long z, long w)
            {
                _x = x;
                _y = y;
                _z = z;
                _w = w;
            }

            public IEnumerable<CellKey> Neighbours(int dimensions)
            {
                int dx = dimensions > 0 ? 1 : 0, dy = dimensions > 1 ? 1 : 0, dz = dimensions > 2 ? 1 : 0, dw = dimensions > 3 ? 1 : 0;
                for (long x = _x - dx; x <= _x + dx; x++)
                    for (long y = _y - dy; y <= _y + dy; y++)
                        for (long z = _z - dz; z <= _z + dz; z++)
                            for (long w = _w - dw; w <= _w + dw; w++)
                                yield return new CellKey(x, y, z, w);
            }
        }
    }
}
