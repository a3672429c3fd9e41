/*
 * Wraps a native pyramid pointer, handing it to the mesh base.
 */
using global::SceneGraph;

namespace Kernel.dotnet.SceneGraph
{
    public unsafe partial class Pyramid : Mesh
    {
        public Pyramid(global::SceneGraph.Pyramid* pointer) : base((global::SceneGraph.Mesh*)pointer) { }
    }
}
