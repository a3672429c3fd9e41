/*
 * Wraps the renderer's graphics device as a texture cache, handing the base cache a GPU texture
 * factory and decoding image streams into GPU textures. A texture that is not modifiable wraps the
 * decoded texture directly. A modifiable one is copied through GPUTexture.CopyTextureData with
 * copy options whose render-target usage follows the factory's auto-clear setting. Disposal
 * releases the factory before the base cleanup runs.
 */
using System;
using Welnevan.VisualModeler3.Presentation.Renderables;
using Microsoft.Xna.Framework.Graphics;
using System.IO;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
  /// <summary>
  /// This class is a cache on GPU for Textures.
  /// </summary>
  internal class GPUTextureCache : TextureCache
  {

    /// <summary>
    /// Shared with the texture factory created below, so the cache and the factory draw on the same
    /// graphics device and sprite batch.
    /// </summary>
    private readonly RendererDevice _rendererDevice;

    private GraphicsDevice Device
    {
      get { return _rendererDevice.GraphicsDevice; }
    }

    internal SpriteBatch SpriteBatch
    {
      get { return _rendererDevice.SpriteBatch; }
    }

    public GPUTextureCache(RendererDevice rendererDevice, string texturesRootDirectory = "")
      : base(texturesRootDirectory)
    {
      _rendererDevice = rendererDevice;
    }

    protected override ITextureFactory CreateDefaultTextureFactory()
    {
      return new GPUTextureFactory(_rendererDevice);
    }

    /// <summary>
    /// Create wanted Texture based on modifiable parameter
    /// </summary>
    protected override Texture CreateTexture(Stream stream, bool modifiable = false)
    {
      // The stream is decoded on the device that RendererDevice currently reports, since the
      // Device property reads it on each access.
      Texture2D tempTexture = Texture2D.FromStream(Device, stream);
      if (!modifiable)
      {
        return new GPUTexture(tempTexture);
      }

      Texture2D resultTexture;
      // DiscardContents is chosen when the factory auto-clears its textures, and PreserveContents
      // otherwise, so the copy keeps its contents only when nothing clears it.
      TextureCopyOptions copyOptions = new TextureCopyOptions(DepthFormat.None,
        0, TextureFactoryImpl.CreateAutoClearTextures ?
        RenderTargetUsage.DiscardContents : RenderTargetUsage.PreserveContents);
      GPUTexture.CopyTextureData(tempTexture, out resultTexture, true, copyOptions);

      return new GPUTexture(resultTexture);
    }

    protected override void DisposeManaged()
    {
      // Any exception from disposing the factory is swallowed so base.DisposeManaged still runs.
      // If the factory is not a GPUTextureFactory, nothing is disposed here.
      try
      {
        (TextureFactoryImpl as GPUTextureFactory)?.Dispose();
      }
      catch (Exception)
      {
      }

      base.DisposeManaged();
    }
  }
}
