/*
 * Declares methods that build Textures from text, solid or gradient squares, rectangles and
 * circles, and a Gaussian bell, all colored with Vect4F values.
 */
using Welnevan.MathF.LinearAlgebra;
namespace Welnevan.VisualModeler3.Presentation
{
  public interface ITextureFactory
  {
    /// <summary>
    /// A settable switch on the factory itself, not a per-call argument.
    /// </summary>
    bool CreateAutoClearTextures { get; set; }

    Texture Text(string text, string fontFamilyName, float fontSize, Vect4F color);
    Texture SolidSquare(int sizeInPixels, Vect4F color);
    Texture SolidRectangular(int widthInPixels, int heightInPixels, Vect4F color);
    Texture SolidCircle(int radiusInPixels, Vect4F color);
    /// <summary>
    /// horizontal picks between two gradient orientations; the circle variant below has no such
    /// flag.
    /// </summary>
    Texture GradientSquare(int sizeInPixels, bool horizontal, Vect4F colorA, Vect4F colorB);
    Texture GradientRectangular(int widthInPixels, int heightInPixels, bool horizontal, Vect4F colorA, Vect4F colorB);
    Texture GradientCircle(int radiusInPixels, Vect4F colorA, Vect4F colorB);
    Texture GaussianBell(int widthInPixels, int heightInPixels, double variance, Vect2F offset, Vect4F color);
  }
}
