/*
 * Undoable command that removes the first curve of a poly curve: the constructor stores the curve
 * at index 0, Execute removes the starting curve and reports success or failure, and Unexecute
 * puts the stored curve back at the start.
 */
namespace VisualDrawing.Commands
{
    using System;
    using Welnevan.AppFwExt;
    using Welnevan.Commands;
    using VisualDrawing.Elements;

    #region RemoveStartingCurveCommand

    public class RemoveStartingCurveCommand : VisualDrawingCommand
    {
        internal const String Name = "Remove Starting Curve";
        private readonly VisualPolyCurve mPolyCurve;
        private readonly VisualCurve mCurve;

        #region Constructor/Destructor

        public RemoveStartingCurveCommand(VisualPolyCurve pPolyCurve)
        {
            Validator.Check(pPolyCurve, "pPolyCurve");
            this.mPolyCurve = pPolyCurve;
            // Taken at construction, so undo restores the curve that was first when the command
            // was built.
            this.mCurve = this.mPolyCurve[0];
        }

        #endregion

        #region Public interface

        public override Command.Result Execute()
        {
            base.Execute();

            if (!this.mPolyCurve.RemoveStartingCurve())
            {
                return this.Fail();
            }

            return this.Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();

            this.mPolyCurve.AddStartingCurve(this.mCurve);
        }

        public override String ToString() => Name;

        #endregion
    }

    #endregion
}
