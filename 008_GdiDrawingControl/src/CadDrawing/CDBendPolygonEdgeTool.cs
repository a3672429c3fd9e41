/*
 * Bends one edge of a filled shape's contour into an arc, or straightens it again, and swaps the
 * whole shape for a rebuilt copy. The inherited `_edges`, `_edge`, `_baseEdge` and
 * `PrepareForPlacement` supply the contour being edited and the chosen edge. `IsMainContour` and
 * `HoleIndex` choose which contour of the rebuilt shape receives the modified edges from
 * `GetModifiedCurve`; the other contours are copied unchanged. The change goes through one
 * `ReplaceElementCommand`, after which the tool ends.
 */
using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing
{
	public class CDBendPolygonEdgeTool : CDBendPolylineEdgeBaseTool
	{
		protected VisualShape _polygon;
		protected bool _isMainContour;
		protected int _holeIndex;

		public VisualShape Polygon { get { return _polygon; } set { _polygon = value; } }
		/// <summary>
		/// The two setters keep each other consistent. Setting `IsMainContour` to true sets
		/// `_holeIndex` to -1, and any `HoleIndex` of 0 or more clears the main flag. Setting
		/// `IsMainContour` to false, or `HoleIndex` to -1, leaves the other value as it was.
		/// </summary>
		public bool IsMainContour { get { return _isMainContour; } set { _isMainContour = value; if (_isMainContour) _holeIndex = -1; } }
		public int HoleIndex { get { return _holeIndex; } set { _holeIndex = value; if (_holeIndex > -1) _isMainContour = false; } }

		public CDBendPolygonEdgeTool(VisualDrawingTool.ApplicationExecute appExec) : base(appExec)
		{
			_name = "Bend polygon edge";
			_type = CDTools.BendPolygonEdge;
		}

		public override void OnLeftButtonDown(Vect2 pMousepos)
		{
			base.OnLeftButtonDown(pMousepos);
			this.HandleButtonDown(ActualMouseposWorld);
		}

		internal override void HandleButtonDown(Vect2 point)
		{
			// Nothing happens unless `PrepareForPlacement` accepts the point.
			if (this.PrepareForPlacement(point))
			{
				// The new shape takes layer, priority and graphics resource from the old one, but
				// is always filled with its contour shown.
				var newPoly = mDrawing.Factory.GetVisualShape(_polygon.LayerId, _polygon.DrawingPriority, null, Matrix3x3.Identity, _polygon.GraphicsResource);
				newPoly.Filled = true;
				newPoly.ShowContour = true;
				var mod = this.GetModifiedCurve(point, newPoly);
				ReplaceElementCommand replaceCmd;
				if (_isMainContour)
				{
					newPoly.SetMainContour(mod);
					// Holes are copied by index from the old shape.
					for (int i = 0; i < _polygon.HoleCount; i++)
					{
						newPoly.AddHole(_polygon.GetHole(i));
					}
				}
				else
				{
					// The main contour is copied in world coordinates, and only the hole at
					// `_holeIndex` is replaced by the rebuilt curve list.
					newPoly.SetMainContour(_polygon.GetMainContourInWorld());
					var holes = _polygon.GetHoles();
					for (int i = 0; i < holes.Count; i++)
					{
						newPoly.AddHole(i != _holeIndex ? holes[i] : mod);
					}
				}

				replaceCmd = new ReplaceElementCommand(_polygon, newPoly, mDrawing);

				mApplicationExecute(new BatchCommand(replaceCmd));

				this.Terminate();
			} /* if */
		}

		private List<VisualCurve> GetModifiedCurve(Vect2 point, VisualShape polygon)
		{
			var list = new List<VisualCurve>();
			// Every edge is recreated in its original order with the new shape as parent.
			foreach (var segment in _edges)
			{
				if (segment == _edge)
				{
					// A click on the base edge's line gives a straight line again instead of an
					// arc.
					if (_baseEdge.Line.ContainsPoint(point))
					{
						var line = mDrawing.Factory.GetVisualLine(_polygon.LayerId, _polygon.DrawingPriority, polygon, Matrix3x3.Identity, _polygon.GraphicsResource, _edge.GetStartVertex(), _edge.GetEndVertex());
						line.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
						list.Add(line);
					}
					else
					{
						// The signed distance from the click to the edge's line is passed to the
						// arc factory. It is positive when the click lies left of the start-to-end
						// direction, negative otherwise.
						var sign = Vect2.IsLeft(segment.GetEndVertex() - segment.GetStartVertex(), point - segment.GetStartVertex()) ? 1 : -1;
						var arc = mDrawing.Factory.GetVisualSimpleArc(_polygon.LayerId, _polygon.DrawingPriority, polygon, Matrix3x3.Identity, _polygon.GraphicsResource, _edge.GetStartVertex(), _edge.GetEndVertex(), sign * _baseEdge.Line.Distance(point));
						arc.AddHotSpot(new VisualHotSpot(arc.GetMiddleVertex()));
						list.Add(arc);
					}
				}
				else if (segment is VisualLine)
				{
					var line = mDrawing.Factory.GetVisualLine(_polygon.LayerId, _polygon.DrawingPriority, polygon, Matrix3x3.Identity, _polygon.GraphicsResource, segment.GetStartVertex(), segment.GetEndVertex());
					line.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
					list.Add(line);
				}
				else
				{
					// Any edge that is neither the chosen edge nor a `VisualLine` is read as a
					// `VisualSimpleArc` and copied with its center and sweep direction.
					var arc = segment as VisualSimpleArc;
					var newArc = mDrawing.Factory.GetVisualSimpleArc(_polygon.LayerId, _polygon.DrawingPriority, polygon, Matrix3x3.Identity, _polygon.GraphicsResource, arc.GetStartVertex(), arc.GetEndVertex(), arc.GetCenter(), arc.IsPositiveSweep);
					newArc.AddHotSpot(new VisualHotSpot(newArc.GetMiddleVertex()));
					list.Add(newArc);
				}
			}
			return list;
		}
	}
}
