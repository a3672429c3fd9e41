using GlmSharp;

namespace Kernel.dotnet.SceneGraph.Picking
{
    /// <summary>
    /// A section line drawn across the view, between two points in the scene.
    /// </summary>
    public class Section
    {
        public Section(vec3 start, vec3 end)
        {
            Start = start;
            End = end;
        }

        public vec3 Start { get; }

        public vec3 End { get; }
    }
}
