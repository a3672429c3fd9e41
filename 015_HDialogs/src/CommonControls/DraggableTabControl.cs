/*
 * Tab strip that lets the user drag a tab with the left mouse button held. Mouse-down records the
 * selected tab and mouse-up clears it, so mouse-move starts a move drag only between press and
 * release. The drag data is that recorded tab. Drag-over is wrapped in suspended parent layout and
 * strip updates. Helpers return the tab under the cursor or the recorded tab, or swap two tabs'
 * positions.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using HDialogs.CommonControls;

namespace HDialogs.CommonControls
{
    public class DraggableTabControl : SuperTabStrip
    {

        /// <summary>
        /// Set on mouse-down and nulled on mouse-up; while null, OnMouseMove starts no drag.
        /// </summary>
        private SuperTabItem predraggedTab;
        public DraggableTabControl()
        {
            AllowDrop = true;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Taken before the base handler processes the click, so it is the selection as it
            // stood at press time.
            this.predraggedTab = this.SelectedTab;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.predraggedTab = null;
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.predraggedTab != null)
            {
                // DoDragDrop does not return until the drag ends.
                this.DoDragDrop(this.predraggedTab, DragDropEffects.Move);
            }



            base.OnMouseMove(e);
        }
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Suspended and resumed in reverse order so that changes made by the base handler are
            // laid out and painted once.
            this.Parent.SuspendLayout();
            this.BeginUpdate();
            base.OnDragOver(drgevent);
            this.EndUpdate();
            this.Parent.ResumeLayout(true);



        }


        public SuperTabItem getPointedTab()
        {
            for (int i = 0; i < this.Tabs.Count; i++)
            {
                // However, Rectangle provides a “Contains” method which takes a Point.
                var tab = this.Tabs[i];
                // Cursor.Position is in screen coordinates, so it is converted to client
                // coordinates before testing; the first tab containing the point is returned.
                if (tab.DisplayRectangle.Contains(this.PointToClient(Cursor.Position)))
                {
                    this.Refresh();
                    return (SuperTabItem)tab;
                }
            }
            // Returned when the cursor is over no tab.
            return null;
        }

        public SuperTabItem GetPreClicedTab()
        {
            return this.predraggedTab;
        }

        private void swapTabPages(SuperTabItem src, SuperTabItem dst)
        {
            var _srcIndex = this.Tabs.IndexOf(src);
            var _dstIndex = this.Tabs.IndexOf(dst);

            // Both indices are read before either assignment, so the swap uses the original
            // positions; selection then moves to src at its new index.
            this.Tabs[_dstIndex] = src;
            this.Tabs[_srcIndex] = dst;
            this.SelectedTabIndex = _dstIndex;
            this.Refresh();
        }


    }
}
