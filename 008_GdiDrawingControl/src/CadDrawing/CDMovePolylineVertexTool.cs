/*
 * Moves a vertex of an open or closed polyline, with closing, self-intersection and two-point
 * results allowed or not as set at construction. A click is snapped to the Shift constraint if
 * Shift is held, then classified by the base class. On success the old curves are passed one by
 * one through GetCurve and appended to a new polyline, which replaces the old element in one batch
 * command.
 */
using System.Collections.Generic;
using VisualDrawing;
using GdiDrawingControl.CadDrawing;
using VisualDrawing.Elements;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Commands;
using Welnevan.Commands;
using Welnevan.Math.Geometry;
using System.Windows.Forms;
using Welnevan.Math;
using VisualDrawing.Graphics;

namespace GdiDrawingControl.CadDrawing
{
	public class CDMovePolylineVertexTool : CDMovePolylineVertexBaseTool
	{
		protected VisualPolyCurve _polyline;

		#region Properties
		public VisualPolyCurve Polyline
		{
			get { return _polyline; }
			set { _polyline = value; }
		}

		public bool AllowTwoPoints
		{
			get { return _allowTwoPoints; }
			set { _allowTwoPoints = value; }
		}

		public bool AllowClosed
		{
			get { return _allowClosed; }
			set { _allowClosed = value; }
		}
		#endregion

		public CDMovePolylineVertexTool(ApplicationExecute appExec, bool allowClosed, bool allowIntersection, bool allowTwoPoints)
			: base(appExec)
		{
			_name = "Move polyline vertex";
			_type = CDTools.MovePolylineVertex;
			_allowClosed = allowClosed;
			_allowIntersection = allowIntersection;
			_allowTwoPoints = allowTwoPoints;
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
				case PrepareState.Error:
				// A drop that would collapse the polyline is ignored like an intersecting drop,
				// leaving the tool active for another click.
				case PrepareState.RemoveContour:			
					break;
				default:
					VisualPolyCurve newPoly = mDrawing.Factory.GetVisualPolyCurve(_polyline.LayerId, _polyline.DrawingPriority, null,
						Matrix3x3.Identity, _polyline.GraphicsResource);


					// The curves are gathered into a list first because GetCurve reads the
					// neighbours of i, including wrap-around ones.
					List<VisualCurve> oldLines = new List<VisualCurve>();

					for (int i = 0; i < _polyline.CurveCount; i++)
					{
						oldLines.Add(_polyline[i]);
					}

					for (int i = 0; i < _polyline.CurveCount; i++)
					{
						VisualCurve line = GetCurve(oldLines, i, point, state, newPoly);

						if (line != null)
						{
							// Null results are skipped, so merging segments shortens the polyline
							// by one curve.
							newPoly.AddEndingCurve(line);
						}
					}

					ReplaceElementCommand com = new ReplaceElementCommand(_polyline, newPoly, mDrawing);

					mApplicationExecute(new Welnevan.Commands.BatchCommand(com));

					Terminate();
					break;
			}
		}
	}
}
