/*
 * Selection state: deselected, selected, or Inherit.
 */
namespace Welnevan.VisualModeler3.SceneGraph
{
  public enum VisualObjectSelectionState
  {
    Deselected,
    Selected,
    Inherit
  }
}
