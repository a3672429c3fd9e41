/*
 * Turns entities from the WW.Cad DXF model into VisualDrawing elements. Each Convert overload gets
 * the entity's layer from LayerProvider and its graphics resource from ResourceProvider. It then
 * builds the element with the factory, using the shared CurrentDrawingPriority and
 * CurrentParentElement, so callers set those first. Overloads without a transform pass the
 * identity matrix to their transform-taking twin. Polylines and hatches are created as empty
 * containers, then filled with segments from GetCurves or GetCurve, which take the container's
 * layer, priority, transform and resource.
 */
using System;
using System.Collections.Generic;
using VisualDrawing.Elements;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Vect2 = Welnevan.Math.LinearAlgebra.Vect2;
using WW.Cad.Model.Entities;
using VisualDrawing.Graphics;
using Castle.Core.Internal;

namespace VisualDrawing.CADInterop.Import.Dxf2
{
    public class Dxf2VDConverter
    {
        public Dxf2VDConverter(IVisualDrawingLayerProvider layerProvider, IVisualDrawingResourceProvider resourceProvider)
        {
            LayerProvider = layerProvider;
            ResourceProvider = resourceProvider;
        }

        public IVisualDrawingLayerProvider LayerProvider { get; set; }

        public IVisualDrawingResourceProvider ResourceProvider { get; set; }

        /// <summary>
        /// Factory and Configuration read through ResourceProvider on every access, so replacing
        /// ResourceProvider also changes the factory and configuration in use.
        /// </summary>
        public VisualDrawingFactory Factory { get { return ResourceProvider.Factory; } }

        public ImportConfiguration Configuration { get { return ResourceProvider.Configuration; } }


        /// <summary>
        /// Given unchanged to each element a Convert overload creates directly; polyline and hatch
        /// segments take their container's priority instead.
        /// </summary>
        public int CurrentDrawingPriority { get; set; }

        /// <summary>
        /// Becomes the parent of each element a Convert overload creates directly; segments built
        /// by GetCurve and GetCurves use their container as parent instead.
        /// </summary>
        public VisualDrawingElement CurrentParentElement { get; set; }

        #region convert

        public VisualDot Convert(WW.Cad.Model.Entities.DxfPoint dxfPoint)
        {
            Matrix3x3 parentTransform = Matrix3x3.Identity;
            return Convert(dxfPoint, ref parentTransform);
        }

        public VisualDot Convert(WW.Cad.Model.Entities.DxfPoint dxfPoint, ref Matrix3x3 parentTransform)
        {
            // The resource is fetched before the dot is built, so its brush can be changed first.
            var gResource = ResourceProvider.GetResource(dxfPoint);

            // Circle and Rectangle dots get a solid brush in the pen's colour, so they draw
            // filled; other dot types keep the resource's brush.
            if (Configuration.DefaultPointType == VisualDot.DotType.Circle ||
                Configuration.DefaultPointType == VisualDot.DotType.Rectangle)
            {
                gResource.SetBrush(new VisualBrush(gResource.VBasicPen.Color, VisualBrush.FillStyles.Solid));
            }

            var layer = LayerProvider.GetLayer(dxfPoint);

            // Each dot gets a new Guid, and only X and Y of the DXF position are kept; dot type
            // and size come from the import configuration, not from the entity.
            return Factory.GetVisualDot
                (
                    Guid.NewGuid(),
                    layer,
                    CurrentDrawingPriority,
                    CurrentParentElement,
                    gResource, 
                    dxfPoint.Position.ToVect2(),
                    Configuration.DefaultPointType,
                    Configuration.DefaultPointSize
                );
        }

        public VisualLine Convert(WW.Cad.Model.Entities.DxfLine dxfLine)
        {
            var transform = Matrix3x3.Identity;
            return Convert(dxfLine, ref transform);
        }

        public VisualLine Convert(WW.Cad.Model.Entities.DxfLine dxfLine, ref Matrix3x3 parentTransform)
        {
            var layer = LayerProvider.GetLayer(dxfLine);

            return Factory.GetVisualLine
                (
                    layer, 
                    CurrentDrawingPriority, 
                    CurrentParentElement,
                    parentTransform, 
                    ResourceProvider.GetResource(dxfLine), 
                    dxfLine.Start.ToVect2(), 
                    dxfLine.End.ToVect2()
                );
        }

