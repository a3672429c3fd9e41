using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    public partial class Node
    {
        public unsafe Node(global::SceneGraph.GraphElement* pointer)
            : base(pointer)
        {
        }

        /// <summary>
        /// The node of the wireframe vertex, at the position.
        /// </summary>
        public unsafe Node(object vertex, vec3 position)
            : this(Module1.Node_New())
        {
            mWireframeRef = vertex;
            SetPosition(position);
        }
    }
}
