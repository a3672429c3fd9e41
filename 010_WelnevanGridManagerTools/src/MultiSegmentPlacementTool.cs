/*
 * Places groups of parallel straight segments into a GridPolygonGroup in two left clicks. On the
 * first click inside, DoPlaceFirst asks the caller's GetData delegate for a placement type and
 * value and builds a MultiSegmentPlacementDescriptor at the snap point, using the hovered
 * polygon's command group. While in PlaceEnd, CalculateLines recomputes that descriptor from each
 * new snap point, and the second click executes an add-segment command if the descriptor is valid.
 * A click outside runs ExecClickAway and goes back to PlaceFirst, and each click raises
 * StateChanged. An optional fixed orientation narrows the feedback drawn before the first click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Welnevan.GridManager.Descriptors;
using Welnevan.Commands;
using Welnevan.GridManager.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.Tools
{
	/// <summary>
	/// Tool for placing groups of parallel segments into a GridPolygonGroup via the use of commands.<br/><br/>
	/// </summary>
	public class MultiSegmentPlacementTool : SegmentPlacementToolBase
	{
		/// <summary>
		/// Filled by the caller once per first click; the placement type and the value are passed
		/// unchanged to the descriptor.
		/// </summary>
		public delegate void GetMultiSegmentDataDelegate(out MultiSegmentPlacementDescriptor.PlacementType placementType, out double val);
		public enum State
		{
			PlaceFirst,PlaceEnd
		}
		public delegate void StateChangedDelegate(State pState);
		public enum SegmentsOrientationType
		{
			Auto, Horizontal, Vertical
		}

		protected State mState;
		protected MultiSegmentPlacementDescriptor mDescriptor;
		protected GetMultiSegmentDataDelegate GetData;
		/// <summary>
		/// Null stands for SegmentsOrientationType.Auto; a value forces every placed group to that
		/// orientation.
		/// </summary>
		protected Orientation? mSegmentsOrientation;

		public event StateChangedDelegate StateChanged;

		protected bool cfgSelectCommandGroupOnHover;

		/// <summary>
		/// ONLY WHEN mGpGroup HAS CommandGroups ASSOCIATED. Then the group on which snap has been
		/// reported last will automatically be selected as the group for the next command.
		/// Default to false.
		/// </summary>
		public bool SelectCommandGroupOnHover
		{
			get { return cfgSelectCommandGroupOnHover; }
			set { cfgSelectCommandGroupOnHover = value; }
		}

		public SegmentsOrientationType SegmentsOrientation
		{
			get
			{
				if (mSegmentsOrientation == null)
					return SegmentsOrientationType.Auto;
				else if (mSegmentsOrientation == Orientation.Horizontal)
					return SegmentsOrientationType.Horizontal;
				else
					return SegmentsOrientationType.Vertical;
			}
			set
			{
				// The descriptor was created with the orientation in force at the first click, so
				// changing it mid-placement throws instead.
				if (mState == State.PlaceEnd)
					throw new Exception("Trying to modify SegmentsOrientation, during segment placement!");
				switch (value)
				{
					case SegmentsOrientationType.Auto:
						mSegmentsOrientation = null;
						break;
					case SegmentsOrientationType.Horizontal:
						mSegmentsOrientation = Orientation.Horizontal;
						break;
					case SegmentsOrientationType.Vertical:
						mSegmentsOrientation = Orientation.Vertical;
						break;
				}
			}
		}
		
		
		public MultiSegmentPlacementTool(GridPolygonGroup pGpGroup, CommandStack pCommandStack, GetMultiSegmentDataDelegate pGetData)
			: base(pCommandStack, pGpGroup)
		{
			// The base snap marker is switched off; DrawFeedback draws its own dimension and
			// reference lines instead.
			mShowSnapFeedback = false;
			GetData = pGetData;
		}

		/// <summary>
		/// Specify an orientation for all segments placed. If the user places a segment
		/// which cannot have this orientation, it won't be possible.<br/>
		/// Default to auto. Can be changed via SegmentsOrientation Property.
		/// </summary>
		public MultiSegmentPlacementTool(GridPolygonGroup pGpGroup, CommandStack pCommandStack, GetMultiSegmentDataDelegate pGetData, Orientation pOrientation)
			: this(pGpGroup, pCommandStack, pGetData)
		{
			mSegmentsOrientation = pOrientation;
		}

		public override void Reset()
		{
			// Drops the descriptor, so CalculateLines and DrawFeedback stop using it until the
			// next first click. StateChanged is not raised here.
			mState = State.PlaceFirst;
			mDescriptor = null;
		}

		public override bool IsStandby
		{
			get
			{
				return mState == State.PlaceFirst;
			}
		}

		protected override GMEntities SnapTo
		{
			get
			{
				switch (mState)
				{
					case State.PlaceFirst:
						return GMEntities.HmPolygonHandles | GMEntities.VmPolygonHandles | GMEntities.BayHandle | GMEntities.NetComponent;
					default:
						// After the first click, snapping follows the descriptor's orientation:
						// horizontal groups snap to Hm polygon handles and bay handles, vertical
						// ones to Vm polygon handles and net components.
						if (mDescriptor.Orientation == Orientation.Horizontal)
							return GMEntities.HmPolygonHandles | GMEntities.BayHandle;
						else
							return GMEntities.VmPolygonHandles | GMEntities.NetComponent;
				}
			}
		}

		#region Mouse Button Interaction
		public override void OnLeftButtonDown(Vect2 pMousepos)
		{
			base.OnLeftButtonDown(pMousepos);			        
		
			if ( ! mIsInside )
			{
				ExecClickAway();
				mState = State.PlaceFirst;
				NotifyStateChanged();
			}
			else if (mState == State.PlaceFirst)
			{
				DoPlaceFirst();
				mState = State.PlaceEnd;
				NotifyStateChanged();
			}
			else
			{
				// An invalid descriptor ends the placement without executing a command; the state
				// still returns to PlaceFirst.
				if (mIsInside && mDescriptor.IsValid)
					this.ExecuteAddLines();
				mState = State.PlaceFirst;
				NotifyStateChanged();
			}//else
		}

		private void NotifyStateChanged()
		{
			if (StateChanged != null)
				StateChanged(mState);
		}
		#endregion

		#region Segment Creating

		/// <summary>
		/// Runs on the first click inside, before the state becomes PlaceEnd, so GetData is called
		/// once per placement and the descriptor then exists for CalculateLines and DrawFeedback.
		/// </summary>
		protected void DoPlaceFirst()
		{
			MultiSegmentPlacementDescriptor.PlacementType placementType;
            double val;
			
			//Get necessary data  Length and Number
			GetData(out placementType, out val);
			//Determine the command group of the hovered polygon
			int cmdGroup = GridPolygonGroup.CommandGroupOf(mLastHoveredGridPolygon);
			
			//Create Descriptor
			mDescriptor = new MultiSegmentPlacementDescriptor(GridPolygonGroup, cmdGroup, placementType, _snapPointWorld, val, mSegmentsOrientation);
		}

		protected override void CalculateLines()
		{
			// Before the first click there is no descriptor, so nothing is calculated.
			if (mState != State.PlaceFirst)
			{
				if (cfgSelectCommandGroupOnHover)
				{
					int cmdGroup = GridPolygonGroup.CommandGroupOf(mLastHoveredGridPolygon);
					// A negative result keeps the descriptor's current command group, so hovering
					// outside any grouped polygon does not reset it.
					if (cmdGroup >= 0)
						mDescriptor.CommandGroup = cmdGroup;
				}
				mDescriptor.Calculate(_snapPointWorld, ClipGp );
			}
		}

		protected void ExecuteAddLines()
		{
			// Without a clip polygon, the command targets the whole group with command group -1;
			// otherwise an action is built directly on ClipGp.
			if (ClipGp == null)
			{
				GAddStraightSegmentGroupCommand command =
					new GAddStraightSegmentGroupCommand(this.GridPolygonGroup, -1, mDescriptor.DestinationSegments);
				this.Execute(command);
			}
			else
			{
				AddStraightSegmentGroupAction command =
					new AddStraightSegmentGroupAction(ClipGp, mDescriptor.DestinationSegments, false);
				this.Execute(command);
			}//else
		}
		#endregion

		public override void DrawFeedback()
		{
			// Nothing is drawn once the mouse has left, not even the base feedback.
			if (MouseLeft)
				return;

			base.DrawFeedback();

			if (!mIsInside)
				return;

			using (Graphics _g = GetGraphics())
			{

				if (mState == State.PlaceFirst && mLastHoveredGridPolygon != null)
				{

					// In Auto mode both vertical and horizontal dimension lines are shown, because
					// either orientation may still be chosen.
					if (mSegmentsOrientation == null || mSegmentsOrientation == Orientation.Vertical)
						mFeedbackDrawer.DrawVDynamicDimensionLines(this.GridPolygonGroup, _snapPointWorld.x, _g);
					if (mSegmentsOrientation == null || mSegmentsOrientation == Orientation.Horizontal)
						mFeedbackDrawer.DrawHDynamicDimensionLines(this.GridPolygonGroup, _snapPointWorld.y, _g);

					if (mSegmentsOrientation == null)
					{
						mFeedbackDrawer.DrawReferenceLinesToSegments(mLastHoveredGridPolygon, null, _snapPointWorld,
							_g, Orientation.Horizontal);
						mFeedbackDrawer.DrawReferenceLinesToSegments(mLastHoveredGridPolygon, null, _snapPointWorld,
							_g, Orientation.Vertical);
					}
					else if (mLastHoveredGridPolygon != null)
					{
						// This branch runs only with a fixed orientation, which StartingSegments
						// requires.
						mFeedbackDrawer.DrawSegmentFeedback(this.GridPolygonGroup, StartingSegments, _g);
						mFeedbackDrawer.DrawReferenceLinesToSegments(
							mLastHoveredGridPolygon, null, _snapPointWorld,
							_g, (Orientation)mSegmentsOrientation);
					}


				}//if
				else if (mState == State.PlaceEnd)
				{
					// In PlaceEnd only a valid descriptor draws its segments and the dimension
					// lines along its own orientation.
					if (mDescriptor.IsValid)
					{
						mFeedbackDrawer.DrawSegmentFeedback(this.GridPolygonGroup, mDescriptor.DestinationSegments, _g);

						if (mDescriptor.Orientation == Orientation.Horizontal)
							mFeedbackDrawer.DrawHDynamicDimensionLines(this.GridPolygonGroup, _snapPointWorld.y, _g);
						else
							mFeedbackDrawer.DrawVDynamicDimensionLines(this.GridPolygonGroup, _snapPointWorld.x, _g);
					}
				}//else if

			}//using _g
		}//DrawFeedback

		/// <summary>
		/// This returns the appropriate segments for the initial state, based on the Segment-
		/// Orientation-configuration property.<br/>
		/// Throws Exception when Orientation is AutoOrient;
		/// </summary>
		public List<LineSegment2> StartingSegments
		{
			get
			{
				// Auto has no single line to cut along, so this throws.
				if (mSegmentsOrientation == null)
					throw new Exception("Must be AutoOrient for know StartingSegments!");

				// With horizontal orientation and a snap point at y = 12.5, the line is y = 12.5,
				// and it is cut by the contour of the hovered polygon's command group.
				double at = (mSegmentsOrientation == Orientation.Horizontal) ? _snapPointWorld.y : _snapPointWorld.x;
				Line2 line = new Line2((Orientation)mSegmentsOrientation, at);
				int cmdGroup = GridPolygonGroup.CommandGroupOf(mLastHoveredGridPolygon);
				return this.GridPolygonGroup.CutByContour(line, cmdGroup, true);
			}
		}//StartingSegments
	}
}
