/*
 * String constants naming flags for covering planes.
 */
namespace RenviRen.Tools.GridManager
{
    public class CoveringPlaneFlags
    {
        public static string ManuallyModified = "man_mod";

        public static string Template = "template";
    }
}
