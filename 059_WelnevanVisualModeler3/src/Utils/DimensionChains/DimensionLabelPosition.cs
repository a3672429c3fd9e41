/*
 * Places a dimension label either above or under.
 */
namespace Welnevan.VisualModeler3.Utils.DimensionChains
{
  public enum DimensionLabelPosition
  {
    Above,
    Under
  }
}
