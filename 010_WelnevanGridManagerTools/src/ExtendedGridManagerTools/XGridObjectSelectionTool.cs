/*
 * Handles selecting, hovering, tooltips, deleting and select-all for grid objects through the
 * ViewManager. A left click picks within EntityFilter and the foreground views. Without Ctrl or
 * Shift it first clears the selection, then toggles the picked object; a NetComponentHandle pulls
 * its parallel inner straight segments to its new state. Mouse moves keep _lastHoveredObject so
 * highlighting and tooltips change only when the object under the cursor changes. Selection paths
 * that run through SelectObject, DeselectAll, delete, Ctrl+A or double-click end in
 * NotifySelectionChanged, which invalidates the control and raises SelectionChanged with the
 * group.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class XGridObjectSelectionTool : XGridManagerTool
    {
		public delegate void SelectionChangedDelegate(GridPolygonGroup pGpGroup);

        /// <summary>
        /// Its complement is the entity mask handed to the delete command and to the Ctrl+Shift+R
        /// pick.
        /// </summary>
        private const GMEntities NonDeletableEntities = (GMEntities)0x3008;

        /// <summary>
        /// Compared by reference on every mouse move to detect a change of hovered object.
        /// </summary>
        GridObject _lastHoveredObject;

        public event SelectionChangedDelegate SelectionChanged;

        public bool HandleDeletingSegments { get; set; }
        public bool HandleDoubleClickSegmentSelection { get; set; }
        public TooltipTextCollection ToolTips { get; set; }

        public GMEntities EntityFilter { get; set; }
        public GMViewTypes ViewFilter { get; set; }
        public GMEntities HoverableEntityFilter { get; set; }
        public GMViewTypes HoverableViewFilter { get; set; }

        /// <summary>
        /// ViewFilter narrowed to the views currently in the foreground.
        /// </summary>
        protected GMViewTypes ActiveViewFilter { get { return ViewFilter & ViewManager.ForegroundViews; } }
        /// <summary>
        /// Widened by every entity the tooltips know, so an object with a tooltip is picked even
        /// when it is not highlightable.
        /// </summary>
        protected GMEntities ActiveHoverableEntityFilter { get { return HoverableEntityFilter | ToolTips.AllKnownEntities; } }
        /// <summary>
        /// Picks use ViewFilter plus tooltip view types, limited to foreground views;
        /// HoverableViewFilter is checked separately before highlighting.
        /// </summary>
        protected GMViewTypes ActiveHoverableViewFilter { get { return (ViewFilter | ToolTips.AllKnownViewTypes) & ViewManager.ForegroundViews; } }

		public XGridObjectSelectionTool(ViewManager viewManager) : base(viewManager)
        {
            // With HoverableEntityFilter left at None, OnMouseMove does no hover tracking at all.
            EntityFilter = GMEntities.None;
            HoverableEntityFilter = GMEntities.None;
            ViewFilter = GMViewTypes.All;
            HoverableViewFilter = GMViewTypes.All;
            HandleDoubleClickSegmentSelection = true;
            HandleDeletingSegments = true;
            ToolTips = new TooltipTextCollection();
        }

        /// <summary>
        /// Static, so it is shared by all instances; when set, OnKeyDown also handles Ctrl+Shift+R.
        /// </summary>
        public static bool Testing;

        public override void OnLeftButtonDown(Welnevan.Math.LinearAlgebra.Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
            var obj = PickObject(EntityFilter, ActiveViewFilter);
            // A miss or a non-selectable object is treated as a click on empty space and clears
            // the selection.
            if (obj != null && obj.IsSelectable)
            {
                DeselectAllIfNoExtendingSelection();
                SelectObject(obj);
            }
            else
            {
                DeselectAll();
            }
        }

        protected void DeselectAllIfNoExtendingSelection()
        {
            // Holding Ctrl or Shift extends the selection instead of replacing it.
            if (!GdiDrawingControl.ControlKeyPressed && !GdiDrawingControl.ShiftKeyPressed)
            {
                ViewManager.SelectAll(EntityFilter, false, ViewFilter);
            }
        }

        protected void SelectObject(GridObject obj)
        {
            // Passes the inverse of the current state, so with Ctrl or Shift held a second click
            // on a selected object deselects it.
            ViewManager.Select(obj, !obj.IsSelected, ActiveViewFilter);
            // Must follow the Select call so the handle's IsSelected already holds its new state.
            SelectAllSegmentsOnNCH(obj);
            NotifySelectionChanged();
        }

        protected void DeselectAll()
        {
            // Notifies only when SelectAll returns true.
            if (ViewManager.SelectAll(EntityFilter, false, ViewFilter))
            {
                NotifySelectionChanged();
            }
        }

        public override void OnMouseMove(Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);
            if (HoverableEntityFilter != GMEntities.None)
            {
                var oldHoveredObjectView = ViewManager.PickObjectView(pMousepos, ActiveHoverableEntityFilter, ActiveHoverableViewFilter);
                var newLastHoveredObject = oldHoveredObjectView !=null ? oldHoveredObjectView.GridObject : null;

                // The tooltip is hidden whenever nothing is under the cursor, even if that was
                // already the case.
                if (newLastHoveredObject == null)
                {
                    HideToolTip();
                }
                // On a change, all hovers are cleared first; the new object is highlighted only if
                // its entity type and view type pass the hoverable filters and the view allows
                // hovering, while its tooltip is shown whenever ToolTips has text for the view.
                if (newLastHoveredObject != _lastHoveredObject)
                {
                    ViewManager.HoverAll(HoverableEntityFilter, false, ActiveHoverableViewFilter);
                    if (newLastHoveredObject != null)
                    {
                        if (HoverableEntityFilter.HasAny(newLastHoveredObject.EntityType) && HoverableViewFilter.HasAny(oldHoveredObjectView.ProfiledType) && oldHoveredObjectView.IsHoverable)
                        {
                            ViewManager.Hover(newLastHoveredObject, true, ActiveHoverableViewFilter);
                        }
                        var toolTipText = ToolTips[oldHoveredObjectView];
                        if (toolTipText != null)
                        {
                            ShowToolTip(toolTipText);
                        }
                    }
                    GdiDrawingControl.Refresh();
                }
                _lastHoveredObject = newLastHoveredObject;
            }
        }

        public override void OnMouseLeave()
        {
            base.OnMouseLeave();
            ViewManager.HoverAll(HoverableEntityFilter, false, ActiveHoverableViewFilter);
        }

        /// <summary>
        /// Only NetComponentHandle objects are handled; any other object returns without changes.
        /// </summary>
        private void SelectAllSegmentsOnNCH(GridObject maybeNch)
        {
            var nch = maybeNch as NetComponentHandle;
            if (nch == null)
            {
                return;
            }
            var v = nch.ParallelInnerStraightSegments;
            foreach (var i in v)
            {
                ViewManager.Select(i, nch.IsSelected, ActiveViewFilter);
            }
        }

        private void NotifySelectionChanged()
        {
            GdiDrawingControl.Invalidate();

            if (SelectionChanged != null)
            {
                SelectionChanged(GpGroup);
            }
        }


        public override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Delete or Backspace removes selected segments only when deletion is enabled and the
            // command's Check accepts the group.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                if (HandleDeletingSegments && GDeleteSelectedSegmentsCommand.Check(GpGroup))
                {
                    var cmd = new GDeleteSelectedSegmentsCommand(GpGroup, -1, ~NonDeletableEntities);
                    Execute(cmd);
                    NotifySelectionChanged();
                }
            }
            else if (e.KeyCode == Keys.A && GdiDrawingControl.ControlKeyPressed)
            {
                // Ctrl+A selects every entity in EntityFilter within the active views.
                if (ViewManager.SelectAll(EntityFilter, true, ActiveViewFilter))
                {
                    NotifySelectionChanged();
                }
            }
            else if (Testing && e.KeyCode == Keys.R && GdiDrawingControl.ControlKeyPressed && GdiDrawingControl.ShiftKeyPressed)
            {
                var gp = PickAtLastMousepos(~NonDeletableEntities) as GridPolygonObject;
                if (gp != null && gp.WireframeResourceCollection != null)
                {
                    Console.WriteLine(gp.WireframeResourceCollection);
                }
            }
        }

        public override void OnDoubleClick(Vect2 pMousepos)
        {
            base.OnDoubleClick(pMousepos);
            if (HandleDoubleClickSegmentSelection)
            {
                var sc = ViewManager.PickSegmentChain(ActualMouseposCtrl, GMEntities.Segment);
                if (sc == null)
                {
                    return;
                }
                // Toggles the whole chain: if every segment is selected all are deselected,
                // otherwise all are selected; a chain of three with two selected ends fully
                // selected.
                bool setState = !sc.Segments.All(s => s.IsSelected);
                foreach (var i in sc.Segments)
                {
                    ViewManager.Select(i, setState, ActiveViewFilter);
                }
                NotifySelectionChanged();
            }
        }
    }
}
