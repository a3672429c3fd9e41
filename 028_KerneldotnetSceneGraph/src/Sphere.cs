/*
 * Wraps a native sphere pointer, handing it to the mesh base.
 */
using global::SceneGraph;

namespace Kernel.dotnet.SceneGraph
{
    public unsafe partial class Sphere : Mesh
    {
        public Sphere(global::SceneGraph.Sphere* pointer) : base((global::SceneGraph.Mesh*)pointer) { }
    }
}
