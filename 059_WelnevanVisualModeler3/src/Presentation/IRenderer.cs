/*
 * Declares the renderer contract: beyond the render data it inherits, it draws to screen, a
 * Bitmap, a Texture or a stencil. It also builds pick rays from screen positions, reports scene
 * bounds and measures text. Each render-to-bitmap, texture or stencil method has an overload
 * taking an IRenderData. The interface is IDisposable, and IsDisposed lets callers check for
 * disposal.
 */
using Welnevan.MathF.LinearAlgebra;
using System.Drawing;
using Welnevan.MathF.Geometry;

namespace Welnevan.VisualModeler3.Presentation
{
  public interface IRenderer : IRenderData, IPaintableCanvas, System.IDisposable
  {
    bool IsDisposed { get; }
    IRendererDevice Device { get; }
    /// <summary>
    /// Write-only: it has a setter but no getter.
    /// </summary>
    EdgeDetectionAlgorithm EdgeDetectionMethod { set; }
    Vect3F EdgeHighlightColor { get; set; }
    Vect3F StencilColor { get; set; }
    ICombineTexturesEffect CompositeEffect { get; }

    /// <summary>
    /// Maps a Vect2F screen position to a RayF in the scene.
    /// </summary>
    RayF PickRay(Vect2F screenPosition);

    AABB3F SceneBB{get;}
    AABB3F SafeSceneBB { get; }

    void Render();
    Bitmap RenderToBitmap();
    Bitmap RenderToBitmap(IRenderData canvasData);
    Texture RenderToTexture(string desiredTextureUrl);
    Texture RenderToTexture(IRenderData canvasData, string desiredTextureUrl);
    Texture RenderToStencil(string desiredTextureUrl);
    Texture RenderToStencil(IRenderData canvasData, string desiredTextureUrl);
    Texture CombineTextureWithColor(Texture sourceTexture, Vect3F mixColor, string desiredTextureUrl);
    /// <summary>
    /// Same as the overload above, with an extra IRenderData argument.
    /// </summary>
    Texture CombineTextureWithColor(Texture sourceTexture, Vect3F mixColor, IRenderData renderData, string desiredTextureUrl);

    void CreateSizeDependentResources(int width, int height);

    void Reset();
    /// <summary>
    /// Takes a font id string rather than a font object, and returns the size as a Vect2F.
    /// </summary>
    Vect2F MeasureString(string text, string fontId);

    IPresentationCommandAcceptor PresentationCommandAcceptor { get; }

    void InvalidateShadows();
  }
}
