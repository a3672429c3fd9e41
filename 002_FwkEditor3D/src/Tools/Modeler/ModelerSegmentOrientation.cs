/*
 * Segment orientation choices for the modeler; members are numbered implicitly.
 */
namespace FwkEditor3D.Tools.Modeler
{
    public enum ModelerSegmentOrientation
    {
        Horizontal,
        Vertical,
        /// <summary>
        /// Free is 2, after Horizontal 0 and Vertical 1.
        /// </summary>
        Free
    }
}
