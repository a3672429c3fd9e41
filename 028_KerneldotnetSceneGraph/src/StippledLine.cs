using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A line that the renderer draws dashed (the modelling tools' centre lines); the scene
    /// treats it as any other line.
    /// </summary>
    public class StippledLine : Line
    {
        public StippledLine(vec3 start, vec3 end, vec4 color)
            : base(start, end, color)
        {
        }
    }
}
