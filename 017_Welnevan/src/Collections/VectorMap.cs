/*
 * Stores values under vector keys that match approximately, so two keys whose coordinates differ
 * by no more than the comparer's tolerance address one entry. Each key is turned into coordinates,
 * either through IVector or through reflected fields. The coordinates become a grid cell of side
 * Eps, and the cell becomes a string that keys a dictionary of entry lists. Insert, lookup and
 * removal all go through Find, which compares coordinates in the key's own cell and every adjacent
 * cell. FindNearest alone scans every entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Collections
{
    /// <summary>
    /// A map whose keys are vectors matched approximately: a key finds the entry whose vector equals
    /// it coordinate by coordinate within the comparer's tolerance. Entries are bucketed by cells of
    /// the tolerance's size, so a lookup checks the neighbouring cells only. A key is an IVector, or
    /// a struct whose coordinates are its fields x, y (z, w) (the float vectors).
    /// </summary>
    public class VectorMap<TVector, TValue>
    {
        /// <summary>
        /// Computed once per closed type. Null means keys are read through IVector. Otherwise it
        /// holds the public fields x, y, z and w in that order, up to the first one missing, so a
        /// struct with only x and y gives two coordinates.
        /// </summary>
        private static readonly FieldInfo[] CoordFields = typeof(IVector).IsAssignableFrom(typeof(TVector))
            ? null
            : new[] { "x", "y", "z", "w" }.Select(n => typeof(TVector).GetField(n)).TakeWhile(f => f != null).ToArray();

        private readonly ApproximateComparer _apx;
        /// <summary>
        /// Maps a cell key such as "2,-1" to the entries whose stored key falls in that cell.
        /// Removals can leave empty lists behind, and these add nothing to Count or the
        /// enumerations.
        /// </summary>
        private readonly Dictionary<string, List<KeyValuePair<TVector, TValue>>> _cells =
            new Dictionary<string, List<KeyValuePair<TVector, TValue>>>();

        public VectorMap(ApproximateComparer apx)
        {
            _apx = apx;
        }

        public int Count
        {
            get { return _cells.Values.Sum(c => c.Count); }
        }

        public IEnumerable<TVector> Keys
        {
            get { return _cells.Values.SelectMany(c => c).Select(e => e.Key); }
        }

        public IEnumerable<TValue> Values
        {
            get { return _cells.Values.SelectMany(c => c).Select(e => e.Value); }
        }

        public TValue this[TVector key]
        {
            get
            {
                TValue value;
                if (!TryGetValue(key, out value))
                    throw new KeyNotFoundException(key.ToString());
                return value;
            }
            set
            {
                List<KeyValuePair<TVector, TValue>> cell;
                int index;
                if (Find(key, out cell, out index))
                {
                    // An approximate match keeps the key that was stored first and only swaps the
                    // value, so the entry never moves to a different cell.
                    cell[index] = new KeyValuePair<TVector, TValue>(cell[index].Key, value);
                    return;
                }
                var cellKey = CellKey(Cell(key));
                if (!_cells.TryGetValue(cellKey, out cell))
                    _cells[cellKey] = cell = new List<KeyValuePair<TVector, TValue>>();
                cell.Add(new KeyValuePair<TVector, TValue>(key, value));
            }
        }

        public bool TryGetValue(TVector key, out TValue value)
        {
            List<KeyValuePair<TVector, TValue>> cell;
            int index;
            if (Find(key, out cell, out index))
            {
                value = cell[index].Value;
                return true;
            }
            value = default(TValue);
            return false;
        }

        public bool ContainsKey(TVector key)
        {
            TValue value;
            return TryGetValue(key, out value);
        }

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
            var p = Coords(position);
            // Sorts all entries by squared Euclidean distance. An empty map yields the default
            // pair, whose Value is default(TValue). Among equal distances, the entry that comes
            // first in enumeration order wins.
            var nearest = _cells.Values.SelectMany(c => c)
                .OrderBy(e => Coords(e.Key).Select((c, i) => (c - p[i]) * (c - p[i])).Sum())
                .FirstOrDefault();
            return nearest.Value;
        }

        private static double[] Coords(TVector v)
        {
            if (CoordFields == null)
            {
                var vector = (IVector) v;
                return Enumerable.Range(0, vector.DimensionCount).Select(vector.GetCoord).ToArray();
            }
            return CoordFields.Select(f => Convert.ToDouble(f.GetValue(v))).ToArray();
        }

        private long[] Cell(TVector v)
        {
            // Example with Eps 0.1: coordinates (0.25, -0.03) give floor(2.5) = 2 and floor(-0.3)
            // = -1, so the cell is [2, -1].
            return Coords(v).Select(c => (long) System.Math.Floor(c / _apx.Eps)).ToArray();
        }

        private static string CellKey(long[] cell)
        {
            return string.Join(",", cell);
        }

        private bool Find(TVector key, out List<KeyValuePair<TVector, TValue>> cell, out int index)
        {
            // Two coordinates closer than one cell width can still straddle a cell border, as
            // 0.199 and 0.201 do with Eps 0.1 (cells 1 and 2). So each of the 3^d cells that
            // differ from the key's cell by -1, 0 or +1 per axis is searched.
            var center = Cell(key);
            var neighbour = new long[center.Length];
            int combinations = (int) System.Math.Pow(3, center.Length);
            for (int n = 0; n < combinations; n++)
            {
                // Reads n as a base-3 number with one digit per axis, and maps each digit to the
                // offset digit minus one. For two axes, n = 0 gives offsets (-1,-1), n = 4 gives
                // (0,0) and n = 8 gives (+1,+1).
                for (int i = 0, rest = n; i < center.Length; i++, rest /= 3)
                    neighbour[i] = center[i] + rest % 3 - 1;
                if (!_cells.TryGetValue(CellKey(neighbour), out cell))
                    continue;
                for (index = 0; index < cell.Count; index++)
                    if (IsSame(cell[index].Key, key))
                        return true;
            }
            cell = null;
            index = -1;
            return false;
        }

        private bool IsSame(TVector a, TVector b)
        {
            var ca = Coords(a);
            var cb = Coords(b);
            for (int i = 0; i < ca.Length; i++)
                if (!_apx.IsZero(ca[i] - cb[i]))
                    return false;
            return true;
        }
    }
}
