/*
 * Describes the device a renderer draws through: window handle, caches, render system, graphics
 * capabilities, shadow settings and offscreen rendering state.
 */
using System;

using Welnevan.ProductModeling;
namespace Welnevan.VisualModeler3.Presentation
{
  public interface IRendererDevice : IDisposable
  {
    bool IsDisposed{get;}
    /// <summary>
    /// A native window handle held as an IntPtr.
    /// </summary>
    IntPtr Hwnd{get;}
    IObjectCache Cache {get;}
    RenderSystem RenderSystem { get; }
    GraphicsCapabilities GraphicsCapabilities{get;}
    TextureCache TextureCache { get; }
    bool OffscreenRenderingEnabled { get; }

    ShadowSettings ShadowSettings { get; }
  }
}
