/*
 * Draws text as a billboard. The constructor folds the positioning-origin offset into the stored
 * transform when there is no XDir point. Each frame, Render adds the anchor projection and depth,
 * optionally scales the text by camera distance, and lets TransformBasedOnXDir rotate the text and
 * shift its origin when an XDir point is set. It then hands position, color, rotation and scale to
 * effect.RenderText. Rotated text that would read upside down is turned by π.
 */
using System;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.Presentation.Xna;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal class RenderableLabel : BillboardItem
  {
    public string Text { get; }

    public SpriteFont Font { get; }

    public VisualMaterial Material { get; }

    public PositioningOrigo PositioningOrigo { get; }

    public bool IsScalable { get; set; }

    public RenderableLabel(string text, SpriteFont font, PositioningOrigo positioningOrigo,
      ref Matrix3F transformation, Vect3F? spatialPosition, VisualMaterial material,
      Vect3F? xDirOverload, bool isScalable)
      : base(
          spatialPosition, xDirOverload,
          ApplyPositioningOrigo(font, text, ref transformation, xDirOverload, positioningOrigo),
          RenderableType.Label
        )
    {
      Text = text;
      Font = font;
      PositioningOrigo = positioningOrigo;
      IsScalable = isScalable;
      Material = material;
    }

    /// <summary>
    /// Static because it runs inside the base-constructor call, before the label's fields exist.
    /// </summary>
    private static Matrix ApplyPositioningOrigo(SpriteFont font, string text, ref Matrix3F transformation,
      Vect3F? xDirOverload, PositioningOrigo positioningOrigo)
    {
      Matrix worldTransform = transformation.ToXna();

      // With an XDir point the origin offset depends on the per-frame rotation, so it is applied
      // in TransformBasedOnXDir instead.
      if (!xDirOverload.HasValue)
      {
        switch (positioningOrigo)
        {
          case PositioningOrigo.TopLeft:
            break;
          // Centres the text on the origin. Text measuring 40×12 moves M41 by -20 and M42 by -6.
          case PositioningOrigo.Center:
            {
              Vector2 size = font.MeasureString(text);
              Vector2 textCenter = size * 0.5f;
              // At this point the Rotation and Transformation parts of the matrix are not filled in
              worldTransform.M41 -= textCenter.X;
              worldTransform.M42 -= textCenter.Y;
              break;
            }
          // Puts the bottom-centre of the text on the origin. Text measuring 40×12 moves M41 by
          // -20 and M42 by -12, so the text sits above the anchor.
          case PositioningOrigo.BottomCenter:
            {
              Vector2 size = font.MeasureString(text);
              Vector2 textCenter = size * 0.5f;
              // At this point the Rotation and Transformation parts of the matrix are not filled in
              worldTransform.M41 -= textCenter.X;
              worldTransform.M42 -= 2 * textCenter.Y;
              break;
            }
          default:
            throw new ArgumentOutOfRangeException(nameof(positioningOrigo), positioningOrigo, null);
        }
      }

      return worldTransform;
    }

    internal override void Render(IEffect effect, IRenderData renderData)
    {
      Vect2F scale = Vect2F.One;
      float rotation = 0;

      // A copy, so per-frame offsets never accumulate in the stored transform.
      Matrix worldTransform = _worldTransform;
      if (SpatialPosition.HasValue)
      {
        if (PresentationUtils.IsBehindTheCamera(renderData.Camera, SpatialPosition.Value, ref ApproximateComparerF.Default))
        {
          return;
        }


        float z;
        Vect2F positionToSet = PresentationUtils.ProjectToViewport(renderData, SpatialPosition.Value, out z);
        worldTransform.M41 += positionToSet.x;
        worldTransform.M42 += positionToSet.y;
        worldTransform.M43 += z;

        if (IsScalable)
        {
          float cameraDistanceFromLabel = Vect3F.Distance(SpatialPosition.Value, renderData.Camera.EyeLocation);
          // Scaling applies only when renderData is also an IRenderer; otherwise SetLabelScale
          // returns 1.
          IRenderer renderer = renderData as IRenderer;
          scale = SetLabelScale(cameraDistanceFromLabel, renderer);
        }

        if (XDirOverload.HasValue)
        {
          rotation = TransformBasedOnXDir(renderData, scale, ref worldTransform);
        }
      }

      // The draw position is the transform's translation, found by transforming the origin.
      Vector3 position = Vector3.Zero;
      Vector3.Transform(ref position, ref worldTransform, out position);

      // A null material draws black text.
      Color color = Material != null ? Material.DiffuseColor.ToXnaColor() : Color.Black;

      effect.RenderText(Text, Font, position, color, rotation, scale);
    }

    private float TransformBasedOnXDir(ICameraCanvas canvas, Vect2F scale, ref Matrix world)
    {
      float rotation = 0;
      if (XDirOverload.HasValue)
      {
        Vect2F xDirPosition = PresentationUtils.ProjectToViewport(canvas, XDirOverload.Value);

        if (SpatialPosition.HasValue)
        {
          Vect2F pos = PresentationUtils.ProjectToViewport(canvas, SpatialPosition.Value);
          Vect2F diff = pos - xDirPosition;

          // The rotation is the angle from the X axis to the direction from the projected XDir
          // point to the anchor.
          rotation = Vect2F.EnclosingAngleCounterClockwise(Vect2F.UnitX, diff);

          float offsetX = 0;
          float offsetY = 0;

          float cosRotation = (float)System.Math.Cos(rotation);
          float sinRotation = (float)System.Math.Sin(rotation);

          switch (this.PositioningOrigo)
          {
            case PositioningOrigo.TopLeft:
              {
                break;
              }
            // Moves the origin back by half the scaled width along the rotated text X axis (cos,
            // sin) and by half the height along the rotated down axis (-sin, cos). offsetX and
            // offsetY record the total shift. At rotation 0 with 40×12 text and scale 1, the
            // offsets are 20 and 6.
            case PositioningOrigo.Center:
              {
                Vector2 textCenter = Font.MeasureString(Text) * 0.5f;
                textCenter.X *= scale.x;
                textCenter.Y *= scale.y;

                float rotatedOffsetX = cosRotation * textCenter.X;
                float rotatedOffsetY = sinRotation * textCenter.X;

                world.M41 -= rotatedOffsetX;
                world.M42 -= rotatedOffsetY;

                float rotatedOffsetX2 = sinRotation * textCenter.Y;
                float rotatedOffsetY2 = cosRotation * textCenter.Y;

                world.M41 += rotatedOffsetX2;
                world.M42 -= rotatedOffsetY2;

                offsetX = rotatedOffsetX - rotatedOffsetX2;
                offsetY = rotatedOffsetY + rotatedOffsetY2;

                break;
              }
            // Same as Center but with the full height, so the bottom edge touches the anchor. At
            // rotation 0 with 40×12 text the offsets are 20 and 12.
            case PositioningOrigo.BottomCenter:
              {
                Vector2 textCenter = Font.MeasureString(Text);
                textCenter.X *= scale.x;
                textCenter.Y *= scale.y;

                float rotatedOffsetX = cosRotation * textCenter.X * 0.5f;
                float rotatedOffsetY = sinRotation * textCenter.X * 0.5f;

                world.M41 -= rotatedOffsetX;
                world.M42 -= rotatedOffsetY;

                float rotatedOffsetX2 = sinRotation * textCenter.Y;
                float rotatedOffsetY2 = cosRotation * textCenter.Y;

                world.M41 += rotatedOffsetX2;
                world.M42 -= rotatedOffsetY2;

                offsetX = rotatedOffsetX - rotatedOffsetX2;
                offsetY = rotatedOffsetY + rotatedOffsetY2;
                break;
              }
            default:
              throw new ArgumentOutOfRangeException();
          }

          // Angles inside this band, which leaves a 0.3 rad margin on each side, would show the
          // text upside down, so the text turns by π. Adding twice the recorded offset mirrors the
          // origin to the other side of the anchor, keeping the same anchor point on the flipped
          // text. For TopLeft the offsets are 0 and only the rotation changes.
          if ((float)System.Math.PI / 2 + 0.3f < rotation && rotation <= 3 * (float)System.Math.PI / 2 - 0.3f)
          {
            rotation += (float)System.Math.PI;
            world.M41 += 2 * offsetX;
            world.M42 += 2 * offsetY;
          }
        }
      }

      return rotation;
    }

    /// <summary>
    /// With D as the scene bounding-box diagonal, the scale is 1 up to distance D and 0.55 from
    /// 2.6·D on, falling linearly in between. For D = 10 and distance 18, the coefficient is
    /// -0.45/16 and the shift is 1.28125, giving 0.775.
    /// </summary>
    private static Vect2F SetLabelScale(float cameraDistanceFromLabel, IRenderer renderer)
    {
      if (renderer != null)
      {
        float maximumDistanceFromCamera = renderer.SafeSceneBB.DiagonalLength;

        double minimumDistanceFromCamera = renderer.SafeSceneBB.DiagonalLength * 2.6;
        if (cameraDistanceFromLabel <= maximumDistanceFromCamera)
        {
          return new Vect2F(1F, 1F);
        }
        else if (cameraDistanceFromLabel >= minimumDistanceFromCamera)
        {
          return new Vect2F(0.55, 0.55);
        }
        else
        {
          double coefficient = (0.55 - 1) / (minimumDistanceFromCamera - maximumDistanceFromCamera);
          double shift = 1 - maximumDistanceFromCamera * coefficient;
          double result = coefficient * cameraDistanceFromLabel + shift;

          return new Vect2F(result, result);
        }
      }
      else
      {
        return Vect2F.One;
      }
    }

    /// <summary>
    /// Two labels always compare equal; a label against another type falls back to type priority.
    /// </summary>
    public override int CompareTo(RenderableItem other)
    {
      if (other is RenderableLabel)
        return 0;

      return base.CompareTo(other);
    }
  }
}
