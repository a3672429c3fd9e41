/*
 * Serves as the base for interactive drawing tools. It holds the attached drawing database and
 * control, tracks which mouse buttons are down and stores the current snap result. Attach sets
 * both references before calling Reset and OnAttached, and Release calls Reset before clearing
 * them, because snapping reads both. Mouse moves and Reset re-run snapping when it is enabled.
 * Snapping looks for the nearest drawing feature within SnapRange, falls back to a grid point, and
 * raises enter and leave events on transitions. DrawFeedback draws a marker for the snap type, and
 * commands run through an ApplicationExecute delegate that by default executes them directly.
 */
using Welnevan.AppFwExt;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System;
using System.Collections.Generic;

namespace VisualDrawing {

  public abstract class VisualDrawingTool {
    #region for internal use only
    public delegate void ApplicationExecute(BatchCommand pAction);
    public enum MouseButtons { Left, Right, Middle, None }
    /// <summary>
    /// Bit flags, so several buttons can be down at once; each button handler sets or clears only
    /// its own bit.
    /// </summary>
    [Flags]
    private enum MouseKeysState {
      LeftButtonPressed = 1,
      RightButtonPressed = 2,
      MiddleButtonPressed = 4
    };
    #endregion // for internal use only

    protected ApplicationExecute mApplicationExecute;
    private MouseKeysState mMouseKeysState;
    protected VisualDrawingDatabase mDrawing;
    protected IDrawingControl mControl;

    protected bool mIsSnapEnabled;
    protected bool mSnapToGrid;
    protected bool mShowSnapFeedback;    
    /// <summary>
    /// Measured in device units; SnapRangeInWorld converts it to drawing units.
    /// </summary>
    protected double mSnapRange = 5;
    /// <summary>
    /// Reset to Guid.Empty at the start of every Snap call.
    /// </summary>
    protected Guid mSnapId;
    /// <summary>
    /// When this list is empty, snapping uses the drawing's visible layers instead.
    /// </summary>
    public List<Guid> SnapLayers { get; set; } = new List<Guid>();

    public VisualDrawingDatabase Drawing { get { return mDrawing; } set { Validator.Check(value, "Drawing property"); mDrawing = value; } }
    public IDrawingControl DrawingControl { get { return mControl; } set { Validator.Check(value, "Control property"); mControl = value; } }
    /// <summary>
    /// Reads through the control, so it needs an attached control.
    /// </summary>
    public Graphics.VisualDrawingDevice Device { get { return mControl.Device; } }

    public bool LeftMouseButtonPressed { get { return (mMouseKeysState & MouseKeysState.LeftButtonPressed) > 0; } }
    public bool RightMouseButtonPressed { get { return (mMouseKeysState & MouseKeysState.RightButtonPressed) > 0; } }
    public bool MiddleMouseButtonPressed { get { return (mMouseKeysState & MouseKeysState.MiddleButtonPressed) > 0; } }

    public bool IsAttached { get { return mDrawing != null && mControl != null; } }

    /// <summary>
    /// Turning snapping off also resets the stored result to SnapResult.Null, so no stale snap
    /// location survives.
    /// </summary>
    public bool IsSnapEnabled { get { return mIsSnapEnabled; } set { mIsSnapEnabled = value; if (!mIsSnapEnabled) { mSnapResult = SnapResult.Null; } } }
    public bool SnapToGrid { get { return mSnapToGrid; } set { mSnapToGrid = value; } }
    public bool ShowSnapFeedback { get { return mShowSnapFeedback; } set { mShowSnapFeedback = value; } }
    public double SnapRange { get { return mSnapRange; } set { mSnapRange = value; } }
    /// <summary>
    /// Transforms a vector of SnapRange length along x without translation and takes its length, so
    /// only scale and rotation matter. For example, 5 device units under a world scale of 0.5 gives
    /// 2.5.
    /// </summary>
    public double SnapRangeInWorld { get { return mControl.Device.TransformToWorld.AffineTransformWithoutTranslation(new Vect2(mSnapRange, 0)).Length; } }

    protected SnapResult mSnapResult = SnapResult.Null;
    protected bool Snapped { get { return mSnapResult.Type != SnapType.None; } }
    /// <summary>
    /// Tools use this as their effective cursor: the snap location when snapped, otherwise the raw
    /// world mouse position.
    /// </summary>
    protected Vect2 ActualMouseposWorld { get { return Snapped ? mSnapResult.Location : mControl.LastMouseposWorld; } }
    protected Vect2 ActualMouseposCtrl { get { return Device.TransformToDevice.HomogeneTransform(ActualMouseposWorld); } }

