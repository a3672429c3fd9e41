using System;

namespace RenviRen.Tools
{
    /// <summary>
    /// The segment creation mode(s) that are available in the Tool Options window for segmenting.
    /// </summary>
    [Flags]
    public enum SegmentTools
    {
        /// <summary>
        /// Zero means no tool is offered; as a flag test it is always true, so check it by
        /// equality. Other values combine bits, e.g. Horizontal | Long = 5. All (0xff) sets the
        /// eight bits 1 to 128, so it covers every defined tool.
        /// </summary>
        None = 0,

        /// <summary>
        /// A short segment with horizontal adjustment support.
        /// </summary>
        Horizontal = 1,

        /// <summary>
        /// A short segment with vertical adjustment support.
        /// </summary>
        Vertical = 2,

        /// <summary>
        /// A long segment parallel to a side.
        /// </summary>
        Long = 4,

        /// <summary>
        /// A segment that is created by clicking and on a side by intersects to the nearest side.
        /// </summary>
        CutByNearest = 8,

        /// <summary>
        /// A multi-point segment (like polygon).
        /// </summary>
        Multisegment = 16,

        /// <summary>
        /// A multipoint radial segment that snaps to polar raster (like polygon).
        /// </summary>
        RadialMultisegment = 32,

        /// <summary>
        /// A segment that is relatively free in position with minimum alignment effort.
        /// </summary>
        Free = 64,

        /// <summary>
        /// A segment that is radially aligned to a circular arc.
        /// </summary>
        Arc = 128,

        /// <summary>
        /// All segments are available.
        /// </summary>
        All = 0xff
    }
}
