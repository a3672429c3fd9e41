using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Descriptors;

namespace Welnevan.GridManager.Tools
{
	/// <summary>
	/// Derived from GridManagerTool for delegating user events. Encapsulates a GridPolygonGroup (polygon group)
	/// and a CommandStack (commands) and provides methods for moving NetComponents (gnc).
	/// </summary>
	public class NetComponentMovementTool : GridManagerTool
	{
		/// <summary>
		/// Selected is entered when a component is picked, Moving on the first mouse move after
		/// that, and StandBy is restored by release or by the dialog.
		/// </summary>
		protected enum State
		{
			StandBy,
			Selected,
			Moving
		}
		protected State mState;
		protected GNcMovementDescriptor mDescriptor;
		protected NetComponentHandle mLastSelected;

        private FeedbackDrawer mFeedbackDrawer;
		private DetailedDimension mDimension;

        protected BayHandle[] mNearestBayHandles;
		protected GNcMovementDescriptor mLastValidDescriptor;
		

		public override bool IsStandby
		{
			get
			{
				return (mState == State.StandBy);
			}
		}

		// Configuration members
		protected bool cfgHandleSelection = true;
		protected bool cfgSnapToSameCmdGroupOnly = true;

		public NetComponentMovementTool(GridPolygonGroup pGpGroup)
			: base(pGpGroup)
		{
			// Snap is switched on by default here, unlike the base tool.
			mIsSnapEnabled = true; //This switches on snap, since it very useful for thime tool
            mFeedbackDrawer = new FeedbackDrawer(this);
		}

		public override void Reset()
		{
			base.Reset();
			mState = State.StandBy;
		}

		/// <summary>
		/// Allow building hdm's dock onto a van etc. Default to true.
		/// </summary>
		public bool SnapToSameCmdGroupOnly
		{
			get { return cfgSnapToSameCmdGroupOnly; }
			set { cfgSnapToSameCmdGroupOnly = value; }
		}

		#region Feedback Appearance Properties (simple interface)
		public double FeedbackScaleFactor { get { return mFeedbackDrawer.FeedbackScaleFactor; } set { mFeedbackDrawer.FeedbackScaleFactor = value; } }
		public double FeedbackCrossLineLenghth { get { return mFeedbackDrawer.DimensionCrossLineLenghth; } set { mFeedbackDrawer.DimensionCrossLineLenghth = value; } }
		public System.Drawing.Font FeedbackFont { get { return mFeedbackDrawer.DimensionFont; } set { mFeedbackDrawer.DimensionFont = value; } }
		public System.Drawing.Brush FeedbackBrush { get { return mFeedbackDrawer.FeedbackBrush; } set { mFeedbackDrawer.FeedbackBrush = value; } }
		public string FeedbackFormatString { get { return mFeedbackDrawer.DimensionFormatString; } set { mFeedbackDrawer.DimensionFormatString = value; } }
		public TopBottom HorizontalFeedbackLinePosition { get { return mFeedbackDrawer.HorizontalDimensionLinePosition; } set { mFeedbackDrawer.HorizontalDimensionLinePosition = value; } }
		public LeftRight VerticalFeedbackLinePosition { get { return mFeedbackDrawer.VerticalDimensionLinePosition; } set { mFeedbackDrawer.VerticalDimensionLinePosition = value; } }
		public double DimensionLineDistance { get { return mFeedbackDrawer.DimensionLineDistance; } set { mFeedbackDrawer.DimensionLineDistance = value; } }
		#endregion

		/// <summary>
		/// Configures whether selecting a net component to move it is handled by the tool.
		/// Default to true.
		/// </summary>
		public bool HandleSelection
		{
			set { cfgHandleSelection = value; }
			get { return cfgHandleSelection; }
		}

		#region Event Handling
		public override void OnMouseMove(Vect2 pMousepos, VisualDrawing.VisualDrawingTool.MouseButtons pButton)
		{
			base.OnMouseMove(pMousepos, pButton);

			if (mState == State.Selected)
				StartMovingNc(this.mLastSelected);
			else if (mState == State.Moving)
				MoveNc();
		}

