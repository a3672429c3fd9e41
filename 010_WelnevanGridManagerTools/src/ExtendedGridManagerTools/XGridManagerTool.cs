/*
 * Base for grid manager tools that work through a ViewManager. Picking, view refresh and
 * configuration lookups all go through the ViewManager given to the constructor, and its GpGroup
 * is handed to GridManagerTool. Picking looks at the control-space mouse position. A model change
 * notification first rebuilds the views and invalidates the drawing control, then runs the base
 * notification. The GDISubtool_ methods let a subclass send input straight to GridManagerTool's
 * handlers.
 */
using Welnevan.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement;
using VisualDrawing;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;


namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    /// <summary>
    /// Provides access to ViewManager instead of individual view controls for existing Tool instances (using base type as tool class)
    /// </summary>
    public class XGridManagerTool : GridManagerTool
    {
        protected GMViewTypes OriginalVisibleViews { get; private set; }
        protected ViewManager ViewManager { get; }
        /// <summary>
        /// Each tool gets its own stack from the constructor; subclasses can read it but only this
        /// class can replace it.
        /// </summary>
        public GridPolygonFilterStack Filters { get; private set; }

        protected ViewConfiguration Configuration
        {
            get { return ViewManager.Configuration; }
        }
        /// <summary>
        /// Read from the current configuration on every access, so a change to the configuration is
        /// seen at once.
        /// </summary>
        protected double World2MeasurementUnitScale
        {
            get { return ViewManager.Configuration.World2MeasurementUnitScale; }
        }


        /// <summary>
        /// The first base argument is null; only the ViewManager's GpGroup is passed on.
        /// </summary>
        public XGridManagerTool(ViewManager viewManager)
            : base(null, viewManager.GpGroup)
        {
            ViewManager = viewManager;
            Filters = new GridPolygonFilterStack();
        }

        /// <summary>
        /// Searches every geometry view, so a hidden or background view can still yield the object.
        /// </summary>
        protected override GridObject PickObject(GMEntities entityFilter)
        {
            return ViewManager.PickObject(MouseposCtrl, entityFilter, GMGeomViewTypes.All);
        }

        /// <summary>
        /// Unlike the override, the caller chooses the views; objects in background state are
        /// skipped unless false is passed.
        /// </summary>
        protected GridObject PickObject(GMEntities entityFilter, GMViewTypes viewFilter, bool skipBackgroundStateObjects= true)
        {
            return ViewManager.PickObject(MouseposCtrl, entityFilter, viewFilter, skipBackgroundStateObjects);
        }

        protected override void NotifyModelChanged(object info)
        {
            // Views are rebuilt before the base notification runs, so listeners see the updated
            // views.
            Update();
            base.NotifyModelChanged(info);
        }

        protected void Update()
        {
            ViewManager.UpdateViews(true);
            GdiDrawingControl.Invalidate();
        }

        #region GDISubtool handling

        /// <summary>
        /// Each of these calls the GridManagerTool handler non-virtually, so overrides in this
        /// class's subclasses are bypassed.
        /// </summary>
        protected void GDISubtool_OnLeftButtonDown(Vect2 mousepos)
        {
            base.OnLeftButtonDown(mousepos);
        }

        protected void GDISubtool_OnMouseMove(Vect2 pMousepos, MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);
        }

        protected void GDISubtool_OnLeftButtonUp(Vect2 pMousepos)
        {
            base.OnLeftButtonUp(pMousepos);
        }

        protected void GDISubtool_OnRightButtonDown(Vect2 pMousepos)
        {
            base.OnRightButtonDown(pMousepos);
        }

        protected void GDISubtool_OnRightButtonUp(Vect2 pMousepos)
        {
            base.OnRightButtonUp(pMousepos);
        }

        protected void GDISubtool_OnMouseEnter()
        {
            base.OnMouseEnter();
        }

        protected void GDISubtool_OnMouseLeave()
        {
            base.OnMouseLeave();
        }

        protected void GDISubtool_OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected void GDISubtool_OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        protected void GDISubtool_OnDoubleClick(Vect2 pMousepos)
        {
            base.OnDoubleClick(pMousepos);
        }
        #endregion
    }
}
