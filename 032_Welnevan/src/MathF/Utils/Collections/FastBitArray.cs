/*
 * Stores a fixed number of bits packed 32 to a uint, with bit i in word i / 32 at position i % 32.
 * It is a struct holding an array reference, so copies of it share the same bits, while Clone,
 * Not, And and Or allocate new arrays. Length counts the valid bits, and the last word may hold
 * unused bits past it.
 */
namespace Welnevan.MathF.Utils.Collections
{
  public struct FastBitArray
  {
    public int Length;
    uint[] _array;

    public FastBitArray(int length)
    {
      Length = length;
      _array = new uint[GetArrayLength(length)];
    }

    FastBitArray(int length, uint[] array)
    {
      Length = length;
      _array = array;
    }

    static int GetArrayLength(int n)
    {
      if(n <= 0)
        return 0;
      // Rounds up to whole words: 32 bits need 1 word, 33 need 2, and a zero or negative length
      // gets none.
      return ((n - 1) / 32) + 1;
    }

    public bool this[int index]
    {
      get {
        // The index is not checked against Length; only the bounds of the word array apply.
        return (_array[index / 32] & (1 << index % 32)) != 0;
      }
      set {
        if(value)
          _array[index / 32] |= (uint)1 << index % 32;
        else
          _array[index / 32] &= ~((uint)1 << index % 32);
      }
    }

    public void SetAll(bool value)
    {
      if(value) {
        // Also sets the unused bits past Length in the last word.
        for(int i = 0; i < _array.Length; i++)
          _array[i] = uint.MaxValue;
      } else {
        for(int i = 0; i < _array.Length; i++)
          _array[i] = 0;
      }
    }

    public int FirstIdx(bool value)
    {
      if(value) {
        int i = 0;
        // Skips words with no set bit; the false branch below likewise skips words with every bit
        // set.
        for(; i < _array.Length && (_array[i] | 0) == 0; i++) ;
        if(i < _array.Length) {
          int j = 0;
          var v = _array[i];
          // Limits the scan of the last word to its valid bits: with Length 40 the last word has
          // 40 % 32 = 8 of them, and a remainder of 0 means a full word.
          int maxIndex = i == _array.Length - 1 ? Length % 32 : 32;
          if(maxIndex == 0)
            maxIndex = 32;
          while(j < maxIndex) {
            if((v & 1) == 1)
              return i * 32 + j;
            v >>= 1;
            j++;
          }
        }
      } else {
        int i = 0;
        for(; i < _array.Length && (_array[i] & uint.MaxValue) == uint.MaxValue; i++) ;
        if(i < _array.Length) {
          int j = 0;
          var v = _array[i];
          int maxIndex = i == _array.Length - 1 ? Length % 32 : 32;
          if(maxIndex == 0)
            maxIndex = 32;
          while(j < maxIndex) {
            if((v & 1) == 0)
              return i * 32 + j;
            v >>= 1;
            j++;
          }
        }
      }
      // No matching bit was found within Length.
      return -1;
    }

    public FastBitArray Not()
    {
      var array = new uint[_array.Length];
      for(int i = 0; i < _array.Length; i++)
        array[i] = ~_array[i];
      return new FastBitArray(Length, array);
    }

    public FastBitArray Clone()
    {
      return new FastBitArray(Length, (uint[])_array.Clone());
    }

    public static FastBitArray And(FastBitArray a, FastBitArray b)
    {
      // The result takes a's length, and b must have at least as many words as a.
      var array = new uint[a._array.Length];
      uint[] ua = a._array;
      uint[] ub = b._array;
      for(int i = 0; i < array.Length; i++)
        array[i] = ua[i] & ub[i];
      return new FastBitArray(a.Length, array);
    }

    public static FastBitArray operator & (FastBitArray a, FastBitArray b)
    {
      return And(a, b);
    }

    public static FastBitArray Or(FastBitArray a, FastBitArray b)
    {
      var array = new uint[a._array.Length];
      uint[] ua = a._array;
      uint[] ub = b._array;
      for(int i = 0; i < array.Length; i++)
        array[i] = ua[i] | ub[i];
      return new FastBitArray(a.Length, array);
    }

    public static FastBitArray operator | (FastBitArray a, FastBitArray b)
    {
      return Or(a, b);
    }

    public bool[] ToBoolArray()
    {
      var array = new bool[Length];
      for(int i = 0; i < Length; i++)
        array[i] = this[i];
      return array;
    }

    public int TrueCount
    {
      get {
        // Counts bit by bit through the indexer, so unused bits past Length are never counted.
        int count = 0;
        for(int i = 0; i < Length; i++)
          if(this[i])
            count++;
        return count;
      }
    }

    public int FalseCount
    {
      get {
        return this.Length - TrueCount;
      }
    }
  }
}
