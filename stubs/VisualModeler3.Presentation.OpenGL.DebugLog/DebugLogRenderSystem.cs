// Stand-in for the OpenGL back end with verbose logging (assembly VisualModeler3.Presentation.OpenGL.DebugLog), which
// is not among the parts: 033's OpenGL render system under the name "OPENGL.DEBUGLOG", so that a start with "Enable
// verbose logging" kept in the graphics settings gets its controls, devices and renderers. No logging is added here.
namespace Welnevan.VisualModeler3.Presentation.Platform
{
    public class DebugLogRenderSystem : OpenGLRenderSystem
    {
        /// <summary>
        /// 059's RenderSystem looks for the Instance property the type itself declares.
        /// </summary>
        public static new RenderSystem Instance { get; } = new DebugLogRenderSystem();

        public override string Name => "OPENGL.DEBUGLOG";
    }
}
