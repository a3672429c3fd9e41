/*
 * Shared logic for tools that drag the vertex joining two consecutive curves of a polyline or
 * contour. Callers set Lines and two indices, with -1 meaning no curve on that side: PrevLineIndex
 * for the curve ending at the vertex and NextLineIndex for the one starting there. OnActivate
 * resolves both indices to curves. While the mouse moves, DrawFeedback previews the two reshaped
 * curves, and holding Shift snaps the point onto a line through a fixed origin. On a click, a
 * subclass calls PrepareForPlacement to classify the drop point, then calls GetCurve for each
 * index to build the new curve list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Commands;
using GdiDrawingControl;
using VisualDrawing.Elements;
using VisualDrawing;
using VisualDrawing.Commands;
using Welnevan.Math.Geometry;
using System.Windows.Forms;
using Welnevan.Math;

namespace GdiDrawingControl.CadDrawing
{
	public abstract class CDMovePolylineVertexBaseTool : CDConstraintTool
	{
		/// <summary>
		/// Outcome of a proposed drop point; subclasses switch on it to decide whether and how to
		/// rebuild the element.
		/// </summary>
		public enum PrepareState
		{
			NothingToDo,
			Error,
			Finished,
			RemovePrevSegment,
			RemoveNextSegment,
			RemoveContour
		}

		protected VisualCurve _prevLine;
		protected VisualCurve _nextLine;
		protected int _prevLineIndex;
		protected int _nextLineIndex;
		/// <summary>
		/// Curves of the contour being edited, in order; PrevLineIndex and NextLineIndex index into
		/// this list.
		/// </summary>
		protected List<VisualCurve> _lines;
		/// <summary>
		/// Extra curves that the moved segments must not touch or cross, tested alongside the
		/// edited contour.
		/// </summary>
		protected List<VisualCurve> _additionalLines = new List<VisualCurve>();
		protected bool _allowIntersection;
		protected bool _allowClosed = true;
		protected bool _allowTwoPoints;
		/// <summary>
		/// Set on the first Shift key-down and cleared on key-up, so the snapping origin stays
		/// fixed while Shift is held.
		/// </summary>
		protected bool _shiftConstrainedOrigoCalculated;
		protected Vect2 _shiftConstrainedOrigo;

		#region Properties
		public bool AllowIntersection
		{
			get { return _allowIntersection; }
			set { _allowIntersection = value; }
		}

		public int PrevLineIndex
		{
			get { return _prevLineIndex; }
			set { _prevLineIndex = value; }
		}

		public int NextLineIndex
		{
			get { return _nextLineIndex; }
			set { _nextLineIndex = value; }
		}

		public List<VisualCurve> Lines
		{
			get { return _lines; }
			set { _lines = value; }
		}

		public List<VisualCurve> AdditionalLines
		{
			get { return _additionalLines; }
			set { _additionalLines = value; }
		}
		#endregion

		protected CDMovePolylineVertexBaseTool(ApplicationExecute appExec)
			: base(appExec)
		{
		}

		internal override void OnActivate()
		{
			base.OnActivate();

			// -1 marks an open end: the vertex is the first or last point of an open polyline and
			// has no curve on that side.
			_prevLine = _prevLineIndex == -1 ? null : _lines[_prevLineIndex];
			_nextLine = _nextLineIndex == -1 ? null : _lines[_nextLineIndex];
		}

		public override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.KeyCode == Keys.Escape)
			{
				Terminate();
			}

			if (e.KeyCode == Keys.ShiftKey)
			{
				// Holding Shift repeats key-down events; this guard keeps the origin chosen at the
				// first press.
				if (!_shiftConstrainedOrigoCalculated)
				{
					_shiftConstrainedOrigo = CalculateShiftConstrainOrigo();
					_shiftConstrainedOrigoCalculated = true;
				}
			}
		}

		public override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			if (e.KeyCode == Keys.ShiftKey)
			{
				_shiftConstrainedOrigoCalculated = false;
			}
		}

		public override void DrawFeedback()
		{
			base.DrawFeedback();

			Vect2 point = ActualMouseposWorld;

			if (GdiDrawingControl.ShiftKeyPressed)
			{
				// The snapped point replaces the cursor, and a dotted line shows how far it lies
				// from the real cursor position.
				point = CalculateConstrainedPoint(_shiftConstrainedOrigo, CalculateShiftConstrainLineDirection(), point);

				if (_drawConstraintFeedbackLine && !ApproximateComparer.LargeTolerance.Equals(ref point, ActualMouseposWorld))
				{
					mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackDottedRsc, ActualMouseposWorld, point).Draw(mControl.Device);
				}
			}

			// A strong line links _firstPoint to the candidate point unless the two coincide.
			if (!ApproximateComparer.LargeTolerance.Equals(ref _firstPoint, ref point))
			{
				mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackStrongRsc, _firstPoint, point).Draw(mControl.Device);
			}

			if (_prevLine != null)
			{
				// Each neighbouring curve is previewed from its fixed far end to the candidate
				// point, an arc keeping its Height; a zero-length preview is skipped.
				if (!ApproximateComparer.LargeTolerance.Equals(ref point, _prevLine.GetStartVertex()))
				{
					if (_prevLine is VisualLine)
					{
						mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackLightRsc, _prevLine.GetStartVertex(), point).Draw(mControl.Device);
					}
					else
					{
						mDrawing.Factory.GetVisualSimpleArc(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackLightRsc, _prevLine.GetStartVertex(), point, (_prevLine as VisualSimpleArc).Height).Draw(mControl.Device);
					}
				}
			}

			if (_nextLine != null)
			{
				if (!ApproximateComparer.LargeTolerance.Equals(ref point, _nextLine.GetEndVertex()))
				{
					if (_nextLine is VisualLine)
					{
						mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackLightRsc, point, _nextLine.GetEndVertex()).Draw(mControl.Device);
					}
					else
					{
						mDrawing.Factory.GetVisualSimpleArc(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackLightRsc, point, _nextLine.GetEndVertex(), (_nextLine as VisualSimpleArc).Height).Draw(mControl.Device);
					}
				}
			}
		}

		/// <summary>
		/// Picks the point nearest the cursor among the previous curve's start, _firstPoint and the
		/// next curve's end. A missing neighbour gets distance MaxValue, so it never wins, and
		/// near-ties go to the earlier candidate in that order.
		/// </summary>
		private Vect2 CalculateShiftConstrainOrigo()
		{
			double firstToMouseDistance = Vect2.Distance(_firstPoint, ActualMouseposWorld);
			double prevToMouseDistance = double.MaxValue;
			double nextToMouseDistance = double.MaxValue;

			if (_prevLine != null)
			{
				prevToMouseDistance = Vect2.Distance(_prevLine.GetStartVertex(), ActualMouseposWorld);
			}

			if (_nextLine != null)
			{
				nextToMouseDistance = Vect2.Distance(_nextLine.GetEndVertex(), ActualMouseposWorld);
			}

			double min = Math.Min(Math.Min(prevToMouseDistance, firstToMouseDistance), nextToMouseDistance);

			if (ApproximateComparer.Default.Equals(min, prevToMouseDistance))
			{
				return _prevLine.GetStartVertex();
			}
			else if (ApproximateComparer.Default.Equals(min, firstToMouseDistance))
			{
				return _firstPoint;
			}
			else
			{
				return _nextLine.GetEndVertex();
			}
		}

		/// <summary>
		/// Returns the direction of whichever neighbouring curve's base line lies nearer the
		/// cursor; a tie or a missing previous curve selects the next curve.
		/// </summary>
		protected Vect2 CalculateShiftConstrainLineDirection()
		{
			double prevToMouseDistance = double.MaxValue;
			double nextToMouseDistance = double.MaxValue;

			if (_prevLine != null)
			{
				prevToMouseDistance = _prevLine.BaseSegment.Line.Distance(ActualMouseposWorld);
			}

			if (_nextLine != null)
			{
				nextToMouseDistance = _nextLine.BaseSegment.Line.Distance(ActualMouseposWorld);
			}

			return prevToMouseDistance < nextToMouseDistance ? _prevLine.BaseSegment.DirectionVector : _nextLine.BaseSegment.DirectionVector;
		}

		protected PrepareState PrepareForPlacement(Vect2 point)
		{
			// Dropping on the vertex's current position, the previous curve's end or the next
			// curve's start, changes nothing.
			if (_prevLine != null && ApproximateComparer.Default.Equals(ref point, _prevLine.GetEndVertex()) ||
				_nextLine != null && ApproximateComparer.Default.Equals(ref point, _nextLine.GetStartVertex()))
			{
				return PrepareState.NothingToDo;
			}

			// Dropping onto the previous vertex merges two segments into one. With four or more
			// curves the merge is allowed. With three it is allowed only for two-point polylines;
			// otherwise the contour would collapse, so RemoveContour is returned.
			if (_prevLine != null && ApproximateComparer.Default.Equals(ref point, _prevLine.GetStartVertex()))
			{
				if (_lines.Count > 3)
				{
					return PrepareState.RemovePrevSegment;
				}
				else if(_allowTwoPoints && _lines.Count == 3)
				{
					return PrepareState.RemovePrevSegment;
				}
				else
				{
					return PrepareState.RemoveContour;
				}
			}
			else if (_nextLine != null && ApproximateComparer.Default.Equals(ref point, _nextLine.GetEndVertex()))
			{
				if (_lines.Count > 3)
				{
					return PrepareState.RemoveNextSegment;
				}
				else if (_allowTwoPoints && _lines.Count == 3)
				{
					return PrepareState.RemoveNextSegment;
				}
				else
				{
					return PrepareState.RemoveContour;
				}
			}
			else
			{
				// Any other point is accepted unless intersections are forbidden and the moved
				// segments would touch or cross existing geometry.
				if (!_allowIntersection && CausesIntersection(point))
				{
					return PrepareState.Error;
				}
				else
				{
					return PrepareState.Finished;
				}
			}
		}

		/// <summary>
		/// Reports whether moving the vertex to point creates forbidden geometry. At an open end,
		/// landing exactly on the polyline's other end is rejected only when closing is disallowed,
		/// and is otherwise accepted without further tests. Elsewhere, the two new segments run
		/// from each fixed far end to the point, and only straight curves are tested against them.
		/// </summary>
		protected bool CausesIntersection(Vect2 point)
		{
			if (_prevLine == null && ApproximateComparer.Default.Equals(ref point, _lines[_lines.Count - 1].GetEndVertex()))
			{
				if (!_allowClosed)
				{
					//close would be created
					return true;
				}
			}
			else if (_nextLine == null && ApproximateComparer.Default.Equals(ref point, _lines[0].GetStartVertex()))
			{
				if (!_allowClosed)
				{
					//close would be created
					return true;
				}
			}
			else
			{
				// A point lying on any other straight segment of the contour, or on an additional
				// line, is rejected outright.
				if (_lines.OfType<VisualLine>().Where(line => line != _prevLine && line != _nextLine).Any(line => line.Segment.ContainsPoint(point)))
				{
					return true;
				}

				if (_additionalLines.OfType<VisualLine>().Any(edge => edge.Segment.ContainsPoint(point)))
				{
					return true;
				}

				LineSegment2 prevBaseSegment = _prevLine == null ? null : new LineSegment2(_prevLine.GetStartVertex(), point);
				LineSegment2 nextBaseSegment = _nextLine == null ? null : new LineSegment2(_nextLine.GetEndVertex(), point);

				foreach (VisualCurve curve in _lines)
				{
					if (curve is VisualLine)
					{
						VisualLine line = curve as VisualLine;

						if (line != _prevLine && line != _nextLine)
						{
							// The segment ending where the previous curve starts meets the new
							// segment at that shared vertex, so it is skipped rather than reported
							// as a crossing.
							if (prevBaseSegment != null && !ApproximateComparer.Default.Equals(line.EndVertex, _prevLine.GetStartVertex()))
							{
								if (IntersectionUtil.Intersect(prevBaseSegment, line.Segment).IntersectionType != IntersectionType.NoIntersection)
								{
									return true;
								}
							}

							// Likewise the segment starting where the next curve ends is skipped
							// when testing the new next segment.
							if (nextBaseSegment != null && !ApproximateComparer.Default.Equals(line.StartVertex, _nextLine.GetEndVertex()))
							{
								if (IntersectionUtil.Intersect(nextBaseSegment, line.Segment).IntersectionType != IntersectionType.NoIntersection)
								{
									return true;
								}
							}
						}
					}
				}

				// Additional lines get no shared-vertex exemption, so any contact with them
				// counts.
				foreach (VisualCurve curve in _additionalLines)
				{
					if (curve is VisualLine)
					{
						VisualLine line = curve as VisualLine;
						if (prevBaseSegment != null)
						{
							if (IntersectionUtil.Intersect(prevBaseSegment, line.Segment).IntersectionType != IntersectionType.NoIntersection)
							{
								return true;
							}
						}

						if (nextBaseSegment != null)
						{
							if (IntersectionUtil.Intersect(nextBaseSegment, line.Segment).IntersectionType != IntersectionType.NoIntersection)
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Builds the replacement for curve i under parent, or returns null when that curve
		/// disappears. Example with five curves, prev index 2, next index 3 and RemovePrevSegment:
		/// curve 2 is dropped, and curve 3 is rebuilt from curve 2's start to its own end.
		/// </summary>
		protected VisualCurve GetCurve(List<VisualCurve> curves, int i, Vect2 point, PrepareState prepareState, VisualDrawingElement parent)
		{
			if (i == _prevLineIndex && prepareState == PrepareState.RemovePrevSegment)
			{
				return null;
			}
			else if (i == _nextLineIndex && prepareState == PrepareState.RemoveNextSegment)
			{
				return null;
			}
			else if (i == _nextLineIndex && prepareState == PrepareState.RemovePrevSegment)
			{
				// The modulo wraps index 0 to the last curve, which matters for closed contours.
				return GetCurve(curves[i], curves[(curves.Count + i - 1) % curves.Count].GetStartVertex(), curves[i].GetEndVertex(), parent);
			}
			else if (i == _prevLineIndex && prepareState == PrepareState.RemoveNextSegment)
			{
				return GetCurve(curves[i], curves[i].GetStartVertex(), curves[(i + 1) % curves.Count].GetEndVertex(), parent);
			}
			else if (i == _prevLineIndex)
			{
				return GetCurve(curves[i], curves[i].GetStartVertex(), point, parent);
			}
			else if (i == _nextLineIndex)
			{
				return GetCurve(curves[i], point, curves[i].GetEndVertex(), parent);
			}
			else
			{
				// Curves away from the vertex are copied as fresh elements under the new parent,
				// an arc keeping its center and sweep direction.
				if (curves[i] is VisualLine)
				{
					VisualLine line = mDrawing.Factory.GetVisualLine(curves[i].LayerId, curves[i].DrawingPriority, parent,
						Matrix3x3.Identity, curves[i].GraphicsResource, curves[i].GetStartVertex(), curves[i].GetEndVertex());

					line.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
					return line;
				}
				VisualSimpleArc arc = curves[i] as VisualSimpleArc;
				VisualSimpleArc newArc = mDrawing.Factory.GetVisualSimpleArc(arc.LayerId, arc.DrawingPriority, parent,
					Matrix3x3.Identity, arc.GraphicsResource, arc.GetStartVertex(), arc.GetEndVertex(), arc.GetCenter(), arc.IsPositiveSweep);

				newArc.AddHotSpot(new VisualHotSpot(newArc.GetMiddleVertex()));
				return newArc;
			}
		}

		/// <summary>
		/// Rebuilds a line, or treats any other curve as a simple arc, between new end points; the
		/// arc keeps the original Height value.
		/// </summary>
		private VisualCurve GetCurve(VisualCurve curve, Vect2 point1, Vect2 point2, VisualDrawingElement parent)
		{
			if (curve is VisualLine)
			{
				VisualLine line = mDrawing.Factory.GetVisualLine(curve.LayerId, curve.DrawingPriority, parent, Matrix3x3.Identity, curve.GraphicsResource, point1, point2);
				line.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
				return line;
			}

			VisualSimpleArc simpleArc = mDrawing.Factory.GetVisualSimpleArc(curve.LayerId, curve.DrawingPriority, parent, Matrix3x3.Identity, curve.GraphicsResource, point1, point2,
				(curve as VisualSimpleArc).Height);

			simpleArc.AddHotSpot(new VisualHotSpot(simpleArc.GetMiddleVertex()));
			return simpleArc;
		}
	}
}
