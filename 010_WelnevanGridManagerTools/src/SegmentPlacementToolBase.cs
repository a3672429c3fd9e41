/*
 * Base for tools that place segments inside grid polygons. On each mouse move it finds the nearest
 * polygon within a widened range and snaps the cursor to the entity types a subclass names in
 * SnapTo. When a polygon is near, it then calls the subclass's CalculateLines. ClipGp tells
 * subclasses which polygon to clip against, depending on the clip mode and the Shift key, so Shift
 * presses and releases recompute the lines too.
 */
using System;
using System.Collections.Generic;
using VisualDrawing;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Commands;
using Welnevan.GridManager.Commands;
using System.Windows.Forms;
using Welnevan.Math.Geometry;
using System.Drawing;

namespace Welnevan.GridManager.Tools {
  public abstract class SegmentPlacementToolBase : FeedbackDrawerTool {
    #region Nested types
    /// <summary>
    /// Flags: Selected is checked before Shift, so a mode with both bits returns the selected
    /// polygon whether or not Shift is held.
    /// </summary>
    [Flags]
    public enum ClipMode {
      Never = 0,
      Selected = 1,
      Shift = 2,
      // The name 039's grid manager dialog uses: segments are clipped to the selected polygon.
      PlaceOutsideClipped = Selected
    } ;
    #endregion

    /// <summary>
    /// Remembers whether the last in-polygon position snapped; while the cursor is off every
    /// polygon, a previous snap point is kept.
    /// </summary>
    private bool mSnappedPreviously;

    protected bool mWasOutside = true;

    protected GridPolygon mLastHoveredGridPolygon;
    protected bool mIsInside;

    #region Configuration
    protected List<LineSegment2> mClippedDestinations = new List<LineSegment2>();
    protected ClipMode cfgClipMode = ClipMode.Selected;
    protected bool cfgSnapToSameCmdGroupOnly = true;
    #endregion

    protected SegmentPlacementToolBase( CommandStack pCommandStack, GridPolygonGroup pGpGroup ) : base( pCommandStack, pGpGroup ) {
    }

    #region Utility methods
    protected int GetActualSnappingCmdGroup() {
      // Returns the hovered polygon's command group, or -1 when snapping is not limited to it.
      return cfgSnapToSameCmdGroupOnly ? GridPolygonGroup.CommandGroupOf( mLastHoveredGridPolygon ) : -1;
    }
    #endregion

    #region Properties
    public bool SnapToSameCmdGroupOnly {
      get { return cfgSnapToSameCmdGroupOnly; }
      set { cfgSnapToSameCmdGroupOnly = value; }
    }

    public ClipMode SegmentClipMode {
      get { return cfgClipMode; }
      set { cfgClipMode = value; }
    }

    protected virtual GridPolygon ClipGp {
      get {
        if ((cfgClipMode & ClipMode.Selected) == ClipMode.Selected) return GridPolygonGroup.SelectedGridPolygon;
        else if ((cfgClipMode & ClipMode.Shift) == ClipMode.Shift && GdiDrawingControl.ShiftKeyPressed) return mLastHoveredGridPolygon;
        // Reached for Never, or for Shift mode while Shift is up.
        return null;
      }
    }

    protected abstract GMEntities SnapTo { get; }
    #endregion

    #region Drawings
    protected abstract void CalculateLines();
    protected Graphics GetGraphics() {
      // Each call creates a new Graphics on the device's HDC, which the caller has to dispose.
      return Graphics.FromHdc( (Device as GdiDrawingControl.GdiDrawingDevice).Hdc );
    }
    #endregion

    #region Events
    public override void OnMouseMove( Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton ) {
      base.OnMouseMove( pMousepos, pButton );
      double transf = base.DrawingControl.Device.TransformToWorld.m11;
      // Pixels become world units through the world transform's scale, and the hover search uses
      // five times the snap range: 4 pixels at m11 = 0.01 give 0.2 here and 0.04 for the snap
      // below.
      double snapRange = SnapRangeInPixels * 5 * transf;

        mLastHoveredGridPolygon = GridPolygonGroup.GetNearestGridPolygon( MouseposWorld, -1, snapRange );

        //set the mIsInside field: true if inside the GridPolygon, false if in open space
        mIsInside = mLastHoveredGridPolygon != null;

        //if outside of a GridPolygon
        if (mLastHoveredGridPolygon == null) {
          mWasOutside = true; mIsInside = false;
          _snapped = false;
          return;
        }

        //determine which CommandGroup to snap to
        int snapCommandGroup = GetActualSnappingCmdGroup();
        snapRange = SnapRangeInPixels * transf;
        Intersection intersection = GridPolygonGroup.Snap( MouseposWorld, SnapTo, snapRange, snapCommandGroup );
        // The snapped point, or the mouse when nothing snapped, must lie on a polygon; only then
        // does the snap point move.
        if (((intersection == IntersectionType.Intersection) ? GridPolygonGroup.GetGridPolygonOnPosition( intersection.GetVect2(), -1 ) :
                                                             GridPolygonGroup.GetGridPolygonOnPosition( MouseposWorld, -1 )) != null) {
         mWasOutside = false;
  
          if (intersection == IntersectionType.Intersection) {
            _snapPointWorld = intersection.GetVect2();
            _snapped = true;
          }else{
            _snapPointWorld = MouseposWorld;
            _snapped = false;
          }
         mSnappedPreviously = _snapped;
        } else {
          _snapped = false;
          // Off every polygon, a previously snapped point stays in place, while an unsnapped one
          // follows the mouse.
          if (!mSnappedPreviously) _snapPointWorld = MouseposWorld;
        }
        CalculateLines();
    }

    public override void OnKeyDown(KeyEventArgs e) {
      base.OnKeyDown(e);
      // ClipGp depends on the Shift key, so the lines are recomputed whenever it changes.
      if(e.KeyCode == Keys.ShiftKey){
        CalculateLines();
        mControl.Refresh();
      }
      if(e.KeyCode == Keys.Escape){
        this.Reset();
      }
    }

    public override void OnKeyUp(KeyEventArgs e) {
      base.OnKeyUp(e);
      if (e.KeyCode == Keys.ShiftKey) {
        CalculateLines();
        mControl.Refresh();
      }
    }
    #endregion
  }
}
