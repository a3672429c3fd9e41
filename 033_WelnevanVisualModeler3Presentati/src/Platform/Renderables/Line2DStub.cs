/*
 * Node stub holding one RenderableLine2D built from its arguments. The line is reachable only
 * through RenderableItems.
 */
using Welnevan.VisualModeler3.Presentation.Renderables;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal class Line2DStub : NodeStub
  {
    public Line2DStub(Vect2F start, Vect2F end, Vect4F color, ref Matrix3F transform, Vect3F? spatialPosition)
    {
      RenderableItems = new RenderableItem[]
      {
        new RenderableLine2D(start, end, color, ref transform, spatialPosition)
      };
    }
  }
}
