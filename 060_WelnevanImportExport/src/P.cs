using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// An index list (p) of triangles, three indices a triangle.
    /// </summary>
    public class P
    {
        private readonly List<uint> mIndices = new List<uint>();

        public IEnumerable<uint> Indices
        {
            get { return mIndices; }
        }

        /// <summary>
        /// The number of triangles.
        /// </summary>
        public uint Count
        {
            get { return (uint) mIndices.Count / 3; }
        }

        public void AddIndices(IEnumerable<uint> pIndices)
        {
            mIndices.AddRange(pIndices);
        }
    }
}
