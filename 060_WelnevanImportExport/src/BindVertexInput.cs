using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// Binds a texture coordinate set of the effect (semantic) to an input semantic of the mesh.
    /// </summary>
    class BindVertexInput
    {
        public BindVertexInput(string pSemantic, string pInputSemantic)
        {
            Semantic = pSemantic;
            InputSemantic = pInputSemantic;
        }

        public string Semantic { get; }

        public string InputSemantic { get; }

        /// <summary>
        /// The input set, -1 when not given.
        /// </summary>
        public int InputSet { get; } = -1;
    }
}
