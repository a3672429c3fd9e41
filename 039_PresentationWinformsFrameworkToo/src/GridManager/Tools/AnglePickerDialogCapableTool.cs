/*
 * Grid-manager tool that lets the user type a new angle for an angle picker's handle.
 * PopupAnglePickerDialog records the selected pickers and shows the current angle in degrees in a
 * dialog at the last mouse position. It converts the result back to radians and turns it into a
 * single or multi-handle command, which runs through the base Execute before the picker selection
 * is reset and the control repainted.
 */
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Tools;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System.Linq;

using System.Windows.Forms;

using RenviRen.Structure.GridManager;
using RenviRen.Structure.GridManager.Commands;
using RenviRen.Structure.GridManager.GridObjects;
using Orientation = Welnevan.Math.Geometry.Orientation;

namespace Presentation.Winforms.Framework.Tools.GridManager.Tools
{
   public class AnglePickerDialogCapableTool : GridManagerTool
   {
      public AnglePickerDialogCapableTool(RenviRenCurvedGpGroup pGpGroup, CommandStack pCommandStack)
         : base(pGpGroup)
      {
         mCommandStack = pCommandStack;
      }

      protected RenviRenCurvedGpGroup GpGroup { get { return (RenviRenCurvedGpGroup)base.GpGroup; } }
      protected CommandStack mCommandStack;

      internal void PopupAnglePickerDialog(AnglePicker picker)
      {
         // The selection is captured before the dialog opens, and this snapshot decides below
         // whether the change applies to one handle or to several.
         var selectedPickers = GpGroup.GetSelectedObjects(GMEntities.reserved_1)
                                      .Cast<AnglePicker>()
                                      .ToArray();
         double angle = BaseMath.Rad2Deg(picker.OwnerHandle.Angle);
         // Vertical handles are shown mirrored: a stored angle of 90° appears as 270°.
         if (picker.OwnerHandle.Orientation == Orientation.Vertical)
         {
            angle = 360.0 - BaseMath.Rad2Deg(picker.OwnerHandle.Angle);
         }
         var dlg = new ChangeAngleDialog(base.GdiDrawingControl.LastMouseposCtrl, base.ControlsScreenLocation, base.ControlsSize, angle);

         if (dlg.ShowDialog() == DialogResult.OK)
         {
            double newAngle = BaseMath.Deg2Rad(dlg.Angle);
            // The same mirroring is undone, so the vertical angle round-trips.
            if (picker.OwnerHandle.Orientation == Orientation.Vertical)
            {
               newAngle = BaseMath.Deg2Rad(360.0 - dlg.Angle);
            }
            // This is an exact comparison, so accepting the dialog without a change creates no
            // command.
            if (newAngle == picker.OwnerHandle.Angle)
               return;

            bool pickerIsInSelection = false;
            foreach (var p in selectedPickers)
            {
               if (picker == p)
               {
                  pickerIsInSelection = true;
               }
            }

            Command curCommand;
            if (!pickerIsInSelection)
            {   // change the angle of only the selected picker
               curCommand = new ChangeAngleCommand(GpGroup, picker.OwnerHandle.Orientation, picker.OwnerHandle.Position, newAngle);
            }
            else
            {  // change the angle of all selected pickers
               // Only visible selected pickers whose handle has the same orientation as the
               // clicked one are changed, and they are passed by handle position.
               var pos = selectedPickers.Where(p => p.IsVisible && p.OwnerHandle.Orientation == picker.OwnerHandle.Orientation)
                                        .Select(p => p.OwnerHandle.Position)
                                        .ToArray();
               curCommand = new MultiChangeAngleCommand(GpGroup, picker.OwnerHandle.Orientation, newAngle, pos);
            }

            base.Execute(curCommand);

            GpGroup.SelectAll(-1, GMEntities.reserved_1);
            // Repaints so that the new angles and the cleared selection become visible.
            GdiDrawingControl.Invalidate();
         }
      }
   }
}
