/*
 * Converts drawing elements (dots, lines, arcs, circles, ellipses, polycurves, filled shapes and
 * text) into DXF entities. Most entity conversions build the geometry from model-coordinate values
 * and then take color, layer, line type and transparency from the two providers given to the
 * constructor. Arcs, circles, ellipses, polylines, hatches and text then pass through
 * ApplyTransform, which turns the element's 3x3 transform into a 4x4 matrix and applies it to the
 * entity in place. Polycurves and shape boundaries become vertex lists with bulges through
 * CollectVertices or ConvertVertices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using WW.Cad.Drawing;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;

namespace VisualDrawing.CADInterop.Export.Dxf2
{
    public class VD2DxfConverter
    {
        public IDxfLayerProvider LayerProvider { get; set; }
        public IDxfLineTypeProvider LineTypeProvider { get; set; }
        /// <summary>
        /// One TransformConfig instance is created per converter and reused by every ApplyTransform
        /// call.
        /// </summary>
        private readonly TransformConfig _trConfig = new TransformConfig();

        public VD2DxfConverter(IDxfLayerProvider layerProvider, IDxfLineTypeProvider lineTypeProvider)
        {
            LayerProvider = layerProvider;
            LineTypeProvider = lineTypeProvider;
        }

        /// <summary>
        /// The position comes from WorldPosition, and the point is returned without going through
        /// ApplyTransform.
        /// </summary>
        public DxfPoint Convert(VisualDot dot)
        {
            var dxfPoint = new DxfPoint(LayerProvider.ColorProvider.GetEntityColor(dot), dot.WorldPosition.x, dot.WorldPosition.y);
            dxfPoint.Layer = LayerProvider.GetLayer(dot);
            dxfPoint.LineType = LineTypeProvider.GetLineType(dot.GraphicsResource.VBasicPen);
            dxfPoint.Transparency = Transparency.Create(LayerProvider.ColorProvider.GetTransparency(dot.GraphicsResource));
            return dxfPoint;
        }

        /// <summary>
        /// The endpoints come from the model-coordinate getters, and the line is returned without
        /// going through ApplyTransform.
        /// </summary>
        public DxfLine Convert(VisualLine line)
        {
            var dxfLine = new DxfLine(LayerProvider.ColorProvider.GetEntityColor(line), 
                Math2DxfConverter.Convert2D(line.GetStartVertex_MCS()), Math2DxfConverter.Convert2D(line.GetEndVertex_MCS()));
            dxfLine.Layer = LayerProvider.GetLayer(line);
            dxfLine.LineType = LineTypeProvider.GetLineType(line.GraphicsResource.VBasicPen);
            dxfLine.Transparency = Transparency.Create(LayerProvider.ColorProvider.GetTransparency(line.GraphicsResource));
            return dxfLine;
        }

        public DxfArc Convert(VisualSimpleArc arc)
        {
            double startAngle;
            double endAngle;
            // A DXF arc runs counterclockwise from its start angle to its end angle, so a negative
            // sweep is written by swapping the angles. For example, a clockwise arc from 30 to 90
            // degrees covers 300 degrees, and so does the counterclockwise arc from 90 to 30 that
            // is written.
            if (arc.IsPositiveSweep)
            {
                startAngle = arc.StartAngle;
                endAngle = arc.EndAngle;
            }
            else
            {
                startAngle = arc.EndAngle;
                endAngle = arc.StartAngle;
            }
            var dxfArc = new DxfArc(Math2DxfConverter.Convert3D(arc.GetCenter_MCS()), arc.Radius, startAngle, endAngle);
            dxfArc.Color = LayerProvider.ColorProvider.GetEntityColor(arc);
            dxfArc.Layer = LayerProvider.GetLayer(arc);
            dxfArc.LineType = LineTypeProvider.GetLineType(arc.GraphicsResource.VBasicPen);
            dxfArc.Transparency = Transparency.Create(LayerProvider.ColorProvider.GetTransparency(arc.GraphicsResource));

            return ApplyTransform(dxfArc, arc);
        }

        public DxfCircle Convert(VisualCircle circle)
        {
            var dxfCircle = new DxfCircle(LayerProvider.ColorProvider.GetEntityColor(circle), 
                Math2DxfConverter.Convert2D(circle.Center_MCS), circle.Radius);
            dxfCircle.Layer = LayerProvider.GetLayer(circle);
            dxfCircle.LineType = LineTypeProvider.GetLineType(circle.GraphicsResource.VBasicPen);
            dxfCircle.Transparency = Transparency.Create(LayerProvider.ColorProvider.GetTransparency(circle.GraphicsResource));

            return ApplyTransform(dxfCircle, circle);
        }

        public DxfEllipse Convert(VisualEllipse ellipse)
        {
            // The major axis vector runs along X with length XRadius, and the ratio is
            // YRadius / XRadius; an XRadius of 0 gives an infinite or NaN ratio.
            var dxfEllipse = new DxfEllipse(Math2DxfConverter.Convert3D(ellipse.Center_MCS), 
                new Vector3D(ellipse.XRadius, 0, 0), ellipse.YRadius / ellipse.XRadius);
            dxfEllipse.Color = LayerProvider.ColorProvider.GetEntityColor(ellipse);
            dxfEllipse.Layer = LayerProvider.GetLayer(ellipse);
            dxfEllipse.LineType = LineTypeProvider.GetLineType(ellipse.GraphicsResource.VBasicPen);
            dxfEllipse.Transparency = Transparency.Create(LayerProvider.ColorProvider.GetTransparency(ellipse.GraphicsResource));

            // The element transform is applied here, as for arcs and circles.
            return ApplyTransform(dxfEllipse, ellipse);
        }

        /// <summary>
        /// The vertices are collected in model coordinates, and the element transform is applied
        /// afterwards to the whole polyline.
        /// </summary>
        public DxfPolyline2D Convert2Polyline2D(VisualPolyCurve polycurve)
        {
            var dxfPoly = new DxfPolyline2D(LayerProvider.ColorProvider.GetEntityColor(polycurve))
                              {Layer = LayerProvider.GetLayer(polycurve),
                               LineType = LineTypeProvider.GetLineType(polycurve.GraphicsResource.VBasicPen),
                               Transparency = Transparency.Create(LayerProvider.ColorProvider.GetTransparency(polycurve.GraphicsResource))
                              };
            dxfPoly.Vertices.AddRange(CollectVertices<DxfVertex2D>(polycurve.Curves));

            return ApplyTransform(dxfPoly, polycurve);
        }

        public DxfLwPolyline Convert2LwPolyline(VisualPolyCurve polycurve)
        {
            // Unlike the other conversions, no entity color is passed or assigned here; only
            // layer, line type and transparency are set.
            var dxfLwPoly = new DxfLwPolyline()
                {Layer = LayerProvider.GetLayer(polycurve),
                 LineType = LineTypeProvider.GetLineType(polycurve.GraphicsResource.VBasicPen),
                 Transparency = Transparency.Create(LayerProvider.ColorProvider.GetTransparency(polycurve.GraphicsResource))
                };
            dxfLwPoly.Vertices.AddRange(CollectVertices<DxfLwPolyline.Vertex>(polycurve.Curves));

            return ApplyTransform(dxfLwPoly, polycurve);
        }

        public DxfHatch Convert(VisualShape shape)
        {
            var dxfHatch = new DxfHatch()
                               {Color = LayerProvider.ColorProvider.GetFillColor(shape.GraphicsResource),
                                Layer = LayerProvider.GetLayer(shape),
                                LineType = LineTypeProvider.GetLineType(shape.GraphicsResource.VBasicPen),
                                Transparency = Transparency.Create(LayerProvider.ColorProvider.GetTransparency(shape.GraphicsResource))
                               };
            // The main contour is the first boundary path and the only one flagged External. Each
            // hole follows it as a plain polyline path.
            dxfHatch.BoundaryPaths.Add(CreateHatchBoundary(shape.MainContour, true));
            foreach (List<VisualCurve> hole in shape.Holes)
            {
                dxfHatch.BoundaryPaths.Add(CreateHatchBoundary(hole));
            }
            // An unfilled shape keeps the hatch's default pattern. A filled shape whose brush
            // style is not mapped gets a null pattern.
            if(shape.Filled)
            {
                dxfHatch.Pattern = Convert(shape.GraphicsResource.VBasicBrush.Style);
            }
            return ApplyTransform(dxfHatch, shape);
        }

        public DxfText Convert(VisualText text)
        {
            // The insertion point uses text.Position directly rather than a model-coordinate
            // getter.
            var dxfText = new DxfText(text.Text, Math2DxfConverter.Convert3D(text.Position), text.Height)
                              {Color = LayerProvider.ColorProvider.GetEntityColor(text),
                               Layer = LayerProvider.GetLayer(text),
                               LineType = LineTypeProvider.GetLineType(text.GraphicsResource.VBasicPen),
                               Transparency = Transparency.Create(LayerProvider.ColorProvider.GetTransparency(text.GraphicsResource))
                              };
            return ApplyTransform(dxfText, text);
        }

        public Matrix4D Convert(Matrix3x3 source)
        {
            // After the transpose, the original third row ends up in the fourth column of the
            // result and the original third column in the fourth row. For example, translation
            // terms in the original third row become the fourth column. The Z row and column are
            // identity, so Z passes through unchanged.
            source.Transpose();
            return new Matrix4D(source.m11, source.m12, 0, source.m13,
                                source.m21, source.m22, 0, source.m23,
                                0, 0, 1, 0,
                                source.m31, source.m32, 0, source.m33);
        }

        public DxfPattern Convert(VisualBrush.FillStyles pattern)
        {
            // Only BackwardDiagonal and DiagonalCross map to named patterns; every other fill
            // style returns null.
            switch (pattern)
            {
                case VisualBrush.FillStyles.BackwardDiagonal:
                    return DxfPatternStore.GetPatternWithName("ANSI31");
                case VisualBrush.FillStyles.DiagonalCross:
                    return DxfPatternStore.GetPatternWithName("ZIGZAG");
                default:
                    return null;
            }
        }

        public PointDisplayMode Convert(VisualDot.DotType dotType)
        {
            // Star becomes a cross marker, and every other dot type becomes a plain dot.
            return dotType == VisualDot.DotType.Star ? PointDisplayMode.Cross : PointDisplayMode.Dot;
        }

        /// <summary>
        /// Vertices, nicht transformiert. Unabhängig von Geschlossenheit.
        /// </summary>
        private IList<TVertex> CollectVertices<TVertex>(IEnumerable<VisualCurve> curves)
            where TVertex : class, IVertex2D, new()
        {
            var vertices = new List<TVertex>();
            // The sequence is materialized once because it is read twice, first for the starting
            // vertex and then in the loop; an array is used as is.
            VisualCurve[] curveArr = curves as VisualCurve[] ?? curves.ToArray();
            // Empty input yields an empty list instead of failing at curveArr[0].
            if (curveArr.Length == 0) return vertices;
            VisualCurve firstCurve = curveArr[0];
            // The start of the first curve is added once, and each curve then contributes only its
            // end, so n curves give n+1 vertices. For example, three lines forming a closed
            // triangle give four vertices, with the last equal to the first.
            vertices.Add(new TVertex() { Position = Math2DxfConverter.Convert2D(firstCurve.GetStartVertex_MCS()) });
            foreach (VisualCurve curve in curveArr)
            {
                if(curve is VisualLine)
                {
                    vertices.Add(new TVertex() { Position = Math2DxfConverter.Convert2D(curve.GetEndVertex_MCS()) });
                } 
                else if(curve is VisualSimpleArc)
                {
                    var arc = curve as VisualSimpleArc;
                    // beachte Orientierung: bulge > 0, wenn im Uhrzeigersinn Anfang->Ende überstrichen wird
                    var newVertex = new TVertex() { Position = Math2DxfConverter.Convert2D(arc.GetEndVertex_MCS()) };
                    // A bulge belongs to the vertex where its segment starts, so it is set on the
                    // current last vertex before the arc's end vertex is appended. The direction
                    // flag is the inverse of IsPositiveSweep.
                    vertices.Last().Bulge = DxfVertex2D.GetBulgeFromEndPoints(
                            Math2DxfConverter.Convert2D(arc.GetCenter_MCS()),
                            Math2DxfConverter.Convert2D(arc.GetStartVertex_MCS()),
                            Math2DxfConverter.Convert2D(arc.GetEndVertex_MCS()), 
                            !arc.IsPositiveSweep);
                    vertices.Add(newVertex);
                }
                else if(curve is VisualEllipticalArc)
                {
                    var ellArc = curve as VisualEllipticalArc;
                    // beachte Orientierung: bulge > 0, wenn im Uhrzeigersinn Anfang->Ende überstrichen wird
                    var newVertex = new TVertex() { Position = Math2DxfConverter.Convert2D(ellArc.GetEndVertex_MCS()) };
                    // An elliptical arc is written as a circular bulge computed from its sweep
                    // angle alone; only its end point is kept as geometry.
                    vertices.Last().Bulge = DxfVertex2D.GetBulgeFromIncludedAngle(ellArc.SweepAngle);
                    vertices.Add(newVertex);
                }
                else
                {
                    // Any curve type other than line, simple arc or elliptical arc aborts the
                    // whole conversion.
                    throw new ArgumentException("Unknown curve type in polycurve: " + curve.GetType(), "curves");
                }
            }
            return vertices;
        }

        /// <summary>
        /// Polycurve muss geschlossen sein!
        /// </summary>
        private DxfHatch.BoundaryPath CreateHatchBoundary(IEnumerable<VisualCurve> closedPolyCurve, bool isContour = false)
        {
            BoundaryPathType type = BoundaryPathType.Polyline;
            // Every boundary is a polyline path; External is added only when isContour is true.
            if (isContour) type |= BoundaryPathType.External;

            var path = new DxfHatch.BoundaryPath(type)
                       {
                           PolylineData = new DxfHatch.BoundaryPath.Polyline() {Closed = true}
                       };

            ConvertVertices(closedPolyCurve, path.PolylineData.Vertices);
            // Utils.TryClose runs after ConvertVertices, so it sees the complete vertex list, and
            // it is given a tolerance of 0.001.
            Utils.TryClose(path.PolylineData, 0.001);

            return path;
        }

        private void ConvertVertices(IEnumerable<VisualCurve> curves, ICollection<DxfHatch.BoundaryPath.Polyline.Vertex> vertices)
        {
            // First() throws on an empty sequence, so an empty contour or hole fails here, while
            // CollectVertices returns an empty list. The sequence is enumerated again by the loop
            // below.
            VisualCurve firstCurve = curves.First();
            vertices.Add(new DxfHatch.BoundaryPath.Polyline.Vertex(Math2DxfConverter.Convert2D(firstCurve.GetStartVertex_MCS())));
            foreach (VisualCurve curve in curves)
            {
                if (curve is VisualLine)
                {
                    vertices.Add(new DxfHatch.BoundaryPath.Polyline.Vertex(Math2DxfConverter.Convert2D(curve.GetEndVertex_MCS())));
                }
                else if (curve is VisualSimpleArc)
                {
                    var arc = curve as VisualSimpleArc;
                    // beachte Orientierung: bulge > 0, wenn im Uhrzeigersinn Anfang->Ende überstrichen wird
                    var newVertex = new DxfHatch.BoundaryPath.Polyline.Vertex(Math2DxfConverter.Convert2D(arc.GetEndVertex_MCS()));
                    // Here a simple arc's bulge is derived from its sweep angle, whereas
                    // CollectVertices derives it from the center, the endpoints and the sweep
                    // direction.
                    vertices.Last().Bulge = DxfVertex2D.GetBulgeFromIncludedAngle(arc.SweepAngle);
                    vertices.Add(newVertex);
                } 
                else if (curve is VisualEllipticalArc)
                {
                    var ellipticalArc = curve as VisualEllipticalArc;
                    // beachte Orientierung: bulge > 0, wenn im Uhrzeigersinn Anfang->Ende überstrichen wird
                    var newVertex = new DxfHatch.BoundaryPath.Polyline.Vertex(Math2DxfConverter.Convert2D(ellipticalArc.GetEndVertex_MCS()));
                    vertices.Last().Bulge = DxfVertex2D.GetBulgeFromIncludedAngle(ellipticalArc.SweepAngle);
                    vertices.Add(newVertex);
                } 
                else
                {
                    throw new ArgumentException("Unknown curve type in polycurve: " + curve.GetType(), "curves");
                }
            }
        }

        /// <summary>
        /// The entity is transformed in place and the same instance is returned, so each Convert
        /// method can end with a single return statement.
        /// </summary>
        internal TEntity ApplyTransform<TEntity>(TEntity entity, VisualDrawingElement element) where TEntity : DxfEntity
        {
            entity.TransformMe(_trConfig, Convert(element.Transform));
            return entity;
        }
    }
}
