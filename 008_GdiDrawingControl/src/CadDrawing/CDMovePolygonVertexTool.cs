/*
 * Moves one vertex of a filled shape's main contour or of one of its holes, then swaps in a
 * rebuilt shape. A click is first snapped to the Shift constraint if Shift is held. The base
 * class's PrepareForPlacement then classifies it, and the tool ends, removes a hole, waits for
 * another click, or builds a new shape. In that new shape the edited contour's curves come from
 * GetCurve and every other contour is copied. IsMainContour and HoleIndex keep each other
 * consistent, so setting one selects the contour to edit.
 */
using System.Collections.Generic;
using GdiDrawingControl.CadDrawing;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Commands;
using Welnevan.Math.LinearAlgebra;
using GdiDrawingControl.CadDrawing.Commands;

namespace GdiDrawingControl.CadDrawing
{
    public class CDMovePolygonVertexTool : CDMovePolylineVertexBaseTool
    {
		protected VisualShape _polygon;
		protected bool _isMainContour;
		protected int _holeIndex;
		
		public VisualShape Polygon
		{
			get { return _polygon; }
			set { _polygon = value; }
		}

		public bool IsMainContour
		{
			get { return _isMainContour; }
			set { _isMainContour = value;
			// Choosing the main contour resets the hole index to -1, the value meaning no hole is
			// selected.
			if(_isMainContour)
			{
				_holeIndex = -1;
			}
			}
		}

		public int HoleIndex
		{
			get { return _holeIndex; }
			set { _holeIndex = value; 
			// Any non-negative hole index turns main-contour editing off; setting -1 leaves
			// IsMainContour unchanged.
			if(_holeIndex > -1)
			{
				_isMainContour = false;
			}
			}
		}

		public CDMovePolygonVertexTool(ApplicationExecute appExec)
			: base(appExec)
		{
			_name = "Move polygon vertex";
			_type = CDTools.MovePolygonVertex;
		}

		public override void OnLeftButtonDown(Vect2 pMousepos)
		{
			base.OnLeftButtonDown(pMousepos);

			Vect2 point = ActualMouseposWorld;

			if (GdiDrawingControl.ShiftKeyPressed)
			{
				point = CalculateConstrainedPoint(_shiftConstrainedOrigo, CalculateShiftConstrainLineDirection(), point);
			}

			HandleButtonDown(point);
		}

		internal override void HandleButtonDown(Vect2 point)
		{
			PrepareState state = PrepareForPlacement(point);

			switch (state)
			{
				case PrepareState.NothingToDo:
					Terminate();
					break;
				// Merging segments would leave a contour of three or fewer segments. A hole in
				// that case is removed entirely, while the main contour is left alone and the tool
				// stays active.
				case PrepareState.RemoveContour:
					if (!_isMainContour)
					{
						RemoveHoleCommand com = new RemoveHoleCommand(_polygon, HoleIndex);
						mApplicationExecute(new Welnevan.Commands.BatchCommand(com));
						Terminate();
					}
					break;
				// The move would make the contour touch or cross other geometry, so the tool stays
				// active for another click.
				case PrepareState.Error:
					break;
				default:
					// The new shape takes its layer, priority, transform and graphics resource
					// from the old one; only its contours are rebuilt.
					VisualShape newShape = mDrawing.Factory.GetVisualShape(_polygon.LayerId, _polygon.DrawingPriority, null, _polygon.Transform, _polygon.GraphicsResource);
					newShape.Filled = true;
					newShape.ShowContour = true;

					if (_isMainContour)
					{
						List<VisualCurve> newMainContour = new List<VisualCurve>();
						List<VisualCurve> oldMainContour = _polygon.GetMainContourInWorld();

						for (int i = 0; i < oldMainContour.Count; i++)
						{
							// GetCurve returns null for a segment merged away, so the new contour
							// can hold one curve fewer than the old.
							VisualCurve line = GetCurve(oldMainContour, i, point, state, newShape);

							if (line != null)
							{
								newMainContour.Add(line);
							}
						}

						newShape.SetMainContour(newMainContour);

						for (int i = 0; i < _polygon.HoleCount; i++)
						{
							// Holes are carried over unchanged when the main contour is edited.
							newShape.AddHole(_polygon.GetHole(i));
						}
					}
					else
					{
						newShape.SetMainContour(_polygon.GetMainContourInWorld());

						List<List<VisualCurve>> holes = _polygon.GetHoles();

						for (int i = 0; i < holes.Count; i++)
						{
							if (i != _holeIndex)
							{
								newShape.AddHole(holes[i]);
							}
							else
							{
								List<VisualCurve> holeLines = new List<VisualCurve>();

								for (int j = 0; j < holes[i].Count; j++)
								{
									VisualCurve line = GetCurve(holes[i], j, point, state, newShape);

									if (line != null)
									{
										holeLines.Add(line);
									}
								}

								newShape.AddHole(holeLines);
							}
						}
					}

					// Replacing the whole element in one batch command makes the vertex move a
					// single undoable step.
					ReplaceElementCommand com2 = new ReplaceElementCommand(_polygon, newShape, mDrawing);

					mApplicationExecute(new Welnevan.Commands.BatchCommand(com2));

					Terminate();
					break;
			}
		}
    }
}