        public VisualSimpleArc Convert(WW.Cad.Model.Entities.DxfArc dxfArc)
        {
            var transform = Matrix3x3.Identity;
            return Convert(dxfArc, ref transform);
        }

        public VisualSimpleArc Convert(WW.Cad.Model.Entities.DxfArc dxfArc, ref Matrix3x3 parentTransform)
        {
            double startAngle = dxfArc.StartAngle;
            // The sweep is wrapped by GetSweepAngleFromArc, so an end angle below the start angle
            // still gives a non-negative sweep.
            double sweepAngle = GetSweepAngleFromArc(dxfArc);

            // The arc is rebuilt from centre, radius, start and sweep, because the factory takes
            // it as start point, end point and the arc's Drag value.
            Arc arc = new Arc(dxfArc.Center.ToVect2(), dxfArc.Radius, startAngle, sweepAngle);

            var layer = LayerProvider.GetLayer(dxfArc);

            return Factory.GetVisualSimpleArc
                (
                   layer, 
                   CurrentDrawingPriority, 
                   CurrentParentElement,
                   parentTransform,
                   ResourceProvider.GetResource(dxfArc), 
                   arc.Start, 
                   arc.End, 
                   arc.Drag
                );
        }

        public VisualCircle Convert(WW.Cad.Model.Entities.DxfCircle dxfCircle)
        {
            var transform = Matrix3x3.Identity;
            return Convert(dxfCircle, ref transform);
        }

        public VisualCircle Convert(WW.Cad.Model.Entities.DxfCircle dxfCircle, ref Matrix3x3 parentMatrix)
        {
            var layer = LayerProvider.GetLayer(dxfCircle);

            var circle = Factory.GetVisualCircle
                (
                    layer, 
                    CurrentDrawingPriority,
                    CurrentParentElement,
                    parentMatrix,
                    ResourceProvider.GetResource(dxfCircle), 
                    dxfCircle.Center.ToVect2(), 
                    dxfCircle.Radius
                );

            // Both flags are set to false after creation, so the circle is an unfilled outline.
            circle.Filled = false;
            circle.IsInvisibleFillSelectable = false;

            return circle;
        }

        public VisualDrawingElement Convert(WW.Cad.Model.Entities.DxfEllipse dxfEllipse)
        {
            var parentTransform = Matrix3x3.Identity;
            return Convert(dxfEllipse, ref parentTransform);
        }

