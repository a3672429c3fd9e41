/*
 * Line drawing styles: solid, dashed, or camera dependent.
 */
namespace Welnevan.VisualModeler3.SceneGraph
{
  public enum LineStyle
  {
    Solid,
    Dashed,
    CameraDependent
  }
}
