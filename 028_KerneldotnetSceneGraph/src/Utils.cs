/*
 * Declares an empty Utils class with no members.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;

namespace Kernel.dotnet.SceneGraph
{
    public class Utils
    {
    }
}
