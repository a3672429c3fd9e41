using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A quad at a position that always faces the camera.
    /// </summary>
    public class Billboard : GraphElement
    {
        public unsafe Billboard(vec3 position, vec3 size)
            : base(Module1.Billboard_New(position, size))
        {
        }
    }
}
