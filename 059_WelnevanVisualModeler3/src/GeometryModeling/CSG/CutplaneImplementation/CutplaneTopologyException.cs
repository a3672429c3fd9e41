using System;
using Welnevan.Math;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation
{
    /// <summary>
    /// The cap of a cut could not be made from the island's outline.
    /// </summary>
    internal class CutplaneTopologyException : MathAlgorithmException
    {
        public CSIsland Island { get; }

        public CutplaneTopologyException(CSIsland island, string message, Exception innerException)
            : base(message, innerException)
        {
            Island = island;
        }
    }
}
