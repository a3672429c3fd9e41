/*
 * Obsolete placeholder; any use is a compile error pointing to TriangleList.
 */
using System;


namespace Welnevan.VisualModeler3.GeometryModeling
{
    [Obsolete("Replaced by TriangleList", true)]
    public class SurfaceGroup
  {
    public SurfaceGroup() { }
  }
}
