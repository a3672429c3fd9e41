using System;
namespace Welnevan.VisualModeler3.SceneGraph
{
  /// <summary>
  /// CollisionOnly is left out of EnableAll, so enabling everything never sets it.
  /// </summary>
  [Flags]
  public enum VisualNodeProperties
  {
    None=0,
    Visible=1,
    CastShadow = 2,
    ReceiveShadows = 4,
    ParticipatesInEdgeDetection = 8,
    UseDefaultCulling = 16,
    CollisionOnly = 32,
    EnableAll = Visible | CastShadow | ReceiveShadows | ParticipatesInEdgeDetection | UseDefaultCulling,
    All = EnableAll | CollisionOnly
  }
}
