namespace Presentation.Winforms.Framework.Tools {
    /// <summary>
    /// Flag tests on <see cref="SegmentTools"/>, as the grid manager dialog calls them.
    /// </summary>
    public static class SegmentToolsExtensions {
        public static bool HasAll(this SegmentTools tools, SegmentTools refTools) {
            return (tools & refTools) == refTools;
        }
    }
}
