/*
 * Lets the user click a horizontal or vertical contour line with either mouse button and pick
 * Horizontal or Vertical from a popup menu. The clicked ContourSegment is stored until an item is
 * chosen. HandleMenuItem asks the segment for an axis transform for the chosen orientation and
 * applies it to the whole grid polygon group as a command. It then reselects all editing objects,
 * updates the view and invokes TransformFinished.
 */
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System;
using System.Drawing;
using System.Windows.Forms;
using Orientation = Welnevan.Math.Geometry.Orientation;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class XOrientationChangingTool : XGridManagerTool
    {
        /// <summary>
        /// Set on every click, and null when no contour line is under the cursor; HandleMenuItem
        /// does nothing in that case.
        /// </summary>
        private ContourSegment _clickedContourSegment;
                
        /// <summary>
        /// Public delegate field invoked only after a transform has been executed.
        /// </summary>
        public Action TransformFinished;

        public XOrientationChangingTool(ViewManager viewManager)
            : base(viewManager)
        {
        }

        

        /// <summary>
        /// The "as" cast yields null when the picked object is not a ContourSegment.
        /// </summary>
        ContourSegment PickContourSegment()
        {
            return this.PickAtLastMousepos(GMEntities.HGenericCornerLine | GMEntities.VGenericCornerLine) as ContourSegment;
        }

        public override void OnMouseMove(Vect2 pMousepos, VisualDrawing.VisualDrawingTool.MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);
        }

        

        /// <summary>
        /// No menu appears when no contour segment is under the cursor.
        /// </summary>
        void ShowOrientationMenu()
        {
            this._clickedContourSegment = this.PickContourSegment();

            if (this._clickedContourSegment == null)
            {
                return;
            }

            this.CreateMenu().Show(this.GdiDrawingControl, P(GdiDrawingControl.LastMouseposCtrl));
        }

        /// <summary>
        /// Each item's Tag holds the Orientation that HandleMenuItem reads back.
        /// </summary>
        ContextMenu CreateMenu()
        {
            var highMenu = new MenuItem(GridManagerLocalization.CO_Horizontal, this.HandleMenuItem);
            highMenu.Tag = Orientation.Horizontal;

            var widthMenu = new MenuItem(GridManagerLocalization.CO_Vertical, this.HandleMenuItem);
            widthMenu.Tag = Orientation.Vertical;



            var currentMenu = new ContextMenu(new MenuItem[] { highMenu, widthMenu });
            return currentMenu;
        }

        void HandleMenuItem(object sender, EventArgs e)
        {
            Orientation o = (Orientation)((MenuItem)sender).Tag;

            if (_clickedContourSegment != null)
            {
                // The transform is derived from the clicked segment but applied to the entire
                // polygon group, then followed by reselection and an update.
                var tr = _clickedContourSegment.GetMakeAxisTransform(o, true);
                var ac = new TransformGridPolygonGroupCommand(GpGroup, tr);
                Execute(ac);
                this.ViewManager.SelectAll(~(GMEntities.Ruler | GMEntities.HintText | GMEntities.TextField), false, GMViewTypes.Editing, true);
                Update();

                if (TransformFinished != null)
                {
                    TransformFinished();
                }
            }
        }

        /// <summary>
        /// Casting truncates toward zero, so (5.9, 2.1) becomes (5, 2).
        /// </summary>
        static Point P(Vect2 v)
        {
            return new Point((int)v.x, (int)v.y);
        }

        /// <summary>
        /// Left and right presses both open the orientation menu.
        /// </summary>
        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
            this.ShowOrientationMenu();
        }

        public override void OnRightButtonDown(Vect2 pMousepos)
        {
            base.OnRightButtonDown(pMousepos);
            this.ShowOrientationMenu();
        }
    }
}