        public VisualDrawingElement Convert(WW.Cad.Model.Entities.DxfEllipse dxfEllipse, ref Matrix3x3 parentTransform)
        {
            // vdEllipse holds the centre as a 2D point; the start and end angles are measured from
            // it rather than taken from the parameters.
            var vdEllipse = dxfEllipse.Center.ToVect2();
            double startAngle;
            double sweepAngle;

            // The start angle is the direction from the centre to the point at StartParameter,
            // converted from radians to degrees.
            var startAngleVector = dxfEllipse.GetPoint(dxfEllipse.StartParameter).ToVect2() - vdEllipse;
            startAngle = BaseMath.Rad2Deg(startAngleVector.Angle);

            var endAngleVector = dxfEllipse.GetPoint(dxfEllipse.EndParameter).ToVect2() - vdEllipse;
            // The sweep is end angle minus start angle in degrees. If it is negative, 360 is
            // added: a start of 300 and an end of 60 give -240, then 120.
            sweepAngle = BaseMath.Rad2Deg(endAngleVector.Angle) - startAngle;
            if (ApproximateComparer.Default.IsNegative(sweepAngle))
            {
                sweepAngle += 360.0;
            }

            // An ellipse counts as full when its start and end parameters span a full turn of 2π.
            // An ellipse whose start and end points coincide has a sweep of 0 in degrees.
            bool full = ApproximateComparer.Default.Equals(Math.Abs(dxfEllipse.EndParameter - dxfEllipse.StartParameter), 2.0 * Math.PI);

            Vect2 majorAxis;

            var layer = LayerProvider.GetLayer(dxfEllipse);

            // A ratio above 1 divides the major length and a ratio up to 1 multiplies it. So a
            // length of 10 gives a second radius of 5 with ratio 0.5 and also with ratio 2.
            if (dxfEllipse.MinorToMajorRatio > 1)
            {
                majorAxis = new Vect2(dxfEllipse.MajorAxisEndPoint.X, dxfEllipse.MajorAxisEndPoint.Y);

                // A full ellipse becomes an unfilled VisualEllipse; a partial one becomes an
                // elliptical arc using the degree start and sweep computed above.
                if (full)
                {
                    var e = Factory.GetVisualEllipse
                    (
                        layer, 
                        CurrentDrawingPriority,
                        CurrentParentElement,
                        parentTransform,
                        ResourceProvider.GetResource(dxfEllipse), 
                        vdEllipse,
                        majorAxis.Length,
                        majorAxis.Length / dxfEllipse.MinorToMajorRatio
                    );
                    e.Filled = false;
                    return e;
                }
                else 
                {
                    return Factory.GetVisualEllipticalArc
                    (
                        layer, 
                        CurrentDrawingPriority,
                        CurrentParentElement,
                        parentTransform,
                        ResourceProvider.GetResource(dxfEllipse), 
                        vdEllipse,
                        majorAxis.Length,
                        majorAxis.Length / dxfEllipse.MinorToMajorRatio,
                        startAngle, 
                        sweepAngle
                    );
                }
            }
            else
            {
                majorAxis = new Vect2(dxfEllipse.MajorAxisEndPoint.X, dxfEllipse.MajorAxisEndPoint.Y);

                if (full)
                {
                    var e = Factory.GetVisualEllipse
                    (
                        layer, 
                        CurrentDrawingPriority,
                        CurrentParentElement,
                        parentTransform,
                        ResourceProvider.GetResource(dxfEllipse), 
                        vdEllipse, 
                        majorAxis.Length,
                        majorAxis.Length * dxfEllipse.MinorToMajorRatio
                    );
                    e.Filled = false;
                    return e;
                }
                else 
                {
                    return Factory.GetVisualEllipticalArc
                    (
                        layer, 
                        CurrentDrawingPriority,
                        CurrentParentElement,
                        parentTransform,
                        ResourceProvider.GetResource(dxfEllipse), 
                        vdEllipse,
                        majorAxis.Length,
                        majorAxis.Length * dxfEllipse.MinorToMajorRatio,
                        startAngle, 
                        sweepAngle
                    );
                }
            }
        }

        public VisualPolyCurve Convert(WW.Cad.Model.Entities.DxfPolyline2D dxfPolyline)
        {
            var transform = Matrix3x3.Identity;
            return Convert(dxfPolyline, ref transform);
        }

        public VisualPolyCurve Convert(WW.Cad.Model.Entities.DxfPolyline2D dxfPolyline, ref Matrix3x3 parentTransform)
        {
            // The polycurve is created empty first, so it can be passed as the parent of each
            // segment.
            var gResource = ResourceProvider.GetResource(dxfPolyline);

            var layer = LayerProvider.GetLayer(dxfPolyline);

            VisualPolyCurve result = Factory.GetVisualPolyCurve
                (
                     layer,
                     CurrentDrawingPriority,
                     CurrentParentElement,
                     parentTransform,
                     gResource
                );

            // Segments are appended in vertex order, and the closing segment, if there is one,
            // comes last.
            foreach (var vc in GetCurves(dxfPolyline.Vertices, result, dxfPolyline.Closed))
            {
                result.AddEndingCurve(vc);
            }

            return result;
        }

        public VisualPolyCurve Convert(WW.Cad.Model.Entities.DxfLwPolyline dxfPolyline)
        {
            var transform = Matrix3x3.Identity;
            return Convert(dxfPolyline, ref transform);
        }

