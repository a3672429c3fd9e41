using System;

namespace Presentation.Winforms.Framework.Tools {
    /// <summary>
    /// Defining which tool to show for a segment.
    /// </summary>
    [Flags]
    public enum SegmentTools {
        None = 0x000,
        Horizontal = 0x001,
        Vertical = 0x002,
        Long = 0x004,
        CutByNearest = 0x008,
        Multisegment = 0x010,
        RadialMultisegment = 0x020,
        Free = 0x040,
        Arc = 0x080,
        /// <summary>
        /// All sets bits 0x001 through 0x080 only, so any new flag at 0x100 or higher will not be
        /// part of All.
        /// </summary>
        All = 0x0FF,
    }
}
