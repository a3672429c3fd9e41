using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// The vertices element of a mesh, joining the position and normal sources.
    /// </summary>
    public class MeshVertices
    {
        private readonly List<Input> mInputs = new List<Input>();

        public MeshVertices(string pID)
        {
            ID = pID;
        }

        public string ID { get; }

        public IEnumerable<Input> Inputs
        {
            get { return mInputs; }
        }

        public void AddInput(Input pInput)
        {
            mInputs.Add(pInput);
        }
    }
}
