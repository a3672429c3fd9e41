namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A scene graph node drawn as triangles.
    /// </summary>
    public class Mesh : GraphElement
    {
        public unsafe Mesh(global::SceneGraph.Mesh* pointer)
            : base((global::SceneGraph.GraphElement*)pointer)
        {
        }
    }
}
