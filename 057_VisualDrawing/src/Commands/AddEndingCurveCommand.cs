/*
 * Appends a curve at the end of a poly curve as an undoable command. Undo removes the poly curve's
 * ending curve rather than looking up this particular curve, so it assumes nothing else has been
 * added at that end since.
 */
using Welnevan.AppFwExt;
using Welnevan.Commands;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
	public class AddEndingCurveCommand : VisualDrawingCommand
	{
		internal const string Name = "Add Ending Curve";
		private readonly VisualPolyCurve mPolyCurve;
		private readonly VisualCurve mCurve;

		public AddEndingCurveCommand(VisualCurve pCurve, VisualPolyCurve pPolyCurve)
		{
			Validator.Check(pCurve, "pCurve");
			Validator.Check(pPolyCurve, "pPolyCurve");
			mCurve = pCurve;
			mPolyCurve = pPolyCurve;
		}

		public override Command.Result Execute()
		{
			base.Execute();
			mPolyCurve.AddEndingCurve(mCurve);
			return Success();
		}

		public override void Unexecute()
		{
			base.Unexecute();
			mPolyCurve.RemoveEndingCurve(true);
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
