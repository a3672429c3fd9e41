/*
 * Undoable command that removes the last curve of a poly curve: the constructor stores that curve,
 * Execute removes it and reports success or failure, and Unexecute appends the stored curve again.
 */
namespace VisualDrawing.Commands
{
    using System;
    using Welnevan.AppFwExt;
    using Welnevan.Commands;
    using VisualDrawing.Elements;

    #region RemoveEndingCurveCommand

    public class RemoveEndingCurveCommand : VisualDrawingCommand
    {
        internal const String Name = "Remove Ending Curve";
        private readonly VisualPolyCurve mPolyCurve;
        private readonly VisualCurve mCurve;

        #region Constructor/Destructor

        public RemoveEndingCurveCommand(VisualPolyCurve pPolyCurve)
        {
            Validator.Check(pPolyCurve, "pPolyCurve");
            this.mPolyCurve = pPolyCurve;
            // The ending curve is taken when the command is built, and Unexecute puts back
            // exactly this stored curve.
            this.mCurve = this.mPolyCurve[this.mPolyCurve.CurveCount - 1];
        }

        #endregion

        #region Public interface

        public override Command.Result Execute()
        {
            base.Execute();

            // A false result from the poly curve becomes a failed command result instead of an
            // exception.
            if (!this.mPolyCurve.RemoveEndingCurve(true))
            {
                return this.Fail();
            }

            return this.Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();

            // The stored instance itself is appended, so undo restores the same curve object that
            // was removed.
            this.mPolyCurve.AddEndingCurve(this.mCurve);
        }

        public override String ToString() => Name;

        #endregion
    }

    #endregion
}
