/*
 * Undoable swap of a curve for its bent replacement in the drawing database. The old curve's
 * selection state carries over to the new curve, and undo carries it back.
 */
using VisualDrawing;
using VisualDrawing.Elements;
using Welnevan.Commands;

namespace GdiDrawingControl.CadDrawing.Commands
{
    public class BendSegmentCommand : Command
    {
        readonly VisualDrawingDatabase _drawing;
        readonly VisualCurve _oldCurve;
        readonly VisualCurve _newCurve;
        /// <summary>
        /// Captured in the constructor, before any Execute, so both directions reapply the
        /// selection state the old curve had when the command was made.
        /// </summary>
        readonly bool _oldCurveSelected;

        public BendSegmentCommand(VisualCurve oldCurve, VisualCurve newCurve, VisualDrawingDatabase drawing)
        {
            this._oldCurve = oldCurve;
            this._newCurve = newCurve;
            this._oldCurveSelected = _oldCurve.IsSelected;
            this._drawing = drawing;
        }

        public override Result Execute()
        {
            base.Execute();

            _drawing.RemoveElement(_oldCurve);
            _drawing.AddElement(_newCurve);
            _drawing.SelectElement(_newCurve, _oldCurveSelected);

            return Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();

            _drawing.RemoveElement(_newCurve);
            _drawing.AddElement(_oldCurve);
            _drawing.SelectElement(_oldCurve, _oldCurveSelected);
        }
    }
}
