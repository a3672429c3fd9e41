/*
 * Lists anchor positions as plain enum values numbered 0 through 7.
 */
namespace Welnevan.MathF.Extrusion
{
   public enum AnchorType
   {
      Center,
      BottomLeft,
      BottomRight,
      TopRight,
      TopLeft,
      BottomCenter,
      CenterRight,
      CenterCenter
   }
}
