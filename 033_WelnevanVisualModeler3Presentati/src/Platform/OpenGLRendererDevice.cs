/*
 * Sets up an OpenGL-backed rendering device on a window handle. It takes the GL context from a
 * GLControl or creates one, then reads the OpenGL version and extension list. It builds a
 * GraphicsDevice bound to that context, requires framebuffer support, picks a maximum texture size
 * and probes whether shadow rendering works, then publishes all of this as GraphicsCapabilities.
 * The base class calls InitializeDevice before it builds shared resources, so GraphicsDevice and
 * GraphicsCapabilities must be set by then. OnRendering and OnRendered bracket each frame,
 * BeginCommit makes the context current on the UI thread, and disposal releases shared resources,
 * then the device, then the context.
 */
using System;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Microsoft.Xna.Framework.Graphics;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform.Windows;
using static Welnevan.TaskUtils;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
	class OpenGLRendererDevice : RendererDevice
	{
		#region members
		private static readonly ILog LOG = Log.ForClass<OpenGLRendererDevice>();
		private IGraphicsContext _context;
		private WinWindowInfo _windowInfo;
		internal Size Size { get; private set; }
		/// <summary>
		/// Static, so the version is read and parsed only while this is still null, and the result
		/// is shared by every instance in the process.
		/// </summary>
		private static string _verStr;
		/// <summary>
		/// Captures major, minor and an optional third number; for "3.3.0 ..." the groups are "3",
		/// "3" and "0", and for "2.1 ..." the third group is empty. Only the first two groups are
		/// read.
		/// </summary>
		private static readonly Regex VersionRegex = new Regex(@"(\d+)\.(\d+)\.*(\d*)");
		/// <summary>
		/// The same Vector2 format the base class uses for real shadow maps, so the shadow probe
		/// below tests the format that will actually be used.
		/// </summary>
		public const SurfaceFormat OGLShadowMapSurfaceFormat = SurfaceFormat.Vector2;

		#endregion members

		#region ctr
		/// <summary>
		/// The base constructor may run InitializeDevice before this constructor's body, so setup
		/// that InitializeDevice depends on cannot be placed here.
		/// </summary>
		public OpenGLRendererDevice(RenderSystem renderSystem, GLControl control, bool offscreenRenderingEnabled, ShadowSettings shadowSettings)
			: base(renderSystem, control.Handle, offscreenRenderingEnabled, shadowSettings)
		{
		}

		/// <summary>
		/// When the handle does not belong to a GLControl, InitializeDevice creates and binds its
		/// own context for it.
		/// </summary>
		public OpenGLRendererDevice(RenderSystem renderSystem, IntPtr hwnd, bool offscreenRenderingEnabled, ShadowSettings shadowSettings)
			: base(renderSystem, hwnd, offscreenRenderingEnabled, shadowSettings)
		{
		}
		#endregion ctr

		#region OpenGL Version
		public static int OpenGLMinorVersion { get; private set; }
		public static int OpenGLMajorVersion { get; private set; }

		/// <summary>
		/// Needs a current GL context, since GL.GetString reads from it. It throws
		/// GraphicsInitializationFailedException on a GL error, on a version string the regex
		/// cannot match, or when the major version is below 2; "3.3.0" gives major 3 and minor 3.
		/// </summary>
		private static void DetermineOpenGLVersions()
		{
			if(_verStr == null)
			{
				_verStr = GL.GetString(StringName.Version);
				var error = GL.GetError();
				if(error!=ErrorCode.NoError)
					throw new GraphicsInitializationFailedException("Getting OpenGL version failed!", null);

				var match = VersionRegex.Match(_verStr);
				if(!match.Success)
					throw new GraphicsInitializationFailedException(":((((", null);

				OpenGLMajorVersion = Convert.ToInt32(match.Groups[1].Value);
				OpenGLMinorVersion = Convert.ToInt32(match.Groups[2].Value);
				LOG.Debug("OpenGL version: " + _verStr);
				if(OpenGLMajorVersion<2)
					throw new GraphicsInitializationFailedException("Failed to initialize OpenGLRenderer. Your OpenGL version is not supported!", null);
			}
		}
		#endregion OpenGL Version

		protected override void InitializeDevice()
		{
			LOG.Info("*********** OpenGLRendererDevice.Initialize()...  ***********");

			_windowInfo = new WinWindowInfo(Hwnd, null);

			// A GLControl already owns a context; any other window gets a new one, which must be
			// made current before any GL query below.
			var glControl = Control as GLControl;
			if(glControl!=null)
				_context = glControl.Context;
			else
			{
				_context = __Test.CreateWinGLContext(Hwnd);
				_context.MakeCurrent(_windowInfo);
			}
			// The context's sample count feeds the presentation parameters, the shadow probe and
			// the published capabilities.
			int _multisampleCount = _context.GraphicsMode.Samples;

			LOG.Debug("GetPresentationParameters() ...");

			PresentationParameters presParams = GetPresentationParameters(Size.Width, Size.Height, 2, _multisampleCount);

			LOG.Debug("GetPresentationParameters() OK");

			LOG.Debug("DetermineOpenGLVersions()...");
			// GL queries here and below read from whichever context is current.
			DetermineOpenGLVersions();
			LOG.Debug("DetermineOpenGLVersions() OK");

			LOG.Debug("Getting extensions ...");
			// extensions -- preferable to use a loader library...
			var extensions = GL.GetString(StringName.Extensions);
			LOG.Debug("OK! extensions: "+extensions);

			LOG.Debug("GraphicsDevice ctr. ...");
			// The device is handed the same context and window info, so its GL calls go to this
			// window.
			GraphicsDevice = new GraphicsDevice(GraphicsAdapter.DefaultAdapter, GraphicsProfile.HiDef, presParams)
			{
				__GraphicsContext = _context,
				__WindowInfo = _windowInfo
			};
			LOG.Debug("GraphicsDevice ctr. OK");

			LOG.Debug("Init FBO ...");
			// Offscreen targets and shadow maps are render targets, so a false result ends
			// initialization.
			if(!FBO.Init())
				throw new GraphicsInitializationFailedException("Failed to initialize OpenGLRenderer. Frame Buffer Objects are not supported on your system! Try updating your driver!", null);
			LOG.Debug("Init FBO OK");


			LOG.Debug("Determining texture size.");
			int maxTex;
			// Driver maximum, or 512 if the query raises a GL error, then capped by the render
			// system limit and by 2048; a driver reporting 16384 with a 4096 limit ends at 2048.
			GL.GetInteger(GetPName.MaxTextureSize, out maxTex);
			var err = GL.GetError();
			if(err!=ErrorCode.NoError)
				maxTex = 512;
			maxTex = System.Math.Min(RenderSystem.Limitations.TextureSizeLimit, maxTex);
			maxTex = System.Math.Min(maxTex, 2048);

			// The extension string is space-separated; each name goes on its own line in the info
			// text.
			string[] extsArr = extensions.Split(' ');

			var sb = new StringBuilder();
			sb.Append(GetSystemInfo());
			sb.AppendFormat("OPENGL version: {0}\nSupported extensions:\n", _verStr);
			foreach(var x in extsArr)
				sb.AppendLine(x);

			if(_context!=null)
			{
				// Made current again before sizing the back buffer to at least 1x1 and
				// initializing the device.
				_context.MakeCurrent(_windowInfo);

				if(GraphicsDevice!=null)
				{
					GraphicsDevice.PresentationParameters.BackBufferWidth = System.Math.Max(1, Size.Width);
					GraphicsDevice.PresentationParameters.BackBufferHeight = System.Math.Max(1, Size.Height);
					GraphicsDevice.Initialize();
				}
			}

			LOG.Debug("Testing custom effect 4 shadow rendering...");
			bool blShadows = false;
			// Shadows are on only if loading the effect, selecting the shadow technique, applying
			// its first pass, testing the shader and creating a test shadow map all succeed. Any
			// exception turns shadows off instead of failing initialization.
			if(!RenderSystem.Limitations.NoShadows)
			{
				try
				{
					LOG.Debug("Getting effect from effect cache");
					var customEffect = EffectCache.GetEffect("Effects", GraphicsDevice);
					LOG.Debug("Setting CurrentTechnique");
					customEffect.CurrentTechnique = customEffect.Techniques["TECH_LightingTextureShadow"];
					LOG.Debug("customEffect.CurrentTechnique.Passes[0].Apply()");
					customEffect.CurrentTechnique.Passes[0].Apply();
					LOG.Debug("GraphicsDevice.TestCurrentShader()");
					GraphicsDevice.TestCurrentShader();
					TryCreateTestShadowMap(_multisampleCount, maxTex);
					blShadows = true;
				}
				catch(Exception)
				{
					blShadows = false;
				}
			}
			LOG.Debug("custom effect testing OK");

			// 32-bit indices are always published here, so CreateIndexBuffer in the base class
			// takes its 32-bit branch for this device.
			GraphicsCapabilities = new GraphicsCapabilities(maxTex, IndexBufferFormat.ThirtyTwoBits, blShadows, _multisampleCount, sb.ToString());

			LOG.Info("HandleCreated() OK!");
			LOG.Info("Capabilities: " + GraphicsCapabilities);
			LOG.Info("Info: " + GraphicsCapabilities.Info);
			LOG.Info("************ OpenGLRendererDevice.Initialize() OK! **********");
		}

		private static string GetSystemInfo()
		{
			return "";
		}

		/// <summary>
		/// Creates a square target of the given size, binds it, unbinds it and disposes it.
		/// Exceptions are not caught here, so the caller's catch decides whether shadows are
		/// available.
		/// </summary>
		private void TryCreateTestShadowMap(int multisampleCount, int size)
		{
			LOG.Debug("TryCreateTestShadowMap()");
			// OpenGL test :( does it work at all?! try to create a shadowmap...
			LOG.Debug("RendererBase.CreateRenderTargetImpl() size: {0} multisample: {1}", size, multisampleCount);
			RenderTarget2D rt = CreateRenderTargetImpl(GraphicsDevice, size, size, multisampleCount, OGLShadowMapSurfaceFormat);
			LOG.Debug("GraphicsDevice.SetRenderTarget(rt)");
			GraphicsDevice.SetRenderTarget(rt);
			LOG.Debug("GraphicsDevice.SetRenderTarget(null)");
			GraphicsDevice.SetRenderTarget(null);
			LOG.Debug("rt.Dispose()");
			rt.Dispose();

			LOG.Debug("TryCreateTestShadowMap() OK");
		}

		/// <summary>
		/// Width and height are clamped to at least 1, so a zero-sized window still gets a valid
		/// 1x1 back buffer.
		/// </summary>
		protected PresentationParameters GetPresentationParameters(int width, int height, int backbufferCount, int multisampleCount)
		{
			var presParams = new PresentationParameters
			{
				PresentationInterval = PresentInterval.Default,
				IsFullScreen = false,
				BackBufferWidth = System.Math.Max(width, 1),
				BackBufferHeight = System.Math.Max(height, 1),
				BackBufferFormat = SurfaceFormat.Color,
				DepthStencilFormat = DepthFormat.Depth24Stencil8,
				RenderTargetUsage = RenderTargetUsage.DiscardContents,
				MultiSampleCount = multisampleCount,
				DeviceWindowHandle = Hwnd,
			};
			return presParams;
		}

		public override void OnRendering(RenderingContext rc)
		{
			// Must come first, because every GL call that follows goes to the current context.
			_context.MakeCurrent(_windowInfo);

			if(rc.IsOffscreen)
				GraphicsDevice.Initialize();
			// The device's viewport and the GL viewport both use the context's viewport size,
			// which may have been scaled for offscreen rendering.
			GraphicsDevice.__SetRenderTargets(true, null);
			GraphicsDevice.Viewport = new Viewport(0, 0, rc.ViewportWidth, rc.ViewportHeight);
			GL.Viewport(0, 0, rc.ViewportWidth, rc.ViewportHeight);
		}

		public override void OnRendered(RenderingContext rc)
		{
			// Offscreen results stay in their render target, so only on-screen frames are
			// presented.
			if(!rc.IsOffscreen)
				_context.SwapBuffers();
		}

		public override void BeginCommit()
		{
			if(IsDisposed)
				return;
			// Disposed devices are skipped; otherwise the context is made current through
			// RunOnUIThread before resources are created or released.
			RunOnUIThread(() =>
			{
					_context.MakeCurrent(_windowInfo);
			});
		}

		public override Task BeginCommitAsync()
		{
			if(IsDisposed)
				return CompletedTask;

			return RunOnUIThreadAsync(() =>
				{
					_context.MakeCurrent(_windowInfo);
				});
		}

		/// <summary>
		/// DisposeResources runs first because it still needs the device and context. Failures
		/// while disposing the device or making the context current are ignored so that the context
		/// itself is still disposed.
		/// </summary>
		protected override void DisposeManaged()
		{
			DisposeResources();
			try
			{
				GraphicsDevice.Dispose();
			}
			catch(Exception)
			{	
				// its ok
			}
			if(_context!=null && !_context.IsDisposed)
			{
				try
				{
					_context.MakeCurrent(_windowInfo);
				}
				catch(Exception)
				{
					// its ok
				}
				_context.Dispose();
			}
			_context = null;
			base.DisposeManaged();
		}
	}
}
