/*
 * Extends the node wrapper with a managed-only edge-ID root reference and a static, write-only
 * native coordinate-visibility flag.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System.Runtime.InteropServices;

namespace Kernel.dotnet.SceneGraph

{
    public partial class Node : GraphElement
    {
        /// <summary>
        /// Lives only in managed memory; nothing here passes it to the native node.
        /// </summary>
        private GraphElement mEdgeIDRoot;
        public GraphElement EdgeIDRoot
        {
            get
            {
                return mEdgeIDRoot;
            }
            set
            {
                mEdgeIDRoot = value;
            }
        }
        public static unsafe bool CoordVisible { [param: MarshalAs(UnmanagedType.U1)] set { *Module1.foj = value; } }
    }
}
