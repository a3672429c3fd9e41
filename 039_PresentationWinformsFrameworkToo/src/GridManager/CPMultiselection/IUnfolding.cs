using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager;

namespace Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection
{
    /// <summary>
    /// An interface for generate the proper print out for each covering plane
    /// </summary>
    public interface IUnfolding
    {
        /// <summary>
        /// Evaluates the transform for a specified covering plane.
        /// </summary>
        /// <param name="coveringPlane">A covering plane</param>
        /// <returns> The transform for the covering plane </returns>
        Matrix3x3 GetTransform(CoveringPlane coveringPlane);
        /// <summary>
        /// covering planes organized by the unfolding
        /// </summary>
        IEnumerable<CoveringPlane> CoveringPlanes { get; }

    }
}
