/*
 * Base for rendering devices tied to a window handle. It holds the GraphicsDevice, its
 * capabilities, the caches and the effects and render states shared by renderers, and serves
 * itself as IGraphicsDeviceService. The constructor stores settings, resolves the owning Windows
 * Forms control and creates the caches, then initializes at once or waits for the control's
 * handle. Initialization calls the subclass's InitializeDevice, which must set GraphicsDevice and
 * GraphicsCapabilities, then InitializeResources, which builds the sprite batch, content manager,
 * effects and rasterizer states and, if enabled, an offscreen target checked with a test render.
 * DisposeResources releases these resources again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Utils;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation.OpenGL;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework.Graphics;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform.Windows;
using TaskUtils = Welnevan.TaskUtils;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
	abstract class RendererDevice : RendererResourcesHolder, IRendererDevice, IServiceProvider, IGraphicsDeviceService
	{
		private static readonly ILog Log = Welnevan.Utils.Log.ForClass<RendererDevice>();

		#region fields
		/// <summary>
		/// Wireframe rasterizer states that differ only in cull mode; they stay null until
		/// InitializeResources runs.
		/// </summary>
		public RasterizerState CullWireCW;
		public RasterizerState CullWireCCW;
		public RasterizerState CullWireNone;
		#endregion

		#region properties
		public GraphicsDevice GraphicsDevice { get; protected set; }
		public RenderSystem RenderSystem { get; protected set; }
		public GraphicsCapabilities GraphicsCapabilities { get; protected set; }

		public IObjectCache Cache { get; protected set; }

		public Control Control { get; protected set; }
		public IntPtr Hwnd { get; protected set; }
		public GPUTextureCache TextureCache { get; protected set; }
		public bool OffscreenRenderingEnabled { get; protected set; }

		public ShadowSettings ShadowSettings { get; protected set; }

		internal SpriteBatch SpriteBatch { get { return _spriteBitch; } }

		TextureCache IRendererDevice.TextureCache { get { return this.TextureCache; } }

		bool IRendererDevice.IsDisposed { get { return base.IsDisposed; } }
		#endregion

		#region ctr
		protected RendererDevice(RenderSystem renderSystem, IntPtr hwnd, bool offscreenRenderingEnabled, ShadowSettings shadowSettings)
		{
			RenderSystem = renderSystem;
			Hwnd = hwnd;
			OffscreenRenderingEnabled = offscreenRenderingEnabled;
			ShadowSettings = shadowSettings;
			// Control.FromHandle returns null for a window not owned by Windows Forms;
			// initialization then runs at once. A plain NativeWindow's is owned by no control either
			// (Mono's Control.FromHandle throws on it).
			Control = System.Windows.Forms.NativeWindow.FromHandle(hwnd)?.GetType() == typeof(System.Windows.Forms.NativeWindow) ? null : Control.FromHandle(hwnd);
			Cache = new BasicObjectCache();
			TextureCache = new GPUTextureCache(this, texturesRootDirectory: "");
			// With no control, or one whose handle already exists, initialization runs inside this
			// constructor, before any subclass constructor body. Otherwise it waits for
			// HandleCreated, and DisposeResources removes that handler.
			if(Control == null || Control.IsHandleCreated)
				Initialize();
			else
				Control.HandleCreated += OnHandleCreated;
		}

		private void OnHandleCreated(object sender, EventArgs e)
		{
			Initialize();
		}

		/// <summary>
		/// Any failure is logged, the log flushed and the exception wrapped, so callers always see
		/// GraphicsInitializationFailedException, including when initialization runs from the
		/// HandleCreated event.
		/// </summary>
		private void Initialize()
		{
			try
			{
				InitializeDevice();
				InitializeResources();
			}
			catch(Exception ex)
			{
				Log.Error("RendererDevice.Initialize() failed!");
				Log.Error(ex);
				Log.Flush();
				throw new GraphicsInitializationFailedException("RendererDevice.Initialize() failed!", ex);
			}
		}
		#endregion

		/// <summary>
		/// Subclasses set GraphicsDevice and GraphicsCapabilities here, since InitializeResources
		/// and CreateEffects read both right afterwards.
		/// </summary>
		protected virtual void InitializeDevice()
		{
		}

		/// <summary>
		/// The effects and rasterizer states are made before the offscreen targets, whose
		/// self-test renders with them.
		/// </summary>
		protected virtual void InitializeResources()
		{
			_spriteBitch = new SpriteBatch(GraphicsDevice);

			_fontCache = new Dictionary<string, SpriteFont>();
			_contentManager = new RSContentManager(this);
			_defaultRenderTarget = new DefaultRenderTarget(GraphicsDevice);

			CreateEffects();
			InitRasterizerStates();
			// Comes last because the offscreen self-test renders with the effects and states built
			// just above.
			if(OffscreenRenderingEnabled)
				CreateOffscreenTargets();
		}

		private void InitRasterizerStates()
		{
			CullWireCW = new RasterizerState { FillMode = FillMode.WireFrame };
			CullWireCCW = new RasterizerState { FillMode = FillMode.WireFrame };
			CullWireNone = new RasterizerState { FillMode = FillMode.WireFrame };
			CullWireCW.CullMode = CullMode.CullClockwiseFace;
			CullWireCCW.CullMode = CullMode.CullCounterClockwiseFace;
			CullWireNone.CullMode = CullMode.None;
		}

		/// <summary>
		/// Replaces the edge detection target with a new color target of the given size, with
		/// multisampling limited as in CreateRenderTarget.
		/// </summary>
		public void CreateSizeDependentResources(int width, int height)
		{
			_edgeDetectionRT = CreateRenderTarget(width, height);
		}


		/// <summary>
		/// Unlike the shadow probe, a failed offscreen test is not downgraded: it throws and ends
		/// initialization.
		/// </summary>
		private void CreateOffscreenTargets()
		{
			if(OffscreenRenderingEnabled)
			{
				_offscreenRenderTarget = new OpenGLOffscreenRenderTarget(this);
				Log.Info("OpenGLRenderer ctr. is Testing OffscreenRenderer with a 16x16 image beeing rendered...");
				try
				{
					// we should test offscreen rendering, since it may not be supported by some graphics card devices, 
					// and that would yield in systematic exception throwing between runs regardless of the data we use it with.
					using(var renderer = PresentationUtils.CreateRenderer(this))
						renderer.RenderToBitmap(new RenderData(renderer, 16, 16)).Dispose();
				}
				catch(Exception ex)
				{
					Log.Error("Could not init offscreen rendering capability! Rendering test bitmap failed!");
					Log.Error(ex);
					throw new GraphicsInitializationFailedException("Could not init offscreen rendering capability! Rendering test bitmap failed!", ex);
				}
				Log.Info("Success!");
			}
		}

		/// <summary>
		/// BeginCommit is tried first so that GPU objects are released on this device's context;
		/// without a context the releases still proceed. Any later failure is logged and rethrown
		/// as GraphicsException, and the HandleCreated handler is removed in every case.
		/// </summary>
		protected void DisposeResources()
		{
			try
			{
				try
				{
					BeginCommit();
				}
				catch(Exception)
				{
					// wow no OpenGL context available :)
				}

				Cache.Clear(true);

				foreach(var gpuMesh in _gpuMeshes.Values)
					gpuMesh.Dispose();

				_shadowMapEffect?.Dispose();
				_blurEffect?.Dispose();
				_edgeHighlightEffect?.Dispose();
				_combineWithColorEffect?.Dispose();
				_combineWithTextureEffect?.Dispose();
				_stencilEffect?.Dispose();
				// Distinct is needed because one basic effect serves several renderable types and
				// must be disposed only once.
				foreach(var effect in _effects.Values.Distinct().OfType<IDisposable>())
					effect.Dispose();
				// Only fonts whose texture exists and is not already disposed are released.
				foreach(var sf in _fontCache.Values.Where(f=>f?._texture?.IsDisposed==false))
					sf._texture.Dispose();
				_contentManager.Dispose();
				TextureCache.Dispose();
				_offscreenRenderTarget?.Dispose();
				_edgeDetectionRT?.Dispose();
				_spriteBitch.Dispose();

				// SetNullReferences runs only after every release above has succeeded.
				SetNullReferences();
			}
			catch(Exception ex)
			{
				Log.Error("RendererDevice.DisposeResources() failed!");
				Log.Error(ex);
				throw new GraphicsException("RendererDevice.DisposeResources() failed!", ex);
			}
			finally
			{
				if(Control != null)
					Control.HandleCreated -= OnHandleCreated;
			}
		}

		/// <summary>
		/// The buffer's layout is declared as VertexPositionNormalTexture, and the VertexPNT
		/// elements are written into it under that layout, one vertex per element.
		/// </summary>
		public VertexBuffer CreateVertexBuffer(VertexPNT[] vertices)
		{
			var vertexBuffer = new VertexBuffer(
				GraphicsDevice,
				typeof(VertexPositionNormalTexture),
				vertices.Length,
				BufferUsage.WriteOnly);
			vertexBuffer.SetData(vertices);
			return vertexBuffer;
		}

		/// <summary>
		/// With 32-bit capability the indices are copied as they are. Otherwise each is cast to
		/// short: values above 32767 become negative shorts with the same low 16 bits, such as
		/// 40000 turning into -25536, and values above 65535 lose their high bits.
		/// </summary>
		public IndexBuffer CreateIndexBuffer(int[] indices)
		{
			if(GraphicsCapabilities.IndexBufferFormat == IndexBufferFormat.ThirtyTwoBits)
			{
				var indexBuffer = new IndexBuffer(GraphicsDevice, IndexElementSize.ThirtyTwoBits, indices.Length, BufferUsage.WriteOnly);
				indexBuffer.SetData(indices);
				return indexBuffer;
			}
			else
			{
				var shindices = new short[indices.Length];
				for(var i = 0; i<indices.Length; i++)
					shindices[i] = (short)indices[i];
				var indexBuffer = new IndexBuffer(GraphicsDevice, IndexElementSize.SixteenBits, indices.Length, BufferUsage.WriteOnly);
				indexBuffer.SetData(shindices);
				return indexBuffer;
			}
		}


		public virtual void HandleResized(int width, int height)
		{
			// Scales so the longer side matches the maximum texture size; with a maximum of 2048
			// and a 1024x512 window the scale is 2, giving 2048x1024 edge highlight targets. A
			// zero width gives an infinite ratio, so the height alone decides.
			var scale = System.Math.Min((double)GraphicsCapabilities.MaxTextureSize/width, (double)GraphicsCapabilities.MaxTextureSize/height);
			_edgeHighlightEffect.CreateRenderTargets((int)System.Math.Floor(width*scale), (int)System.Math.Floor(height*scale));
		}

		/// <summary>
		/// Default hooks do nothing; the OpenGL device overrides them to make its context current
		/// and to set viewports around each frame.
		/// </summary>
		public virtual void BeginCommit()
		{
		}

		public virtual Task BeginCommitAsync()
		{
			return TaskUtils.CompletedTask;
		}

		public virtual void OnRendering(RenderingContext session)
		{
		}

		public virtual void OnRendered(RenderingContext session)
		{
		}

		public event EventHandler<EventArgs> DeviceCreated;
		public event EventHandler<EventArgs> DeviceDisposing;
		public event EventHandler<EventArgs> DeviceReset;
		public event EventHandler<EventArgs> DeviceResetting;

		/// <summary>
		/// Of the four events, only DeviceResetting and DeviceReset are raised in this class,
		/// through these two helpers.
		/// </summary>
		protected void FireDeviceResetting()
		{
			DeviceResetting?.Invoke(this, EventArgs.Empty);
		}

		protected void FireDeviceReset()
		{
			DeviceReset?.Invoke(this, EventArgs.Empty);
		}

		public object GetService(Type serviceType)
		{
			// Only IGraphicsDeviceService is served; any other type throws instead of returning
			// null.
			if(serviceType==typeof(IGraphicsDeviceService))
				return this;
			throw new Exception("Unknown serviceType!");
		}

		internal RenderTarget2D CreateRenderTarget(int w, int h)
		{
			return CreateRenderTarget(w, h, SurfaceFormat.Color);
		}

		internal RenderTarget2D CreateRenderTarget(int w, int h, SurfaceFormat surfaceFormat, int maxMultiSampleCount = 16, RenderTargetUsage usage = RenderTargetUsage.DiscardContents)
		{
			// The requested maximum caps the device's sample count; a device with 8 samples and a
			// maximum of 4 gives 4.
			int multisampleCount = System.Math.Min(GraphicsCapabilities.MultiSampleCount, maxMultiSampleCount);
			return CreateRenderTargetImpl(this.GraphicsDevice, w, h, multisampleCount, surfaceFormat, usage);
		}

		/// <summary>
		/// Static and taking an explicit device, so it can be called before the instance's own
		/// creation helpers are ready, as the OpenGL shadow probe does. Targets never have mipmaps
		/// and always carry a 24-bit depth and 8-bit stencil buffer.
		/// </summary>
		internal static RenderTarget2D CreateRenderTargetImpl(GraphicsDevice device, int w, int h, int multisampleCount, SurfaceFormat surfaceFormat, RenderTargetUsage usage = RenderTargetUsage.DiscardContents)
		{
			Log.Debug("CreateRenderTargetImpl()");
			var rt = new RenderTarget2D(
				device,
				w,
				h,
				false,
				surfaceFormat,
				DepthFormat.Depth24Stencil8,
				multisampleCount,
				usage);
			Log.Debug("CreateRenderTargetImpl() OK");
			return rt;
		}

		private void CreateEffects()
		{
			Log.Debug("CreateEffects()");
			Log.Debug("basicEffect");
			var basicEffect = new BasicEffectWrapper(this, TextureCache);
			Log.Debug("customEffect");
			var customEffect = new CustomEffect(this, TextureCache);
			Log.Debug("spriteBatchEffect");
			var spriteBatchEffect = new SpriteBatchEffect(GraphicsDevice);
			Log.Debug("drawBatchEffect");
			var drawBatchEffect = new DrawBatchEffect(GraphicsDevice);

			Log.Debug("_edgeHighlightEffect");
			_edgeHighlightEffect = new EdgeHighlightEffect(GraphicsDevice, EdgeDetectionAlgorithm.Sobel);
			Log.Debug("_stencilEffect");
			_stencilEffect = new StencilEffect(this);
			Log.Debug("_combineWithColorEffect");
			_combineWithColorEffect = new CombineTextureWithColorEffect(GraphicsDevice);
			Log.Debug("_combineWithTextureEffect");
			_combineWithTextureEffect = new CombineTextureWithTextureEffect(GraphicsDevice);

			// The shadow map and blur effects exist only when shadows passed the device probe;
			// otherwise they stay null, and DisposeResources skips them.
			if(GraphicsCapabilities.CanRenderShadows)
			{
				Log.Debug("_shadowMapEffect");
				_shadowMapEffect = new ShadowMapEffect(this);
				Log.Debug("_blurEffect");
				_blurEffect = new GaussianBlurEffect(this);
			}

			SetEffects(basicEffect, customEffect, spriteBatchEffect, drawBatchEffect);

			Log.Debug("CreateEffects() OK");
		}


		/// <summary>
		/// Maps each renderable type to the effect that draws it, with one basic effect instance
		/// shared by all line, shape, workplane and dimension types.
		/// </summary>
		private void SetEffects(BasicEffectWrapper basicEffect, CustomEffect customEffect, SpriteBatchEffect spriteBatchEffect, DrawBatchEffect drawBatchEffect)
		{
			_spriteBatchEffect = spriteBatchEffect;
			_effects = new Dictionary<RenderableType, IEffect>
				{
					//Mesh              
					{ RenderableType.Mesh         , customEffect },
					{ RenderableType.Line2D       , basicEffect },
					{ RenderableType.Line3D       , basicEffect },
					{ RenderableType.Polyline3D   , basicEffect },
					{ RenderableType.Shape        , basicEffect },
					{ RenderableType.Workplane    , basicEffect },
					{ RenderableType.Dimension    , basicEffect },
					{ RenderableType.Label        , spriteBatchEffect },
					{ RenderableType.OverlayShape , drawBatchEffect }
				};
		}

		/// <summary>
		/// Half the maximum texture size, then capped by the render system limit. For example, a
		/// maximum of 2048 and a limit of 4096 give 1024x1024. The contents are kept when the
		/// target is set again, as the shadow pass may return to a map it has drawn into.
		/// </summary>
		internal RenderTarget2D CreateShadowMapRenderTarget()
		{
			int size = GraphicsCapabilities.MaxTextureSize/2;
			var limit = RenderSystem.Limitations.ShadowMapSizeLimit;
			size = System.Math.Min(size, limit);
			// Multisampling is limited by the shadow settings and, inside CreateRenderTarget, by
			// the device capability too.
			return CreateRenderTarget(size, size, SurfaceFormat.Vector2, ShadowSettings.MaxShadowMapMultisamleCount, RenderTargetUsage.PreserveContents);
		}

	

	}
}
