using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A group at a position that turns its children about the axis toward the camera.
    /// </summary>
    public class Billboard : GraphElement
    {
        public unsafe Billboard(vec3 axis, vec3 position)
            : base(Module1.Billboard_New(axis, position))
        {
        }

        /// <summary>
        /// Whether the children's up direction is kept pointing upward on screen.
        /// </summary>
        public unsafe bool AlwaysUpward
        {
            set { Module1.Billboard_SetAlwaysUpward((global::SceneGraph.GraphElement*)ToPointer(), value); }
        }
    }
}