		public override void OnLeftButtonUp(Vect2 pMousepos)
		{
			base.OnLeftButtonUp(pMousepos);
			if (mState == State.Selected)
				mState = State.StandBy;
			else if (mState == State.Moving)
				EndMovingNc(false);
		}

		public override void OnRightButtonDown(Vect2 pMousepos)
		{
			base.OnRightButtonDown(pMousepos);
			
			NetComponentHandle ncHandle = null;

			if (mLastValidDescriptor != null)
				ncHandle = GpGroup.GetHandle(mLastValidDescriptor.Orientation, mLastValidDescriptor.Position);

			if (ncHandle != null)
			{
				GNcMovementDescriptor d = GMToolUtils.PopupNchMovementDialogAndCreateDesciptor(this.GpGroup, ncHandle, CreateDialog);
				if (d != null)
				{
					mLastValidDescriptor = d;
					// The dialog result is committed with fromMenu set; the feedback is ended
					// there only if a drag began it.
					this.EndMovingNc(true);
				}
			}//if
		}

		#endregion
		
		private Tools.Dialogs.ISumHolderDialog CreateDialog(double topd, double bottomd, Orientation orientation)
		{
			if (orientation == Orientation.Horizontal)
				return new Dialogs.HSumHolderDialog(this.GdiDrawingControl.LastMouseposCtrl, this.ControlsScreenLocation, this.ControlsSize, topd, bottomd);
			else
				return new Dialogs.VSumHolderDialog(this.GdiDrawingControl.LastMouseposCtrl, this.ControlsScreenLocation, this.ControlsSize, topd, bottomd);
		}
		
		/// <summary>
		/// Switches into Moving state, creates the  mDescriptor which will be used afterwards.
		/// </summary>
		protected virtual void StartMovingNc(NetComponentHandle pNetComponent)
		{
			mState = State.Moving;
			// Starting from the raw mouse position gives an offset of the click point relative to
			// the component, not zero, unless the click was exactly on its position.
			_snapPointWorld = MouseposWorld;

			double offset = CalcOffset();
			// Command group -1 is passed. Hiding the components lets the descriptor's preview
			// stand in for them while moving.
			mDescriptor = new GNcMovementDescriptor(GridPolygonGroup, -1, pNetComponent.Orientation, pNetComponent.Position, offset, true);
			mDescriptor.NetComponentsVisible = false;
			mLastValidDescriptor = mDescriptor;			
			// The dimension across the move direction is the one whose entry at this position
			// shifts.
			mDimension = GridPolygonGroup.GetDetailedDimension(BaseMath.OppositeOrientation(mDescriptor.Orientation));
			mDimension.BeginFeedbackMode(mDimension.GetPositionIndex(mDescriptor.Position));

			//Get the neighbouring bay handles and start their feedback
			mNearestBayHandles = GridPolygonGroup.BayHandlesNextTo(GridPolygonGroup.GetHandle(mDescriptor.Orientation, mDescriptor.Position));
			foreach (BayHandle bh in mNearestBayHandles)
				bh.BeginFeedback(mDescriptor.Position);
		}
		
		/// <summary>
		/// Currently in Moving state, changes the descriptor (and thereby implicitely the power train holder)
		/// to meet the current mouse position. Calls Feedback methods. Stores a valid descriptor for later use.
		/// </summary>
		protected virtual void MoveNc()
		{
			// The snap targets must run parallel to the moved component. Horizontal moves snap to
			// horizontal handles, features and bay handles, vertical ones to their vertical
			// counterparts.
			GMEntities en = (mDescriptor.Orientation == Orientation.Horizontal) ? GMEntities.HmPolygonHandles | GMEntities.HmNetFeatures | GMEntities.BayHandle : GMEntities.VmPolygonHandles | GMEntities.VmNetFeatures | GMEntities.NetComponent;			
			// The option reads inverted: when SnapToSameCmdGroupOnly is true, -1 is passed. Only
			// the shown code's effect is stated here.
			int cmdGroup = (cfgSnapToSameCmdGroupOnly) ? -1 : mDescriptor.CommandGroup;
			Intersection intTo = GridPolygonGroup.Snap(MouseposWorld, en, SnapRangeInWorld, cmdGroup);
			if (intTo == IntersectionType.Intersection)
			{
				_snapPointWorld = intTo.GetVect2();
				_snapped = true;
			}
			else
			{
				_snapPointWorld = MouseposWorld;
				_snapped = false;
			}

			double offset = CalcOffset();


			// A copy is taken before Calculate mutates mDescriptor in place, so the last valid
			// state survives an invalid step.
			GNcMovementDescriptor ex = mDescriptor.Clone();

			mDescriptor.Calculate(offset);

			if (mDescriptor.IsValid)
			{
				mDimension.FeedbackMove(mDescriptor.Offset);
				foreach (BayHandle bh in mNearestBayHandles)
					bh.Feedback(mDescriptor.Offset);

				// This stores a reference, not a copy, so a later invalid Calculate also changes
				// it. The copy branch below covers exactly that case.
				mLastValidDescriptor = mDescriptor;
			}
			else if (ex.IsValid)
			{
				mLastValidDescriptor = ex;
			}
		}

