/*
 * Wraps a ulong so that 64 flags can be combined, tested and compared as a value, with conversions
 * to and from the raw bits.
 */
using System;

namespace Welnevan.Utils
{
    /// <summary>
    /// A set of 64 flags (layers, view types).
    /// </summary>
    [Serializable]
    public struct Flags64 : IEquatable<Flags64>
    {
        public static readonly Flags64 Empty = new Flags64(0UL);
        public static readonly Flags64 All = new Flags64(ulong.MaxValue);

        public Flags64(ulong bits)
        {
            Bits = bits;
        }

        public ulong Bits { get; }

        /// <summary>
        /// Every bit of other must be set: with Bits 0b0110, HasAll(0b0010) is true and
        /// HasAll(0b1010) is false. HasAll(Empty) is always true.
        /// </summary>
        public bool HasAll(Flags64 other) => (Bits & other.Bits) == other.Bits;

        /// <summary>
        /// HasAny(Empty) is always false.
        /// </summary>
        public bool HasAny(Flags64 other) => (Bits & other.Bits) != 0;

        public static Flags64 operator &(Flags64 a, Flags64 b) => new Flags64(a.Bits & b.Bits);

        public static Flags64 operator |(Flags64 a, Flags64 b) => new Flags64(a.Bits | b.Bits);

        /// <summary>
        /// ~Empty equals All.
        /// </summary>
        public static Flags64 operator ~(Flags64 a) => new Flags64(~a.Bits);

        public static bool operator ==(Flags64 a, Flags64 b) => a.Bits == b.Bits;

        public static bool operator !=(Flags64 a, Flags64 b) => a.Bits != b.Bits;

        /// <summary>
        /// Implicit, so ulong literals can be used wherever a Flags64 is expected; going back to
        /// ulong needs an explicit cast.
        /// </summary>
        public static implicit operator Flags64(ulong bits) => new Flags64(bits);

        public static explicit operator ulong(Flags64 flags) => flags.Bits;

        public bool Equals(Flags64 other) => Bits == other.Bits;

        public override bool Equals(object obj) => obj is Flags64 && Equals((Flags64)obj);

        public override int GetHashCode() => Bits.GetHashCode();

        /// <summary>
        /// Always 16 hex digits: bit 0 alone gives "0x0000000000000001".
        /// </summary>
        public override string ToString() => "0x" + Bits.ToString("X16");
    }
}
