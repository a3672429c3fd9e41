using System;
using System.Collections.Generic;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// A Collada source: a float array and the accessor that reads it in groups of its stride.
    /// </summary>
    public class MeshSource
    {
        public MeshSource(string pID)
        {
            ID = pID;
        }

        public string ID { get; }

        public FloatArray FloatArray { get; private set; }

        public SourceTechniqueCommon TechniqueCommon { get; private set; }

        public void SetFloatArray(FloatArray pFloatArray)
        {
            FloatArray = pFloatArray;
        }

        public void SetTechniqueCommon(SourceTechniqueCommon pTechniqueCommon)
        {
            TechniqueCommon = pTechniqueCommon;
        }

        public void AddVertex(Vect3F pVertex)
        {
            FloatArray.Add(pVertex.x, pVertex.y, pVertex.z);
        }

        public void AddVertex(Vect2F pVertex)
        {
            FloatArray.Add(pVertex.x, pVertex.y);
        }
    }
}
