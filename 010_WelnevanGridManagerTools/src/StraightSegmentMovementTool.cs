/*
 * Moves a straight segment inside its grid polygon, by dragging or by typing distances into a
 * popup, and also handles segment selection and deletion. A selected segment enters Moving on the
 * next mouse move, which creates an SsMovementDescriptor. Each further move snaps the cursor and
 * recalculates the descriptor, and the left-button release or the dialog ends the move through
 * EndMovingSegment. That method turns the descriptor into a move command, a delete command or a
 * selection toggle, and returns to StandBy. While moving, DrawFeedback paints the allowed range,
 * the destination line and reference lines.
 */
using System;
using System.Collections.Generic;
using VisualDrawing;
using VisualDrawing.Elements;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using System.Windows.Forms;
using System.Drawing;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Tools.Dialogs;
using Orientation = Welnevan.Math.Geometry.Orientation;

namespace Welnevan.GridManager.Tools {
  
  public class StraightSegmentMovementTool : GridManagerTool {
    #region Nested types

    /// <summary>
    /// Selected means a segment was picked but not yet dragged; it still counts as standby for
    /// IsStandby.
    /// </summary>
    protected enum State {
      StandBy,
      Selected,
      Moving
    }
    #endregion

    /// <summary>
    /// Snap range in pixels, converted to world units in TrySnap.
    /// </summary>
    protected const double SnapRange = 3;

    protected State mState;

    protected SsMovementDescriptor mDescriptor;
    /// <summary>
    /// Entity types the drag snaps to, set per segment orientation in StartMovingSegment.
    /// </summary>
    protected GMEntities mSnapTo;

    private FeedbackDrawer mFeedbackDrawer;

    #region Configuration
    protected bool cfgHandleSelection = true;
    protected bool cfgOnlyHorizontalSegments;
    protected bool cfgOnlyVerticalSegments;
    protected bool cfgHandleDeletingSegments;
    protected bool cfgDrawReferenceLines = true;
    protected bool cfgKeepRectangleRanges = true;
    protected bool cfgSnapToSameCmdGroupOnly = true;
    protected bool cfgCalculateComplexRangeOnMove = true;
    
    public Pen cfgMovingRangePolygonPen = new Pen( Color.Blue, 2);
    public Pen cfgMovedSegmentPen = new Pen(Color.Red);
    #endregion

    /// <summary>
    /// Segment used by the Selected state and the right-click dialog; OnMouseMove and
    /// OnRightButtonDown read it whenever the state is not StandBy.
    /// </summary>
    protected StraightSegment mLastSelected = null;
    /// <summary>
    /// When set, the next left release in Selected leaves the selection unchanged and clears the
    /// flag.
    /// </summary>
    protected bool mDoubleClickSelected = false;

    public StraightSegmentMovementTool( GridPolygonGroup pGpGroup ) : base( pGpGroup ) {
      mShowSnapFeedback = false;
      mFeedbackDrawer = new FeedbackDrawer( this );
    }

    #region Properties
    public override bool IsStandby {
      get { return mState == State.StandBy || mState == State.Selected; }
    }

    #region Properties: Configuration
    public bool CalculateComlexRangeOnMove {
      get { return cfgCalculateComplexRangeOnMove; }
      set { cfgCalculateComplexRangeOnMove = value; }
    }

    public bool SnapToSameCmdGroupOnly {
      get { return cfgSnapToSameCmdGroupOnly;}
      set{cfgSnapToSameCmdGroupOnly = value;}
    }

    public bool KeepRectangleRanges{
      get { return cfgKeepRectangleRanges; }
      set { cfgKeepRectangleRanges = value; }
    }

    /// <summary>
    /// This and several properties below forward to the FeedbackDrawer, which draws the reference
    /// lines.
    /// </summary>
    public double FeedbackScaleFactor {
      get { return mFeedbackDrawer.FeedbackScaleFactor; }
      set { mFeedbackDrawer.FeedbackScaleFactor = value; }
    }

    public bool OnlyHorizontalSegments {
      get { return cfgOnlyHorizontalSegments; }
      set { cfgOnlyHorizontalSegments = value; }
    }

    public bool OnlyVerticalSegments {
      get { return cfgOnlyVerticalSegments; }
      set { cfgOnlyVerticalSegments = value; }
    }

    public bool HandleDeletingSegments{
      get { return cfgHandleDeletingSegments; }
      set { cfgHandleDeletingSegments = value; }
    }

    public bool HandleSelection{
      get { return cfgHandleSelection; }
      set { cfgHandleSelection = value; }
    }

    public Brush FeedbackBrush {
      get { return mFeedbackDrawer.FeedbackBrush; }
      set { mFeedbackDrawer.FeedbackBrush = value; }
    }

    public Font RefLinesFont {
      get { return mFeedbackDrawer.RefLinesFont; }
      set { mFeedbackDrawer.RefLinesFont = value; }
    }

    public Pen MovedSegmentPen{
      get { return cfgMovedSegmentPen; }
      set { cfgMovedSegmentPen = value; }
    }

    public bool DrawReferenceLines{
      get { return cfgDrawReferenceLines; }
      set { cfgDrawReferenceLines = value; }
    }

