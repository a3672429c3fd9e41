/*
 * Lets the user resize a bay by releasing either mouse button. If bay data has been recorded in
 * mLastBhData, a thickness dialog opens, seeded with that bay's extension mode, filter and current
 * thickness and bounded by the configured minimum and maximum. The dialog's orientation decides
 * whether the horizontal or vertical dialog is used. Confirming a different thickness executes one
 * GChangeBayThicknessCommand that carries the configured outline lock.
 */
using System;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Tools.Dialogs;
using VisualDrawing;

namespace Welnevan.GridManager.Tools
{
    public class DimensionClickTool : GridManagerTool
    {
        /// <summary>
        /// Passed unchanged as the lock-outline argument of every GChangeBayThicknessCommand this
        /// tool builds.
        /// </summary>
        bool cfgLockOutline = false;
        /// <summary>
        /// Lower and upper bounds handed to the dialog; they are not checked anywhere else in this
        /// class.
        /// </summary>
        double cfgMinThickness = 1;
        double cfgMaxThickness = 1000000;
        /// <summary>
        /// The bay that the next button release acts on; while it is null, a release only runs the
        /// base handling.
        /// </summary>
        BHData mLastBhData = null;

        public DimensionClickTool(GridPolygonGroup pGpGroup): base(pGpGroup)
        {}
        
        public bool LockOutline
        {
            get {return cfgLockOutline;}
            set {cfgLockOutline = value;}
        }

        public double MinThickness
        {
            get {return cfgMinThickness;}
            set {cfgMinThickness = value;}
        }

        public double MaxThickness
        {
            get {return cfgMaxThickness;}
            set {cfgMaxThickness = value;}
        }

        /// <summary>
        /// Bay change data extended with an index and its dimension; the base constructor takes the
        /// start, the end and the dimension's orientation.
        /// </summary>
        class BHData : BayChangeData
        {
            public int Index;
            public DetailedDimension Dim;
            public BHData(GridPolygonGroup gpg, int index, double start, double end, DetailedDimension dim)
                : base(gpg, start, end, dim.Orientation)
            {
                Index = index;
                Dim = dim;
            }
        }

        /// <summary>
        /// A right-button release is handled exactly like a left-button release.
        /// </summary>
        public override void OnRightButtonUp(Vect2 pMousepos)
        {
            OnLeftButtonUp(pMousepos);
        }

        public override void OnMouseMove(Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);

            throw new System.NotImplementedException(
                "Code based on old tightly coupled drawing. Need to reimplement based on views!");
        }

        public override void OnLeftButtonUp(Vect2 pMousepos)
        {
            base.OnLeftButtonUp(pMousepos);

            if (mLastBhData != null)
            {
                // The absolute value makes the thickness independent of endpoint order, e.g. start
                // 5 and end 3 give 2.
                double realThickness = System.Math.Abs(mLastBhData.End - mLastBhData.Start);
                IChangeBaySizeDialog cbp = CreatePopupDialog(mLastBhData.DefaultExtensionMode, mLastBhData.Filter, mLastBhData.Dim.Orientation, realThickness, cfgMinThickness, cfgMaxThickness);

                // Focus catching is switched off while the popup is open and switched back on once
                // it has closed.
                GdiDrawingControl.CatchFocus = false;
                // A command is built only when the dialog is confirmed and the thickness differs,
                // so confirming 2 over an existing 2 changes nothing.
                if (cbp.OpenPopup() && cbp.Thickness != realThickness)
                {
                    // The orientation passed here is the bay data's NchOrientation, not the
                    // dimension's Orientation used for the dialog.
                    var cmd = new GChangeBayThicknessCommand(GpGroup, mLastBhData.NchOrientation,
                        mLastBhData.Start, mLastBhData.End, cbp.Thickness, cbp.BayExtensionMode, cfgLockOutline, null);

                    Execute(cmd);
                }
                GdiDrawingControl.CatchFocus = true;
            }
        }

        /// <summary>
        /// Overridable factory for the dialog; HORIZONTAL selects the horizontal dialog and any
        /// other orientation the vertical one.
        /// </summary>
        protected virtual IChangeBaySizeDialog CreatePopupDialog(
            BayExtensionMode pBayExtensionMode, BayExtensionModeFilter filter,
            Orientation pOrientation, double pThickness, double pMinThickness, double pMaxThickness)
        {
            if (pOrientation == Orientation.HORIZONTAL)
            {
                return new HChangeBaySizeDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize,
                    pBayExtensionMode, filter, pThickness, pMinThickness, pMaxThickness, null);
            }
            else
            {
                return new VChangeBaySizeDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize,
                    pBayExtensionMode, filter, pThickness, pMinThickness, pMaxThickness, null);
            }
        }
    }
}
