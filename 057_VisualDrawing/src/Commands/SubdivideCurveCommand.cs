/*
 * Splits a curve at a point and replaces it in the drawing with the two resulting curves. The new
 * pieces are exposed through FirstPart and SecondPart. Undo removes both parts and re-adds the
 * original curve.
 */
using System.Collections.Generic;
using Welnevan.AppFwExt;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
	public class SubdivideCurveCommand : VisualDrawingCommand
	{
		internal const string Name = "Subdivide Curve";
		private readonly VisualCurve mOldCurve;
		private readonly Vect2 mPoint;
		private readonly VisualDrawingDatabase mDrawing;

		public VisualCurve FirstPart { get; private set; }
		public VisualCurve SecondPart { get; private set; }

		public SubdivideCurveCommand(VisualCurve pOldCurve, Vect2 pPoint, VisualDrawingDatabase pDrawing)
		{
			Validator.Check(pOldCurve, "pOldCurve");
			Validator.Check(pDrawing, "pDrawing");
			mOldCurve = pOldCurve;
			mPoint = pPoint;
			mDrawing = pDrawing;
		}
		public override Command.Result Execute()
		{
			base.Execute();
			// Subdivide must return at least two curves; only indices 0 and 1 are used. Because
			// every Execute subdivides again, a redo produces new part objects and replaces
			// FirstPart and SecondPart.
			List<VisualCurve> tCurves = mOldCurve.Subdivide(mPoint);
			FirstPart = tCurves[0];
			SecondPart = tCurves[1];
			mDrawing.RemoveElement(mOldCurve);
			mDrawing.AddElement(FirstPart);
			mDrawing.AddElement(SecondPart);
			return Success();
		}
		public override void Unexecute()
		{
			base.Unexecute();
			mDrawing.RemoveElement(FirstPart);
			mDrawing.RemoveElement(SecondPart);
			mDrawing.AddElement(mOldCurve);
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