        /// <summary>
        /// Works the same way as the DxfPolyline2D overload, except that the resource is fetched
        /// inside the factory call.
        /// </summary>
        public VisualPolyCurve Convert(WW.Cad.Model.Entities.DxfLwPolyline dxfPolyline, ref Matrix3x3 parentTransform)
        {
            var layer = LayerProvider.GetLayer(dxfPolyline);

            VisualPolyCurve result = Factory.GetVisualPolyCurve
                (
                    layer, 
                    CurrentDrawingPriority,
                    CurrentParentElement,
                    parentTransform, 
                    ResourceProvider.GetResource(dxfPolyline)
                );
            
            foreach (var vc in GetCurves(dxfPolyline.Vertices, result, dxfPolyline.Closed))
            {
                result.AddEndingCurve(vc);
            }

            return result;
        }

        public VisualShape Convert(WW.Cad.Model.Entities.DxfHatch dxfHatch)
        {
            var transform = Matrix3x3.Identity;
            return Convert(dxfHatch, ref transform);
        }

        public VisualShape Convert(WW.Cad.Model.Entities.DxfHatch dxfHatch, ref Matrix3x3 parentTransform)
        {
            var gResource = ResourceProvider.GetResource(dxfHatch);

            var layer = LayerProvider.GetLayer(dxfHatch);

            var hatch = Factory.GetVisualShape
                (
                    layer,
                    CurrentDrawingPriority,
                    CurrentParentElement,
                    parentTransform, 
                    gResource
                );
            // Every hatch is made filled with its contour shown, whatever hatch data the DXF
            // entity carries.
            hatch.Filled = true;
            hatch.ShowContour = true;
          
            // Each boundary path becomes its own list of curves, which the hatch-style check at
            // the end of the loop places as the main contour or as a hole.
            foreach (var bp in dxfHatch.BoundaryPaths)
            {
                var curves = new List<VisualCurve>();
                
                if (bp.IsPolyline)
                {
                    List<WW.Cad.Model.Entities.DxfHatch.BoundaryPath.Polyline.Vertex> vertices = bp.PolylineData.Vertices;
                    // Polyline paths give one segment for each pair of consecutive vertices, so n
                    // vertices give n-1 segments before any closing segment.
                    for (int i = 0; i < vertices.Count - 1; i++)
                    {
                        curves.Add(GetCurve(hatch, vertices[i], vertices[i + 1]));
                    }

                    // A closing segment from the last vertex back to the first is added only when
                    // Utils.TryClose returns true for the path data at the comparer's tolerance.
                    if (Utils.TryClose(bp.PolylineData, ApproximateComparer.Default.Eps))
                    {
                        var v0 = vertices[vertices.Count - 1];
                        var v1 = vertices[0];

                        curves.Add(GetCurve(hatch, v0, v1));
                    }
                }
                else
                {
                    // Paths with boundary objects take curves from the 2D and lightweight
                    // polylines among them; objects of any other type add nothing.
                    if (bp.BoundaryObjects.Count > 0)
                    {
                        foreach (var obj in bp.BoundaryObjects)
                        {
                            if (obj is DxfPolyline2D)
                            {
                                DxfPolyline2D polyline = (DxfPolyline2D)obj;
                                curves.AddRange(GetCurves(polyline.Vertices, hatch, polyline.Closed));
                            }
                            else if (obj is DxfLwPolyline)
                            {
                                DxfLwPolyline polyline = (DxfLwPolyline)obj;
                                curves.AddRange(GetCurves(polyline.Vertices, hatch, polyline.Closed));
                            }
                        }
                    }
                    else
                    {
                        // Edge-based paths go to a DxfEdgeVisitor that receives the same curves
                        // list, the hatch's layer, priority, resource and owner, and the
                        // configured number of spline segments.
                        var edgesVisitor = new DxfEdgeVisitor(Factory, curves, hatch.LayerId, hatch.DrawingPriority) 
                        {
                            CurrentResource = gResource,
                            CurrentOwner = hatch,
                            NumberOfSegmentsPerSplineInterval = Configuration.NumberOfSegmentsPerSplineInterval
                        };

                        foreach (var edge in bp.Edges)
                        {
                            edge.Accept(edgesVisitor);
                        }
                    }
                }

                // Because && binds tighter than ||, there are three cases: Normal with no main
                // contour yet, Ignore for every path, or Outermost for outermost paths. With
                // Normal and three paths, the first becomes the main contour and the other two
                // become holes; with Outermost, paths that are not outermost are dropped.
                if (dxfHatch.HatchStyle == HatchStyle.Normal && hatch.MainContour.IsNullOrEmpty() ||
                    dxfHatch.HatchStyle == HatchStyle.Ignore ||
                    dxfHatch.HatchStyle == HatchStyle.Outermost && bp.IsOutermost)
                {
                    hatch.SetMainContour(curves);
                }
                else if (dxfHatch.HatchStyle == HatchStyle.Normal)
                {
                    hatch.AddHole(curves);
                }
            }

            return hatch;
        }

