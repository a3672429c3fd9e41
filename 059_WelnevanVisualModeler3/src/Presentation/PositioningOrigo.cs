/*
 * Lists three reference points for positioning: top-left, center, bottom-center.
 */
namespace Welnevan.VisualModeler3.Presentation
{
  public enum PositioningOrigo
  {
    TopLeft,
    Center,
    BottomCenter
  }
}
