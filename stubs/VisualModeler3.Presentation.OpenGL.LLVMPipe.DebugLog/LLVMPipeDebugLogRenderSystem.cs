// Stand-in for the software OpenGL back end with verbose logging (assembly
// VisualModeler3.Presentation.OpenGL.LLVMPipe.DebugLog), which is not among the parts: 033's OpenGL render system under
// the name "OPENGL.LLVMPIPE.DEBUGLOG", so that a start with "Software" and "Enable verbose logging" kept in the graphics
// settings gets its controls, devices and renderers. A renderer is not rebuilt and no logging is added here.
namespace Welnevan.VisualModeler3.Presentation.Platform
{
    public class LLVMPipeDebugLogRenderSystem : OpenGLRenderSystem
    {
        /// <summary>
        /// 059's RenderSystem looks for the Instance property the type itself declares.
        /// </summary>
        public static new RenderSystem Instance { get; } = new LLVMPipeDebugLogRenderSystem();

        public override string Name => "OPENGL.LLVMPIPE.DEBUGLOG";
    }
}
