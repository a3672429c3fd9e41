/*
 * Exposes a read-only Transform2D, whereas IHasTransform3D also lets the transform be set.
 */
using Welnevan.MathF.Transformations;
namespace Welnevan.VisualModeler3.SceneGraph
{
  internal interface IHasTransform2D
  {
    Transform2D Transform { get; }
  }
}