        public VisualText Convert(DxfText dxfText, VisualDrawingDevice device)
        {
            var transform = Matrix3x3.Identity;
            return Convert(dxfText, device, ref transform);
        }

        public VisualText Convert(DxfText dxfText, VisualDrawingDevice device, ref Matrix3x3 parentTransform)
        {
            var layer = LayerProvider.GetLayer(dxfText);

            // The text is placed at AlignmentPoint1 with the DXF height, and the device is passed
            // on to the factory with it.
            return Factory.GetVisualText(
                    layer, 
                    CurrentDrawingPriority,
                    CurrentParentElement,
                    parentTransform,
                    ResourceProvider.GetResource(dxfText),
                    dxfText.Text, 
                    dxfText.AlignmentPoint1.ToVect2(), 
                    dxfText.Height, 
                    device
              );    
        }

        public VisualSymbol Convert(WW.Cad.Model.Entities.DxfInsert dxfInsert)
        {
            var transform = Matrix3x3.Identity;
            return Convert(dxfInsert, ref transform);
        }

        public VisualSymbol Convert(WW.Cad.Model.Entities.DxfInsert dxfInsert, ref Matrix3x3 parentTransform)
        {
            var layer = LayerProvider.GetLayer(dxfInsert);

             // Only the symbol element is created here; this method adds no block contents to it.
             VisualSymbol result =
                 Factory.GetVisualSymbol
                (
                    layer,
                    CurrentDrawingPriority,
                    CurrentParentElement,
                    parentTransform, 
                    ResourceProvider.GetResource(dxfInsert)
                );

            return result;
        }

        /// <summary>
        /// Maps DXF point display modes to dot types: Dot gives Circle, Cross gives
        /// RectangleAndCircle, and any other mode gives BigDot.
        /// </summary>
        public VisualDot.DotType Convert(WW.Cad.Model.PointDisplayMode pointDisplayMode)
        {
            switch (pointDisplayMode)
            {
                case WW.Cad.Model.PointDisplayMode.Dot:
                    return VisualDot.DotType.Circle;

                case WW.Cad.Model.PointDisplayMode.Cross:
                    return VisualDot.DotType.RectangleAndCircle;

                default:
                    return VisualDot.DotType.BigDot;
            }
        }

        #endregion

        /// <summary>
        /// Returns end minus start, adding one full turn of 2π when that is negative: a start of
        /// 5.5 and an end of 0.5 give -5.0, then about 1.283. For angles within one turn the result
        /// lies between 0 and 2π.
        /// </summary>
        public static double GetSweepAngleFromArc(WW.Cad.Model.Entities.DxfArc arc)
        {
            double da = arc.EndAngle - arc.StartAngle;

            if (ApproximateComparer.Default.IsNegative(da))
            {
                da += 2.0 * Math.PI;
            }

            return da;
        }

