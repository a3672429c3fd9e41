/*
 * Node stub that wraps a single RenderableLabel. It passes every constructor argument through
 * unchanged. The label is exposed both as RenderableLabel and as the only entry of
 * RenderableItems.
 */
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Renderables;
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal class LabelStub : NodeStub
  {
    public RenderableLabel RenderableLabel { get; }

    public LabelStub(string text, SpriteFont font, PositioningOrigo pOrigo,
      ref Matrix3F transform,
      Vect3F? spatialPosition,
      VisualMaterial material,
      Vect3F? xDirOverload, bool isScalable
      )
    {
      // The label converts the transform and applies its positioning origin once, here, in its own
      // constructor.
      this.RenderableLabel = new RenderableLabel(text, font, pOrigo, ref transform, spatialPosition, material, xDirOverload, isScalable);
      
      this.RenderableItems = new RenderableItem[]
      {
        this.RenderableLabel
      };
    }
  }
}
