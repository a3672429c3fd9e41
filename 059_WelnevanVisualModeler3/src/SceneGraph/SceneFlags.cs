/*
 * Bit flags naming kinds of scene change; each is a distinct power of two, so values combine with
 * bitwise OR.
 */
using System;
namespace Welnevan.VisualModeler3.SceneGraph
{
  [Flags]
  public enum SceneFlags
  {
    None = 0,
    Geometry = 1,
    Appearance = 2,
    Transformations = 4,
    Uncommited = 8,
    Deleted = 16,
    Properties = 32,
    Cutplanes = 64,
    ParametricObjects = 128,
    NodeLayers = 256,
    VisibleLayers = 512,
    /// <summary>
    /// 1023 is the ten flags 1 through 512 ORed together, setting every named bit.
    /// </summary>
    All = 1023
  }
}
