using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils
{
    /// <summary>
    /// The graphics options the user picks in the GraphicsSettingsForm: render system, performance
    /// against stability, image size and verbose logging.
    /// </summary>
    public class GraphicsSettings
    {
        private const string DebugLogSuffix = ".DEBUGLOG";

        /// <summary>
        /// A known render system name: "XNA", "OPENGL" or "OPENGL.LLVMPIPE" (software).
        /// </summary>
        public string RenderSystemName { get; set; }

        public bool DebugLog { get; set; }

        public bool ForceDisableShadows { get; set; }

        /// <summary>
        /// Offscreen images are rendered by the software render system.
        /// </summary>
        public bool SoftwareOffscreenRendering { get; set; }

        /// <summary>
        /// The longer side of a rendered image, in pixels.
        /// </summary>
        public int ImageSizeLimit { get; set; }

        /// <summary>
        /// OpenGL, shadows on, high quality, no verbose logging; a new object each time.
        /// </summary>
        public static GraphicsSettings DefaultSettings
        {
            get { return new GraphicsSettings { RenderSystemName = "OPENGL", ImageSizeLimit = 2048 }; }
        }

        /// <summary>
        /// Loads the chosen render system, its logging variant when verbose logging is on.
        /// </summary>
        public RenderSystem GetRenderSystem()
        {
            return RenderSystem.LoadKnownRenderSystem(DebugLog ? RenderSystemName + DebugLogSuffix : RenderSystemName);
        }
    }
}
