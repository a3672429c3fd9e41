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
    // Read by the OpenGL back end: a node drawn mirrored keeps its cull mode, and one whose
    // texture alpha is ignored.
    Mirrored = 64,
    DiscardTexAlpha = 128,
    EnableAll = Visible | CastShadow | ReceiveShadows | ParticipatesInEdgeDetection | UseDefaultCulling,
    All = EnableAll | CollisionOnly
  }
}
