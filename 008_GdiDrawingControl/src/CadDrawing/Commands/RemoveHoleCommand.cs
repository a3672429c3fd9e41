using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing.Commands
{
    public class RemoveHoleCommand : Command
    {
        private readonly VisualShape _polygon;
        private readonly int _holeIndex;
        private List<VisualCurve> _hole = null;

        /// <summary>
        /// Construct a command to remove a hole from a polygon/shape
        /// </summary>
        /// <param name="polygon">Polygon to remove hole from</param>
        /// <param name="holeIndex">Index of the hole that is to be removed</param>
        public RemoveHoleCommand(VisualShape polygon, int holeIndex)
        {
            _polygon = polygon;
            _holeIndex = holeIndex;
        }

        public override Result Execute()
        {
            base.Execute();

            // The first run asks the shape to remove by index and keeps the returned curves; a
            // redo removes those same curves, so the index is used only once.
            if (_hole == null)
                _hole = _polygon.RemoveHole(_holeIndex);
            else
                _polygon.RemoveHole(_hole);

            return Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();
            // Adds back the curves taken out on execute; unexecute has to follow an execute, or
            // _hole is still null.
            _polygon.AddHole(_hole);
        }
    }
}