    public String RefLinesFormatString {
      get { return mFeedbackDrawer.RefLinesFormatString; }
      set { mFeedbackDrawer.RefLinesFormatString = value; }
    }

    public Pen MovingRangePolygonPen{
      get { return cfgMovingRangePolygonPen; }
      set { cfgMovingRangePolygonPen = value; }
    }

    public Pen RefLinesPen {
      get { return mFeedbackDrawer.RefLinesPen; }
      set { mFeedbackDrawer.RefLinesPen = value; }
    }

    #endregion
    #endregion

    #region Events
    public override void Reset() {
      base.Reset();
      mState = State.StandBy;
    }

    public override void OnMouseMove( Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton ) {
      base.OnMouseMove( pMousepos, pButton );
      if (mState == State.Selected) {
        // With KeepRectangleRanges on, a segment whose move would break rectangles stays in
        // Selected and is not dragged.
        if (!(cfgKeepRectangleRanges) || !mLastSelected.ViolatesRectanglesOnMoving) {
          StartMovingSegment( mLastSelected );
          return;
        }
      } else if (mState == State.Moving) {
        MoveSegment();
      }
    }

    public override void OnLeftButtonUp( Vect2 pMousepos ) {
      base.OnLeftButtonUp( pMousepos );

      if (mState == State.Selected) {
        //we clicked, and we have a segment but we havent dragged (either cause we double clicked or we didnt move the mouse) so we need to toggle selection 
        if (cfgHandleSelection && mLastSelected != null && !mDoubleClickSelected) mLastSelected.IsSelected = !mLastSelected.IsSelected;

        //if double click occures, we need to drag it manually
        mDoubleClickSelected = false;

        mState = State.StandBy;
      } else if (mState == State.Moving) {
        EndMovingSegment( true );
      }
    }

    public override void OnRightButtonDown( Vect2 pMousepos ) {
      base.OnRightButtonDown( pMousepos );

      if (mState == State.StandBy) return;

      // Only horizontal and vertical segments get the dialog; any other segment returns before a
      // move starts.
      Orientation orientation = 0;
      if (mLastSelected.IsHorizontal) orientation = Orientation.Horizontal;
      else if (mLastSelected.IsVertical) orientation = Orientation.Vertical;
      else return;

      // In the Selected state the move is started first, as a drag would start it, so the
      // dialog result has a descriptor.
      if (mState == State.Selected) {
        if (cfgKeepRectangleRanges && mLastSelected.ViolatesRectanglesOnMoving) return;
        StartMovingSegment( mLastSelected );
      }

      // The helper fills _snapPointWorld by reference; on confirm the descriptor is recalculated
      // at that point and committed, and on cancel the move ends with no command.
      if (GMToolUtils.PopupSegmentPlacementDialog( mLastSelected.OwnerPolygon, FeedbackScaleFactor, CreatePopupDialog, orientation, mLastSelected, ref _snapPointWorld )) {
        mDescriptor.Calculate( _snapPointWorld );
        EndMovingSegment( true );
      } else {
        EndMovingSegment( false );
      }
    }

    private ISumHolderDialog CreatePopupDialog(double topDistance, double bottomDistance, Orientation orientation){
      // The pairing is crossed: a horizontal segment gets the VSumHolderDialog and a vertical one
      // the HSumHolderDialog, each with the two distances from the helper.
      if (orientation == Orientation.Horizontal) {
        return new VSumHolderDialog( base.GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize,
                                                  topDistance, bottomDistance );
      } else {
        return new HSumHolderDialog( base.GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, 
                                                  topDistance, bottomDistance );
      }
    }

