/*
 * Simplifies a hatch boundary's edge list in place and reports whether it changed it, writing one
 * diagnostic line per change. Each Visit only records an edge's start and end points, plus, for
 * arcs, whether the arc spans more than half a turn. Clean then compares these points with the
 * previous kept edge. It drops zero-length edges, drops a pair of edges that returns to its own
 * start, and merges a line into a preceding line that contains its end. Ellipse and spline edges
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Welnevan.Utils;
using static WW.Cad.Model.Entities.DxfHatch.BoundaryPath;
using WW.Math;
using WW.Math.Geometry;

namespace VisualDrawing.CADInterop
{
    internal class PolylineEdgeCleaner : IEdgeVisitor
    {
        /// <summary>
        /// Tolerance for point equality and for the collinearity test; the internal constructor
        /// uses 1e-5.
        /// </summary>
        private readonly double _epsilon;
        private readonly IDiagnosticOutputWriter _output;
        private Point2D _currentStartPos;
        private Point2D _currentEndPos;
        private bool _currentIsFullArc;
        /// <summary>
        /// Set by any removal or merge; Clean returns it.
        /// </summary>
        private bool _changedAnything;

        internal PolylineEdgeCleaner(IDiagnosticOutputWriter output) : this(output, 1e-5)
        {
        }

        public PolylineEdgeCleaner(IDiagnosticOutputWriter output, double eps)
        {
            _epsilon = eps;
            _output = output;
        }

        public bool Clean(IList<Edge> edges)
        {
            if (edges.Count < 1)
            {
                return false;
            }
            // Drops leading zero-length edges one at a time until the first edge has length or the
            // list is empty; an emptied list skips the loop below.
            do 
            {
                edges[0].Accept(this);
            } while (FirstSegmentIsOfZeroLength(edges));

            for (int i = 1; i < edges.Count; i++)
            {
                Edge current = edges[i];
                // Points of the previous kept edge, restored if the current edge is removed.
                Point2D lastStartPos = _currentStartPos;
                Point2D lastEndPos = _currentEndPos;
                current.Accept(this);
                if (Point2D.AreApproxEqual(_currentStartPos, _currentEndPos, _epsilon) && !_currentIsFullArc)
                {
                    _output.WriteLine(string.Format("\tRemoving zero length edge at [{0}]", _currentStartPos));
                    edges.RemoveAt(i);
                    _currentStartPos = lastStartPos;
                    _currentEndPos = lastEndPos;
                    // Stepping back makes the loop revisit the slot the removed edge held, now
                    // filled by the next edge.
                    --i;
                    _changedAnything = true;
                }
                // Two edges that are the whole path are its boundary, not a loop.
                else if (edges.Count > 2 && Point2D.AreApproxEqual(lastStartPos, _currentEndPos, _epsilon))
                {
                    edges.RemoveAt(i - 1);
                    edges.RemoveAt(i - 1);
                    // Back by two so the loop resumes after the edge now in front of the removed
                    // pair; at i = 1 the loop resumes after the new first edge.
                    i = Math.Max(i - 2, 0);
                    _changedAnything = true;
                    _output.WriteLine(string.Format("\tRemoving 2 edges between [{0}] and [{1}] because they formed a loop", lastStartPos, _currentStartPos));
                    if (i < edges.Count)
                    {
                        edges[i].Accept(this);
                    }
                }
                else
                {
                    // Only two consecutive line edges are merged; arcs are never merged.
                    LineEdge prevLine = edges[i - 1] as LineEdge;
                    if (prevLine != null && current as LineEdge != null)
                    {
                        var line = new Line2D(lastStartPos, lastEndPos);
                        if (line.Contains(_currentEndPos, _epsilon))
                        {
                            prevLine.End = _currentEndPos;
                            edges.RemoveAt(i);
                            --i;
                            _changedAnything = true;
                            _output.WriteLine(string.Format("\tMerging 2 collinear edges between [{0}] and [{1}]",
                                              lastStartPos, _currentEndPos));
                        }
                    }
                }
            }
            return _changedAnything;
        }

        public void Visit(LineEdge edge)
        {
            _currentStartPos = edge.Start;
            _currentEndPos = edge.End;
            _currentIsFullArc = false;
        }

        public void Visit(ArcEdge edge)
        {
            // A clockwise arc's angles are negated before the points are computed. Example: center
            // (0,0), radius 1, angles 0 and π/2 give start (1,0) and end (0,1) when
            // counterclockwise, but (1,0) and (0,-1) when clockwise.
            double startAngle = edge.CounterClockWise ? edge.StartAngle : -edge.StartAngle;
            double endAngle = edge.CounterClockWise ? edge.EndAngle : -edge.EndAngle;
            _currentStartPos = new Point2D(
                                   edge.Center.X + Math.Cos(startAngle) * edge.Radius,
                                   edge.Center.Y + Math.Sin(startAngle) * edge.Radius);
            _currentEndPos = new Point2D(
                                 edge.Center.X + Math.Cos(endAngle) * edge.Radius,
                                 edge.Center.Y + Math.Sin(endAngle) * edge.Radius);
            // Ends that meet belong to an empty arc or to a full circle, which has length.
            _currentIsFullArc = Math.Abs(edge.EndAngle - edge.StartAngle) > Math.PI;
        }

        public void Visit(EllipseEdge edge)
        {
            throw new NotSupportedException();
        }

        public void Visit(SplineEdge edge)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns true only when it removed the first edge and edges remain, which makes Clean
        /// visit the new first edge.
        /// </summary>
        private bool FirstSegmentIsOfZeroLength(IList<Edge> edges)
        {
            if (!Point2D.AreApproxEqual(_currentStartPos, _currentEndPos, _epsilon) || _currentIsFullArc)
            {
                return false;
            }
            _output.WriteLine(string.Format("\tRemoving zero length edge at [{0}]", _currentStartPos));
            edges.RemoveAt(0);
            _changedAnything = true;
            return edges.Count > 0;
        }
    }
}
