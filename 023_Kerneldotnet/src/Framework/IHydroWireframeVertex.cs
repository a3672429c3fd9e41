using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// A node of the 3D framework's wireframe, as the numbering and the construction see it.
    /// </summary>
    public interface IHydroWireframeVertex
    {
        Vect3 HCoords { get; }

        IEnumerable<IHydroWireframeEdge> AllEdges { get; }
    }
}