        /// <summary>
        /// Builds one hatch boundary segment from the bulge of the from vertex. A bulge whose sign
        /// compares as zero gives a straight line with a hot spot at (0.5, 0). Otherwise it gives
        /// an arc whose centre comes from the two end points and the bulge, marked clockwise when
        /// the bulge is positive.
        /// </summary>
        private VisualCurve GetCurve(VisualDrawingElement parent, WW.Cad.Model.Entities.DxfHatch.BoundaryPath.Polyline.Vertex from, WW.Cad.Model.Entities.DxfHatch.BoundaryPath.Polyline.Vertex to)
        {
            int sign = ApproximateComparer.Default.Sign(from.Bulge);

            if (sign == 0)
            {
                var vl = Factory.GetVisualLine(parent.LayerId, parent.DrawingPriority, parent, parent.Transform, parent.GraphicsResource, from.Position.ToVect2(), to.Position.ToVect2());
                vl.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
                return vl;
            }

            bool clockwise = sign > 0;
            WW.Math.Point2D center = WW.Cad.Model.Entities.DxfVertex2D.GetArcCenterFromEndPointsAndBulge(from.Position, to.Position, from.Bulge);

            return Factory.GetVisualSimpleArc(parent.LayerId, parent.DrawingPriority, parent, parent.Transform, parent.GraphicsResource, from.Position.ToVect2(), to.Position.ToVect2(), center.ToVect2(), clockwise);
        }

        /// <summary>
        /// Follows the same line-or-arc rules as GetCurve, but over an IVertex2DCollection, with an
        /// optional closing segment; the shape of each segment comes from the bulge of its starting
        /// vertex.
        /// </summary>
        private IEnumerable<VisualCurve> GetCurves(WW.Cad.Model.Entities.IVertex2DCollection polyline, VisualDrawingElement parent, bool isClosed)
        {
            List<VisualCurve> result = new List<VisualCurve>();

            VisualCurve curve;

            // For n vertices this makes n-1 segments; the loop does not run with fewer than two
            // vertices.
            for (int i = 0; i < polyline.Count - 1; i++)
            {
                if (ApproximateComparer.Default.IsZero(polyline.GetIVertex2D(i).Bulge))
                {
                    curve = Factory.GetVisualLine
                    (
                        parent.LayerId, 
                        parent.DrawingPriority, 
                        parent, 
                        parent.Transform, 
                        parent.GraphicsResource, 
                        polyline.GetIVertex2D(i).Position.ToVect2(), 
                        polyline.GetIVertex2D(i + 1).Position.ToVect2()
                    );
                    
                    curve.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
                }
                else
                {
                    bool clockwise = ApproximateComparer.Default.IsPositive(polyline.GetIVertex2D(i).Bulge);
                    WW.Math.Point2D center = WW.Cad.Model.Entities.DxfVertex2D.GetArcCenterFromEndPointsAndBulge(polyline.GetIVertex2D(i).Position, polyline.GetIVertex2D(i + 1).Position, polyline.GetIVertex2D(i).Bulge);
                    
                    curve = Factory.GetVisualSimpleArc
                    (
                        parent.LayerId, parent.DrawingPriority, parent, parent.Transform, 
                        parent.GraphicsResource, 
                        polyline.GetIVertex2D(i).Position.ToVect2(), 
                        polyline.GetIVertex2D(i + 1).Position.ToVect2(), 
                        center.ToVect2(), 
                        clockwise
                    );
                }

                result.Add(curve);
            }

            // Reading the first and last vertex needs at least one vertex in the collection; with
            // exactly one, both are the same point.
            var last = polyline.GetIVertex2D(polyline.Count - 1);
            var first = polyline.GetIVertex2D(0);

            // close polyline
            if (isClosed && !WW.Math.Point2D.AreApproxEqual(last.Position, first.Position, ApproximateComparer.Default.Eps))
            {
                if (ApproximateComparer.Default.IsZero(last.Bulge))
                {
                    curve = Factory.GetVisualLine(parent.LayerId, parent.DrawingPriority, parent, parent.Transform, parent.GraphicsResource, last.Position.ToVect2(), first.Position.ToVect2());
                    curve.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
                }
                else
                {
                    bool clockwise = ApproximateComparer.Default.IsPositive(last.Bulge);
                    var center = WW.Cad.Model.Entities.DxfVertex2D.GetArcCenterFromEndPointsAndBulge(last.Position, first.Position, last.Bulge);

                    curve = Factory.GetVisualSimpleArc(parent.LayerId, parent.DrawingPriority, parent, parent.Transform, parent.GraphicsResource, last.Position.ToVect2(), first.Position.ToVect2(), center.ToVect2(), clockwise);
                }

                result.Add(curve);
            }

            return result;
        }

    }
}
