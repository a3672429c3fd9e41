/*
 * Undoable command that adds a hole, given as a list of curves, to a shape. Execute adds the hole
 * and Unexecute removes the same list again.
 */
using System.Collections.Generic;
using VisualDrawing;
using VisualDrawing.Elements;
using Welnevan.Commands;

namespace GdiDrawingControl.CadDrawing.Commands
{
    public class AddHoleToPolygonCommand : Command
    {
        readonly VisualShape _polygon;
        /// <summary>
        /// The same list instance is kept so that Unexecute passes RemoveHole exactly what AddHole
        /// received.
        /// </summary>
        readonly List<VisualCurve> _hole;

        public AddHoleToPolygonCommand(VisualShape polygon, List<VisualCurve> hole)
        {
            this._polygon = polygon;
            this._hole = hole;
        }
        public override Result Execute()
        {
            base.Execute();
            _polygon.AddHole(_hole);
            return Success();
        }
        public override void Unexecute()
        {
            base.Unexecute();
            _polygon.RemoveHole(_hole);
        }
    }
}
