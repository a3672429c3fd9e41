/*
 * A mouse tool that moves straight segments of grid polygons, with snapping, drawn feedback and a
 * placement dialog. mState ties the handlers together: left button down on a segment goes to
 * Selected, the next mouse move starts the move, and left button up either toggles the selection
 * or commits. A right click on a horizontal or vertical segment starts a move and opens a dialog
 * whose result is applied at once. During a move mDescriptor holds the calculation and
 * _snapPointWorld the target; EndMovingSegment turns them into a command and returns to StandBy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.GridManager.ViewManagement;

using Welnevan.GridManager.Tools;

using Orientation = Welnevan.Math.Geometry.Orientation;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
public class XStraightSegmentMovementTool : XGridManagerTool
{
	#region Construction /////////////////////////////////////////////////
	public XStraightSegmentMovementTool( ViewManager viewManager )
		: base( viewManager )
	{
		mShowSnapFeedback = false;
		mFeedbackDrawer = new FeedbackDrawer( this );

        SetupDefaultConfiguration();
	}
	#endregion

	#region Properties /////////////////////////////////////////////////
	/// <summary>
	/// Selected counts as standby because no move or feedback has begun in that state.
	/// </summary>
	public override bool IsStandby { get { return mState == State.StandBy || mState == State.Selected; } }
    #endregion

    #region Reset /////////////////////////////////////////////////
    public override void Reset()
    {
        base.Reset(); mState = State.StandBy;
    }

    /// <summary>
    /// Passed to each new SsMovementDescriptor in StartMovingSegment.
    /// </summary>
    public bool CalculateComplexRangeOnMove { get; set; }
    /// <summary>
    /// When true, TrySnap limits snapping to the command group of the moved polygon; when false it
    /// passes -1.
    /// </summary>
    public bool SnapToSameCmdGroupOnly { get; set; }
    /// <summary>
    /// When true, a selected segment whose ViolatesRectanglesOnMoving is set never starts moving on
    /// mouse move.
    /// </summary>
    public bool KeepRectangleRanges { get; set; }

    #endregion

    #region Delegated Drawing Properties /////////////////////////////////////////////////

    protected State mState = State.StandBy;
	/// <summary>
	/// Non-null only from StartMovingSegment until EndMovingSegment clears it.
	/// </summary>
	protected SsMovementDescriptor mDescriptor = null;
	/// <summary>
	/// Snap targets, rebuilt for each move according to the segment's orientation.
	/// </summary>
	protected GMEntities mSnapTo;

	private FeedbackDrawer mFeedbackDrawer;

	public double FeedbackScaleFactor { get; set; }

    /// <summary>
    /// Both pick handlers ignore a segment that fails either of these filters.
    /// </summary>
    public bool OnlyHorizontalSegments { get; set; }
    public bool OnlyVerticalSegments { get; set; }
    public bool HandleDeletingSegments { get; set; }
    public bool HandleSelection { get; set; }

		public Pen MovedSegmentPen { get; set; }
		public bool DrawReferenceLines { get; set; }
		public Pen MovingRangePolygonPen { get; set; }

		/// <summary>
		/// These four forward to mFeedbackDrawer, which the constructor creates.
		/// </summary>
		public Brush FeedbackBrush
		{
			get { return mFeedbackDrawer.FeedbackBrush; }
			set { mFeedbackDrawer.FeedbackBrush = value; }
		}

		public Font RefLinesFont
		{
			get { return mFeedbackDrawer.RefLinesFont; }
			set { mFeedbackDrawer.RefLinesFont = value; }
		}

		public string RefLinesFormatString
		{
			get { return mFeedbackDrawer.RefLinesFormatString; }
			set { mFeedbackDrawer.RefLinesFormatString = value; }
		}

		public Pen RefLinesPen
		{
			get { return mFeedbackDrawer.RefLinesPen; }
			set { mFeedbackDrawer.RefLinesPen = value; }
		}

		private void SetupDefaultConfiguration()
		{
			MovingRangePolygonPen = new Pen( Color.Blue, 2.0f );
			MovedSegmentPen = new Pen( Color.Red );
			OnlyHorizontalSegments = false;
			OnlyVerticalSegments = false;
			HandleDeletingSegments = false;
			HandleSelection = true;
			DrawReferenceLines = true;
			KeepRectangleRanges = true;
			SnapToSameCmdGroupOnly = true;
			CalculateComplexRangeOnMove = true;
		}
	#endregion

	#region Event Handling

	public override void OnLeftButtonDown( Vect2 pMousepos )
	{
		base.OnLeftButtonDown( pMousepos );

		// Only straight segments in foreground views can be picked; clicking beside them in
		// StandBy clears the selection of all segments.
		GridObject gridObject = ViewManager.PickObject(
			ActualMouseposCtrl,
			GMEntities.StraightSegment,
			ViewManager.ForegroundViews,
			true
			);

		if ( gridObject == null )
		{
			if ( mState == State.StandBy )
			{
			    if( HandleSelection )
			    {
					ViewManager.SelectAll(
						GMEntities.StraightSegment,
						false,
						GMViewTypes.All,
						true
						);
			    }
			}
			return;
		}

		StraightSegment straightSegment = gridObject as StraightSegment;
		// Contour segments are never moved by this tool.
		if ( straightSegment == null || straightSegment is ContourSegment )
			{ return; }

		if ( ( OnlyHorizontalSegments && !straightSegment.IsHorizontal )
			|| ( OnlyVerticalSegments && !straightSegment.IsVertical ) )
			{ return; }

		// A hit outside StandBy changes nothing; in StandBy the segment is remembered and waits
		// for either a mouse move or a release.
		if ( mState == State.StandBy )
		{
			mLastSelected = straightSegment;
  			mState = State.Selected;
		}
	}

	public override void OnMouseMove( Vect2 pMousepos, VisualDrawing.VisualDrawingTool.MouseButtons pButton )
	{
		base.OnMouseMove( pMousepos, pButton );

		if( mState == State.Selected )
		{
			// If the segment would violate rectangles, the state stays Selected, so the later
			// release only toggles its selection.
			if( !KeepRectangleRanges || !mLastSelected.ViolatesRectanglesOnMoving )
			{
				StartMovingSegment( mLastSelected );
			}
		}
		else if( mState == State.Moving )
		{
			MoveSegment();
		}
	}

	public override void OnLeftButtonUp( Vect2 pMousepos )
	{
		base.OnLeftButtonUp( pMousepos );

		if( mState == State.Selected )
		{
            // mDoubleClickSelected suppresses one toggle and is then cleared.
            if( HandleSelection && mLastSelected != null && !mDoubleClickSelected )
            {
                mLastSelected.IsSelected = !mLastSelected.IsSelected;
            }
            mDoubleClickSelected = false;
			mState = State.StandBy;
		}
		else if( mState == State.Moving )
		{
			EndMovingSegment( true );
		}
	}

	public override void OnRightButtonDown( Vect2 pMousepos )
	{
		base.OnRightButtonDown( pMousepos );

		if( mState == State.StandBy )
		{
			// Right click picks only in foreground Quadrangle views.
			StraightSegment straightSegment = ViewManager.PickObject(
				ActualMouseposCtrl,
				GMEntities.StraightSegment,
				(ViewManager.ForegroundViews & GMViewTypes.Quadrangle),
				true ) as StraightSegment;

			if( straightSegment == null || straightSegment is ContourSegment )
				{ return; }

			if( ( OnlyHorizontalSegments && !straightSegment.IsHorizontal )
				|| ( OnlyVerticalSegments && !straightSegment.IsVertical ) )
				{ return; }

			if( straightSegment.IsHorizontal || straightSegment.IsVertical )
			{
				mLastSelected = straightSegment;
				StartMovingSegment( mLastSelected );

				// The start point takes one coordinate from the segment and the other from the
				// mouse: a horizontal segment at y 5 clicked at (12, 7) gives (12, 5), so the
				// dialog starts from the segment's current place.
				_snapPointWorld = straightSegment.IsHorizontal ?
					new Vect2(
						MouseposWorld.x,
						straightSegment.Start.y )
					:
					new Vect2(
						straightSegment.End.x,
						MouseposWorld.y );
			}
			else
			{ return; }
		}

		// Outside StandBy the orientation comes from mLastSelected; a segment that is neither
		// horizontal nor vertical ends the handler here.
		Orientation orientation = Orientation.Horizontal;
		if( mLastSelected.IsHorizontal ) { orientation = Orientation.Horizontal; }
		else if ( mLastSelected.IsVertical ) { orientation = Orientation.Vertical; }
		else { return; }

		// The move must have started so that mDescriptor exists before the dialog's result is
		// applied to it.
		if( mState == State.Selected )
		{
			StartMovingSegment( mLastSelected );
		}

		// The dialog may change _snapPointWorld through ref; on OK the descriptor is recalculated
		// at that point and committed, and on cancel the move ends without a command.
		bool OK = GMToolUtils.PopupSegmentPlacementDialog(
			mLastSelected.OwnerPolygon,
			FeedbackScaleFactor,
			CreatePopupDialog,
			orientation,
			mLastSelected,
			ref _snapPointWorld
			);

		if ( OK )
		{
			mDescriptor.Calculate( _snapPointWorld );
			EndMovingSegment( true );
		}
		else
		{
			EndMovingSegment( false );
		}
	}
    
	#region Event Handler Delegates

	private ISumHolderDialog CreatePopupDialog( double topDistance, double bottomDistance, Orientation orientation )
	{
		// A horizontal segment gets VSumHolderDialog and a vertical one gets HSumHolderDialog,
		// both placed from the last mouse position and the control's screen rectangle.
		if ( orientation == Orientation.Horizontal )
		{
			return new VSumHolderDialog(
				GdiDrawingControl.LastMouseposCtrl,
				ControlsScreenLocation,
				ControlsSize,
				topDistance,
				bottomDistance );
		}
		else
		{
			return new HSumHolderDialog(
				GdiDrawingControl.LastMouseposCtrl,
				ControlsScreenLocation,
				ControlsSize,
				topDistance,
				bottomDistance );
		}
	}

	#endregion Event Handler Delegates

	public override void OnKeyDown( KeyEventArgs e )
	{
		base.OnKeyDown( e );

		if( e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back )
		{
			if( HandleDeletingSegments )
			{
				// Deletion runs only when the command's Check passes for the group; the model
				// change is reported after execution.
				if( GDeleteSelectedSegmentsCommand.Check( GpGroup ) )
				{
					GDeleteSelectedSegmentsCommand cmd =
						new GDeleteSelectedSegmentsCommand(
							GridPolygonGroup,
							-1,
							GMEntities.StraightSegment | GMEntities.GridPolygon );
					Execute( cmd );
					NotifyModelChanged(null);
				}
			}
		}
		if( HandleSelection )
		{
			// Ctrl+A selects segments and polygons in the selected polygon, or in the whole group
			// when none is selected.
			if (e.KeyCode == Keys.A && (mControl as GdiDrawingControl.GdiUserControl).ControlKeyPressed)
			{
				if (GridPolygonGroup.SelectedGridPolygon == null)
				{
					GridPolygonGroup.SelectAll(-1, GMEntities.StraightSegment | GMEntities.GridPolygon, true);
				}
				else
				{
					GridPolygonGroup.SelectedGridPolygon.SelectAll(GMEntities.StraightSegment | GMEntities.GridPolygon, true);
				}
			}
		}
	}
	#endregion

	#region State Transition Implementations /////////////////////////////////////////////////

	protected StraightSegment mLastSelected = null;
    protected bool mDoubleClickSelected = false;

	/// <summary>
	/// Snapping always targets segments, polygons and Identity; a vertical segment adds Y
	/// coordinates and Y endpoints, a horizontal one X coordinates and X endpoints. Feedback runs
	/// on Quadrangle views until EndMovingSegment.
	/// </summary>
	protected virtual void StartMovingSegment( StraightSegment pSegment )
	{
		mState = State.Moving;

		mDescriptor = new SsMovementDescriptor( pSegment, CalculateComplexRangeOnMove );
		mSnapTo = GMEntities.StraightSegment | GMEntities.GridPolygon | GMEntities.Identity;
		if ( pSegment.IsVertical ) { mSnapTo |= GMEntities.YCoordinate | GMEntities.YSsEndPoint; }
		else if ( pSegment.IsHorizontal ) { mSnapTo |= GMEntities.XCoordinate | GMEntities.XSsEndPoint; }

		ViewManager.BeginFeedback( GMViewTypes.Quadrangle );
		ViewManager.UpdateViews( true );
	}

	protected virtual void MoveSegment()
	{
		// Snap first so the descriptor is calculated from the snapped point, or from the raw mouse
		// position.
		TrySnap();
		mDescriptor.Calculate( _snapPointWorld );
		if( !mDescriptor.IsValid )
		{
			_snapped = false;
		}
		// The segment's visibility follows IsAtStart, so away from its start only the feedback
		// line shows where it goes.
		mDescriptor.MovedSegment.SetGridObjectVisibility(
			mDescriptor.IsAtStart, GMViewTypes.All, true );
    }

	protected void TrySnap()
	{
		int cmdGroup = !SnapToSameCmdGroupOnly ? -1 :
					GridPolygonGroup.CommandGroupOf( mDescriptor.GridPolygon );
		// Converts the snap range from device to world units: a SnapRange of 5 with m11 of 0.2
		// gives 1.0.
		double scale = mControl.Device.TransformToWorld.m11;
		double snapRange = SnapRange * scale;
		Intersection snapPoint = GridPolygonGroup.Snap(
			MouseposWorld, mSnapTo, snapRange, cmdGroup );

		if( snapPoint == IntersectionType.Intersects )
		{
			_snapPointWorld = snapPoint.GetVect2();
			_snapped = true;
		}
		else
		{
			_snapPointWorld = MouseposWorld;
			_snapped = false;
		}
	}

	/// <summary>
	/// Expects mDescriptor from StartMovingSegment. A valid move away from the start runs
	/// MoveSsCommand; an invalid one away from the start deletes the segment along its line; at the
	/// start, or on cancel, the selection toggle is undone and the segment is shown again.
	/// </summary>
	protected virtual void EndMovingSegment( bool pExecCommand )
	{
		ViewManager.EndFeedback();

		if( pExecCommand )
		{
			if( mDescriptor.IsValid && !mDescriptor.IsAtStart )
			{
				MoveSsCommand cmd = new MoveSsCommand( mDescriptor );
				Execute( cmd );
				ViewManager.SelectAll(
					GMEntities.StraightSegment,
					false, GMViewTypes.All, true );
				NotifyModelChanged( null );
			}
			else if ( !mDescriptor.IsValid && !mDescriptor.IsAtStart )
			{
				DeleteStraightSegmentCommand cmd =
					new DeleteStraightSegmentCommand(
						mDescriptor.GridPolygon,
						mDescriptor.MovedSegment.SegmentLine );

				Execute( cmd );
				ViewManager.SelectAll(
					GMEntities.StraightSegment,
					false, GMViewTypes.All, true );
				NotifyModelChanged( null );
			}
			else
			{
				ViewManager.ToggleSelection( mDescriptor.MovedSegment, GMViewTypes.All );
				mDescriptor.MovedSegment.SetGridObjectVisibility( true, GMViewTypes.All, true );
			}
		}
		else
		{
			mDescriptor.MovedSegment.SetGridObjectVisibility( true, GMViewTypes.All, true );
			ViewManager.ToggleSelection( mDescriptor.MovedSegment, GMViewTypes.All );
		}
		ViewManager.UpdateViews( true );

		// Clearing the state here lets the next press start from StandBy.
		_snapped = false;
		mState = State.StandBy;
		mDescriptor = null;
	}

	#endregion

	#region Drawing/Feedback /////////////////////////////////////////////////

	public override void DrawFeedback()
	{
		base.DrawFeedback();

		// Feedback is drawn only while a move is in progress.
		if ( mState != State.Moving || mDescriptor == null ) { return; }

			Matrix3x3 w2s = mControl.Device.TransformToDevice;
			GdiDrawingControl.GdiDrawingDevice device = (GdiDrawingControl.GdiDrawingDevice)Device;
			LineSegment2 projectedLine = mDescriptor.Destintation;
			IList<Vect2> vertices = mDescriptor.Range.Vertices;

				Graphics graphics = Graphics.FromHdc( device.Hdc );
				try
				{
					Vect2 p1, p2;

					for( int i = 0; i < vertices.Count - 1; i++ )
					{
    					p1 = w2s.HomogeneTransform( vertices[i] );
	    				p2 = w2s.HomogeneTransform( vertices[i + 1] );
					}

					// Only a valid result draws the moved segment, in MovedSegmentPen, and its
					// reference lines for the segment's orientation.
					if( mDescriptor.IsValid )
					{
						p1 = w2s.HomogeneTransform( projectedLine.Start );
						p2 = w2s.HomogeneTransform( projectedLine.End );
						graphics.DrawLine(
							MovedSegmentPen,
							(int)p1.x, (int)p1.y,
							(int)p2.x, (int)p2.y
							);

						if( mDescriptor.MovedSegment.IsHorizontal )
						{
							mFeedbackDrawer.DrawReferenceLinesToSegments(
								mDescriptor.GridPolygon, mDescriptor.MovedSegment, _snapPointWorld, graphics, Orientation.Horizontal );
						}
						else if( mDescriptor.MovedSegment.IsVertical )
						{
							mFeedbackDrawer.DrawReferenceLinesToSegments(
								mDescriptor.GridPolygon, mDescriptor.MovedSegment, _snapPointWorld, graphics, Orientation.Vertical );
						}
					}
				}
				finally
				{
					// The Graphics made from the device context is released after each draw.
					if (graphics != null)
					{
                        graphics.Dispose();
					}
				}
		}
	#endregion

	#region Data Types /////////////////////////////////////////////////
	/// <summary>
	/// StandBy waits for a pick, Selected holds a picked segment before any move, Moving has a live
	/// descriptor and feedback.
	/// </summary>
	protected enum State
	{
		StandBy,
		Selected,
		Moving
	}
	#endregion
}
}
