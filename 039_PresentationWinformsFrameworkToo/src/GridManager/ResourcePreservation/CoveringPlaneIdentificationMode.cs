using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;
using Welnevan.Wireframe;

namespace Presentation.Winforms.Framework.Tools.GridManager.ResourcePreservation
{
    /// <summary>
    /// Defines which persistence method is used to save or load covering planes.
    /// </summary>
    public enum CoveringPlaneIdentificationMode
    {
        /// <summary>
        /// Covering planes are saves and loaded by reference.
        /// <see cref="CoveringPlane"/>
        /// </summary>
        ByReference,

        /// <summary>
        /// Covering planes are saved and loaded by their id.
        /// </summary>
        ByInitialId,

        /// <summary>
        /// The name the snapshot uses: planes are keyed by the objects themselves.
        /// </summary>
        Logical = ByReference
    }
}
