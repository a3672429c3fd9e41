// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): rasterizer, blend, depth-stencil and sampler states, with
// the ready-made ones 033 uses. They only hold their settings.
namespace Microsoft.Xna.Framework.Graphics
{
    public class RasterizerState
    {
        /// <summary>
        /// These shared instances can be changed here, and a change affects every user of them,
        /// whereas XNA's built-in states throw when a property is set.
        /// </summary>
        public static readonly RasterizerState CullNone = new RasterizerState { CullMode = CullMode.None };
        public static readonly RasterizerState CullClockwise = new RasterizerState { CullMode = CullMode.CullClockwiseFace };
        public static readonly RasterizerState CullCounterClockwise = new RasterizerState { CullMode = CullMode.CullCounterClockwiseFace };

        public CullMode CullMode { get; set; }
        public FillMode FillMode { get; set; }
    }

    public class BlendState
    {
        public static readonly BlendState Opaque = new BlendState();
        public static readonly BlendState AlphaBlend = new BlendState();
    }

    public class DepthStencilState
    {
        public static readonly DepthStencilState Default = new DepthStencilState();
        public static readonly DepthStencilState DepthRead = new DepthStencilState();
        public static readonly DepthStencilState None = new DepthStencilState();
    }

    public class SamplerState
    {
        public static readonly SamplerState PointClamp = new SamplerState();
    }

    public class SamplerStateCollection
    {
        private readonly SamplerState[] _states = new SamplerState[16];

        public SamplerState this[int index]
        {
            get { return _states[index]; }
            set { _states[index] = value; }
        }
    }
}
