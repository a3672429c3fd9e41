/*
 * Sets the angle of one curved net component handle as an undoable command and keeps the group's
 * record of which handle orientation may have its angles changed. The handle is looked up by
 * orientation and position on each call instead of being kept as a reference. The old angle and
 * the old orientation record are captured in the constructor, so the command must be created
 * before the angle changes. When it runs on its own it also redraws the group's angle pickers; as
 * a child of a batch it leaves redrawing to the batch.
 */
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;
using RenviRen.Common.Exceptions;
using RenviRen.Structure.GridManager.GridObjects;


namespace RenviRen.Structure.GridManager.Commands
{
    /// <summary>
    /// Change Angle command of the gridpolygongroup
    /// </summary>
    public class ChangeAngleCommand : GridPolygonGroupCommand
    {
        #region Private Members
        private readonly double mOldAngle;
        private readonly double mNewAngle;
        private readonly Orientation mHandleOrientation;
        private readonly double mHandlePosition;
        private readonly Orientation? mAngleChangeableNetComponentHandlesBefore;
        /// <summary>
        /// True by default. MultiChangeAngleCommand sets it to false so its children skip redrawing
        /// and the batch redraws once.
        /// </summary>
        internal bool IsMainCommand { get; set; }
        #endregion
        #region Properties
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for Change Angle Command
        /// </summary>
        /// <param name="gpGroup">The GroupPolygon Group</param>
        /// <param name="pHandleOrientation">The Orientation</param>
        /// <param name="pHandlePosition">The Position</param>
        /// <param name="pNewAngle">The New Angle</param>
        public ChangeAngleCommand(RenviRenCurvedGpGroup gpGroup, Orientation pHandleOrientation, double pHandlePosition, double pNewAngle) : base(gpGroup, false)
        {
            // nimm Koordinate des Griffs als Identifikationsnummer
            mHandlePosition = pHandlePosition;
            mHandleOrientation = pHandleOrientation;
            var handle = (RenviRenCurvedNetComponentHandle) _gpGroup.GetHandle(mHandleOrientation, mHandlePosition);
            mOldAngle = handle.Angle;
            mNewAngle = pNewAngle;
            mAngleChangeableNetComponentHandlesBefore = GpGroup.AngleChangeableNetComponentHandles;
            IsMainCommand = true;

        }

        private RenviRenCurvedGpGroup GpGroup
        {
            get { return ((RenviRenCurvedGpGroup) _gpGroup); }
        }

        #endregion

        #region Methods

        public override Command.Result Execute()
        {
            var handle = (RenviRenCurvedNetComponentHandle) _gpGroup.GetHandle(mHandleOrientation, mHandlePosition);
            handle.Angle = mNewAngle;
            // If the group reports all angles for this orientation as 180 degrees after the
            // change, no orientation is recorded as changeable; otherwise this handle's
            // orientation becomes the changeable one. Example: setting the only bent angle back to
            // 180 degrees clears the record to null.
            if (GpGroup.AllAngles180For(handle.Orientation))
            {
                GpGroup.AngleChangeableNetComponentHandles = null;
            }
            else
            {
                GpGroup.AngleChangeableNetComponentHandles = handle.Orientation;
                    // Für den Fall dass die erste Angle geändert wird. Define which handles can be moved
            }
            UpdateAnglePickerDrawings();
            return base.Execute();
        }

        public override void Unexecute()
        {
            // Base work is undone first, then the handle's angle and the group's orientation
            // record are put back to the values read in the constructor.
            base.Unexecute();
            var handle = (RenviRenCurvedNetComponentHandle) _gpGroup.GetHandle(mHandleOrientation, mHandlePosition);
            handle.Angle = mOldAngle;
            GpGroup.AngleChangeableNetComponentHandles = mAngleChangeableNetComponentHandlesBefore;
            UpdateAnglePickerDrawings();
        }


        private void UpdateAnglePickerDrawings()
        {
            if (IsMainCommand)
            {
                _gpGroup.UpdateDrawingElements(GMEntities.AnglePicker);
            }
        }
        #endregion
    }
}
