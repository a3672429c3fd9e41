/*
 * Wraps a native scene-graph line; the vector constructors create it natively, by default in
 * opaque black (0, 0, 0, 1).
 */
using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A line of the scene graph between two points.
    /// </summary>
    public class Line : GraphElement
    {
        public unsafe Line(global::SceneGraph.Line* pointer)
            : base((global::SceneGraph.GraphElement*)pointer)
        {
        }

        public Line(vec3 start, vec3 end)
            : this(start, end, new vec4(0f, 0f, 0f, 1f))
        {
        }

        public unsafe Line(vec3 start, vec3 end, vec4 color)
            : this(Module1.Line_New(start, end, color))
        {
        }

        public unsafe void SetLine(vec3 start, vec3 end)
        {
            // The stored element pointer is cast back to a line, so SetLine updates the endpoints
            // of this same native line.
            Module1.Line_Set((global::SceneGraph.Line*)pointer, start, end);
        }
    }
}
