/*
 * Write-only visibility switches for an infill mesh. Each setter hands its value to a native
 * routine along with the wrapper's pointer, and the bool is marshalled as a single byte. Nothing
 * here can be read back from the managed side.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System.Runtime.InteropServices;

namespace Kernel.dotnet.SceneGraph

{
    public partial class Infill : Mesh
    {
        public unsafe bool IDVisible { [param: MarshalAs(UnmanagedType.U1)] set { Module1.hjz((global::SceneGraph.Infill*)pointer, value); } }
        public unsafe bool ThicknessVisible { [param: MarshalAs(UnmanagedType.U1)] set { Module1.hjy((global::SceneGraph.Infill*)pointer, value); } }
        public unsafe bool CompositionVisible { [param: MarshalAs(UnmanagedType.U1)] set { Module1.hjx((global::SceneGraph.Infill*)pointer, value); } }
        /// <summary>
        /// Whether the infill's symbol (its opening lines) is drawn.
        /// </summary>
        public unsafe bool ShowSymbol { [param: MarshalAs(UnmanagedType.U1)] set { Module1.Infill_SetShowSymbol((global::SceneGraph.Infill*)pointer, value); } }
        /// <summary>
        /// Static, so it writes straight through one shared native location instead of going
        /// through this instance's pointer; setting it on any infill sets it for all.
        /// </summary>
        public static unsafe bool NormalVisibility { [param: MarshalAs(UnmanagedType.U1)] set { *Module1.foi = value; } }
    }
}
