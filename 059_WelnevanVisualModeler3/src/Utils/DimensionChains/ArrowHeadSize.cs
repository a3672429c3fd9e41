/*
 * Three arrow-head sizes for dimension chains: small, medium, large.
 */
namespace Welnevan.VisualModeler3.Utils.DimensionChains
{
  public enum ArrowHeadSize
  {
    Small,
    Medium,
    Large
  }
}
