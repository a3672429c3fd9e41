/*
 * An immutable major.minor pair that compares numerically, major first.
 */
using System;

namespace Welnevan.ProductModeling
{
    /// <summary>
    /// The version of a product model (major.minor).
    /// </summary>
    public struct ProductModelVersion : IEquatable<ProductModelVersion>, IComparable<ProductModelVersion>
    {
        public ProductModelVersion(int major, int minor)
        {
            Major = major;
            Minor = minor;
        }

        public int Major { get; }

        public int Minor { get; }

        public bool Equals(ProductModelVersion other) => Major == other.Major && Minor == other.Minor;

        public override bool Equals(object obj) => obj is ProductModelVersion && Equals((ProductModelVersion)obj);

        public override int GetHashCode() => HashCodeUtil.Hash(Major, Minor);

        /// <summary>
        /// Major decides unless the two are equal, then minor: 2.10 sorts after 2.9 because 10 &gt;
        /// 9, and 3.0 sorts after both.
        /// </summary>
        public int CompareTo(ProductModelVersion other) => Major != other.Major ? Major.CompareTo(other.Major) : Minor.CompareTo(other.Minor);

        /// <summary>
        /// Numbers are written without padding, so the default value prints as 0.0.
        /// </summary>
        public override string ToString() => Major + "." + Minor;
    }
}
