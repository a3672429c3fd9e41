/*
 * Lists the two image encodings a texture can take: PNG and JPEG.
 */
namespace Welnevan.VisualModeler3.Presentation
{
  public enum TextureFormat
  {
    Png,
    Jpeg
  }
}
