/*
 * Changes the angle of several handles of one orientation to the same value as a single batch of
 * ChangeAngleCommand children. The children are marked as not main so they skip redrawing, and
 * this batch redraws the angle pickers once after executing or undoing all of them.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.Math.Geometry;

namespace RenviRen.Structure.GridManager.Commands
{
    public class MultiChangeAngleCommand : GridPolygonGroupCommand
    {
        #region Constructor
        /// <summary>
        /// Lets callers list positions inline; it only forwards them to the enumerable constructor.
        /// </summary>
        public MultiChangeAngleCommand(RenviRenCurvedGpGroup gpGroup,
            Orientation handleOrientation, double newAngle,
            params double[] handlePositions)
            : this( gpGroup, handleOrientation, newAngle,(IEnumerable<double> )handlePositions)
        { }
        public MultiChangeAngleCommand(RenviRenCurvedGpGroup gpGroup,
            Orientation handleOrientation, double newAngle,
            IEnumerable<double> handlePositions)
            : base(gpGroup, false)
        {
            var commands = from pos in handlePositions
                           select new ChangeAngleCommand(gpGroup, handleOrientation, pos, newAngle) { IsMainCommand = false };

            Commands.AddRange(commands);
        }
        #endregion
        #region Overrides
        public override Command.Result Execute()
        {
            // The result of the base execution is not passed on; NoError is returned after the
            // redraw.
            base.Execute();
            _gpGroup.UpdateDrawingElements(GMEntities.AnglePicker);
            return Result.NoError;
        }

        public override void Unexecute()
        {
            base.Unexecute();
            _gpGroup.UpdateDrawingElements(GMEntities.AnglePicker);
        }
        #endregion
    }

}
