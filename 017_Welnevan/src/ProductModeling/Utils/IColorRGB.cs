/*
 * A color as three byte channels, each from 0 to 255.
 */
namespace Welnevan.ProductModeling.Utils
{
    public interface IColorRGB
    {
        byte R { get; }
        byte G { get; }
        byte B { get; }
    }
}
