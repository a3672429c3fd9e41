/*
 * Turns the edges of a DXF hatch boundary path into drawing curves. Each Visit overload builds a
 * line, an arc, an elliptical arc or a chain of lines through the factory and appends it to the
 * caller's curve collection. Every curve created gets the current layer ID, drawing priority,
 * owner and graphics resource, so changing those properties between visits affects only later
 * curves. Splines are sampled into polylines by evaluating their B-spline basis, and clockwise
 * arcs and ellipses have their angles negated before conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VisualDrawing.Elements;
using static WW.Cad.Model.Entities.DxfHatch.BoundaryPath;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Utils;
using Welnevan.Math;
using WW.Cad.Base;
using WW.Math;
using VisualDrawing.Graphics;

namespace VisualDrawing.CADInterop.Import.Dxf2
{
    class DxfEdgeVisitor : IEdgeVisitor
    {
        /// <summary>
        /// The caller's collection; this class only appends to it and never removes anything.
        /// </summary>
        private ICollection<VisualCurve> Curves { get; }
        public VisualDrawingFactory Factory { get; }
        /// <summary>
        /// Sampling density for splines: the number of vertices is this value times the control
        /// point count, plus one.
        /// </summary>
        public int NumberOfSegmentsPerSplineInterval { get; set; } = 16;
        public Guid ActualLayerID { get; set; }
        public Int32 ActualDrawingPriority { get; set; }
        public VisualDrawingElement CurrentOwner { get; set; }
        public VisualGraphicsResource CurrentResource { get; set; }

        public DxfEdgeVisitor(VisualDrawingFactory factory, ICollection<VisualCurve> curves, Guid layerID, int drawingPriority = 0)
        {
            Factory = factory;
            ActualLayerID = layerID;
            ActualDrawingPriority = drawingPriority;
            CurrentOwner = null;
            Curves = curves;
            // One resource with a white, 3-wide solid pen is shared by every curve until
            // CurrentResource is replaced.
            CurrentResource = Factory.GetGraphicsResource();
            CurrentResource.SetPen(new VisualPen(Vect4.White, 3, VisualPen.LineStyles.Solid));
        }

        public void Visit(EllipseEdge edge)
        {
            bool tryllFlip;
            Double startAngle, endAngle;
            // Clockwise edges negate both angles. endAngle then becomes the sweep measured from
            // the start, so a counterclockwise edge from 0.5 to 2.0 rad passes 0.5 rad and a 1.5
            // rad sweep, both converted to degrees.
            startAngle = (tryllFlip = edge.CounterClockWise) ? edge.StartAngle : -edge.StartAngle;
            endAngle = (tryllFlip ? edge.EndAngle : -edge.EndAngle) - startAngle;
            // A ratio above 1 means the axis given as major is the shorter one, so the radii swap
            // and the rotation is measured from the Y axis plus a quarter turn. For example, |d| =
            // 4 and ratio 2 give radii 2 and 4.
            if (edge.MinorToMajorRatio > 1.0)
            {
                Vect2 d = new Vect2(edge.MajorAxisEndPoint.X, edge.MajorAxisEndPoint.Y) - new Vect2(edge.Center.X, edge.Center.Y);
                Curves.Add(Factory.GetVisualEllipticalArc(ActualLayerID, ActualDrawingPriority, CurrentOwner,
                    Matrix3x3.CreateRotation(Vect2.EnclosingAngleCounterClockwise(Vect2.UnitY, d) + Math.PI / 2),
                    CurrentResource,
                    new Vect2(edge.Center.X, edge.Center.Y),
                    d.Length / edge.MinorToMajorRatio,
                    d.Length,
                    BaseMath.Rad2Deg(startAngle),
                    BaseMath.Rad2Deg(endAngle)));
            }
            else
            {
                // Usual case: |d| = 4 and ratio 0.5 give radii 4 and 2, rotated by d's angle from
                // the X axis.
                Vect2 d = new Vect2(edge.MajorAxisEndPoint.X, edge.MajorAxisEndPoint.Y) - new Vect2(edge.Center.X, edge.Center.Y);
                Curves.Add(Factory.GetVisualEllipticalArc(ActualLayerID, ActualDrawingPriority, CurrentOwner,
                    Matrix3x3.CreateRotation(Vect2.EnclosingAngleCounterClockwise(Vect2.UnitX, d)),
                    CurrentResource,
                    new Vect2(edge.Center.X, edge.Center.Y),
                    d.Length,
                    d.Length * edge.MinorToMajorRatio,
                    BaseMath.Rad2Deg(startAngle),
                    BaseMath.Rad2Deg(endAngle)));
            }
        }

        public void Visit(SplineEdge edge)
        {
            List<Vect2> polyline;
            if (TrySegmentateInto(edge, out polyline))
            {
                for (int i = 0; i < polyline.Count - 1; i++)
                    AddSegment(polyline[i], polyline[i + 1]);
            }
            else
            {
                // Reached only when the knot vector is too short to evaluate, as checked at the
                // start of TrySegmentateInto.
                throw new NotImplementedException("Boundary path edge visitor can't handle spline edges yet :(");
            }
        }

        public void Visit(ArcEdge edge)
        {
            Double startAngle = edge.CounterClockWise ? edge.StartAngle : -edge.StartAngle;
            Double endAngle = edge.CounterClockWise ? edge.EndAngle : -edge.EndAngle;

            // A full circle is added as two halves, since the ends of one arc must differ.
            if (ApproximateComparer.Default.Equals(Math.Abs(edge.EndAngle - edge.StartAngle), 2 * Math.PI))
            {
                // The circle is split at its mid angle, so a counterclockwise edge from 0 to 2π
                // yields arcs from 0 to π and from π to 2π.
                AddArc(edge, startAngle, (startAngle + endAngle) / 2);
                AddArc(edge, (startAngle + endAngle) / 2, endAngle);
                return;
            }
            AddArc(edge, startAngle, endAngle);
        }

        private void AddArc(ArcEdge edge, Double startAngle, Double endAngle)
        {
            // Endpoints are placed on the circle from the signed angles. The transform is the
            // identity because the points are already in drawing coordinates.
            Curves.Add(Factory.GetVisualSimpleArc(ActualLayerID, ActualDrawingPriority, CurrentOwner,
            Matrix3x3.Identity,
            CurrentResource,
            new Vect2(edge.Center.X + edge.Radius * Math.Cos(startAngle), edge.Center.Y + edge.Radius * Math.Sin(startAngle)),
            new Vect2(edge.Center.X + edge.Radius * Math.Cos(endAngle), edge.Center.Y + edge.Radius * Math.Sin(endAngle)),
            new Vect2(edge.Center.X, edge.Center.Y),
            edge.CounterClockWise));
        }

        public void Visit(LineEdge edge)
        {
            AddSegment(Dxf2MathConverter.ToVect2(edge.Start), Dxf2MathConverter.ToVect2(edge.End));
        }

        private void AddSegment(Vect2 start, Vect2 end)
        {
            Curves.Add(Factory.GetVisualLine(ActualLayerID, ActualDrawingPriority, CurrentOwner,
            Matrix3x3.Identity,
            CurrentResource,
            start,
            end));
        }

        private Boolean TrySegmentateInto(SplineEdge spline, out List<Vect2> polyline)
        {
            polyline = null;
            // Holds the order (degree + 1), which is the number of nonzero basis functions per
            // knot span and the length of the basis array.
            Int32 degree = spline.Degree + 1;
            // A non-empty knot vector with fewer than twice the order knots is rejected. An empty
            // one makes the spline build its own knots below.
            if (spline.Knots.Count > 0 && spline.Knots.Count < degree << 1)
                return false;
            BSplineD bspl = spline.Knots.Count == 0 ? new BSplineD(spline.Degree, spline.ControlPoints.Count, spline.Periodic) : new BSplineD(spline.Degree, spline.Knots);
            Double[]
                weights = spline.Weights.Count == 0 ? Arrays.Fill(spline.ControlPoints.Count, 1.0) : spline.Weights.ToArray();
            Interval dom = new Interval(bspl.MinU, bspl.MaxU);
            // With 5 control points and 16 segments per interval this gives 81 vertices and 80
            // equal parameter steps across the domain.
            Int32
                vertices = spline.ControlPoints.Count * NumberOfSegmentsPerSplineInterval + 1,
                i = 0;
            Double
                ddom = dom.Length / (vertices - 1),
                u = dom.Min;
            polyline = new List<Vect2>();
            Double[] basis = new Double[degree];
            while (i < vertices)
            {
                Int32 span = bspl.GetKnotSpanIndex(u);
                if (spline.Rational)
                    bspl.EvaluateRationalBasisFunctions(span, u, weights, basis);
                else
                    bspl.EvaluateBasisFunctions(span, u, basis);
                Point2D p = Point2D.Zero;
                for (Int32 j = 0; j < degree; j++)
                {
                    // The modulo wraps indices past the last control point back to the first.
                    Vector2D cp = (Vector2D)spline.ControlPoints[(span - spline.Degree + j) % spline.ControlPoints.Count];
                    p += basis[j] * cp;
                }
                Vect2 random = Dxf2MathConverter.ToVect2(p);
                // Consecutive points that compare approximately equal are dropped, so the
                // resulting line segments never have zero length.
                if (polyline.Count == 0 || !ApproximateComparer.Default.Equals(polyline[polyline.Count - 1], random))
                    polyline.Add(random);
                i++;
                u += ddom;
            }
            return true;
        }
    }
}
