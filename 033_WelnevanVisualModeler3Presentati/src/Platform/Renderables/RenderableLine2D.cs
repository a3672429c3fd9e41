/*
 * A single 2D line segment drawn as a billboard. Both endpoints sit at z = 0 in local coordinates
 * with one color. Each frame the stored transform, offset by the anchor's projection, is set on
 * the effect before the line is drawn. Because no XDir point is passed to the base, the line never
 * rotates to follow one.
 */
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.Presentation.Xna;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal class RenderableLine2D : BillboardItem
  {
    private readonly VertexPositionColor[] _vertices;

    public RenderableLine2D(Vect2F start, Vect2F end, Vect4F color, ref Matrix3F transform, Vect3F? spatialPosition)
      : base(spatialPosition, null, ref transform, RenderableType.Line2D)
    {
      _vertices = new[]
      {
        new VertexPositionColor(new Vector3(start.x, start.y, 0), color.ToXnaColor()),
        new VertexPositionColor(new Vector3(end.x, end.y, 0), color.ToXnaColor())
      };
    }

    internal override void Render(IEffect effect, IRenderData renderData)
    {
      // Copying to avoid unwanted worldTransform modification affecting _worldTransform member
      Matrix worldTransform = _worldTransform;
      // A false result means the anchor is behind the camera, so nothing is drawn.
      if (!ModifyTransformationByCustomHack(renderData, ref worldTransform))
        return;

      // The shared static identity goes in as the second matrix.
      effect.SetWorldTransform(ref worldTransform, ref _identityMatrix);
      effect.RenderLines(_vertices);
    }
  }
}
