/*
 * Holds railing input as a jagged object array plus a slab profile shape. CreateSample fills seven
 * rows of five boxed ints and leaves SlabProfile null.
 */
using Welnevan.MathF.Extrusion;
using System;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class RailingData
    {
        public RailingData() { }

        /// <summary>
        /// Rows are untyped. The sample values are boxed int, so unboxing one directly as double
        /// throws InvalidCastException.
        /// </summary>
        public object[][] Array;
        public IProfileShape SlabProfile;

        public static RailingData CreateSample()
        {
            RailingData result = new RailingData();

            result.Array = new object[7][];
            result.Array[0] = new object[] { -100, 0, 0, 1000, 1 };
            result.Array[1] = new object[] { 0, 0, 0, 1000, 1 };
            result.Array[2] = new object[] { 2850, 0, 0, 1000, 1 };
            result.Array[3] = new object[] { 3000, 0, 0, 1000, 0 };
            result.Array[4] = new object[] { 3000, 150, 0, 1000, 1 };
            result.Array[5] = new object[] { 3000, 986, 0, 1000, 1 };
            result.Array[6] = new object[] { 3000, 1086, 0, 1000, 0 };

            return result;
        }
    }
}
