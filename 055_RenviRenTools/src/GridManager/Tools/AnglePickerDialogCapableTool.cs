/*
 * Grid manager tool that lets the user type an angle for an angle picker and applies it as an
 * undoable-style command on the curved grid group. Angles are shown in degrees, and vertical
 * handles are shown as 360 minus their angle, with the reverse mapping applied to the input. When
 * the clicked picker is part of the selection, every visible selected picker of the same
 * orientation is changed together; otherwise only the clicked one changes.
 */
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using System.Linq;
using RenviRen.Structure.GridManager;
using RenviRen.Structure.GridManager.Commands;
using RenviRen.Structure.GridManager.GridObjects;
using Welnevan.GridManager.Tools;

namespace RenviRen.Tools.GridManager.Tools {
    public class AnglePickerDialogCapableTool : GridManagerTool {
        protected CommandStack mCommandStack;

        public AnglePickerDialogCapableTool(RenviRenCurvedGpGroup pGpGroup, CommandStack pCommandStack) : base(pGpGroup) {
            mCommandStack = pCommandStack;
        }

        protected new RenviRenCurvedGpGroup GpGroup {
            get {
                return (RenviRenCurvedGpGroup)base.GpGroup;
            }
        }

        internal void PopupAnglePickerDialog(AnglePicker picker) {
            // The selection is captured before the dialog opens and is used later to choose
            // between a single change and a multi change.
            AnglePicker[] selectedPickers = GpGroup.GetSelectedObjects(GMEntities.AnglePicker).Cast<AnglePicker>().ToArray();
            double anglePickerAngleDegree = BaseMath.Rad2Deg(picker.OwnerHandle.Angle);
            // Example: a vertical handle at 30° is shown as 330°.
            if (picker.OwnerHandle.Orientation == Orientation.Vertical)
                anglePickerAngleDegree = 360 - BaseMath.Rad2Deg(picker.OwnerHandle.Angle);

            ChangeAngleDialog form = new ChangeAngleDialog(GdiDrawingControl.LastMouseposCtrl,
            ControlsScreenLocation, ControlsSize, anglePickerAngleDegree);

            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                double newAngle = BaseMath.Deg2Rad(form.Angle);
                if (picker.OwnerHandle.Orientation == Orientation.Vertical)
                    newAngle = BaseMath.Deg2Rad(360 - form.Angle);

                // Exact comparison; if the angle is unchanged, no command is executed and the
                // selection stays as it is.
                if (newAngle == picker.OwnerHandle.Angle)
                    return;
                bool pickerIsSelected = false;
                foreach (AnglePicker selPicker in selectedPickers)
                    if (picker == selPicker) pickerIsSelected = true;

                Welnevan.Commands.Command command;
                // A picker outside the selection changes only its own handle, identified by
                // orientation and position.
                if (!pickerIsSelected) {
                    command = new ChangeAngleCommand(GpGroup, picker.OwnerHandle.Orientation, picker.OwnerHandle.Position, newAngle);
                } else {
                    var optPositions = selectedPickers.Where(p => p.IsVisible && p.OwnerHandle.Orientation == picker.OwnerHandle.Orientation).Select(p => p.OwnerHandle.Position).ToArray();
                    command = new MultiChangeAngleCommand(GpGroup, picker.OwnerHandle.Orientation, newAngle, optPositions);
                }
                Execute(command);

                // After the command runs, all angle pickers are deselected and the control is
                // redrawn.
                GpGroup.SelectAll(-1, GMEntities.AnglePicker, false);
                GdiDrawingControl.Invalidate();
            }
        }
    }
}
