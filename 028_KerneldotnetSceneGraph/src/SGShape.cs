/*
 * Mesh wrapper for a native shape that collects polygons. Each polygon goes in as its native
 * pointer.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
namespace Kernel.dotnet.SceneGraph
{
    public class SGShape : Mesh
    {
        public unsafe SGShape(global::SceneGraph.SGShape* pointer) : base((global::SceneGraph.Mesh*)pointer) { }

        /// <summary>
        /// A null polygon throws on ToPointer before reaching native code.
        /// </summary>
        public void AddPolygon(SGPolygon poly) { unsafe { Module1.hlw((global::SceneGraph.SGShape*)pointer, (global::SceneGraph.SGPolygon*)poly.ToPointer()); } }
    }
}
