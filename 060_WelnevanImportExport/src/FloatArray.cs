/*
 * Collects floats under an identifier; Add appends values in order, and Floats exposes the live
 * list, so later additions show through it.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    public class FloatArray
    {
        private readonly List<float> mFloats = new List<float>();

        public FloatArray(string pID)
        {
            ID = pID;
        }

        public string ID { get; }

        public int Count
        {
            get { return mFloats.Count; }
        }

        public IEnumerable<float> Floats
        {
            get { return mFloats; }
        }

        public void Add(params float[] pValues)
        {
            // Calling Add with no arguments appends nothing.
            mFloats.AddRange(pValues);
        }
    }
}
