/*
 * Maps a 2D or 3D line segment by transforming its start and end points and joining the two
 * results into a new segment.
 */
using System;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.Transformations
{
  public static class TransformExtensions
  {
    public static LineSegment2 Apply(this Transform2D transform, LineSegment2 segment)
    {
      return new LineSegment2(transform.Apply(segment.Start), transform.Apply(segment.End));
    }

    public static LineSegment3 Apply(this Transform3D transform, LineSegment3 segment)
    {
      return new LineSegment3(transform.Apply(segment.Start), transform.Apply(segment.End));
    }
  }
}
