using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ImportExport.Import
{
    /// <summary>
    /// Treats two vertex lists as equal when they match pointwise within tolerance in the same
    /// order or fully reversed. Cyclic rotations are not matched.
    /// </summary>
    public class ListVect2Comparer : IEqualityComparer<List<Vect2>>
    {
        public bool Equals(List<Vect2> xVertices, List<Vect2> yVertices)
        {
            if (xVertices.Count != yVertices.Count)
                return false;

            var equals = true;
            for (int i = 0; i < xVertices.Count; i++)
            {
                equals &= xVertices[i].ApproximateEquals(yVertices[i]);
            }
            if (equals)
                return true;

            equals = true;
            for (int i = 0; i < xVertices.Count; i++)
            {
                equals &= xVertices[i].ApproximateEquals(yVertices[yVertices.Count - i - 1]);
            }
            return equals;
        }

        /// <summary>
        /// Hashes only the vertex count, since Equals matches within tolerance and in either
        /// order, so per-vertex hashes could differ for lists that Equals treats as equal.
        /// </summary>
        public int GetHashCode(List<Vect2> obj)
        {
            return obj.Count;
        }
    }
}
