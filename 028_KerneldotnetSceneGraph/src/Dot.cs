using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A point marker of the colour at the position (the connection faces of building blocks).
    /// </summary>
    public class Dot : GraphElement
    {
        public unsafe Dot(vec3 position, vec4 color)
            : base(Module1.Dot_New(position, color))
        {
        }
    }
}
