// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): the graphics device. It is a renderer and is not rebuilt:
// it keeps the states, targets, buffers and viewport it is given and draws nothing.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice : IDisposable
    {
        public GraphicsDevice(GraphicsAdapter adapter, GraphicsProfile profile, PresentationParameters parameters)
        {
            GraphicsProfile = profile;
            PresentationParameters = parameters;
            Viewport = new Viewport(0, 0, parameters.BackBufferWidth, parameters.BackBufferHeight);
        }

        /// <summary>The OpenTK context and window of the modified build (kept, not used).</summary>
        public object __GraphicsContext { get; set; }
        public object __WindowInfo { get; set; }

        public GraphicsProfile GraphicsProfile { get; }
        public PresentationParameters PresentationParameters { get; }
        /// <summary>
        /// Nothing here sets Lost or NotReset, so the status stays Normal, whereas an XNA device
        /// can be lost and then need Reset.
        /// </summary>
        public GraphicsDeviceStatus GraphicsDeviceStatus { get; private set; } = GraphicsDeviceStatus.Normal;

        public Viewport Viewport { get; set; }
        public RasterizerState RasterizerState { get; set; } = RasterizerState.CullCounterClockwise;
        public BlendState BlendState { get; set; } = BlendState.Opaque;
        public DepthStencilState DepthStencilState { get; set; } = DepthStencilState.Default;
        /// <summary>
        /// Every slot starts null here, whereas XNA starts each sampler at LinearWrap.
        /// </summary>
        public SamplerStateCollection SamplerStates { get; } = new SamplerStateCollection();
        public IndexBuffer Indices { get; set; }
        private VertexBuffer _vertexBuffer;
        private RenderTarget2D _renderTarget;

        public void Initialize() { }
        public void Reset() => GraphicsDeviceStatus = GraphicsDeviceStatus.Normal;
        public void Present() { }
        public void TestCurrentShader() { }

        public void SetVertexBuffer(VertexBuffer buffer) => _vertexBuffer = buffer;

        /// <summary>Sets the render target (null: the back buffer) and the viewport to its size.</summary>
        public void SetRenderTarget(RenderTarget2D target)
        {
            _renderTarget = target;
            Viewport = target == null
                ? new Viewport(0, 0, PresentationParameters.BackBufferWidth, PresentationParameters.BackBufferHeight)
                : new Viewport(0, 0, target.Width, target.Height);
        }

        public void __SetRenderTargets(bool applyViewport, RenderTarget2D[] targets) =>
            _renderTarget = targets == null || targets.Length == 0 ? null : targets[0];

        public void Clear(Color color) { }
        public void Clear(ClearOptions options, Vector4 color, float depth, int stencil) { }

        public void DrawPrimitives(PrimitiveType type, int startVertex, int primitiveCount) { }

        public void DrawIndexedPrimitives(PrimitiveType type, int baseVertex, int minVertexIndex, int numVertices,
            int startIndex, int primitiveCount) { }

        public void DrawUserPrimitives<T>(PrimitiveType type, T[] vertices, int vertexOffset, int primitiveCount)
            where T : struct { }

        public void Dispose() { }
    }

    public class GraphicsAdapter
    {
        public static GraphicsAdapter DefaultAdapter { get; } = new GraphicsAdapter();
    }

    public class PresentationParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public SurfaceFormat BackBufferFormat { get; set; }
        public DepthFormat DepthStencilFormat { get; set; }
        public RenderTargetUsage RenderTargetUsage { get; set; }
        public int MultiSampleCount { get; set; }
        public bool IsFullScreen { get; set; }
        public IntPtr DeviceWindowHandle { get; set; }
        public PresentInterval PresentationInterval { get; set; }
    }

    public interface IGraphicsDeviceService
    {
    }
}
