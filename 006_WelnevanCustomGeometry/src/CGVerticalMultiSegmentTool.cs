/*
 * Adds vertical edges to a wireframe model by cutting a picked face with planes whose normal is
 * the cross product of world Z and the face normal. In the idle state each mouse move picks a face
 * and previews the cut through the hit point. A left click fixes the start point and enters the
 * distributing state. There, moves rebuild a series of parallel cuts between the start and the
 * current point, spaced either by a fixed distance or by a fixed count. A second click, or the
 * palette's apply, adds all previewed segments as edges in one operation. The face, hit point,
 * preview and split lists are shared fields that these handlers write and read in turn.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;

namespace Welnevan.CustomGeometry
{
	public class CGVerticalMultiSegmentTool : CustomGeometryTool
	{
		#region Fields

		/// <summary>
		/// Defaults used until SegmentDistance and NumberOfCopies are set through the properties.
		/// </summary>
		private static readonly double DefaultSegmentDistance = 200;
		private static readonly int DefaultNumberOfCopies = 4;

		/// <summary>
		/// Last picked world point, replaced by the snap point whenever an edge is snapped; it is
		/// the end of the distribution in CreateSplits.
		/// </summary>
		private Vect3 mHitPoint;

		/// <summary>
		/// Face from the last successful GetSegments, so that hovering one of its edges or
		/// vertices, where PickFace finds no face, still resolves to it.
		/// </summary>
		private WireframeFace mLastHitFace;

		private WireframeFace mCurrentFace;

		/// <summary>
		/// Another visible face sharing the picked or snapped edge; in the distributing state,
		/// moving onto it swaps it with mCurrentFace.
		/// </summary>
		private WireframeFace mCurrentFaceNeighbour;

		private Vect3 mStartingPoint;

		/// <summary>
		/// Preview cut through the idle hit point; it is drawn but never added, since CreateSplits'
		/// first plane passes through the start point as well.
		/// </summary>
		private List<LineSegment3> mStartingSplit;

		/// <summary>
		/// One segment list per cutting plane, rebuilt by CreateSplits and committed by
		/// AddSegments.
		/// </summary>
		private List<List<LineSegment3>> mSplits = new List<List<LineSegment3>>();

		private double mSegmentDistance = DefaultSegmentDistance;

		private int mNumberOfCopies = DefaultNumberOfCopies;

		private MultiSegmentTypes mDefinitionType = MultiSegmentTypes.NumberOfCopies;

		private bool mLimitedToFace = false;

		#endregion

		public CGVerticalMultiSegmentTool(WireframeModel pWireframe, CustomGeometryManager pManager)
			: base(pWireframe, pManager)
		{

		}

		#region Properties

		public double SegmentDistance
		{
			get { return mSegmentDistance; }
			set { mSegmentDistance = value; }
		}

		public int NumberOfCopies
		{
			get { return mNumberOfCopies; }
			set { mNumberOfCopies = value; }
		}

		public MultiSegmentTypes DefinitionType
		{
			get { return mDefinitionType; }
			set { mDefinitionType = value; }
		}

		public bool LimitedToFace
		{
			get { return mLimitedToFace; }
			set { mLimitedToFace = value; }
		}

		#endregion

		protected override void OnAttached()
		{
			base.OnAttached();

			SetState(States.Idle);

			mVertexSnapEnabled = true;
			mEdgeSnapEnabled = true;

			mManager.Palette.ShowXYZCoordsControl();

			// Clears splits left from an earlier use so they are neither drawn nor committed.
			mSplits.Clear();
		}

        public override void OnEnterState(States pState)
        {
            base.OnEnterState(pState);

            switch (pState)
            {
                case States.Idle:
                    break;
                case States.DistributingMultiSegments:
                    // Entering distribution drops the previous run's splits, so nothing stale
                    // shows before the pointer reaches the face.
                    mSplits.Clear();
                    break;
            }
        }

		protected override bool OnLeftButtonUp(Vect2F pMousepos)
		{
			if (base.OnLeftButtonUp(pMousepos)) return true;

            switch (State)
            {
                case States.Idle:
                    // The start is the hit point of the last idle move; mCurrentFace and
                    // mStartingSplit also stay as that move left them.
                    mStartingPoint = mHitPoint;
                    SetState(States.DistributingMultiSegments);
                    return true;
                case States.DistributingMultiSegments:
                    // If the pointer never reached the current face, mSplits is still empty and
                    // the operation runs with no edges.
                    AddSegments();
                    SetState(States.Idle);
                    return true;
            }
            return false;
        }
	
		protected override bool OnRightButtonUp(Vect2F pMousepos)
		{
			if (base.OnRightButtonUp(pMousepos)) return true;

			mHitPoint = Vect3.Zero;
			// The input mode toggles only when something is picked and the button is released
			// exactly where it was pressed.
			if (Pick(pMousepos, out mHitPoint) != null && pMousepos.x == MouseDownPos.x && pMousepos.y == MouseDownPos.y)
			{
				if (mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
				{
					mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
				}
				else
				{
					mManager.InputMode = CustomGeometryManager.InputModes.Graphical;
				}
				return true;
			}
			return false;
		}

		protected override bool OnMouseMove(Vect2F pMousepos, MouseButtons pButton)
		{
			// In numerical mode, moves are swallowed so the palette's typed coordinates drive the
			// tool instead.
			if (mManager.InputMode == CustomGeometryManager.InputModes.Numerical) return true;

			base.OnMouseMove(pMousepos, pButton);

			switch (State)
			{
                case States.Idle:
					// Reset on every move, so a miss leaves no preview and no stale neighbour.
					mCurrentFace = null;
					mCurrentFaceNeighbour = null;
					mStartingSplit = null;
					List<LineSegment3> segments;
					WireframeFace face;
					if (GetSegments(pMousepos, out segments, out face))
					{
						mCurrentFace = face;
						mStartingSplit = segments;
					}
					mManager.Palette.CoordsControl.Set(mHitPoint, Vect3.Zero, CoordsControl.CoordSysTypes.World, Vect3.Zero);
					DrawFeedback();
					return true;
				case States.DistributingMultiSegments:
					WireframeElement element = Pick(pMousepos, out mHitPoint);
					if (mSnappedEdge != null) { mHitPoint = mSnapPoint; }
					if (element != null)
					{
						// Splits are rebuilt only while the pointer is on the current face, one of
						// its edges or one of its vertices; elsewhere mSplits keeps its last
						// result.
						bool onCurrentFace = false;
						if (mCurrentFace != null)
						{
							if ((element is WireframeFace && element as WireframeFace == mCurrentFace) ||
								(element is WireframeEdge && mCurrentFace.HasEdge(element as WireframeEdge)) ||
								(element is WireframeVertex && mCurrentFace.HasVertex(element as WireframeVertex)))
							{
								CreateSplits();
								onCurrentFace = true;
							}
						}
						// A neighbour is taken only if its normal is not parallel to Z. After the
						// swap, the old face becomes the neighbour, so moving back switches again,
						// while mStartingPoint stays fixed.
						if (!onCurrentFace && mCurrentFaceNeighbour != null &&
							!ApproximateComparer.LegacyEpsilonApx.Equals(Vect3.Cross(Vect3.UnitZ, mCurrentFaceNeighbour.Normal), Vect3.Zero))
						{
							if ((element is WireframeFace && element as WireframeFace == mCurrentFaceNeighbour) ||
								(element is WireframeEdge && mCurrentFaceNeighbour.HasEdge(element as WireframeEdge)) ||
								(element is WireframeVertex && mCurrentFaceNeighbour.HasVertex(element as WireframeVertex)))
							{
								WireframeFace tempX = mCurrentFace;
								mCurrentFace = mCurrentFaceNeighbour;
								mCurrentFaceNeighbour = tempX;
								CreateSplits();
							}
						}
					}
					mManager.Palette.CoordsControl.Set(mHitPoint, Vect3.Zero, CoordsControl.CoordSysTypes.World, Vect3.Zero);
                    DrawFeedback();
					return true;
			}
			return false;
		}

		protected override bool OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				switch (State)
				{
					case States.DistributingMultiSegments:
						SetState(States.Idle);
                        DrawFeedback();
						break;
				}
			}
			return base.OnKeyDown(e);
		}

		protected override void OnPaletteApplied(object sender, EventArgs e)
		{
			// The typed coordinate is projected to a screen position so the same picking as with
			// the mouse can run on it.
			Vect2F pMousepos = PresentationUtils.ProjectToViewport(Control.Renderer, mManager.Palette.CoordsControl.GetVect3().ToVect3F());
			OnMouseMove(pMousepos, MouseButtons.None);

            switch (State)
			{
                case States.Idle:
					// In numerical input, the start is the typed coordinate itself, while
					// GetSegments recomputes mHitPoint from the projected pick.
					mStartingPoint = mManager.Palette.CoordsControl.GetVect3();
					mCurrentFace = null;
					mStartingSplit = null;
					List<LineSegment3> segments;
					WireframeFace face;
					if (GetSegments(pMousepos, out segments, out face))
					{
						mCurrentFace = face;
						mStartingSplit = segments;
					}
					SetState(States.DistributingMultiSegments);
					mManager.MoveFocusOnPaletteOwner();
					DrawFeedback();
					break;
				case States.DistributingMultiSegments:
					WireframeElement element = Pick(pMousepos, out mHitPoint);
					if (mSnappedEdge != null) { mHitPoint = mSnapPoint; }
					// Unlike a mouse move, no switch to the neighbour face happens here before the
					// splits are committed.
					if (mCurrentFace != null &&
						((element is WireframeFace && element as WireframeFace == mCurrentFace) ||
						(element is WireframeEdge && mCurrentFace.HasEdge(element as WireframeEdge)) ||
						(element is WireframeVertex && mCurrentFace.HasVertex(element as WireframeVertex))))
					{
						CreateSplits();
					}
					AddSegments();
					SetState(States.Idle);
					mManager.MoveFocusOnPaletteOwner();
					DrawFeedback();
					break;
			}
		}

		#region Rendering

		protected override void DrawFeedbackCore()
		{
			base.DrawFeedbackCore();
			switch (State)
			{
                case States.Idle:
					if (mStartingSplit != null)
					{
						DrawSegments(mStartingSplit);
					}
					break;
				case States.DistributingMultiSegments:
					if (mStartingSplit != null)
					{
						DrawSegments(mStartingSplit);
					}
					foreach (List<LineSegment3> s in mSplits)
					{
						DrawSegments(s);
					}
					break;
			}
		}

		/// <summary>
		/// Each segment becomes a red line in the feedback group, converted to float vectors for
		/// rendering.
		/// </summary>
		private void DrawSegments(List<LineSegment3> pSegments)
		{
			foreach (LineSegment3 l in pSegments)
			{
				FeedbackGroup.Add(new Line3D((Vect3F)l.Start, (Vect3F)l.End, Vect4F.Red));
			}
		}

		#endregion

		#region WireframeModel Editing

		/// <summary>
		/// mCurrentFace must be non-null, since it is dereferenced in both branches; both callers
		/// check it first.
		/// </summary>
		protected void CreateSplits()
		{
			mSplits.Clear();
			int i = 0;
			switch (mDefinitionType)
			{
				case MultiSegmentTypes.Distance:
					// A zero-length drag leaves mSplits empty.
					if (ApproximateComparer.LegacyEpsilonApx.Equals(mHitPoint, mStartingPoint)) { return; }
					Vect3 distVect = Vect3.Normalize(mHitPoint - mStartingPoint);
					// The step runs along the drag, scaled so its projection on the face's BaseX
					// equals mSegmentDistance. A drag at 60 degrees to BaseX gives a dot of 0.5,
					// so the step is 400 long for a distance of 200.
					var dist = mSegmentDistance / System.Math.Abs(distVect * mCurrentFace.BaseX) * distVect;
					// Count of whole steps that fit in the drag's projection on BaseX; the loop
					// below runs stepCount + 1 times, so the starting plane is always included. A 450
					// projection with distance 200 gives stepCount 2 and planes at 0, 200 and 400.
					var stepCount = (int)(System.Math.Abs((mHitPoint - mStartingPoint) * mCurrentFace.BaseX) / mSegmentDistance);
					Vect3 center2 = mStartingPoint;
					for (; i <= stepCount; ++i)
					{
						// The plane normal is horizontal, so the plane is vertical and its cut
						// lines on the face are vertical.
						var splitter2 = new Plane3(center2, Vect3.Cross(Vect3.UnitZ, mCurrentFace.Normal));
						var verticals2 = mWireframe.GetSplittingLines(splitter2, mCurrentFace, mLimitedToFace, true);
						RemoveGroundSegments(verticals2);
						mSplits.Add(verticals2);
						center2 = center2 + dist;
					}
					break;
				case MultiSegmentTypes.NumberOfCopies:
					// The drag is divided into mNumberOfCopies steps and the loop includes both
					// ends. With 4 copies and a drag of 800, the planes lie at 0, 200, 400, 600
					// and 800, giving five segment sets.
					Vect3 distVect1 = (mHitPoint - mStartingPoint) / mNumberOfCopies;
					Vect3 center = mStartingPoint;
					for (; i <= mNumberOfCopies; ++i)
					{
						var splitter = new Plane3(center, Vect3.Cross(Vect3.UnitZ, mCurrentFace.Normal));
						var verticals = mWireframe.GetSplittingLines(splitter, mCurrentFace, mLimitedToFace, true);
						RemoveGroundSegments(verticals);
						mSplits.Add(verticals);
						center = center + distVect1;
					}
					break;
			}
		}

		/// <summary>
		/// Drops segments lying wholly at z near zero, so cuts along ground level are not added as
		/// edges.
		/// </summary>
		private static void RemoveGroundSegments(List<LineSegment3> segments)
		{
			for (int i = 0; i < segments.Count; ++i)
			{
				if (ApproximateComparer.LegacyEpsilonApx.IsZero(segments[i].Start.z) &&
					ApproximateComparer.LegacyEpsilonApx.IsZero(segments[i].End.z))
				{
					segments.RemoveAt(i);
					// Stepping back re-examines the element that shifted into slot i after the
					// removal.
					i--;
				}
			}
		}

		protected void AddSegments()
		{
			mWireframe.CallActionStarted();
			// The new edges go into the current face's group if it has one, otherwise into the
			// manager's group, all within one operation.
			mWireframe.BeginOperation(mCurrentFace != null && mCurrentFace.IsGrouped ? mCurrentFace.Group : mManager.Group);
			foreach (List<LineSegment3> s in mSplits)
			{
				foreach (LineSegment3 l in s)
				{
					mWireframe.AddEdge(l);
				}
			}
			mWireframe.EndOperation();
			// After the operation ends, the views are updated, the scene is committed and the
			// control is repainted, so the new edges appear.
			Wireframe.UpdateViews(mManager.ViewFilter);
			Scene.CommitChanges();
			Control.Invalidate();
		}

		#endregion

		/// <summary>
		/// Resolves the face under the pointer, falling back to the last face when an edge or
		/// vertex of it is hit. It records a neighbour across the edge and returns the vertical cut
		/// through the hit point, without ground segments.
		/// </summary>
		protected bool GetSegments(Vect2F pMousepos, out List<LineSegment3> pSegments, out WireframeFace pFace)
		{
			pSegments = new List<LineSegment3>();
			mHitPoint = Vect3.Zero;
			WireframeFace face = PickFace(pMousepos, out mHitPoint);
			if (face == null && mLastHitFace != null)
			{
				WireframeElement element = Pick(pMousepos, out mHitPoint);
				if (element != null)
				{
					if (element is WireframeEdge)
					{
						WireframeEdge edge = element as WireframeEdge;
						if (mLastHitFace.HasEdge(edge))
						{
							face = mLastHitFace;
						}
						// The neighbour is the first visible face of the edge other than the
						// resolved face; if no face was resolved, any of the edge's faces
						// qualifies.
						foreach (WireframeFace f in edge.FacesVisible)
						{
							if (f != face)
							{
								mCurrentFaceNeighbour = f;
                                break;
							}
						}
					}
					if (element is WireframeVertex)
					{
						WireframeVertex vertex = element as WireframeVertex;
						if (mLastHitFace.HasVertex(vertex))
						{
							face = mLastHitFace;
						}
					}
				}
			}
			// A snapped edge overrides both the hit point and the edge used in the neighbour
			// search.
			if (mSnappedEdge != null)
            {
                mHitPoint = mSnapPoint;
                foreach (WireframeFace f in mSnappedEdge.FacesVisible)
                {
                    if (f != face)
                    {
                        mCurrentFaceNeighbour = f;
                        break;
                    }
                }
            }
			// Faces whose normal is parallel to unit Z are rejected, because the cross product with unit Z
			// vanishes there and gives no vertical splitting plane.
			if (face != null && !ApproximateComparer.LegacyEpsilonApx.Equals(Vect3.Cross(Vect3.UnitZ, face.Normal), Vect3.Zero))
			{
                pFace = face;
                mLastHitFace = face;
				var splitter = new Plane3(mHitPoint, Vect3.Cross(Vect3.UnitZ, face.Normal));
				List<LineSegment3> segments = mWireframe.GetSplittingLines(splitter, face, mLimitedToFace, true);
				foreach (LineSegment3 seg in segments)
				{
					// Applies the same ground-level rule as RemoveGroundSegments, but copies the
					// kept segments into pSegments.
					if (!(ApproximateComparer.LegacyEpsilonApx.IsZero(seg.Start.z) &&
						  ApproximateComparer.LegacyEpsilonApx.IsZero(seg.End.z)))
					{
						pSegments.Add(seg);
					}
				}
				return true;
			}
            // On failure pSegments is an empty list, not null, and mHitPoint still holds the last
            // pick.
            pFace = null;
			return false;
		}
	}
}