		/// <summary>
		/// Currently in Moving state, terminates moving, reverts to StandBy state and executes the
		/// necessary commands via the commandstack.
		/// </summary>
		protected virtual void EndMovingNc(bool fromMenu)
		{
			if (!fromMenu || mDescriptor != null)
			{
				mDimension.EndFeedbackMove();
				foreach (BayHandle bh in mNearestBayHandles)
					bh.EndFeedback();

				mDescriptor.NetComponentsVisible = true;
			}//if

			// A zero offset within tolerance is not committed, so a click-and-release without
			// movement leaves no undo entry.
			if (mLastValidDescriptor.IsValid && ! ApproximateComparer.Default.IsZero( mLastValidDescriptor.Offset ))
			{
				GMoveNetComponentCommand command = new GMoveNetComponentCommand(mLastValidDescriptor);
				Execute(command);
				// After the move, bay handles and components of the moved group are deselected.
				GridPolygonGroup.SelectAll(mLastValidDescriptor.CommandGroup, GMEntities.BayHandle | GMEntities.NetComponent, false);
				NotifyModelChanged();
			}//if
			_snapped = false;
			mState = State.StandBy;
			mDescriptor = null;
			// All descriptors are cleared, so a right click after the move does nothing until a
			// new move starts.
			mLastValidDescriptor = null;
			mControl.Refresh();
		}

		/// <summary>
		/// Based on MouseposWorld, determinces the offset, the hdm has to move.
		/// </summary>
		protected double CalcOffset()
		{
			// The offset is along the axis perpendicular to the component's line. For example, a
			// vertical component at x=100 with the snap at x=130 gives offset 30.
			return ((mLastSelected.Orientation == Orientation.Vertical) ? _snapPointWorld.x : _snapPointWorld.y) - mLastSelected.Position;
		}

		#region OnDynamicDrawing

		public override void DrawFeedback()
		{
			base.DrawFeedback();
			// The last valid descriptor is drawn, so while the pointer is on an invalid spot the
			// preview stays at the last valid place.
			if (mState == State.Moving && mDescriptor != null && mLastValidDescriptor != null && mLastValidDescriptor.IsValid)
			{
				foreach (VisualDrawing.Elements.VisualDrawingElement e in mLastValidDescriptor.GetDrawingElements())
					e.Draw(Device);

                using (System.Drawing.Graphics _g = System.Drawing.Graphics.FromHdc(((GdiDrawingControl.GdiDrawingDevice)Device).Hdc))
				{
					if (mLastValidDescriptor.Orientation == Orientation.Horizontal)
					{
						// The dimension is drawn at the new location, which is the original
						// position plus the offset.
						mFeedbackDrawer.DrawHDynamicDimensionLines(this.GridPolygonGroup, mLastValidDescriptor.Position + mLastValidDescriptor.Offset, _g );
					}//if
					else
					{
						mFeedbackDrawer.DrawVDynamicDimensionLines(this.GridPolygonGroup, mLastValidDescriptor.Position  + mLastValidDescriptor.Offset, _g );
					}//else
				}//using _g
			}//if
		}//DrawFeedback

		#endregion
	}
}
