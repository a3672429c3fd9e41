/*
 * Names the two index widths an index buffer can use: 16 or 32 bits.
 */
namespace Welnevan.VisualModeler3.Presentation
{
  public enum IndexBufferFormat
  {
    SixteenBits,
    ThirtyTwoBits
  }
}
