// Stand-in for the software OpenGL back end (assembly VisualModeler3.Presentation.OpenGL.LLVMPipe), which is not
// among the parts: 033's OpenGL render system under the name "OPENGL.LLVMPIPE", so that a start with "Software"
// chosen in the graphics settings gets its controls, devices and renderers. A renderer is not rebuilt here.
namespace Welnevan.VisualModeler3.Presentation.Platform
{
    public class LLVMPipeRenderSystem : OpenGLRenderSystem
    {
        /// <summary>
        /// 059's RenderSystem looks for the Instance property the type itself declares.
        /// </summary>
        public static new RenderSystem Instance { get; } = new LLVMPipeRenderSystem();

        public override string Name => "OPENGL.LLVMPIPE";
    }
}