    public event EventHandler CursorEnteredSnapRange;
    public event EventHandler CursorLeftSnapRange;

    protected VisualDrawingTool(ApplicationExecute pAppExec) { Validator.Check(pAppExec, "pAppExec"); mApplicationExecute = pAppExec; }
    /// <summary>
    /// With no delegate given, commands execute immediately through DefaultExecutor.
    /// </summary>
    protected VisualDrawingTool() { mApplicationExecute = DefaultExecutor; }
    private static void DefaultExecutor(BatchCommand pAction) { pAction.Execute(); }

    /// <summary>
    /// Re-snaps against the control's last mouse position. An override that skips the base call
    /// leaves the previous snap result in place.
    /// </summary>
    public virtual void Reset() {
      if (mIsSnapEnabled) { Snap(); }
    }

    public void Attach(VisualDrawingDatabase pDrawing, IDrawingControl pControl) {
      Validator.Check(pDrawing, "pDrawing");
      Validator.Check(pControl, "pControl");
      mDrawing = pDrawing;
      mControl = pControl;
      // Runs only after both references are set, because Snap reads mDrawing and mControl.
      Reset();
      OnAttached();
    }
    protected virtual void OnAttached() { }

    public void Release() {
      // Runs before the references are cleared for the same reason.
      Reset();
      mDrawing = null;
      mControl = null;
      OnReleased();
    }
    protected virtual void OnReleased() { }

    public override string ToString() { return GetType().Name; }

    /// <summary>
    /// These handlers only track button state, which the ...Pressed properties and Snap read. An
    /// override that skips the base call leaves stale bits.
    /// </summary>
    public virtual void OnLeftButtonDown(Vect2 pMousepos)   { mMouseKeysState |= MouseKeysState.LeftButtonPressed; }
    public virtual void OnLeftButtonUp(Vect2 pMousepos)     { mMouseKeysState &= ~MouseKeysState.LeftButtonPressed; }
    public virtual void OnRightButtonDown(Vect2 pMousepos)  { mMouseKeysState |= MouseKeysState.RightButtonPressed; }
    public virtual void OnRightButtonUp(Vect2 pMousepos)    { mMouseKeysState &= ~MouseKeysState.RightButtonPressed; }
    public virtual void OnMiddleButtonDown(Vect2 pMousepos) { mMouseKeysState |= MouseKeysState.MiddleButtonPressed; }
    public virtual void OnMiddleButtonUp(Vect2 pMousepos)   { mMouseKeysState &= ~MouseKeysState.MiddleButtonPressed; }
    public virtual void OnDoubleClick(Vect2 pMousepos) { }
    /// <summary>
    /// pMousepos is not used here; Snap reads the control's last stored mouse positions.
    /// </summary>
    public virtual void OnMouseMove(Vect2 pMousepos, MouseButtons pButton) { if (mIsSnapEnabled) { Snap(); } }
    public virtual void OnMouseEnter() { }
    public virtual void OnMouseLeave() { }

    public virtual void DrawFeedback() { if (mShowSnapFeedback) { DrawSnapFeedback(); } }

    /// <summary>
    /// Converts the snap location to device coordinates and draws a marker. Grid gets a 6-unit
    /// square. Edge gets a 6-unit square plus a 12-unit cross. Vertex and hot spot get a radius-5
    /// circle plus a 16-unit cross. No snap gets a square around the raw mouse position, and any
    /// other type draws nothing.
    /// </summary>
    protected virtual void DrawSnapFeedback() {
      var transformToDevice = mControl.Device.TransformToDevice;
      var feedbackLocationCtrl = transformToDevice.HomogeneTransform(mSnapResult.Location);
      switch (mSnapResult.Type) {
      default: { return; } //don't draw
      case SnapType.Grid:         { var radius = 3.0; Device.DrawAABB(new AABB2(feedbackLocationCtrl + new Vect2(-radius, -radius), feedbackLocationCtrl + new Vect2(radius, radius))); } break;
      case SnapType.Edge:         { var innerRadius = 3.0; var outerRadius = 6.0; var innerLeft = feedbackLocationCtrl + new Vect2(-outerRadius, 0); var innerRight = feedbackLocationCtrl + new Vect2(outerRadius, 0); var innerBottom = feedbackLocationCtrl + new Vect2(0, -outerRadius); var innerTop = feedbackLocationCtrl + new Vect2(0, outerRadius); Device.DrawAABB(new AABB2(feedbackLocationCtrl + new Vect2(-innerRadius, -innerRadius), feedbackLocationCtrl + new Vect2(innerRadius, innerRadius))); Device.DrawLine(ref innerLeft, ref innerRight); Device.DrawLine(ref innerBottom, ref innerTop); } break;
      case SnapType.Vertex:
      case SnapType.HotSpot:      { var innerRadius = 5.0; var outerRadius = 8.0; var innerLeft = feedbackLocationCtrl + new Vect2(-outerRadius, 0); var innerRight = feedbackLocationCtrl + new Vect2(outerRadius, 0); var innerBottom = feedbackLocationCtrl + new Vect2(0, -outerRadius); var innerTop = feedbackLocationCtrl + new Vect2(0, outerRadius); Device.DrawArc(innerRadius, innerRadius, 0, 2 * System.Math.PI, ref feedbackLocationCtrl); Device.DrawLine(ref innerLeft, ref innerRight); Device.DrawLine(ref innerBottom, ref innerTop); } break;
      case SnapType.None:         { var radius = 3.0; Device.DrawAABB(new AABB2(mControl.LastMouseposCtrl + new Vect2(-radius, -radius), mControl.LastMouseposCtrl + new Vect2(radius, radius))); }break;
      } //switch
    }

