/*
 * Holds three mutable ints as one value, compared field by field and hashed together through
 * HashCodeUtil.
 */
using System;

namespace Welnevan.MathF.Utils.Collections
{
    public struct Int32Triplet : IEquatable<Int32Triplet>
    {
        public int A;
        public int B;
        public int C;

        public Int32Triplet(int a, int b, int c)
        {
            A = a;
            B = b;
            C = c;
        }

        public override int GetHashCode()
        {
            return HashCodeUtil.Hash(A, B, C);
        }

        /// <summary>
        /// Triplets that are equal here get the same hash, since GetHashCode reads the same three
        /// fields.
        /// </summary>
        public bool Equals(Int32Triplet other)
        {
            return A == other.A && B == other.B && C == other.C;
        }
    }
}
