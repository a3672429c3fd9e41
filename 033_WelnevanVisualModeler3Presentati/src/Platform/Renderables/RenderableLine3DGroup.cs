/*
 * Draws a set of 3D points as lines in one color under the node's world transform. Vertices are
 * converted once in the constructor and handed to RenderLines unchanged on every frame. Line
 * groups compare equal to one another for sorting.
 */
using System;
using System.Linq;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.Presentation.Xna;
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal class RenderableLine3DGroup : RenderableItem
  {
    protected VertexPositionColor[] _vertices;

    private Matrix _identityMatrix = Matrix.Identity;
    
    protected Matrix _worldTransform;

    public Vect4F Color { get; }

    public RenderableLine3DGroup(Vect3F[] vertices, Vect4F color, ref Matrix4F worldTransform) 
      : base(RenderableType.Line3D)
    {
      Color = color;
      // Every vertex gets the same converted color.
      _vertices = vertices.Select(v => new VertexPositionColor(v.ToXna(), color.ToXnaColor())).ToArray();
      _worldTransform = worldTransform.ToXna();
    }

    internal override void Render(IEffect effect, IRenderData renderData)
    {
      // An empty point array draws nothing and leaves the effect's transform untouched.
      if (_vertices.Length == 0)
        return;

      effect.SetWorldTransform(ref _worldTransform, ref _identityMatrix);
      effect.RenderLines(_vertices);
    }
    
    /// <summary>
    /// Two line groups always compare equal; against another type the comparison falls back to type
    /// priority.
    /// </summary>
    public override int CompareTo(RenderableItem other)
    {
      if (other is RenderableLine3DGroup)
        return 0;

      return base.CompareTo(other);
    }
  }
}
