using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// An input of vertices or primitives: a semantic read from a source; offset and set are -1
    /// when not given.
    /// </summary>
    public class Input
    {
        public Input(string pSourceID, string pSemantic, int pOffset = -1, int pSet = -1)
        {
            Source = "#" + pSourceID;
            Semantic = pSemantic;
            Offset = pOffset;
            Set = pSet;
        }

        public string Source { get; }

        public string Semantic { get; }

        public int Offset { get; }

        public int Set { get; }
    }
}
