/*
 * Node stub holding one RenderableLine3DGroup. The group is exposed both as LineGroup and as the
 * only entry of RenderableItems.
 */
using Welnevan.VisualModeler3.Presentation.Renderables;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal class Line3DGroupStub : NodeStub
  {
    public RenderableLine3DGroup LineGroup { get; }

    public Line3DGroupStub(Vect3F[] points, Vect4F color, ref Matrix4F transform)
    {
      LineGroup = new RenderableLine3DGroup(points, color, ref transform);

      RenderableItems = new RenderableItem[] { LineGroup };
    }
  }
}
