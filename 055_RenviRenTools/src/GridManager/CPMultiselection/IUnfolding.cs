using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace RenviRen.Tools.GridManager.CPMultiselection
{
    /// <summary>
    /// Supplies the covering planes to edit and, for each one, the transform that flattens it onto
    /// z = 0 so its grid is handled in 2D.
    /// </summary>
    public interface IUnfolding
    {
        /// <summary>
        /// Returns all covering planes that shall be edited.
        /// </summary>
        IEnumerable<CoveringPlane> CoveringPlanes { get; }

        /// <summary>
        /// Returns the transformation that turns the covering plane defined a it local coordinate system into a plane
        /// in the xy plane with a z coordinate of zero.
        /// </summary>
        Matrix3x3 GetTransform(CoveringPlane coveringPlane);
    }
}
