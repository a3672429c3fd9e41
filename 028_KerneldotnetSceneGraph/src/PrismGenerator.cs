/*
 * Declares a prism generator that holds no state. Its only member is a parameterless constructor
 * with an empty body, so creating one has no effects beyond allocation.
 */
using System.Drawing;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using BufferDescription = SharpDX.Direct3D11.BufferDescription;
using DepthStencilViewDescription = SharpDX.Direct3D11.DepthStencilViewDescription;
using Device = SharpDX.Direct3D11.Device;
using RasterizerStateDescription = SharpDX.Direct3D11.RasterizerStateDescription;
using RectangleF = SharpDX.Mathematics.Interop.RawRectangleF;

namespace Kernel.dotnet.SceneGraph
{
    public class PrismGenerator
    {
	    public PrismGenerator()
	    {
	    }
    }
}
