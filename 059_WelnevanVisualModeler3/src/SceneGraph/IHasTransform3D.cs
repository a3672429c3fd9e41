using Welnevan.MathF.Transformations;

namespace Welnevan.VisualModeler3.SceneGraph
{
  /// <summary>
  /// Used by nodes that presents as a 3d object positioned and oriented in space.
  /// </summary>
  internal interface IHasTransform3D
  {
    /// <summary>
    /// The transform can be replaced as a whole through the setter.
    /// </summary>
    Transform3D Transform { get; set; }
  }
}
