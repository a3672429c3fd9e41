using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// Turns its children about the vertical axis through the position to face the camera.
    /// </summary>
    public class VerticalBillboard : GraphElement
    {
        public unsafe VerticalBillboard(vec3 position)
            : base(Module1.VerticalBillboard_New(position))
        {
        }
    }
}