    public override void OnKeyDown( KeyEventArgs e ) {
      base.OnKeyDown( e );
      if ((e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && cfgHandleDeletingSegments) {
        // Deletes the selected straight segments through one command, then notifies listeners of
        // the model change.
        GDeleteSelectedSegmentsCommand cmd = new GDeleteSelectedSegmentsCommand( GridPolygonGroup, -1, GMEntities.StraightSegment );
        Execute( cmd );//cant implement fixed and simple 1 command delete, because it can destroy some polygons conectivity
        NotifyModelChanged(null);
      }
      if (cfgHandleSelection && e.KeyCode == Keys.A && ((GdiDrawingControl.GdiUserControl)mControl).ControlKeyPressed) {
        // Ctrl+A selects the straight segments of the selected polygon only, or of every polygon
        // when none is selected.
        if (GridPolygonGroup.SelectedGridPolygon == null) {
          GridPolygonGroup.SelectAll( -1, GMEntities.StraightSegment, true );
        } else {
          GridPolygonGroup.SelectedGridPolygon.SelectAll( GMEntities.StraightSegment, true );
        }
      }
    }

    protected virtual void StartMovingSegment(StraightSegment pSegment){
      mState = State.Moving;
      mDescriptor = new SsMovementDescriptor( pSegment, cfgCalculateComplexRangeOnMove );
      // Segments and nodes are always snap targets; a vertical segment adds vertical net segments,
      // a horizontal one adds horizontal net segments, and a sloped one adds neither.
      mSnapTo = GMEntities.StraightSegment | GMEntities.NetNode;
      if (pSegment.IsVertical) mSnapTo |= GMEntities.VerticalNetSegment;
      else if (pSegment.IsHorizontal) mSnapTo |= GMEntities.HorizontalNetSegment;
    }

    protected virtual void MoveSegment(){
      TrySnap();
      mDescriptor.Calculate( _snapPointWorld );

      // An invalid destination shows no snap feedback.
      if (!mDescriptor.IsValid) _snapped = false;
      // The original segment is hidden once it leaves its start, so only the drawn destination
      // shows.
      mDescriptor.MovedSegment.IsVisible = mDescriptor.IsAtStart;
    }

    protected void TrySnap() {
      // Snaps within 3 pixels scaled by the world transform, e.g. 1.5 world units when m11 is 0.5,
      // limited to the dragged polygon's command group when SnapToSameCmdGroupOnly is on.
      int cmdgr = cfgSnapToSameCmdGroupOnly ? GridPolygonGroup.CommandGroupOf( mDescriptor.GridPolygon ) : -1;
      double transf = mControl.Device.TransformToWorld.m11;
      double snapRange = SnapRange * transf;
      Intersection inters = GridPolygonGroup.Snap( MouseposWorld, mSnapTo, snapRange, cmdgr );
      if (inters == IntersectionType.Intersection) {
        _snapPointWorld = inters.GetVect2();
        _snapped = true;
      } else {
        _snapPointWorld = MouseposWorld;
        _snapped = false;
      }
    }

    protected virtual void EndMovingSegment(bool pExecCommand){
      if (pExecCommand) {
        // A valid move away from the start becomes a MoveSsCommand; afterwards every straight
        // segment of that polygon is deselected.
        if (mDescriptor.IsValid && !mDescriptor.IsAtStart) {
          MoveSsCommand command = new MoveSsCommand( mDescriptor );
          Execute( command );
          mDescriptor.GridPolygon.SelectAll( GMEntities.StraightSegment, false );
          NotifyModelChanged(null);
        } else if (!mDescriptor.IsValid && !mDescriptor.IsAtStart) {
          DeleteStraightSegmentCommand cmd = new DeleteStraightSegmentCommand( mDescriptor.GridPolygon, mDescriptor.MovedSegment.SegmentLine );
          Execute( cmd );
          mDescriptor.GridPolygon.SelectAll( GMEntities.StraightSegment, false );
          NotifyModelChanged(null);
        } else {
          mDescriptor.MovedSegment.IsVisible = true;
          mDescriptor.MovedSegment.IsSelected = !mDescriptor.MovedSegment.IsSelected;
        }
      } else {
        mDescriptor.MovedSegment.IsVisible = true;
        mDescriptor.MovedSegment.IsSelected = !mDescriptor.MovedSegment.IsSelected;
      }
      // Every path resets the snap state and drops the descriptor, so a new move needs
      // StartMovingSegment first.
      _snapped = false;
      mState = State.StandBy;
      mDescriptor = null;
    }
    #endregion

    #region Drawing
    public override void DrawFeedback() {
      base.DrawFeedback();
      if (mState != State.Moving || mDescriptor == null) return;
      Matrix3x3 device = mControl.Device.TransformToDevice;
      GdiDrawingControl.GdiDrawingDevice gdiDevice = (GdiDrawingControl.GdiDrawingDevice)Device;
      LineSegment2 destination = mDescriptor.Destintation;
      IList<Vect2> range = mDescriptor.Range.Vertices;
      using (Graphics g = Graphics.FromHdc( gdiDevice.Hdc )) {
        // Connects consecutive range vertices with Count - 1 lines, after converting world points
        // to device pixels and truncating them to int.
        for (int i = 0; i < range.Count - 1; i++) {
          Vect2 v1 = device.HomogeneTransform(range[i]);
          Vect2 v2 = device.HomogeneTransform(range[i + 1]);
          g.DrawLine( cfgMovingRangePolygonPen, (int)v1.x, (int)v1.y, (int)v2.x, (int)v2.y );
        }

        // The destination and reference lines appear only while the descriptor is valid, matching
        // the snap-feedback rule in MoveSegment.
        if (mDescriptor.IsValid) {
          Vect2 p1 = device.HomogeneTransform(destination.Start);
          Vect2 p2 = device.HomogeneTransform(destination.End);
          g.DrawLine( cfgMovedSegmentPen, (int)p1.x, (int)p1.y, (int)p2.x, (int)p2.y );
          if (mDescriptor.MovedSegment.IsHorizontal)
            mFeedbackDrawer.DrawReferenceLinesToSegments( mDescriptor.GridPolygon, mDescriptor.MovedSegment,
                                    _snapPointWorld, g, Orientation.Horizontal );
          else if (mDescriptor.MovedSegment.IsVertical)
            mFeedbackDrawer.DrawReferenceLinesToSegments( mDescriptor.GridPolygon, mDescriptor.MovedSegment,
                                    _snapPointWorld, g, Orientation.Vertical );
        }
      }
    }
    #endregion
  }
}
