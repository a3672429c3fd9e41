/*
 * Renders a scene, kept as node stubs and renderable buffers, to the graphics device's back buffer
 * or to a shared offscreen target. Presentation commands arrive between BeginCommit and EndCommit.
 * They create, change or delete node stubs and store their renderables in the current buffer: the
 * default buffer, or a direction-dependent group buffer while inside an
 * EnteredCDBGroupPC/LeftCDBGroupPC pair. EndCommit sorts the default buffer's visible non-sprites
 * into one collection per effect and takes a snapshot of its sprites. Each Render call then adds
 * the camera-dependent items from the group buffers and picks the composite, edge-detection or
 * plain path. The shadow map is cached between frames and rebuilt only after it has been
 * invalidated.
 */
#define MeasureNetworkTraffic

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Welnevan.VisualModeler3.Presentation.Renderables;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Welnevan.VisualModeler3.Presentation.Xna;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Math.LinearAlgebra;
using System.Threading.Tasks;
using Font = Microsoft.Xna.Framework.Graphics.SpriteFont;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
	/// <summary>
	/// This OpenGL renderer will render commits in back buffer of the given GraphicsDevice.
	/// NOTE: you should not use BeginScene/EndScene
	/// </summary>
	internal partial class OpenGLRenderer :
		RendererBase,
		IPresentationCommandAcceptor
	{
		private static readonly ILog Log = Welnevan.Utils.Log.ForClass<OpenGLRenderer>(true);

		/// <summary>
		/// Set only by UpdateSceneBoundingBoxCommand; exposed through SceneBB and passed with
		/// ShadowCastersBB to the shadow map effect's Init.
		/// </summary>
		private AABB3F _sceneBB;
		public AABB3F ShadowCastersBB;
		/// <summary>
		/// Holds renderables added outside any group; EndCommit builds the per-frame visible sets
		/// only from this buffer.
		/// </summary>
		private readonly DefaultBufferOfRenderables _defaultBuffer;
		/// <summary>
		/// Starts as _defaultBuffer. EnteredCDBGroupPC and LeftCDBGroupPC switch it, and both
		/// AddNodeStub and DeleteNodesPC work on whichever buffer it points to.
		/// </summary>
		private BufferOfRenderables _currentBuffer;

		/// <summary>
		/// Keyed by the node id of EnteredCDBGroupPC. PrepareCameraDependentNodes reads every group
		/// again on each Render.
		/// </summary>
		private readonly Dictionary<int, CDBGroupBuffer> _cdbGroupBuffers = new Dictionary<int, CDBGroupBuffer>();

		/// <summary>
		/// One collection per distinct effect, built in the constructor; items are routed to a
		/// collection through _effects[item.Type].
		/// </summary>
		private readonly Dictionary<IEffect, RenderableCollection> _visibleNonSprites;
		/// <summary>
		/// Null until the first EndCommit, which is why the plain and composite paths check it
		/// before RenderSprites.
		/// </summary>
		private RenderableItem[] _visibleSprites;
		private readonly DistanceFromCameraComparer _cameraBasedComparer = new DistanceFromCameraComparer();
		/// <summary>
		/// Refilled and sorted at each EndCommit; an item's index in this list becomes its ObjectID
		/// in the edge highlight pass.
		/// </summary>
		private readonly List<RenderableMeshpart> _meshPartsForEdgeDetection = new List<RenderableMeshpart>(128);
		private readonly List<RenderableItem> _cameraDependentSprites = new List<RenderableItem>();
		/// <summary>
		/// Set by the first EndCommit; until then RenderImpl_ED only clears the target.
		/// </summary>
		private bool _atLeastOneUpdate = false;
		/// <summary>
		/// Guards against nested commits: set in GuardBeginCommit, cleared at the end of EndCommit.
		/// </summary>
		private bool _commitInProgress;

		/// <summary>
		/// Maps node id to stub. Every update, change and delete command looks its node up here.
		/// </summary>
		private readonly Dictionary<int, NodeStub> _nodeStubs = new Dictionary<int, NodeStub>();

		internal Flags64 VisibleLayers { get; private set; } = Flags64.All;
		public override AABB3F SceneBB => _sceneBB;

		/// <summary>
		/// Starts true so the first render that needs shadows builds the map; RenderShadowMap
		/// clears it only for on-screen contexts.
		/// </summary>
		private bool _shadowMapIsInvalid = true;

		private long _totalBytesReceived;
		private bool _firstRendering = true;
		/// <summary>
		/// Evaluated lazily, so each enumeration reflects the collections' current contents.
		/// </summary>
		private IEnumerable<RenderableItem> AllVisibleNonSprites => _visibleNonSprites.Values.SelectMany(v => v.AllItems);
		private readonly MemoryStream _bytesReceivedSinceLastUpdate;

		/// <summary>
		/// Sets up device resources, the camera and one visible collection per effect.
		/// </summary>
		public OpenGLRenderer(RenderSystem renderSystem, RendererDevice rendererDevice, int width, int height)
		{
			Log.Info("Renderer ctr");
			// Assigned before the try so both buffer fields are set even if a later step throws.
			_currentBuffer = _defaultBuffer = new DefaultBufferOfRenderables(this);
			// The catch body is entered only when the filter returns true; when it returns false
			// the exception continues to the caller.
			try
			{
				UsedRenderSystem = renderSystem;
				Width = width;
				Height = height;
				RendererDevice = rendererDevice;
				Camera = new PerspectiveCamera();
				RenderingSettings = new RenderingSettings();
				CopyResourcesFrom(rendererDevice);

				_compositeEffectProxy = new CompositeEffectProxy(this);

				//render item collections
				_visibleNonSprites = new Dictionary<IEffect, RenderableCollection>();
				// Several renderable types can map to the same effect in _effects, so Distinct
				// keeps one collection per effect instance.
				foreach (var effect in _effects.Values.Distinct())
					_visibleNonSprites.Add(effect, new RenderableCollection(effect));
			}
			catch (Exception ex)
				when (Log.LogExceptionAndReturnFalse(ex, "Renderer ctr failed!"))
			{ }
			Log.Info("Renderer ctr OK!");
		}

		/// <summary>
		/// Leaves every field not initialized at its declaration, including _defaultBuffer and
		/// _visibleNonSprites, as null.
		/// </summary>
		private OpenGLRenderer()
		{ }

		#region overridden from RendererBase
		public override RayF PickRay(Vect2F screenPosition)
		{
			return CC.PickRay(GraphicsDevice.Viewport, Camera, AspectRatio, screenPosition);
		}

		/// <summary>
		/// Rebuilds, on every frame, the items that come from group buffers. Last frame's
		/// camera-dependent items are removed first, and each collection is sorted only after all
		/// groups have been assigned, so each is sorted once.
		/// </summary>
		private void PrepareCameraDependentNodes()
		{
			_cameraDependentSprites.Clear();
			foreach (var collection in _visibleNonSprites.Values)
				collection.ClearCameraDependentItems();

			foreach (var cdbGroupBuffer in _cdbGroupBuffers.Values)
			{
				foreach (var renderable in cdbGroupBuffer.GetVisibleNonSprites())
				{
					var e = _effects[renderable.Type];
					_visibleNonSprites[e].AssignCameraDependentItem(renderable);
				}

				foreach (var renderable in cdbGroupBuffer.GetVisibleSprites())
					_cameraDependentSprites.Add(renderable);
			}

			foreach (var collection in _visibleNonSprites.Values)
				collection.SortCameraDependentItems();
		}

		/// <summary>
		/// Order matters: the camera-dependent items must be collected before any render path reads
		/// the collections. Composite rendering takes precedence over edge detection, which takes
		/// precedence over the plain path.
		/// </summary>
		public override void Render()
		{
			try
			{
				var rc = CreateDefaultRenderingContext();
				PrepareCameraDependentNodes();
				if (RenderingSettings.UseCompositeRendering)
				{
					RenderImpl_Composite(rc);
				}
				else if (RenderingSettings.EdgeDetectionEnabled)
				{
					RenderImpl_ED(rc);
				}
				else
					RenderImpl(rc);

				// Present is skipped while the device is lost.
				if (GraphicsDevice.GraphicsDeviceStatus != GraphicsDeviceStatus.Lost)
					GraphicsDevice.Present();
			}
			catch (Exception ex)
				when (Log.LogExceptionAndReturnFalse(ex, "Render() call failed!"))
			{ }
		}

		/// <summary>
		/// Renders the given render data into the shared offscreen target and returns it as a
		/// bitmap.
		/// </summary>
		public override System.Drawing.Bitmap RenderToBitmap(IRenderData renderData)
		{
			if (!RendererDevice.OffscreenRenderingEnabled)
				throw new OffscreenRenderingFailedExeption("Offscreen rendering is not enabled for this renderer instance!", null);
			// The lock serializes use of the single _offscreenRenderTarget among all offscreen
			// calls.
			lock (OffscreenRenderTarget.Lock)
			{
				Texture2D backgroundTexture2D;
				// When the renderer renders its own data, the textures already built for its
				// images are reused. For other render data, new textures are created from the
				// images; without an image the texture is null and RenderTexture skips it.
				if (renderData == this)
					backgroundTexture2D = renderData.BackgroundImage != null ? _backgroundTexture : null;
				else
					backgroundTexture2D = renderData.BackgroundImage != null ? TextureFromImage(renderData.BackgroundImage) : null;

				Texture2D topTexture2D;
				if (renderData == this)
					topTexture2D = renderData.TopImage != null ? _topTexture : null;
				else
					topTexture2D = renderData.TopImage != null ? TextureFromImage(renderData.TopImage) : null;

				var rc = new RenderingContext(GraphicsCapabilities, renderData, _offscreenRenderTarget, true, backgroundTexture2D, topTexture2D);

				InvalidateShadows(); // HACK! to get sharp shadows on the render target, we have to invalidate shadows before rendering (otherwise NeedRenderShadows() return false)
				if (RenderingSettings.UseCompositeRendering)
				{
					RenderImpl_Composite(rc);
				}
				else if (RenderingSettings.EdgeDetectionEnabled)
				{
					RenderImpl_ED(rc);
				}
				else
					RenderImpl(rc);
				// Invalidating again makes the next on-screen Render rebuild the shadow map,
				// because the mesh effect now holds maps built for this offscreen context.
				InvalidateShadows();

				// The bitmap is read before the device render targets are reset with null.
				var result = _offscreenRenderTarget.GetBitmap(rc);
				GraphicsDevice.__SetRenderTargets(true, null);

				return result;
			}
		}

		/// <summary>
		/// Same steps as RenderToBitmap, but wraps the result in a GPUTexture and stores it in the
		/// device's texture cache under desiredTextureUrl.
		/// </summary>
		public override Texture RenderToTexture(IRenderData renderData, string desiredTextureUrl)
		{
			if (!RendererDevice.OffscreenRenderingEnabled)
				throw new OffscreenRenderingFailedExeption("Offscreen rendering is not enabled for this renderer instance!", null);
			lock (OffscreenRenderTarget.Lock)
			{
				Texture2D backgroundTexture2D;
				if (renderData == this)
					backgroundTexture2D = renderData.BackgroundImage != null ? _backgroundTexture : null;
				else
					backgroundTexture2D = renderData.BackgroundImage != null ? TextureFromImage(renderData.BackgroundImage) : null;

				Texture2D topTexture2D;
				if (renderData == this)
					topTexture2D = renderData.TopImage != null ? _topTexture : null;
				else
					topTexture2D = renderData.TopImage != null ? TextureFromImage(renderData.TopImage) : null;

				var rc = new RenderingContext(GraphicsCapabilities, renderData, _offscreenRenderTarget, true, backgroundTexture2D, topTexture2D);

				InvalidateShadows(); // HACK! to get sharp shadows on the render target, we have to invalidate shadows before rendering (otherwise NeedRenderShadows() return false)
				if (RenderingSettings.UseCompositeRendering)
				{
					RenderImpl_Composite(rc);
				}
				else if (RenderingSettings.EdgeDetectionEnabled)
				{
					RenderImpl_ED(rc);
				}
				else
					RenderImpl(rc);
				InvalidateShadows();

				// Here the render targets are reset before GetTexture reads the offscreen target.
				GraphicsDevice.__SetRenderTargets(true, null);
				var result = new GPUTexture(_offscreenRenderTarget.GetTexture(rc));

				RendererDevice.TextureCache.StoreTexture(result, desiredTextureUrl);

				return result;
			}
		}

		/// <summary>
		/// Renders all visible non-sprites with the stencil effect, without background or top
		/// texture. It then copies the target with no depth format and PreserveContents, and caches
		/// the copy under desiredTextureUrl.
		/// </summary>
		public override Texture RenderToStencil(IRenderData renderData, string desiredTextureUrl)
		{
			if (!RendererDevice.OffscreenRenderingEnabled)
				throw new OffscreenRenderingFailedExeption("Offscreen rendering is not enabled for this renderer instance!", null);
			lock (OffscreenRenderTarget.Lock)
			{
				var rc = new RenderingContext(GraphicsCapabilities, renderData, _offscreenRenderTarget, true, null, null);

				InvalidateShadows(); // HACK! to get sharp shadows on the render target, we have to invalidate shadows before rendering (otherwise NeedRenderShadows() return false)
				RenderStencil(rc);
				InvalidateShadows();

				GraphicsDevice.__SetRenderTargets(true, null);
				var result = new GPUTexture(_offscreenRenderTarget.GetCopyOfRenderTarget(rc, DepthFormat.None, RenderTargetUsage.PreserveContents));

				RendererDevice.TextureCache.StoreTexture(result, desiredTextureUrl);

				return result;
			}
		}

		/// <summary>
		/// Runs the combine-with-color effect over sourceTexture into the offscreen target and
		/// caches the result. The offscreen check comes before the type check, so a disabled
		/// offscreen mode throws first.
		/// </summary>
		public override Texture CombineTextureWithColor(Texture sourceTexture, Welnevan.MathF.LinearAlgebra.Vect3F mixColor, IRenderData renderData, string desiredTextureUrl)
		{
			var gpuTexture = sourceTexture as GPUTexture;
			if (!RendererDevice.OffscreenRenderingEnabled)
				throw new OffscreenRenderingFailedExeption("Offscreen rendering is not enabled for this renderer instance!", null);
			if (gpuTexture == null)
				throw new ArgumentException("The specified texture's type must be (or implement) GPUTexture", nameof(sourceTexture));
			lock (OffscreenRenderTarget.Lock)
			{
				var rc = new RenderingContext(GraphicsCapabilities, renderData, _offscreenRenderTarget, true, null, null);
				_combineWithColorEffect.MixColor = mixColor;
				_combineWithColorEffect.SourceTexture = gpuTexture.Texture2D;

				InvalidateShadows(); // HACK! to get sharp shadows on the render target, we have to invalidate shadows before rendering (otherwise NeedRenderShadows() return false)
				rc.ActivateRenderTarget();
				_combineWithColorEffect.Process();
				InvalidateShadows();

				GraphicsDevice.__SetRenderTargets(true, null);
				var result = new GPUTexture(_offscreenRenderTarget.GetTexture(rc));

				RendererDevice.TextureCache.StoreTexture(result, desiredTextureUrl);
				return result;
			}
		}

		/// <summary>
		/// Ignores sizes below 1 and unchanged sizes; for example, a second call with 800x600 after
		/// 800x600 returns at once.
		/// </summary>
		public override void CreateSizeDependentResources(int width, int height)
		{
			if (width < 1 || height < 1 || width == Width && height == Height)
				return;
			Width = width;
			Height = height;

			RendererDevice.HandleResized(width, height);
			RendererDevice.CreateSizeDependentResources(width, height);

			//shortcuts for effective subclass method invocations
			_offscreenRenderTarget = RendererDevice._offscreenRenderTarget;
			_edgeDetectionRT = RendererDevice._edgeDetectionRT;

			//shadow map will be invalidated after size change
			InvalidateShadows();
		}

		/// <summary>
		/// Drops all node stubs, buffered renderables and GPU meshes. Group buffers are cleared
		/// before the dictionary forgets them. The visible collections and sprite snapshot are
		/// rebuilt at the next EndCommit.
		/// </summary>
		public override void Reset()
		{
			_nodeStubs.Clear();
			_defaultBuffer.Clear();
			foreach (var cgb in _cdbGroupBuffers.Values)
				cgb.Clear();
			_cdbGroupBuffers.Clear();
			_cameraDependentSprites.Clear();
			_gpuMeshes.Clear();
		}

		public override Vect2F MeasureString(string text, string fontId)
		{
			return CC.MeasureString(GetFont(fontId), text);
		}
		#endregion

		public override IPresentationCommandAcceptor PresentationCommandAcceptor => this;

		/// <summary>
		/// Only sets the flag; the map is rebuilt at the next RenderShadowMap that needs shadows.
		/// </summary>
		public override void InvalidateShadows()
		{
			_shadowMapIsInvalid = true;
		}

		/// <summary>
		/// Centers the brush on the point. For example, a 64x32 brush at (100,50) is drawn into the
		/// rectangle (68,34,64,32).
		/// </summary>
		public override void Paint(Texture brushTexture, Vect2F centerInPixelCoordinates, Vect4F? clearColor = null)
		{
			var sourceRectangle = new Rectangle((int)centerInPixelCoordinates.x - brushTexture.Width / 2, (int)centerInPixelCoordinates.y - brushTexture.Height / 2, brushTexture.Width, brushTexture.Height);
			PaintImpl(brushTexture, sourceRectangle, clearColor);
		}

		/// <summary>
		/// The float rectangle is truncated to integer pixels.
		/// </summary>
		public override void Paint(Texture brushTexture, Math.Geometry.Rectangle destinationRectangleInPixelCoordinates, Vect4F? clearColor = null)
		{
			var sourceRectangle = new Rectangle((int)destinationRectangleInPixelCoordinates.Left, (int)destinationRectangleInPixelCoordinates.Top, (int)destinationRectangleInPixelCoordinates.Width,
				(int)destinationRectangleInPixelCoordinates.Height);
			PaintImpl(brushTexture, sourceRectangle, clearColor);
		}

		/// <summary>
		/// Draws onto the device's default target, not the offscreen one, optionally clearing it
		/// first. Color.White draws the texture unmodulated.
		/// </summary>
		private void PaintImpl(Texture brushTexture, Rectangle destinationRectangleInPixelCoordinates, Vect4F? clearColor = null)
		{
			var gpuTexture = brushTexture as GPUTexture;
			if (gpuTexture == null)
				throw new NotSupportedException("GPUTexture only supports painting other GPUTexture on it.");
			GraphicsDevice.SetRenderTarget(null);
			if (clearColor != null)
				Clear(clearColor.Value);

			var texture = gpuTexture.Texture2D;
			_spriteBatchEffect.BeginRenderingItems(null);
			_spriteBitch.Draw(texture, destinationRectangleInPixelCoordinates, Color.White);
			_spriteBatchEffect.EndRenderingItems();
		}

		/// <summary>
		/// IPresentationCommandAccetor implementations
		/// </summary>
		#region Command buffer handling
		private void GuardBeginCommit()
		{
			// A second BeginCommit or BeginCommitAsync before EndCommit throws; EndCommit resets
			// the flag.
			if (_commitInProgress)
				throw new InvalidOperationException("Can't call Renderer.BeginCommit() or Renderer.BeginCommitAsync() while an other commit is in progress!");
			_commitInProgress = true;
		}

		public void BeginCommit()
		{
			GuardBeginCommit();
			RendererDevice.BeginCommit();
		}

		public Task BeginCommitAsync()
		{
			GuardBeginCommit();
			return RendererDevice.BeginCommitAsync();
		}

		/// <summary>
		/// Rebuilds the frame's visible sets from the default buffer: the non-sprites are grouped
		/// per effect and sorted, the edge-detection mesh parts are sorted, and the sprites are
		/// copied into a fresh array. When the renderer is disposed, the collections stay empty and
		/// the sprite array becomes empty rather than null.
		/// </summary>
		public void EndCommit()
		{
			// Called before the rebuild so that changed geometry also rebuilds the shadow map when
			// AutoInvalidateShadows is on.
			InvalidateShadowMapOnNeed();
			_meshPartsForEdgeDetection.Clear();

			foreach (var collection in _visibleNonSprites.Values)
				collection.Clear();

			if (IsDisposed)
				_visibleSprites = new RenderableItem[0];
			else
			{
				//sorting
				foreach (var item in _defaultBuffer.GetVisibleNonSprites())
				{
					RenderableCollection collection;
					var effect = _effects[item.Type];
					// Items whose effect has no collection are skipped for non-sprite rendering,
					// but they can still join the edge-detection list.
					if (_visibleNonSprites.TryGetValue(effect, out collection))
						collection.AssignItem(item);

					var mp = item as RenderableMeshpart;
					if (mp != null && mp.HasProperties(VisualNodeProperties.ParticipatesInEdgeDetection))
						_meshPartsForEdgeDetection.Add(mp);
				}
				_meshPartsForEdgeDetection.Sort();
				foreach (var collection in _visibleNonSprites.Values)
					collection.Sort();

				//silly but fast
				LimitedFastList<RenderableItem> vs;
				// The list's capacity is the buffer's upper bound on visible sprites.
				vs = new LimitedFastList<RenderableItem>(_defaultBuffer.MaxPossibleNumberOfVisibleSprites);

				foreach (var item in _defaultBuffer.GetVisibleSprites())
					vs.Add(item);
				_visibleSprites = vs.ToArray();

			}
			_commitInProgress = false;
			_atLeastOneUpdate = true;
		}

		/// <summary>
		/// Does all the work synchronously and returns an already completed task.
		/// </summary>
		public Task EndCommitAsync()
		{
			EndCommit();
			return TaskUtils.CompletedTask;
		}
		#endregion

		/// <summary>
		/// Plain nodes get a bare NodeStub, so they have an id to update or delete.
		/// </summary>
		void IPresentationCommandAcceptor.Accept(AddNodePC command)
		{
			var stub = new NodeStub();
			AddNodeStub(stub, command);
		}

		void IPresentationCommandAcceptor.Accept(AddPrimitiveNodePC command)
		{
			AddPrimitiveNodeImpl(command, null);
		}

		void IPresentationCommandAcceptor.Accept(AddParametricPrimitiveNodePC command)
		{
			// Parametric primitives pass their geometry parameters; plain primitives pass null.
			AddPrimitiveNodeImpl(command, command.GeometryParameters);
		}

		void IPresentationCommandAcceptor.Accept(AddShapeNodePC command)
		{
			// The 2D mesh is uploaded to the device as soon as the command is accepted.
			var stub = new ShapeNodeStub(
				new GPUMesh2D(command.Geometry.Vertices, command.Geometry.Indices, RendererDevice),
				ref command.WorldTransform,
				command.SpatialPosition,
				command.Material,
				command.XDirOverload);
			AddNodeStub(stub, command);
		}

		void IPresentationCommandAcceptor.Accept(AddLabelPC command)
		{
			// The font is resolved once, when the command is accepted; the stub keeps that font.
			Font font = GetFont(command.FontId);
			var stub = new LabelStub(command.Text, font, command.PositioningOrigo, ref command.WorldTransform, command.SpatialPosition, command.Material, command.XDirOverload, command.IsScalable);

			AddNodeStub(stub, command);
		}

		void IPresentationCommandAcceptor.Accept(AddLine2DPC command)
		{
			var stub = new Line2DStub(command.Start, command.End, command.Color, ref command.WorldTransform, command.SpatialPosition);
			AddNodeStub(stub, command);
		}

		void IPresentationCommandAcceptor.Accept(AddOverlayPolyLine2DPC command)
		{
			var stub = new OverlayPolyLine2DStub(command.Points, command.OverlayPen, command.DrawMode,
				ref command.WorldTransform, command.SpatialPosition, command.XDirOverload, command.Material);
			AddNodeStub(stub, command);
		}

		void IPresentationCommandAcceptor.Accept(AddWorkplaneCommand command)
		{
			var stub = new WorkplaneNodeStub(
				command.WorkPlane,
				command.LargeGridColor,
				command.SmallGridColor);
			AddNodeStub(stub, command);
		}

		/// <summary>
		/// An unknown id throws, and ids earlier in the same command have already been removed.
		/// Renderables are removed from the current buffer, and any group buffer under that id is
		/// dropped from the dictionary.
		/// </summary>
		void IPresentationCommandAcceptor.Accept(DeleteNodesPC command)
		{
			foreach (var id in command.NodeIds)
			{
				NodeStub stub;
				if (!_nodeStubs.TryGetValue(id, out stub))
					throw new Exception("Unknown primitive id in DeleteNodesPC!");
				_nodeStubs.Remove(id);
				_currentBuffer.RemoveRenderables(stub);
				_cdbGroupBuffers.Remove(id);
			}
		}

		/// <summary>
		/// Reuses the existing group buffer for a node id, so NumberOfDirections is read only when
		/// the buffer is first created.
		/// </summary>
		void IPresentationCommandAcceptor.Accept(EnteredCDBGroupPC command)
		{
			CDBGroupBuffer groupBuffer;
			if (!_cdbGroupBuffers.TryGetValue(command.NodeId, out groupBuffer))
			{
				groupBuffer = new CDBGroupBuffer(this, command.NumberOfDirections);
				_cdbGroupBuffers.Add(command.NodeId, groupBuffer);
			}
			_currentBuffer = groupBuffer;
		}

		void IPresentationCommandAcceptor.Accept(LeftCDBGroupPC command)
		{
			_currentBuffer = _defaultBuffer;
		}

		/// <summary>
		/// The cast throws InvalidCastException if this arrives while the default buffer is
		/// current, that is, outside an EnteredCDBGroupPC/LeftCDBGroupPC pair.
		/// </summary>
		void IPresentationCommandAcceptor.Accept(SetDirectionInCDBGroupPC command)
		{
			((CDBGroupBuffer)_currentBuffer).SetDirection(command.ReferenceDirection);
		}

		/// <summary>
		/// Replaces the Properties of every renderable item of each listed node. An unknown node id
		/// throws KeyNotFoundException from the dictionary indexer, and stubs with no items are
		/// skipped.
		/// </summary>
		void IPresentationCommandAcceptor.Accept(UpdatePropertiesCommand command)
		{
			var changes = command;

			foreach (var change in changes.PropertyChanges)
			{
				var stub = _nodeStubs[change.NodeId];
				if (stub.RenderableItems != null)
				{
					foreach (var item in stub.RenderableItems)
						item.Properties = change.Properties;
				}
			}
		}

		/// <summary>
		/// Same pattern as property updates, setting the new layer on each item of the node.
		/// </summary>
		void IPresentationCommandAcceptor.Accept(UpdateNodeLayersCommand command)
		{
			var changes = command;

			foreach (var change in changes.NodeLayerChanges)
			{
				var stub = _nodeStubs[change.NodeId];
				if (stub.RenderableItems != null)
				{
					foreach (var item in stub.RenderableItems)
						item.Layer = change.NewLayer;
				}
			}
		}

		void IPresentationCommandAcceptor.Accept(UpdateSceneVisibleLayersCommand command)
		{
			// Replaces the whole visible layer mask rather than merging it.
			VisibleLayers = command.LayersChanged;
		}

		/// <summary>
		/// Stores both bounding boxes and may invalidate the shadow map. A perspective camera with
		/// AutoUpdateFrustrum refits its frustum to the new scene.
		/// </summary>
		void IPresentationCommandAcceptor.Accept(UpdateSceneBoundingBoxCommand command)
		{
			_sceneBB = command.SceneBoundingBox;
			ShadowCastersBB = command.ShadowCastersBoundingBox;
			InvalidateShadowMapOnNeed();

			if (Camera is PerspectiveCamera)
			{
				var pc = (PerspectiveCamera)Camera;
				if (pc.AutoUpdateFrustrum)
					pc.UpdateFrustrum();
			}
		}

		void IPresentationCommandAcceptor.Accept(ChangeMaterialsCommand command)
		{
			_nodeStubs[command.NodeId].ChangeMaterials(command.ChangedIndices, command.NewMaterials);
		}

		/// <summary>
		/// The cast throws if the node is not a shape node. The transform is copied to a local
		/// because it is passed by ref.
		/// </summary>
		void IPresentationCommandAcceptor.Accept(ChangeWorldTransform2DCommand command)
		{
			var stub = (ShapeNodeStub)_nodeStubs[command.NodeId];
			var newTransform = command.NewTransform;
			stub.SetWorldTransform(ref newTransform);
		}

		/// <summary>
		/// The cast requires a primitive node; otherwise the same pattern as the 2D case.
		/// </summary>
		void IPresentationCommandAcceptor.Accept(ChangeWorldTransform3DCommand command)
		{
			var stub = (PrimitiveNodeStub)_nodeStubs[command.NodeId];
			var newTransform = command.NewTransform;
			stub.SetWorldTransform(ref newTransform);
		}

		/// <summary>
		/// The stub receives the result of Copy() rather than the command's own work plane.
		/// </summary>
		void IPresentationCommandAcceptor.Accept(ChangeWorkplaneCommand command)
		{
			((WorkplaneNodeStub)_nodeStubs[command.NodeId]).WorkPlane = command.WorkPlane.Copy();
		}

		/// <summary>
		/// The id is registered before storing, so a duplicate id makes Dictionary.Add throw before
		/// anything reaches the buffer.
		/// </summary>
		private void AddNodeStub(NodeStub stub, AddNodePC command)
		{
			_nodeStubs.Add(command.NodeId, stub);
			_currentBuffer.StoreRenderables(stub, command.NodeProperties, command.NodeLayers);
		}

		/// <summary>
		/// Compiled in only because MeasureNetworkTraffic is defined at the top of the file.
		/// Serializing into the stream makes its Position count the bytes of each command.
		/// </summary>
		[Conditional("MeasureNetworkTraffic")]
		private void OnCommandReceived(PresentationCommand command)
		{
			try
			{
				var b = new BinaryFormatter();
				b.Serialize(_bytesReceivedSinceLastUpdate, command);
			}
			catch (System.Runtime.Serialization.SerializationException)
			{
				//this will occur with some subclasses because of the lambda serialization
			}
		}

		/// <summary>
		/// Adds the bytes gathered since the last call to the total and rewinds the stream. For
		/// example, Position 1200 adds 1200 to the total and sets Position back to 0, so the next
		/// batch overwrites the old bytes.
		/// </summary>
		[Conditional("MeasureNetworkTraffic")]
		private void LogPackageTraffic()
		{
			if (_bytesReceivedSinceLastUpdate.Position > 0)
			{
				_totalBytesReceived += _bytesReceivedSinceLastUpdate.Position;
				_bytesReceivedSinceLastUpdate.Seek(0, SeekOrigin.Begin);
			}
		}

		/// <summary>
		/// The on-screen context: the default render target, not offscreen, with the renderer's own
		/// background and top textures.
		/// </summary>
		private RenderingContext CreateDefaultRenderingContext()
		{
			return new RenderingContext(GraphicsCapabilities, this, _defaultRenderTarget, false, _backgroundTexture, _topTexture);
		}

		private void Clear(Vect4F bgColor)
		{
			// Clears color and depth, with depth set to 1 and stencil to 0.
			GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, bgColor.ToXna(), 1, 0);
		}

		/// <summary>
		/// Writes debug lines only on the first rendering, or every time when VerboseRenderingLog
		/// is set.
		/// </summary>
		private void WriteLog(string msg, params object[] args)
		{
			if (_firstRendering || RenderingSettings.VerboseRenderingLog)
				Log.Debug(msg, args);
		}

		/// <summary>
		/// Draws the scene in layers: shadow map, clear, background, non-sprites, sprites, then the
		/// top texture. A lost device returns before drawing and before OnRendered; a device that
		/// is not reset is reset first.
		/// </summary>
		private void RenderImpl(RenderingContext rc)
		{
			RendererDevice.OnRendering(rc);

			WriteLog("RenderImpl (first time)");
			switch (GraphicsDevice.GraphicsDeviceStatus)
			{
				case GraphicsDeviceStatus.Lost:
					return;

				case GraphicsDeviceStatus.NotReset:
					GraphicsDevice.Reset();
					break;
			}

			WriteLog("RenderShadowMap()");
			// Done before activating the target, because RenderShadowMap switches render targets
			// and ends by setting the target to null.
			RenderShadowMap(rc);
			rc.ActivateRenderTarget();
			WriteLog("Clear()");
			Clear(rc.RenderingSettings.BackgroundColor);
			WriteLog("RenderTexture(_backgroundTexture);");
			RenderTexture(rc.BackgroudTexture);
			RenderNonSprites(rc);
			if (_visibleSprites != null)
			{
				WriteLog("RenderSprites()");
				RenderSprites(rc);
			}

			WriteLog("RenderTexture(_topTexture)");
			RenderTexture(rc.TopTexture);
			WriteLog("RenderImpl OK");
			_firstRendering = false;
			RendererDevice.OnRendered(rc);
			rc.RenderTarget.Deactivate();
		}

		/// <summary>
		/// Draws the scene into _edgeDetectionRT first. Each edge-detection mesh part is then drawn
		/// with its list index as ObjectID, and the effect composes the result onto the real
		/// target. Sprites are drawn afterwards, so they take no part in edge detection. Before the
		/// first EndCommit it only clears the target.
		/// </summary>
		private void RenderImpl_ED(RenderingContext rc)
		{
			RendererDevice.OnRendering(rc);

			WriteLog("RenderImpl (first time)");
			switch (GraphicsDevice.GraphicsDeviceStatus)
			{
				case GraphicsDeviceStatus.Lost:
					return;

				case GraphicsDeviceStatus.NotReset:
					GraphicsDevice.Reset();
					break;
			}

			WriteLog("RenderShadowMap()");
			RenderShadowMap(rc);

			if (_atLeastOneUpdate)
			{
				GraphicsDevice.SetRenderTarget(_edgeDetectionRT);
				// The viewport must match the edge-detection target's size, which can differ from
				// the final target's size.
				GraphicsDevice.Viewport = new Viewport(0, 0, _edgeDetectionRT.Width, _edgeDetectionRT.Height);

				WriteLog("Clear()");
				Clear(rc.RenderingSettings.BackgroundColor);
				WriteLog("RenderTexture(_backgroundTexture);");
				RenderTexture(rc.BackgroudTexture);
				WriteLog("RenderNonSprites()");

				RenderNonSprites(rc);
				WriteLog("RenderTexture(_topTexture)");
				RenderTexture(rc.TopTexture);

				_edgeHighlightEffect.BeginRenderingItems(rc);
				_edgeHighlightEffect.MaxObjectID = _meshPartsForEdgeDetection.Count;
				for (int i = 0; i < _meshPartsForEdgeDetection.Count; i++)
				{
					var rm = _meshPartsForEdgeDetection[i];
					_edgeHighlightEffect.ObjectID = i;
					rm.Render(_edgeHighlightEffect, rc.RenderData);
				}

				// The final target is activated before EndRenderingItems, so the highlight effect
				// writes its output there, with ShadedImage as input.
				rc.ActivateRenderTarget();
				_edgeHighlightEffect.ShadedImage = _edgeDetectionRT;
				_edgeHighlightEffect.EndRenderingItems();

				RenderSprites(rc);
			}
			else
			{
				rc.ActivateRenderTarget();
				WriteLog("Clear()");
				Clear(rc.RenderingSettings.BackgroundColor);
			}

			WriteLog("RenderImpl OK");
			_firstRendering = false;
			RendererDevice.OnRendered(rc);
			rc.RenderTarget.Deactivate();
		}

		/// <summary>
		/// Draws the combine-with-texture effect and sprites with no shadow pass. Shadows are
		/// invalidated before and after, so the next non-composite render rebuilds the map. The
		/// cast requires the camera to be a PerspectiveCamera.
		/// </summary>
		private void RenderImpl_Composite(RenderingContext rc)
		{
			InvalidateShadows();
			rc.ActivateRenderTarget();
			Clear(rc.RenderingSettings.BackgroundColor);
			_combineWithTextureEffect.SetViewProj((PerspectiveCamera)Camera);
			_combineWithTextureEffect.Process();
			if (_visibleSprites != null)
				RenderSprites(rc);

			rc.RenderTarget.Deactivate();
			InvalidateShadows();
		}

		/// <summary>
		/// Clears to zero and draws every visible non-sprite with the stencil effect; there is no
		/// background, no sprites and no shadow map.
		/// </summary>
		private void RenderStencil(RenderingContext rc)
		{
			RendererDevice.OnRendering(rc);

			switch (GraphicsDevice.GraphicsDeviceStatus)
			{
				case GraphicsDeviceStatus.Lost:
					return;

				case GraphicsDeviceStatus.NotReset:
					GraphicsDevice.Reset();
					break;
			}

			rc.ActivateRenderTarget();
			Clear(Vect4F.Zero);
			_stencilEffect.BeginRenderingItems(rc);
			foreach (var item in AllVisibleNonSprites)
				item.Render(_stencilEffect, rc.RenderData);
			_stencilEffect.EndRenderingItems();
			_firstRendering = false;
			RendererDevice.OnRendered(rc);
			rc.RenderTarget.Deactivate();
		}

		/// <summary>
		/// Draws each effect's collection in turn, in dictionary order.
		/// </summary>
		private void RenderNonSprites(RenderingContext rc)
		{
			WriteLog("RenderingContext: " + rc);

			foreach (var collection in _visibleNonSprites.Values)
				collection.RenderAll(rc);
		}

		/// <summary>
		/// Merges the snapshot sprites with this frame's camera-dependent sprites and updates
		/// billboard distances first, so the comparer sorts by fresh values. It then draws the
		/// sprites in sorted order, switching effect or renderable type only when they change. For
		/// example, items typed T1 and T2 that share effect E, then T3 on effect F, give: E begin,
		/// None to T1, draw, T1 to T2, draw, E end, then F begin, None to T3, draw, F end.
		/// </summary>
		private void RenderSprites(RenderingContext rc)
		{
			WriteLog("RenderingContext: " + rc);

			foreach (var renderable in _visibleSprites.Concat(_cameraDependentSprites).OfType<BillboardItem>())
				renderable.UpdateDistanceFromCamera(this);

			var tempRenderables = new RenderableItem[_visibleSprites.Length + _cameraDependentSprites.Count];
			Array.Copy(_visibleSprites, tempRenderables, _visibleSprites.Length);
			_cameraDependentSprites.CopyTo(0, tempRenderables, _visibleSprites.Length, _cameraDependentSprites.Count);
			Array.Sort(tempRenderables, _cameraBasedComparer);

			IEffect currentEffect = null;
			var rt = RenderableType.None;
			for (int i = 0; i < tempRenderables.Length; i++)
			{
				var renderable = tempRenderables[i];

				var effect = _effects[renderable.Type];
				if (effect != currentEffect)
				{
					if (currentEffect != null)
						currentEffect.EndRenderingItems();
					currentEffect = effect;
					currentEffect.BeginRenderingItems(rc);
					// After an effect switch the type resets to None, so the new effect always
					// receives a type change before its first item.
					rt = RenderableType.None;
				}
				if (renderable.Type != rt)
				{
					currentEffect.ChangeRenderableType(rt, renderable.Type, rc);
					rt = renderable.Type;
				}
				WriteLog("{0}.Render({1})", renderable.GetType().Name, currentEffect.GetType().Name);

				renderable.Render(currentEffect, rc.RenderData);
			}

			if (currentEffect != null)
				currentEffect.EndRenderingItems();
		}

		/// <summary>
		/// A null texture draws nothing. With letterboxing, the fitted size is centered in the
		/// viewport: if FitInSize gives 800x450 in an 800x600 viewport, the destination is
		/// (0,75,800,450). Without letterboxing the texture is stretched over the whole viewport.
		/// </summary>
		private void RenderTexture(Texture2D texture)
		{
			if (texture == null) return;
			_spriteBitch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
			if (RenderingSettings.UseLetterBoxing)
			{
				var fitted = Math.BaseMath.FitInSize(new Vect2(GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), new Vect2(texture.Width, texture.Height));
				var size = new System.Drawing.Size((int)fitted.x, (int)fitted.y);
				var destination = new Rectangle((GraphicsDevice.Viewport.Width - size.Width) / 2, (GraphicsDevice.Viewport.Height - size.Height) / 2, size.Width, size.Height);
				_spriteBitch.Draw(texture, destination, Color.White);
			}
			else
				_spriteBitch.Draw(texture, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
			_spriteBitch.End();
		}

		/// <summary>
		/// Rebuilds the shadow maps only when they are invalid and the render data needs shadows.
		/// It renders the opaque and transparent maps, blurs both, and hands them to the mesh
		/// effect. Offscreen contexts leave the flag set. An InvalidOperationException turns
		/// shadows off in the graphics capabilities instead of failing the frame.
		/// </summary>
		private void RenderShadowMap(RenderingContext rc)
		{
			if (!_shadowMapIsInvalid || !NeedRenderShadows(rc.RenderData))
				return;

			try
			{
				var renderingSettings = rc.RenderingSettings;
				var shadowSettings = RendererDevice.ShadowSettings;

				_shadowMapEffect.Init(SceneBB, ShadowCastersBB, rc.Camera, renderingSettings);

				RenderMeshesToShadowMaps(rc);
				_blurEffect.Blur(_shadowMapEffect.OpaqueShadowMap, shadowSettings, _shadowMapEffect.ShadowViewportSizeInWorld);
				_blurEffect.Blur(_shadowMapEffect.TransparentShadowMap, shadowSettings, _shadowMapEffect.ShadowViewportSizeInWorld);
				GraphicsDevice.SetRenderTarget(null);

				_effects[RenderableType.Mesh].SetShadowMaps(_shadowMapEffect.OpaqueShadowMap, _shadowMapEffect.TransparentShadowMap);

				if (!rc.IsOffscreen)
					_shadowMapIsInvalid = false;
			}
			catch (InvalidOperationException)
			{
				GraphicsCapabilities.DisableShadows();
			}
		}

		/// <summary>
		/// Only items that define shadow casting and carry the CastShadow property are drawn into
		/// the shadow maps.
		/// </summary>
		private void RenderMeshesToShadowMaps(RenderingContext rc)
		{
			_shadowMapEffect.BeginRenderingItems(rc);
			foreach (var renderable in AllVisibleNonSprites.Where(renderable => renderable.ShadowCastingDefined && renderable.HasProperties(VisualNodeProperties.CastShadow)))
				renderable.Render(_shadowMapEffect, rc.RenderData);
			_shadowMapEffect.EndRenderingItems();
		}

		[Conditional("DEBUG")]
		private void RenderDebugShadowBox(RenderingContext rc)
		{
			if (NeedRenderShadows(rc.RenderData) && RendererDevice.ShadowSettings.DebugShowShadowBox)
			{
				var c = RendererDevice.ShadowSettings.DebugShadowBoxColor.ToXnaColor();
			}
		}

		/// <summary>
		/// Builds 24 vertices as 12 line segments: the loop of corners 0 to 3, the loop of corners
		/// 4 to 7, and four edges joining corner i to corner i+4. An identity world transform means
		/// the corners are drawn as given, in world space.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		private void DebugRenderBoundingBox(IBoundingBox3F box, Color c, RenderingContext rc)
		{
			var corners = box.Corners;
			var lines = new VertexPositionColor[]
                            {
                                VPC(corners[0], c), VPC(corners[1], c),
                                VPC(corners[1], c), VPC(corners[2], c),
                                VPC(corners[2], c), VPC(corners[3], c),
                                VPC(corners[3], c), VPC(corners[0], c),

                                VPC(corners[4], c), VPC(corners[5], c),
                                VPC(corners[5], c), VPC(corners[6], c),
                                VPC(corners[6], c), VPC(corners[7], c),
                                VPC(corners[7], c), VPC(corners[4], c),

                                VPC(corners[0], c), VPC(corners[4], c),
                                VPC(corners[1], c), VPC(corners[5], c),
                                VPC(corners[2], c), VPC(corners[6], c),
                                VPC(corners[3], c), VPC(corners[7], c),
                            };

			var matrix = Matrix.Identity;
			IEffect effect = _effects[RenderableType.Line3D];
			effect.BeginRenderingItems(rc);
			effect.ChangeRenderableType(RenderableType.None, RenderableType.Line3D, rc);
			effect.SetWorldTransform(ref matrix, ref matrix);
			effect.RenderLines(lines);
			effect.EndRenderingItems();
		}

		/// <summary>
		/// Writes both shadow maps to relative file paths; calls to it exist only in DEBUG builds.
		/// </summary>
		[Conditional("DEBUG")]
		public void DebugSaveShadowMap()
		{
			XnaConversions.SaveTexture(_shadowMapEffect.OpaqueShadowMap, "OpaqueShadowMap.png");
			XnaConversions.SaveTexture(_shadowMapEffect.TransparentShadowMap, "TransparentShadowMap.png");
		}

		private static VertexPositionColor VPC(Vect3F p, Color c)
		{
			return new VertexPositionColor(p.ToXna(), c);
		}

		/// <summary>
		/// Called from EndCommit and from the bounding box update; with AutoInvalidateShadows off,
		/// the map is rebuilt only through explicit InvalidateShadows calls.
		/// </summary>
		private void InvalidateShadowMapOnNeed()
		{
			if (RendererDevice.ShadowSettings.AutoInvalidateShadows)
				_shadowMapIsInvalid = true;
		}

		/// <summary>
		/// References are nulled before the base class disposes its managed state.
		/// </summary>
		protected override void DisposeManaged()
		{
			SetNullReferences();
			base.DisposeManaged();
		}
	}
}
