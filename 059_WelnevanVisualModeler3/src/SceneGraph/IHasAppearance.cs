using Welnevan.VisualModeler3.Appearance;
namespace Welnevan.VisualModeler3.SceneGraph
{
  /// <summary>
  /// Implemented by objects that have an Appearance property
  /// </summary>
  internal interface IHasAppearance
  {
    /// <summary>
    /// Appearance can be absent until InitAppearanceOnNeed creates it.
    /// </summary>
    AppearanceBase Appearance { get; }
    void InitAppearanceOnNeed();
  }
}
