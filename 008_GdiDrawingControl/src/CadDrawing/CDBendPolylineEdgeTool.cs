/*
 * Bends one edge of a polyline on click by building a new poly curve and swapping it in for the
 * old one. The new curve uses the old polyline's layer, drawing priority and graphics resource.
 * Edges are copied in the order of the Edges list: the selected edge becomes a line or an arc
 * through the click, and the other lines and arcs are recreated unchanged. The swap runs as one
 * ReplaceElementCommand inside a BatchCommand passed to the application delegate, and then the
 * tool ends. Polyline, Edges and Edge must all be set first.
 */
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing
{
    public class CDBendPolylineEdgeTool : CDBendPolylineEdgeBaseTool
    {
        protected VisualPolyCurve _polyline;

        public VisualPolyCurve Polyline {
            get { return _polyline; }
            set { _polyline = value; }
        }

        public CDBendPolylineEdgeTool(VisualDrawingTool.ApplicationExecute appExec)
            : base(appExec)
        {
            _name = "Bend polyline edge";
            _type = CDTools.BendPolylineEdge;
        }

        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
            // Uses the snapped world position rather than the raw argument, so perpendicular-foot
            // snaps from the base tool reach the placement.
            HandleButtonDown(ActualMouseposWorld);
        }

        internal override void HandleButtonDown(Vect2 point)
        {
            // When placement is refused, nothing is built and the tool stays active for another
            // click.
            if (PrepareForPlacement(point))
            {
                VisualPolyCurve polycurv = mDrawing.Factory.GetVisualPolyCurve(_polyline.LayerId,
                       _polyline.DrawingPriority, null, Matrix3x3.Identity, _polyline.GraphicsResource);

                foreach (var edge in _edges)
                {
                    // The selected edge is found with ==, so Edge must be one of the objects held
                    // in Edges; otherwise every edge is copied unchanged.
                    if (edge == _edge)
                    {
                        // A click on the chord's line makes this edge a straight line between its
                        // vertices, even if it was an arc before.
                        if (_baseEdge.Line.ContainsPoint(point))
                        {
                            VisualLine showLine =
                                mDrawing.Factory.GetVisualLine(_polyline.LayerId, _polyline.DrawingPriority,
                                polycurv, Matrix3x3.Identity,
                                _polyline.GraphicsResource, _edge.GetStartVertex(), _edge.GetEndVertex());
                            showLine.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
                            polycurv.AddEndingCurve(showLine);
                        }
                        else
                        {
                            // Applies the same signed-distance rule as the feedback arc, so the
                            // placed arc matches the preview; for example, a click 4 units off the
                            // chord gives +4 or -4.
                            double sign = Vect2.IsLeft(edge.GetEndVertex() - edge.GetStartVertex(),
                                point - edge.GetStartVertex()) ? 1 : -1;
                            VisualSimpleArc showArc = mDrawing.Factory.GetVisualSimpleArc(_polyline.LayerId,
                                _polyline.DrawingPriority, polycurv, Matrix3x3.Identity,
                                _polyline.GraphicsResource, _edge.GetStartVertex(), _edge.GetEndVertex(),
                                sign * _baseEdge.Line.Distance(point));

                            showArc.AddHotSpot(new VisualHotSpot(showArc.GetMiddleVertex()));
                            polycurv.AddEndingCurve(showArc);
                        }
                    }
                    else if (edge is VisualLine)
                    {
                        VisualLine line = mDrawing.Factory.GetVisualLine(_polyline.LayerId, _polyline.DrawingPriority,
                            polycurv, Matrix3x3.Identity,
                            _polyline.GraphicsResource, edge.GetStartVertex(), edge.GetEndVertex());
                        line.AddHotSpot(new VisualHotSpot(new Vect2(.5, 0)));
                        polycurv.AddEndingCurve(line);
                    }
                    else
                    {
                        // Every unselected edge that is not a VisualLine is treated as a
                        // VisualSimpleArc, and this cast throws for any other curve type.
                        VisualSimpleArc tempVsArc = (VisualSimpleArc)edge;
                        // Rebuilt from its start, end, center and sweep direction, so the arc
                        // keeps exactly the same shape inside the new poly curve.
                        VisualSimpleArc addArc = mDrawing.Factory.GetVisualSimpleArc(_polyline.LayerId, _polyline.DrawingPriority,
                            polycurv, Matrix3x3.Identity,
                            _polyline.GraphicsResource, tempVsArc.GetStartVertex(), tempVsArc.GetEndVertex(), tempVsArc.GetCenter(), tempVsArc.IsPositiveSweep);
                        addArc.AddHotSpot(new VisualHotSpot(addArc.GetMiddleVertex()));
                        polycurv.AddEndingCurve(addArc);
                    }
                }


                // The old polyline is replaced by the rebuilt one in a single batched command, and
                // Terminate then ends the tool after this one click.
                ReplaceElementCommand cmd = new ReplaceElementCommand(_polyline, polycurv, mDrawing);
                mApplicationExecute.Invoke(new BatchCommand(new Command[] { cmd }));
                Terminate();
            }
        }
    }
}
