/*
 * Abstract base for tools that place a point at a signed offset from `BaseSegment`, measured along
 * the perpendicular through the segment's center. A right click opens a `DistanceDialog` seeded
 * with the current distance, and the confirmed point is passed to `HandleButtonDown`.
 */
using System;
using System.Windows.Forms;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using VisualDrawing;
using VisualDrawing.Elements;
using Welnevan.Commands;
using VisualDrawing.Commands;

namespace GdiDrawingControl.CadDrawing
{
	public abstract class CDBendingTool : CadDrawingTool
	{
		public abstract LineSegment2 BaseSegment { get; }

		protected CDBendingTool(VisualDrawingTool.ApplicationExecute appExec)
			: base(appExec)
		{ }

		protected override void HandleRightButtonDown(Vect2 point)
		{
			var dlg = new DistanceDialog(BaseSegment, GetDistance(point));
			dlg.Location = GetLocation(mControl.LastMouseposCtrl, dlg);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				this.HandleButtonDown(dlg.Point);
			}
		}

		internal double GetDistance(Vect2 point)
		{
			// The distance is signed: it is positive when the point lies to the left of the
			// direction from Start to End.
			var sign = Vect2.IsLeft(BaseSegment.End - BaseSegment.Start, point - BaseSegment.Start) ? 1 : -1;
			return sign*BaseSegment.Line.Distance(point);
		}

		protected override Vect2 CalculateActualPoint()
		{
			// For a segment from (0,0) to (4,0) with Angle 0 and the mouse at (1,3) on its left,
			// the distance is 3. The result is (2,0) + 3·(0,1) = (2,3).
			return BaseSegment.Center + GetDistance(ActualMouseposWorld) * new Vect2(Math.Cos(BaseSegment.Angle + Math.PI / 2), Math.Sin(BaseSegment.Angle + Math.PI / 2));
		}
	}
}
