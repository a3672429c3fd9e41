/*
 * Wireframe, building block and covering plane view bits, combinable as flags.
 */
using System;

namespace FwkEditor3D
{
    [System.Flags]
    public enum Framework3DViewTypes : ulong
    {
        None            = 0,
        Wireframe       = 1,
        BuildingBlock   = 2,
        /// <summary>
        /// Each value is its own power of two, so OR-ing combines views and None means no bits.
        /// </summary>
        CoveringPlane   = 4
    }
}
