/*
 * Holds two values whose order doesn't matter: Equals accepts a match in either order, and the XOR
 * hash is symmetric, so swapped pairs also hash alike.
 */
using System;
using Welnevan.NativeUtils;

namespace Welnevan.MathF.Utils.Collections
{
  public struct UnorderedPair<T>: IEquatable<UnorderedPair<T>>
  {
    public T First;
    public T Second;

    public UnorderedPair(T first, T second)
    {
      First = first;
      Second = second;
    }

    public override int GetHashCode()
    {
      return First.GetHashCode() ^ Second.GetHashCode();
    }

    public bool Equals(UnorderedPair<T> other)
    {
      return (First.Equals(other.First) && Second.Equals(other.Second)) ||
        (First.Equals(other.Second) && Second.Equals(other.First));
    }
  }
}
