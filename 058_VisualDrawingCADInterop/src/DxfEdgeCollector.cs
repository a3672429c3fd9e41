/*
 * Hatch edge visitor that appends one vertex per boundary edge to a caller-supplied lightweight
 * polyline. The next edge's start point ends each segment, so the caller must visit edges in
 * boundary order and close the polyline itself.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.CADInterop.Export.Dxf2;
using WW.Cad.Model.Entities;
using WW.Math;

namespace VisualDrawing.CADInterop
{
    // ReSharper disable once InconsistentNaming
    internal class DxfEdgeCollector : DxfHatch.BoundaryPath.IEdgeVisitor
    {
        /// <summary>
        /// The edge count is only checked, not stored: fewer than 2 edges throws before any vertex
        /// is added.
        /// </summary>
        public DxfEdgeCollector(DxfLwPolyline polyline, int numEdges)
        {
            if (numEdges < 2)
                throw new ArgumentOutOfRangeException("numEdges", numEdges, "Edge list must contain at least 2 edges!");

            Polyline = polyline;
        }

        public DxfLwPolyline Polyline { get; }

        public void Visit(DxfHatch.BoundaryPath.LineEdge edge)
        {
            // Only the start point is added; the end point arrives as the next edge's start.
            Polyline.Vertices.Add(edge.Start);
        }

        public void Visit(DxfHatch.BoundaryPath.ArcEdge edge)
        {
            // Clockwise arcs have their angles negated before the points are computed; a clockwise
            // arc with start angle π/2 about (0,0) with radius 2 starts at (0,-2).
            var sa = edge.CounterClockWise ? edge.StartAngle : -edge.StartAngle;
            var ea = edge.CounterClockWise ? edge.EndAngle : -edge.EndAngle;
            // Point on the circle is center + radius·(cos, sin); a counterclockwise arc from 0
            // with radius 2 about (0,0) starts at (2,0).
            var start = Math2DxfConverter.Convert2D(new Vect2(edge.Center.X + edge.Radius * Math.Cos(sa), edge.Center.Y + edge.Radius * Math.Sin(sa)));
            var end = Math2DxfConverter.Convert2D(new Vect2(edge.Center.X + edge.Radius * Math.Cos(ea), edge.Center.Y + edge.Radius * Math.Sin(ea)));
            // The bulge stored on the start vertex makes the polyline segment to the next vertex
            // follow this arc, with the direction flag inverted for clockwise edges.
            var bulge = DxfVertex2D.GetBulgeFromEndPoints(edge.Center, start, end, !edge.CounterClockWise);

            Polyline.Vertices.Add(new DxfLwPolyline.Vertex(start, bulge));
        }

        public void Visit(DxfHatch.BoundaryPath.EllipseEdge edge)
        {
            throw new NotImplementedException();
        }

        public void Visit(DxfHatch.BoundaryPath.SplineEdge edge)
        {
            throw new NotImplementedException();
        }
    }
}
