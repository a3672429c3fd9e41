/*
 * Grid manager tool that adds keyboard shortcuts for transforming the current grid polygon group.
 * Ctrl+T rotates it by PI/4, and Ctrl+R applies the inverse of its hidden transform. Shift+V and
 * Shift+H align the contour segment under the last mouse position vertically or horizontally.
 * Every transform is executed as a command and followed by Update.
 */
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Tools.ExtendedGridManagerTools;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.GridManager.Commands;
using Orientation = Welnevan.Math.Geometry.Orientation;

namespace RenviRen.Tools.GridManager
{
    public class GMTestTool : XGridManagerTool
    {
        /// <summary>
        /// The shortcuts run only when this is true. It is initialized to false and is readonly.
        /// </summary>
        public readonly bool Enabled = false;

        public GMTestTool(ViewManager viewManager) : base(viewManager)
        {
        }

        private void DoTransform(Matrix3x3 t)
        {
            var c = new TransformGridPolygonGroupCommand(GpGroup, t);
            Execute(c);
            Update();
        }

        private void DoOrient(Orientation orientation)
        {
            // Picks only contour segments. If none lies at the last mouse position, nothing
            // happens.
            var c = PickAtLastMousepos(GMEntities.ContourSegment) as ContourSegment;
            if (c != null)
            {
                // The segment builds the transform that brings it onto the requested axis
                // orientation.
                var t = c.GetMakeAxisTransform(orientation, true);
                DoTransform(t);
            }
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            // Base key handling always runs, even when the shortcuts are off.
            base.OnKeyDown(e);

            if (!Enabled) return;

            if (e.KeyCode == Keys.T && GdiDrawingControl.ControlKeyPressed)
            {
                var t = Matrix3x3.CreateRotation(System.Math.PI/4);
                DoTransform(t);
            }
            if (e.KeyCode == Keys.R && GdiDrawingControl.ControlKeyPressed)
            {
                // Applying the inverse of the hidden transform reverses the accumulated hidden
                // transform.
                var t = GpGroup.HiddenTransform.Inverse;
                DoTransform(t);
            }

            if (e.KeyCode == Keys.V && GdiDrawingControl.ShiftKeyPressed)
            {
                DoOrient(Orientation.Vertical);
            }
            if (e.KeyCode == Keys.H && GdiDrawingControl.ShiftKeyPressed)
            {
                DoOrient(Orientation.Horizontal);
            }
        }
    }
}
