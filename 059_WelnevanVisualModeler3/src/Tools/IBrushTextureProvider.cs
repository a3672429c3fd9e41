/*
 * Supplies a brush Texture through one read-only property.
 */
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Tools
{
  public interface IBrushTextureProvider
  {
    Texture Texture { get; }
  }
}
