/*
 * Lets the user drag a net node to a new position, or type one into a popup, and records the move
 * by executing a MoveNetNodeCommand. A left press picks a node, and each mouse move recomputes a
 * ComplexNetNodeMovementDescriptor at a snapped point. The release commits the move; a right press
 * opens a position dialog instead. mState, mDescriptor, _snapped and _snapPointWorld are shared by
 * these handlers and cleared together by Reset and EndMovingNetNode. While moving, the node's
 * segments are hidden and the descriptor's elements, a snap circle and dimension lines are drawn
 * instead.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Commands;
using VisualDrawing;
using VisualDrawing.Elements;
using System.Windows.Forms;
using System.Drawing;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.Tools.Dialogs;

namespace Welnevan.GridManager.Tools {
  public class NetNodeMovementTool: FeedbackDrawerTool {
    #region Nested types

    protected enum State {
      StandBy,
      Moving
    }
#endregion

    /// <summary>
    /// Moving is entered only through StartMovingNetNode and left through EndMovingNetNode or
    /// Reset.
    /// </summary>
    protected State mState = State.StandBy;

    #region Configuration
    protected int cfgFeedbackRadius = 3;
    protected Pen cfgFeedbackPen = new Pen(Color.Red);
    #endregion

    protected ComplexNetNodeMovementDescriptor mDescriptor;

    public NetNodeMovementTool( GridPolygonGroup pGpGroup ) : base( pGpGroup ) {
      mShowSnapFeedback = false;
    }

    #region Properties
    public override bool IsStandby {
      get { return mState == State.StandBy; }
    }
    #endregion

    #region Events
    /// <summary>
    /// Restores the segments hidden during a drag before dropping the descriptor, so an aborted
    /// move leaves nothing hidden.
    /// </summary>
    public override void Reset() {
      base.Reset();
      if (mDescriptor != null) {
        mDescriptor.SegmentsVisible = true;
        mDescriptor  = null;
      }
      _snapped = false;
      mState = State.StandBy;
    }

    public override void OnLeftButtonDown( Vect2 pMousepos ) {
      base.OnLeftButtonDown( pMousepos );
      if (mState == State.StandBy) {
        NetNode netNode = GridPolygonGroup.PickNetNode( MouseposWorld, -1, SnapRangeInWorld );
        if (netNode != null) StartMovingNetNode( netNode );
      }
    }

    public override void OnMouseMove( Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton ) {
      base.OnMouseMove( pMousepos, pButton );

      if (mState == State.Moving) MoveNetNode();
    }

    public override void OnLeftButtonUp( Vect2 pMousepos ) {
      base.OnLeftButtonUp( pMousepos );
      if (mState == State.Moving) EndMovingNetNode();
    }

    public override void OnRightButtonDown( Vect2 pMousepos ) {
      base.OnRightButtonDown( pMousepos );
      

      // A drag in progress keeps its descriptor, so the dialog edits that node; otherwise the node
      // under the cursor is picked, and the event stays unhandled when none is found or it cannot
      // be moved.
      if(mDescriptor == null){
        NetNode netNode = GpGroup.PickNetNode( MouseposWorld, -1, SnapRangeInWorld );
        if( netNode == null ){ 
          return; 
        }
        //cant move nodes without inner straight segments or arc segments
        if (!(netNode.HasInnerStraightSegment || netNode.ArcSegmentCount != 0)) return;
        mDescriptor = new ComplexNetNodeMovementDescriptor( netNode );
      }
      EventHandled = true;
      Vect2 oldPosition = mDescriptor.NetNode.Position;
      IPositionDialog dialog = CreatePopupDialog( oldPosition );
      if (dialog.OpenPopup()) {
        // The dialog shows coordinates multiplied by FeedbackScaleFactor, so its result is divided
        // back: with a factor of 1000, entering 2500 yields a world value of 2.5.
        _snapPointWorld = dialog.Position / FeedbackScaleFactor;
        mDescriptor.Calculate( _snapPointWorld );
        EndMovingNetNode();
      }else{
        Reset();
      }
    }

    protected virtual IPositionDialog CreatePopupDialog(Vect2 position){
      Vect2 dialogLocation = position*FeedbackScaleFactor;
      return new PositionDialog( base.GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation,
                                 ControlsSize, dialogLocation );
    }
 
    protected void StartMovingNetNode( NetNode pNetNode ) {
      //cant move nodes without inner straight segments or arc segments
      if (!(pNetNode.HasInnerStraightSegment || pNetNode.ArcSegmentCount != 0)) return;

      mState = State.Moving;
      _snapPointWorld = MouseposWorld;
      mDescriptor = new ComplexNetNodeMovementDescriptor( pNetNode );
      mDescriptor.Calculate( _snapPointWorld );
      mControl.Refresh();
    }

    protected void MoveNetNode() {
      mDescriptor.SegmentsVisible = false;

      // Snaps to every entity type except net nodes; without an intersection in range the raw
      // mouse position is used.
      Intersection inters = GridPolygonGroup.Snap( MouseposWorld, GMEntities.All & ~GMEntities.NetNode, SnapRangeInWorld );
      if (inters == IntersectionType.Intersection) {
        _snapped = true;
        _snapPointWorld = inters.GetVect2();
      }else{
        _snapped = false;
        _snapPointWorld = MouseposWorld;
      }

      mDescriptor.Calculate( _snapPointWorld );
    }

    protected void EndMovingNetNode() {
      // A move that ends roughly where the node already is produces no command; the cleanup below
      // runs in either case.
      if (!_snapPointWorld.ApproximateEquals( mDescriptor.NetNode.Position )) {
        MoveNetNodeCommand command = new MoveNetNodeCommand( mDescriptor );
        Execute( command );
      }
      mDescriptor.SegmentsVisible = true;
      mDescriptor = null;

      mState = State.StandBy;
      _snapped = false;
    }
    #endregion

    #region Draw
    public override void DrawFeedback() {
      base.DrawFeedback();
      if (mState == State.Moving) {
        if (mDescriptor == null) return;
        DrawSnapFeedback();
        try {
          foreach (VisualDrawingElement element in mDescriptor.GetDrawingElements()) {
            element.Draw( Device );
          }
          Vect2 posCtrl = mControl.Device.TransformToDevice.HomogeneTransform( _snapPointWorld );
          using (Graphics g = Graphics.FromHdc( ((GdiDrawingControl.GdiDrawingDevice)Device).Hdc )) {
            // Bounding box of the snap circle, centered on the device point: radius 3 gives a 6 by
            // 6 box starting at x-3, y-3.
            System.Drawing.Rectangle r = new System.Drawing.Rectangle( (int)posCtrl.x - cfgFeedbackRadius, (int)posCtrl.y - cfgFeedbackRadius,
                cfgFeedbackRadius * 2, cfgFeedbackRadius * 2 );
            g.DrawEllipse( cfgFeedbackPen, r );
            // Horizontal dimension lines use the snap point's y, vertical ones its x.
            mFeedbackDrawer.DrawHDynamicDimensionLines( GridPolygonGroup, _snapPointWorld.y, g );
            mFeedbackDrawer.DrawVDynamicDimensionLines( GridPolygonGroup, _snapPointWorld.x, g );
          }
        } catch (Exception) { }
      }
    }
    #endregion
  }
}
