using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// Reads a float array in groups of Stride values, one group a named parameter each.
    /// </summary>
    public class Accessor
    {
        private readonly List<Param> mParams;

        public Accessor(string pFloatArrayID, uint pStride, List<Param> pParams)
        {
            // For example, float array "ID5" gives source "#ID5".
            Source = "#" + pFloatArrayID;
            Stride = pStride;
            mParams = pParams;
        }

        public string Source { get; }

        public uint Stride { get; }

        public uint Count { get; private set; }

        public IEnumerable<Param> ParamsArray
        {
            get { return mParams; }
        }

        public void SetCount(uint pCount)
        {
            Count = pCount;
        }
    }
}
