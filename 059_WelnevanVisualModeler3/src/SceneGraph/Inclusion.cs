/*
 * Two degrees of inclusion: merely touched, or lying within.
 */
namespace Welnevan.VisualModeler3.SceneGraph
{
  public enum Inclusion
  {
    Touched,
    Within
  }
}
