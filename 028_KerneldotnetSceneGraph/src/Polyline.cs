/*
 * Managed polyline handle; its constructor upcasts the native pointer for the graph-element base.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;

namespace Kernel.dotnet.SceneGraph
{
    public class Polyline : GraphElement
    {
        public unsafe Polyline(global::SceneGraph.Polyline* pointer) : base((global::SceneGraph.GraphElement*)pointer) { }
    }
}
