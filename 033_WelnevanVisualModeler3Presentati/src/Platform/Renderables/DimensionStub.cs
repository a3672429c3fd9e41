/*
 * Builds the two renderables of a dimension. A RenderableDimension draws the segment and its end
 * markers. A RenderableLabel is anchored at the midpoint of the transformed ends. Unless the text
 * is forced horizontal, the transformed start serves as the label's XDir point, so the text turns
 * along the segment.
 */
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Renderables;
using Welnevan.VisualModeler3.SceneGraph;
using static Welnevan.VisualModeler3.SceneGraph.Dimension;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal class DimensionStub : NodeStub
  {
    public RenderableDimension RenderableDimension { get; }
    
    public RenderableLabel Label { get; }

    public DimensionStub(Vect3F start, Vect3F end, string text, SpriteFont font, Vect4F color, 
      DimensionEndingStyle endingStyle, bool forceTextHorizontality, bool isTextScalable, 
      ref Matrix4F transform)
    {
      // The label follows the dimension's ends in world space, as RenderableDimension projects them.
      Vect3F worldStart = transform.HomogeneTransform(start), worldEnd = transform.HomogeneTransform(end);
      // A null XDir point disables label rotation, which keeps the text horizontal.
      Vect3F? xDirOverload = forceTextHorizontality ? null : worldStart;
      // An identity transform leaves only the BottomCenter origin offset, so the text sits just
      // above the midpoint.
      var labelTransform = Matrix3F.Identity;
      Label = new RenderableLabel(text, font, PositioningOrigo.BottomCenter, 
        ref labelTransform, (worldStart + worldEnd) * 0.5f, 
        new VisualMaterial { DiffuseColor = (Vect3F)color.ToVect3(), Alpha = color.w },  
        xDirOverload, isTextScalable);
      // Receives the untransformed ends together with the transform, because RenderableDimension
      // applies the transform itself on each render.
      RenderableDimension = new RenderableDimension(start, end, color, endingStyle, ref transform);
      
      // The dimension line comes before its label in the node's item list.
      RenderableItems = new RenderableItem[] { RenderableDimension, Label };
    }
  }
}
