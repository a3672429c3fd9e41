/*
 * Adds test keyboard shortcuts to a grid manager tool for transforming the current grid polygon
 * group. After the base tool has handled a key, and only when Enabled is true, Ctrl+T rotates the
 * group, Ctrl+R applies the inverse of the group's hidden transform, and Shift+V or Shift+H
 * reorients the group from the contour segment under the mouse. Every transform runs as a
 * TransformGridPolygonGroupCommand and is followed by Update.
 */
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Tools.ExtendedGridManagerTools;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.LinearAlgebra;
using System;
using System.Windows.Forms;

namespace Presentation.Winforms.Framework.Tools.GridManager
{
    public class GMTestTool : XGridManagerTool
    {
        public readonly bool Enabled = false;

        public GMTestTool(ViewManager viewManager) : base(viewManager)
        {
        }

        private void DoTransform(Matrix3x3 t)
        {
            var cmd = new TransformGridPolygonGroupCommand(GpGroup, t);
            Execute(cmd);
            Update();
        }

        private void DoOrient(Welnevan.Math.Geometry.Orientation orientation)
        {
            // Only a contour segment at the last mouse position can set the orientation; a miss or
            // any other picked object leaves the group unchanged.
            if (PickAtLastMousepos(GMEntities.SEGMENTS) is ContourSegment seg)
            {
                Matrix3x3 t = seg.GetMakeAxisTransform(orientation, true);
                DoTransform(t);
            }
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            // The base tool sees every key, even when Enabled is false.
            base.OnKeyDown(e);

            if (!Enabled)
                return;

            if (e.KeyCode == Keys.T && GdiDrawingControl.ControlKeyPressed)
            {
                Matrix3x3 t = Matrix3x3.CreateRotation(Math.PI / 4);
                DoTransform(t);
            }

            if (e.KeyCode == Keys.R && GdiDrawingControl.ControlKeyPressed)
            {
                Matrix3x3 t = GpGroup.HiddenTransform.Inverse;
                DoTransform(t);
            }

            if (e.KeyCode == Keys.V && GdiDrawingControl.ShiftKeyPressed)
            {
                DoOrient(Welnevan.Math.Geometry.Orientation.Vertical);
            }

            if (e.KeyCode == Keys.H && GdiDrawingControl.ShiftKeyPressed)
            {
                DoOrient(Welnevan.Math.Geometry.Orientation.Horizontal);
            }
        }
    }
}