    /// <summary>
    /// Nothing is hovered when the drawing has no visible layers.
    /// </summary>
    protected virtual void Hover(Vect2 pMousepos, MouseButtons pButton) { if (mDrawing.VisibleLayers.Count > 0) { Hover(mDrawing.VisibleLayers, pMousepos, pButton); } }
    protected virtual void Hover(Guid pLayerId, Vect2 pMousepos, MouseButtons pButton) { Hover(new[] { pLayerId }, pMousepos, pButton); }
    /// <summary>
    /// Middle-button input leaves hover state untouched. Otherwise every element is unhovered and
    /// only the first picked hit is marked.
    /// </summary>
    protected virtual void Hover(IEnumerable<Guid> pLayerIds, Vect2 pMousepos, MouseButtons pButton) {
      if (pButton != MouseButtons.Middle) {
        mDrawing.HoverAll(false);
        Hit h = mDrawing.PickFirst(pMousepos, pLayerIds, mControl.Device);
        if (h != null) { mDrawing.HoverElement(h, true); }
      }
    }

    protected void Snap() { Snap(SnapLayers.Count == 0 ? mDrawing.VisibleLayers : SnapLayers); }
    protected void Snap(Guid pLayerId) { Snap(new[] { pLayerId }); }
    /// <summary>
    /// The previous result is kept while the middle button is down. The events compare the old
    /// result with the new one before it is stored, so they fire only on transitions.
    /// </summary>
    protected void Snap(IEnumerable<Guid> pLayerIds) {
      mSnapId = Guid.Empty;
      if (!MiddleMouseButtonPressed) {
        SnapResult r = SnapImp(pLayerIds);
        if (!Snapped && r.Type != SnapType.None && CursorEnteredSnapRange != null) { CursorEnteredSnapRange(this, new EventArgs()); }
        if (Snapped && r.Type == SnapType.None && CursorLeftSnapRange != null) { CursorLeftSnapRange(this, new EventArgs()); }
        mSnapResult = r;
      }
    }
    /// <summary>
    /// Drawing features win over the grid. The grid point is used only when the drawing finds
    /// nothing in range and BaseMath.NearZero, given 3, accepts the offset between the grid point
    /// and the mouse.
    /// </summary>
    protected virtual SnapResult SnapImp(IEnumerable<Guid> pLayerIds) {
      Vect2 snappedLocationWorld = Vect2.Zero;
      bool isClosestGridPointSnapped = false; //default
      if (mSnapToGrid) {
        Vect2 closestGridPointCtrl = mControl.GetClosestGridPoint(mControl.LastMouseposCtrl);
        snappedLocationWorld = mControl.Device.TransformToWorld.HomogeneTransform(closestGridPointCtrl);
        isClosestGridPointSnapped = BaseMath.NearZero(closestGridPointCtrl - mControl.LastMouseposCtrl, 3);
      }
      // Searches around the raw world mouse position with the range converted to world units.
      SnapResult closestResult = mDrawing.Snap(mControl.LastMouseposWorld, SnapRangeInWorld, pLayerIds, mControl.Device);
      if (closestResult.Type == SnapType.None && isClosestGridPointSnapped) {
        closestResult.Type = SnapType.Grid;
        closestResult.Location = snappedLocationWorld;
      }
      return closestResult;
    }
  }
}
