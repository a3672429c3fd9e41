/*
 * Prepends a curve at the start of a poly curve as an undoable command. Undo removes whatever
 * curve is currently first rather than this particular curve, so it assumes nothing else has been
 * added at that end since.
 */
using Welnevan.AppFwExt;
using Welnevan.Commands;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
	public class AddStartingCurveCommand : VisualDrawingCommand
	{
		internal const string Name = "Add Starting Curve";
		private readonly VisualPolyCurve mPolyCurve;
		private readonly VisualCurve mCurve;

		public AddStartingCurveCommand(VisualCurve pCurve, VisualPolyCurve pPolyCurve)
		{
			Validator.Check(pCurve, "pCurve");
			Validator.Check(pPolyCurve, "pPolyCurve");
			mCurve = pCurve;
			mPolyCurve = pPolyCurve;
		}

		public override Command.Result Execute()
		{
			base.Execute();
			mPolyCurve.AddStartingCurve(mCurve);
			return Success();
		}

		public override void Unexecute()
		{
			base.Unexecute();
			mPolyCurve.RemoveStartingCurve();
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
