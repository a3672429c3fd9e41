using Presentation.Winforms.GraphicPanel;

namespace Presentation.StaticConstruction.View3d.Tool
{
    /// <summary>
    /// helper to get the sub tools of the multitools
    /// </summary>
    internal static class MultiToolHelper
    {
        /// <summary>
        /// gets the point load tool of the point/line load multitool
        /// </summary>
        /// <param name="manager">the view tools manager</param>
        /// <returns>the point load tool or null if none could be found</returns>
        public static PointLoadTool GetPointLoadTool(ViewToolsManager manager)
        {
            // Null when the manager has no PointLineLoad tool or that tool is not a MultiTool.
            MultiTool multiTool = manager.GetTool(ViewToolType.PointLineLoad) as MultiTool;
            MultiToolElement tool;
            if (multiTool != null && multiTool.Tools.TryGetValue(MultiToolElementType.PointLoad, out tool))
            {
                // Null as well when the registered element is of a different class.
                return tool as PointLoadTool;
            }
            return null;
        }

        /// <summary>
        /// gets the line load tool of the point/line load multitool
        /// </summary>
        /// <param name="manager">the view tools manager</param>
        /// <returns>the line load tool or null if none could be found</returns>
        public static LineLoadTool GetLineLoadTool(ViewToolsManager manager)
        {
            MultiTool multiTool = manager.GetTool(ViewToolType.PointLineLoad) as MultiTool;
            MultiToolElement tool;
            if (multiTool != null && multiTool.Tools.TryGetValue(MultiToolElementType.LineLoad, out tool))
            {
                return tool as LineLoadTool;
            }
            return null;
        }

        /// <summary>
        /// gets the support edit tool of the geometry edit multitool
        /// </summary>
        /// <param name="manager">the view tools manager</param>
        /// <returns>the support edit tool or null if none could be found</returns>
        public static SupportEditTool GetSupportEditTool(ViewToolsManager manager)
        {
            // Uses the geometryEdit multitool, not PointLineLoad.
            MultiTool multiTool = manager.GetTool(ViewToolType.geometryEdit) as MultiTool;
            MultiToolElement tool;
            if (multiTool != null && multiTool.Tools.TryGetValue(MultiToolElementType.SupportsEdit, out tool))
            {
                return tool as SupportEditTool;
            }
            return null;
        }
    }
}
