/*
 * Lets the user click a bound dimension, choose which end of the bay moves and enter a new length,
 * then runs a command that applies it. OnLeftButtonDown picks an NCBoundXDimension and asks
 * GetXMFilter which ends may move: an end qualifies only if the handle found at that end, along
 * the opposite orientation, is an XNetComponent. If neither end qualifies the click is ignored.
 * Otherwise the dialog starts from _lastExtensionMode, the filter and the length in rounded
 * measurement units. A confirmed value goes back to world units for
 * ChangeNCBoundXDimensionCommand.
 */
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.GridManager.ViewManagement;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Commands.DimensionCommands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class XChangeDimensionsTool : XGridManagerTool
    {
        /// <summary>
        /// Passed unchanged to the dialog as the lower limit for the entered value; the constructor
        /// sets it to 1.
        /// </summary>
        public double MinThickness { get; set; }
        /// <summary>
        /// Passed unchanged to the dialog as the upper limit; the constructor sets it to 100000.
        /// </summary>
        public double MaxThickness { get; set; }

        /// <summary>
        /// Extension mode kept between clicks; GetXMFilter can overwrite it and a confirmed dialog
        /// always does.
        /// </summary>
        private BayExtensionMode _lastExtensionMode = BayExtensionMode.End;

        public XChangeDimensionsTool(ViewManager viewManager) : base(viewManager)
        {
            MinThickness = 1;
            MaxThickness = 100000;
        }

        /// <summary>
        /// Returns a flag set of the movable ends and, as a side effect, aligns _lastExtensionMode
        /// with the filter when only one end is allowed.
        /// </summary>
        private BayExtensionModeFilter GetXMFilter(NCBoundXDimension dim)
        {
            Orientation opposite = BaseMath.OppositeOrientation(dim.Orientation);
            NetComponentHandle startNch = GpGroup.GetHandle(opposite, dim.Start.Position);
            NetComponentHandle endNch = GpGroup.GetHandle(opposite, dim.End.Position);

            var f = BayExtensionModeFilter.None;
            if (startNch.NCClass == NCClass.XNetComponent)
                f |= BayExtensionModeFilter.Start;
            if (endNch.NCClass == NCClass.XNetComponent)
                f |= BayExtensionModeFilter.End;
            // Example: only the start handle is an XNetComponent, so f is Start and the remembered
            // mode becomes Start, matching the single choice the dialog allows; with None the
            // caller returns before the mode is used.
            if (f != BayExtensionModeFilter.Both)
            {
                if (f == BayExtensionModeFilter.End)
                    _lastExtensionMode = BayExtensionMode.End;
                if (f == BayExtensionModeFilter.Start)
                    _lastExtensionMode = BayExtensionMode.Start;
            }
            return f;
        }

        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
 
            var dim = ViewManager.PickObject(pMousepos, GMEntities.NCBoundXDimension, GMViewTypes.All, true) as NCBoundXDimension;
            if (dim == null) 
                return;

            var extFilter = GetXMFilter(dim);
            if (extFilter == BayExtensionModeFilter.None) 
                return;
 
            var dialog = CreateDialog(_lastExtensionMode, extFilter, dim.Orientation, Configuration.ToRoundedMeasurementUnits(dim.Length));
            if (dialog.OpenPopup())
            {
                _lastExtensionMode = dialog.BayExtensionMode;

                var command = new ChangeNCBoundXDimensionCommand(dim, dialog.BayExtensionMode, Configuration.ToWorldUnits(dialog.Thickness));
                Execute(command);
            }
            // Runs whether the dialog was confirmed or cancelled.
            CompositeTool.Reset();
        }

        /// <summary>
        /// Virtual so a subclass can supply its own dialog; horizontal dimensions get the H dialog
        /// and all others the V dialog.
        /// </summary>
        protected virtual IChangeBaySizeDialog CreateDialog(BayExtensionMode extensionMode, BayExtensionModeFilter extensionModeFilter, Orientation orientation, double thickness)
        {
            if (orientation == Orientation.Horizontal) return new HChangeBaySizeDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, extensionMode, extensionModeFilter, thickness, MinThickness, MaxThickness);
            return new VChangeBaySizeDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, extensionMode, extensionModeFilter, thickness, MinThickness, MaxThickness);
        }
    }
}
