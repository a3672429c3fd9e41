/*
 * Turns a hatch boundary path's edges into a flat list of 2D vertices, appending to a list the
 * caller may pass in and share across edges. Line edges add only their start point. Arc edges add
 * sampled points from the start angle up to, but not including, the end. Ellipse and spline edges
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using WW.Cad.Model.Entities;


namespace VisualDrawing.CADInterop.Import.Dxf2
{
    internal sealed class EdgeSegmentator : DxfHatch.BoundaryPath.IEdgeVisitor
    {
        readonly List<Vect2> _vertices;
        readonly IArcSegmentationStrategy _segmentationStrategy;

        public EdgeSegmentator(IArcSegmentationStrategy segmentationStrategy, List<Vect2> vertices = null)
        {
            _vertices = vertices ?? new List<Vect2>();
            _segmentationStrategy = segmentationStrategy;
        }

        public void Visit(DxfHatch.BoundaryPath.LineEdge edge)
        {
            _vertices.Add(new Vect2(edge.Start.X, edge.Start.Y));
        }

        public void Visit(DxfHatch.BoundaryPath.ArcEdge edge)
        {
            var radius = edge.Radius;

            // This transformation might have the side effect that the angle is passed above 2 PI etc.
            var start = edge.CounterClockWise ? edge.StartAngle : -edge.StartAngle;
            var end = edge.CounterClockWise ? edge.EndAngle : -edge.EndAngle;

            // The radial radian distance between the circle starting points
            var deltaToGo = start < end
                  ? (edge.CounterClockWise ? end - start : -(2 * Math.PI - end + start))
                  : (edge.CounterClockWise ? 2 * Math.PI - start + end : -(start - end));

            // For example, a counter-clockwise arc from 3π/2 to π/2 has start > end, which gives
            // 2π − 3π/2 + π/2 = π. A clockwise arc from 0 to π/2 becomes 0 and −π/2, which gives
            // −π/2, so sampling runs clockwise.
            var nSegments = _segmentationStrategy.GetNumberOfSegments(radius, deltaToGo);
            var piecesOfPi = deltaToGo / nSegments;

            var currentAngle = start;
            // Each step emits the point at currentAngle before advancing, so nSegments points are
            // produced and the arc's end point itself is not added.
            for (var i = 0; i < nSegments; i++)
            {
                var nextVertice = new Vect2(edge.Center.X + Math.Cos(currentAngle) * radius, edge.Center.Y + Math.Sin(currentAngle) * radius);
                _vertices.Add(nextVertice);
                currentAngle += piecesOfPi;
            }
        }

        public void Visit(DxfHatch.BoundaryPath.EllipseEdge edge)
        {
            throw new NotSupportedException();
        }

        public void Visit(DxfHatch.BoundaryPath.SplineEdge edge)
        {
            throw new NotSupportedException();
        }
    }
}
