/*
 * Provides an ordered pair of ints twice, as the class Int32PairC and as the struct Int32Pair,
 * with identical members.
 */
using System;

namespace Welnevan.MathF.Utils.Collections
{
  ///<summary>
  /// Class representing a pair of integers.
  ///</summary>
  public class Int32PairC: IEquatable<Int32PairC>
  {
    public int First;
    public int Second;

    public Int32PairC(int first, int second)
    {
      First = first;
      Second = second;
    }

    public override int GetHashCode()
    {
      // XOR gives (a, b) and (b, a) the same hash, though Equals still tells them apart because it
      // compares in order.
      return First ^ Second;
    }

    public bool Equals(Int32PairC other)
    {
      return First == other.First && Second == other.Second;
    }

    public static Int32PairC Ordered(int a, int b)
    {
      // Puts the smaller value first, so Ordered(5, 2) and Ordered(2, 5) both yield (2, 5).
      if(a < b)
        return new Int32PairC(a, b);
      return new Int32PairC(b, a);
    }

    public override string ToString()
    {
      return string.Format("({0},{1})", First, Second);
    }
  }


  ///<summary>
  /// Struct representing a pair of integers.
  ///</summary>
  public struct Int32Pair: IEquatable<Int32Pair>
  {
    public int First;
    public int Second;

    public Int32Pair(int first, int second)
    {
      First = first;
      Second = second;
    }

    public override int GetHashCode()
    {
      // Same XOR hash as the class: it ignores order, while equality stays ordered.
      return First ^ Second;
    }

    public bool Equals(Int32Pair other)
    {
      return First == other.First && Second == other.Second;
    }

    public static Int32Pair Ordered(int a, int b)
    {
      if(a < b)
        return new Int32Pair(a, b);
      return new Int32Pair(b, a);
    }

    public override string ToString()
    {
      return string.Format("({0},{1})", First, Second);
    }
  }
}
