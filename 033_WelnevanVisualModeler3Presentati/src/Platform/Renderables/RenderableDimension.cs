/*
 * Draws a dimension line in viewport pixels. Each frame the start and end are transformed by the
 * node's world transform and projected to the viewport. They are then turned into a vertex array
 * with triangular arrowheads or perpendicular ticks at both ends. Segments 5 pixels or shorter on
 * screen are skipped. Drawing uses identity transforms because the vertices are already in
 * viewport coordinates. Dimensions compare equal to each other, so sorting orders them only
 * against other types.
 */
using System;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.Presentation.Xna;
using static Welnevan.VisualModeler3.SceneGraph.Dimension;
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal class RenderableDimension : RenderableItem
  {
    /// <summary>
    /// √3/2, the height of an equilateral triangle with side 1, used to size the arrowheads.
    /// </summary>
    private const float sqrt3Over2 = 0.86602540378443864676372317075294f;
    /// <summary>
    /// Kept as an instance field so it can be passed by ref to the effect.
    /// </summary>
    private Matrix _identityMatrix = Matrix.Identity;
    private Matrix _worldTransform;

    public Vect3F Start { get; }

    public Vect3F End { get; }

    public Color Color { get; }

    public DimensionEndingStyle EndingStyle { get; }

    public RenderableDimension(Vect3F start, Vect3F end, Vect4F color, DimensionEndingStyle endingStyle, 
      ref Matrix4F worldTransform) : base(RenderableType.Dimension)
    {
      this.Start = start;
      this.End = end;
      this.EndingStyle = endingStyle;
      this.Color = color.ToXnaColor();
      this._worldTransform = worldTransform.ToXna();
    }
    
    internal override void Render(IEffect effect, IRenderData renderData)
    {
      Vector3 worldStart, start = new Vector3(Start.x, Start.y, Start.z), end = new Vector3(End.x, End.y, End.z);
      // The full world matrix, translation included, is applied before projection.
      Vector3.Transform(ref start, ref _worldTransform, out worldStart);
      Vector3 worldEnd;
      Vector3.Transform(ref end, ref _worldTransform, out worldEnd);
      Vect2F startInViewportCoords2D = PresentationUtils.ProjectToViewport(renderData, new Vect3F(worldStart.X, worldStart.Y, worldStart.Z));
      Vect2F endInViewportCoords2D = PresentationUtils.ProjectToViewport(renderData, new Vect3F(worldEnd.X, worldEnd.Y, worldEnd.Z));
      
      // Projected depth is dropped, so all vertices lie at z = 0.
      Vector3 startInViewportCoords = new Vector3(startInViewportCoords2D.x, startInViewportCoords2D.y, 0);
      Vector3 endInViewportCoords = new Vector3(endInViewportCoords2D.x, endInViewportCoords2D.y, 0);

      // Besides hiding tiny dimensions, this keeps CreateVertexBuffer from normalizing a
      // zero-length vector.
      if (Vector3.Distance(endInViewportCoords, startInViewportCoords) <= 5)
        return;
      
      // Vertices are already in viewport coordinates, with the node's world transform applied
      // before projection.
      effect.SetWorldTransform(ref _identityMatrix, ref _identityMatrix);
      VertexPositionColor[] vertices = CreateVertexBuffer(startInViewportCoords, endInViewportCoords);
      effect.RenderLines(vertices);
    }

    public override int CompareTo(RenderableItem other)
    {
      if (other is RenderableDimension)
        return 0;

      return base.CompareTo(other);
    }

    private VertexPositionColor[] CreateVertexBuffer(Vector3 startInViewportCoords, Vector3 endInViewportCoords)
    {
      // unitVector points along the segment. directionVector is its 90° counterclockwise
      // perpendicular at half length, so the scaled offsets below span equally on both sides.
      Vector3 unitVector = Vector3.Normalize(endInViewportCoords - startInViewportCoords);
      Vector3 directionVector = new Vector3(-unitVector.Y, unitVector.X, 0) * 0.5f;
      
      switch (EndingStyle)
      {
        case DimensionEndingStyle.RegularTriangle:
          {
            // Each arrowhead is an equilateral triangle with 8-pixel sides. Its tip is at the
            // segment end and its base centre sits 8·√3/2 ≈ 6.93 px inward. The base runs ±4 px
            // across the line, a total of 8 px.
            Vector3 tempDirectionVector = unitVector * sqrt3Over2 * 8;
            directionVector *= 8;
            Vector3 startEndingEndPoint = startInViewportCoords + tempDirectionVector;
            Vector3 endEndingEndPoint = endInViewportCoords - tempDirectionVector;

            // Vertices form consecutive pairs, 7 segments in all. The shaft joins the two base
            // centres. Each arrowhead adds its two sides from the tip and its base.
            return new[]
            {
              new VertexPositionColor(startEndingEndPoint, Color),
              new VertexPositionColor(endEndingEndPoint, Color),

              // Start ending arrow
              new VertexPositionColor(startInViewportCoords, Color),
              new VertexPositionColor(startEndingEndPoint + directionVector, Color),
              new VertexPositionColor(startInViewportCoords, Color),
              new VertexPositionColor(startEndingEndPoint - directionVector, Color),
              new VertexPositionColor(startEndingEndPoint + directionVector, Color),
              new VertexPositionColor(startEndingEndPoint - directionVector, Color),
              
              // End ending arrow
              new VertexPositionColor(endInViewportCoords, Color),
              new VertexPositionColor(endEndingEndPoint + directionVector, Color),
              new VertexPositionColor(endInViewportCoords, Color),
              new VertexPositionColor(endEndingEndPoint - directionVector, Color),
              new VertexPositionColor(endEndingEndPoint + directionVector, Color),
              new VertexPositionColor(endEndingEndPoint - directionVector, Color)
            };
          }
        case DimensionEndingStyle.LineSegment:
          {
            // Each tick is 8 px long, reaching 4 px to each side of the endpoint.
            directionVector *= 8f;
            // Three segments: the full shaft, then one tick across each end.
            return new[]
            {
              // Diagonal
              new VertexPositionColor(startInViewportCoords, Color),
              new VertexPositionColor(endInViewportCoords, Color),

              // Start ending tick
              new VertexPositionColor(startInViewportCoords + directionVector, Color),
              new VertexPositionColor(startInViewportCoords - directionVector, Color),

              // End ending tick
              new VertexPositionColor(endInViewportCoords + directionVector, Color),
              new VertexPositionColor(endInViewportCoords - directionVector, Color)
            };
          }
        // Any ending style other than the two handled above throws.
        default: throw new ArgumentOutOfRangeException();
      }
    }
  }
}
