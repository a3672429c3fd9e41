/*
 * Adds horizontal split lines to a wireframe model as new edges, at evenly spaced heights between
 * a picked starting point and a picked final point. While idle, mouse moves pick a face or element
 * and compute the starting split on the horizontal plane through the hit point. A left click
 * switches to distributing, where each move sets the final height and CreateSplits fills mSplits
 * with one list of segments per height. A second left click, or applying typed coordinates in the
 * palette, hands mSplits to AddSegments, which writes them all in one wireframe operation and
 * returns to idle. DrawFeedbackCore shows the starting split and pending splits as red lines, and
 * Escape discards them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Welnevan.AppFwExt.ProjectFramework;

using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;

using Welnevan.Wireframe;

using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.CustomGeometry
{
    public class CGHorizontalMultiSegmentTool : CustomGeometryTool
    {
        private const double DefaultSegmentDistance = 200;
        private const int DefaultNumberOfCopies = 4;

        /// <summary>
        /// World point under the cursor. It is overwritten by each pick and replaced by the snap
        /// point whenever an edge is snapped.
        /// </summary>
        private Vect3 mHitPoint;
        /// <summary>
        /// Last face hit directly while idle. It is kept across moves so that an edge or vertex of
        /// it still counts as that face when PickFace finds nothing, as over a hole.
        /// </summary>
        private WireframeFace mLastHitFace = null;
        private WireframeFace mCurrentFace = null;
        /// <summary>
        /// Another visible face sharing the hovered or snapped edge. During distribution it is
        /// swapped with mCurrentFace when the cursor moves onto it.
        /// </summary>
        private WireframeFace mCurrentFaceNeighbour = null;
        private double mFinalHeight;
        private double mStartingHeight;

        /// <summary>
        /// Segments at the starting height, used only for feedback; AddSegments writes mSplits, not
        /// this list.
        /// </summary>
        private List<LineSegment3> mStartingSplit = new List<LineSegment3>();

        /// <summary>
        /// One list of segments per height, rebuilt by CreateSplits and also cleared on attach and
        /// on entering the distributing state.
        /// </summary>
        private readonly List<List<LineSegment3>> mSplits = new List<List<LineSegment3>>();

        /// <summary>
        /// Spacing used in Distance mode. Only its size counts, since CreateSplits gives it the
        /// sign of the direction from starting to final height.
        /// </summary>
        public double SegmentDistance
        {
            get => mSegmentDistance;
            set => mSegmentDistance = value;
        }

        /// <summary>
        /// Number of intervals in NumberOfCopies mode: the height range is divided by it, so 4
        /// gives splits at 5 heights, both ends included.
        /// </summary>
        public int NumberOfCopies
        {
            get => mNumberOfCopies;
            set => mNumberOfCopies = value;
        }

        public MultiSegmentTypes DefinitionType
        {
            get => mDefinitionType;
            set => mDefinitionType = value;
        }

        private double mSegmentDistance = DefaultSegmentDistance;
        private int mNumberOfCopies = DefaultNumberOfCopies;
        private MultiSegmentTypes mDefinitionType = MultiSegmentTypes.NumberOfCopies;

        /// <summary>
        /// When set, splits are clipped to the current face instead of crossing the whole model.
        /// Distribution then follows the cursor only while it is on that face or its neighbour.
        /// </summary>
        private bool mLimitedToFace = false;
        public bool LimitedToFace
        {
            get => mLimitedToFace;
            set => mLimitedToFace = value;
        }

        public CGHorizontalMultiSegmentTool(WireframeModel pWireframe, CustomGeometryManager pManager) : base(pWireframe, pManager)
        {
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            SetState(States.Idle);
            mVertexSnapEnabled = true; // enable vertex snapping
            mEdgeSnapEnabled = true; // enable edge snapping

            mManager.Palette.ShowXYZCoordsControl();

            // Discards splits left from an earlier use of the tool.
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
                    // Each distribution starts with no pending splits; mStartingSplit is kept from
                    // the idle moves.
                    mSplits.Clear();
                    break;
            }
        }

        protected override bool OnLeftButtonUp(Vect2F pMousepos)
        {
            if (base.OnLeftButtonUp(pMousepos))
                return true;

            switch (State)
            {
                case States.Idle:
                    SetState(States.DistributingMultiSegments);
                    return true;

                case States.DistributingMultiSegments:
                    // The heights come from the splits built on the last mouse move; the click
                    // position is only picked to choose the group.
                    AddSegments(pMousepos);
                    SetState(States.Idle);
                    return true;

                default:
                    return false;
            }
        }

        protected override bool OnRightButtonUp(Vect2F pMousepos)
        {
            if (base.OnRightButtonUp(pMousepos))
                return true;

            mHitPoint = Vect3.Zero;

            // check if hit
            WireframeElement hit = Pick(pMousepos, out mHitPoint);

            // Toggles between graphical and numerical input only for a click on an element that
            // was released where it was pressed, so a right drag leaves the mode unchanged.
            if (hit != null && pMousepos.x == MouseDownPos.x && pMousepos.y == MouseDownPos.y)
            {
                if (mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
                    mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
                else
                    mManager.InputMode = CustomGeometryManager.InputModes.Graphical;
                return true;
            }

            return false;
        }

        protected override bool OnMouseMove(Vect2F pMousepos, System.Windows.Forms.MouseButtons pButton)
        {
            // In numerical input the cursor is ignored, so picking does not overwrite the values
            // typed in the palette.
            if (mManager.InputMode == CustomGeometryManager.InputModes.Numerical)
                return true;

            base.OnMouseMove(pMousepos, pButton);

            mHitPoint = Vect3.Zero;

            // check if a Primitive is hit
            WireframeElement hitElement = Pick(pMousepos, out mHitPoint);

            switch (State)
            {
                case States.Idle:

                    // Both faces are reset on every idle move, so a face is not used after the
                    // cursor leaves it.
                    mCurrentFace = null;
                    mCurrentFaceNeighbour = null;

                    WireframeFace hitFace = PickFace(pMousepos, out mHitPoint);

                    // special for multiple splitting of a horizontal face containing holes:
                    // if no face is hit directly but there is an element - if all faces containing this element
                    // match with the hit element, no new picking is needed => mLastHitFace can be used
                    if (hitFace == null && mLastHitFace != null && hitElement != null)
                    {
                        if (hitElement is WireframeEdge hitEdge)
                        {
                            if (mLastHitFace.HasEdge(hitEdge))
                            {
                                hitFace = mLastHitFace;
                            }

                            //count neighbours, ignore edges inbetween faces
                            foreach (WireframeFace face in hitEdge.FacesVisible)
                            {
                                if (face == hitFace)
                                    continue;

                                mCurrentFaceNeighbour = face;
                                break;
                            }
                        }

                        if (hitElement is WireframeVertex hitVertex)
                        {
                            if (mLastHitFace.HasVertex(hitVertex))
                            {
                                hitFace = mLastHitFace;
                            }
                        }
                    }

                    if (hitFace != null)
                    {
                        mCurrentFace = hitFace;
                        mLastHitFace = hitFace;
                    }

                    // A snapped edge moves the hit point onto the edge. If that edge borders
                    // another visible face, the neighbour is taken from it, replacing any found
                    // above.
                    if (mSnappedEdge != null)
                    {
                        mHitPoint = mSnapPoint;

                        //count neighbours, ignore edges inbetween faces
                        foreach (WireframeFace face in mSnappedEdge.FacesVisible)
                        {
                            if (face == hitFace)
                                continue;

                            mCurrentFaceNeighbour = face;
                            break;
                        }
                    }

                    if (mLimitedToFace)
                    {
                        // Limited mode needs a face. With only an edge or vertex hit that is not
                        // on mLastHitFace, the previous starting split and height stay.
                        if (hitFace != null)
                        {
                            Plane3 plane = new Plane3(mHitPoint, Vect3.UnitZ);
                            mStartingHeight = mHitPoint.z;
                            mStartingSplit = mWireframe.GetSplittingLines(plane, hitFace, true);

                            // Shows the hit point in the palette so it can be edited and applied
                            // numerically.
                            mManager.Palette.CoordsControl.Set(mHitPoint, Vect3.Zero, CoordsControl.CoordSysTypes.World, Vect3.Zero);
                        }
                    }
                    else
                    {
                        // Without the limit any hit element is enough, and the split crosses the
                        // whole model.
                        if (hitElement != null)
                        {
                            Plane3 plane = new Plane3(mHitPoint, Vect3.UnitZ);
                            mStartingHeight = mHitPoint.z;
                            mStartingSplit = mWireframe.GetSplittingLines(plane);

                            mManager.Palette.CoordsControl.Set(mHitPoint, Vect3.Zero, CoordsControl.CoordSysTypes.World, Vect3.Zero);
                        }
                    }

                    DrawFeedback();
                    return true;

                case States.DistributingMultiSegments:

                    if (mSnappedEdge != null)
                    {
                        mHitPoint = mSnapPoint;
                    }

                    // The final height is taken from the hit point on every move, whether or not
                    // the splits are rebuilt below.
                    mFinalHeight = mHitPoint.z;

                    // With nothing under the cursor, the splits from the previous move are kept.
                    if (hitElement != null)
                    {
                        bool onCurrentFace = false;
                        if (mCurrentFace != null)
                        {
                            // Unlimited mode rebuilds whenever a current face exists. Limited mode
                            // rebuilds only when the hovered element is that face or one of its
                            // edges or vertices.
                            if (!mLimitedToFace ||
                                (hitElement is WireframeFace hitElementFace1 && hitElementFace1 == mCurrentFace || // is it the face?
                                 hitElement is WireframeEdge hitElementEdge && mCurrentFace.HasEdge(hitElementEdge) || // does the face contain the element?
                                 hitElement is WireframeVertex hitElementVertex && mCurrentFace.HasVertex(hitElementVertex)))
                            {
                                CreateSplits();
                                onCurrentFace = true;
                            }
                        }

                        if (!onCurrentFace && mCurrentFaceNeighbour != null)
                        {
                            if (!mLimitedToFace ||
                                (hitElement is WireframeFace hitElementFace2 && hitElementFace2 == mCurrentFaceNeighbour || // is it the face?
                                 hitElement is WireframeEdge hitElementEdge && mCurrentFaceNeighbour.HasEdge(hitElementEdge) || // does the face contain the element?
                                 hitElement is WireframeVertex hitElementVertex && mCurrentFaceNeighbour.HasVertex(hitElementVertex)))
                            {
                                // check the other neighbour
                                WireframeFace tempFace = mCurrentFace;
                                // CreateSplits works on mCurrentFace, so the faces are swapped
                                // first. The swap persists, making the original face the neighbour
                                // for later moves.
                                mCurrentFace = mCurrentFaceNeighbour;
                                mCurrentFaceNeighbour = tempFace;

                                CreateSplits();
                            }
                        }
                    }

                    mManager.Palette.CoordsControl.Set(mHitPoint, Vect3.Zero, CoordsControl.CoordSysTypes.World, Vect3.Zero);

                    DrawFeedback();
                    return true;

                default:
                    return false;
            }
        }

        protected override bool OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape && State == States.DistributingMultiSegments)
            {
                SetState(States.Idle);
                DrawFeedback();
            }

            return base.OnKeyDown(e);
        }

        protected override void OnPaletteApplied(object sender, EventArgs e)
        {
            // Projects the typed point to screen coordinates and feeds it through OnMouseMove as a
            // synthetic move; in numerical input that call returns at once.
            Vect2F pos = PresentationUtils.ProjectToViewport(Control.Renderer, mManager.Palette.CoordsControl.GetVect3().ToVect3F());

            OnMouseMove(pos, MouseButtons.None);

            switch (State)
            {
                case CustomGeometryTool.States.Idle:

                    // The starting split is rebuilt from the typed point across the whole model,
                    // without the face limit. The starting height is taken from the typed point.
                    Plane3 plane = new Plane3(mManager.Palette.CoordsControl.GetVect3(), Vect3.UnitZ);
                    mStartingHeight = mManager.Palette.CoordsControl.GetVect3().z;
                    mStartingSplit = mWireframe.GetSplittingLines(plane);

                    // Entering distributing clears mSplits, so the typed starting split is the
                    // only feedback until a final height is given.
                    SetState(CustomGeometryTool.States.DistributingMultiSegments);
                    mManager.MoveFocusOnPaletteOwner();
                    DrawFeedback();
                    break;

                case CustomGeometryTool.States.DistributingMultiSegments:

                    // Only the z of the typed point is used for the final height.
                    mFinalHeight = mManager.Palette.CoordsControl.GetVect3().z;

                    // Splits must be rebuilt before AddSegments, which only writes what mSplits
                    // already holds.
                    CreateSplits();

                    // The projected typed point is picked to choose the group for the new edges.
                    AddSegments(pos);

                    SetState(CustomGeometryTool.States.Idle);
                    mManager.MoveFocusOnPaletteOwner();
                    DrawFeedback();
                    break;
            }
        }

        protected void CreateSplits()
        {
            // Cleared first, so an early return on a zero step leaves nothing to draw or add.
            mSplits.Clear();

            switch (mDefinitionType)
            {
                case MultiSegmentTypes.Distance:
                    // The step takes the sign of the direction: start 0 and final −500 give −200.
                    // Equal heights also give a negative step, so the loop below still yields one
                    // split at the starting height.
                    double distance = (mFinalHeight - mStartingHeight > 0 ? 1.0 : -1.0) * mSegmentDistance;

                    // A zero SegmentDistance would never advance the loop, so it returns with no
                    // splits.
                    if (ApproximateComparer.LegacyEpsilonApx.IsZero(distance))
                    {
                        return;
                    }

                    // Heights run from the starting height toward the final height, both ends
                    // included within the tolerance. Start 0, final 500 and step 200 give 0, 200
                    // and 400, then 600 passes the end, so there are three lists and the first is
                    // at the starting height.
                    for (double currentHeight = mStartingHeight; distance >= 0 && currentHeight < mFinalHeight + ApproximateComparer.LegacyEpsilonApx.Eps ||
                        distance < 0 && currentHeight > mFinalHeight - ApproximateComparer.LegacyEpsilonApx.Eps; currentHeight += distance)
                    {
                        List<LineSegment3> curList;
                        if (mLimitedToFace)
                        {
                            // Limited mode clips each plane to mCurrentFace; otherwise the plane
                            // cuts the whole model.
                            curList = mWireframe.GetSplittingLines(new Plane3(new Vect3(0, 0, currentHeight), Vect3.UnitZ), mCurrentFace, true);
                        }
                        else
                        {
                            curList = mWireframe.GetSplittingLines(new Plane3(new Vect3(0, 0, currentHeight), Vect3.UnitZ));
                        }
                        mSplits.Add(curList);
                    }

                    break;
                case MultiSegmentTypes.NumberOfCopies:
                    // Start 100, final 500 and 4 copies give a step of 100 and heights 100, 200,
                    // 300, 400 and 500. The tolerance in the loop keeps the final height when
                    // repeated addition rounds slightly past it.
                    double dist = (mFinalHeight - mStartingHeight) / mNumberOfCopies;

                    // Equal heights give a zero step, which would never end the loop, so it
                    // returns with no splits.
                    if (ApproximateComparer.LegacyEpsilonApx.IsZero(dist))
                    {
                        return;
                    }

                    for (double currentHeight = mStartingHeight; dist >= 0 && currentHeight < mFinalHeight + ApproximateComparer.LegacyEpsilonApx.Eps ||
                        dist < 0 && currentHeight > mFinalHeight - ApproximateComparer.LegacyEpsilonApx.Eps; currentHeight += dist)
                    {
                        List<LineSegment3> curList;
                        if (mLimitedToFace)
                        {
                            curList = mWireframe.GetSplittingLines(new Plane3(new Vect3(0, 0, currentHeight), Vect3.UnitZ), mCurrentFace, true);
                        }
                        else
                        {
                            curList = mWireframe.GetSplittingLines(new Plane3(new Vect3(0, 0, currentHeight), Vect3.UnitZ));
                        }
                        mSplits.Add(curList);
                    }

                    break;
            }
        }

        protected void AddHorizontalSegments(Vect3 pPoint)
        {
            // Splits the whole model on one horizontal plane through pPoint and adds the segments
            // as edges in a single operation in the manager's group, without refreshing the views.
            Plane3 plane = new Plane3(pPoint, Vect3.UnitZ);

            mWireframe.CallActionStarted();
            mWireframe.BeginOperation(mManager.Group);

            List<LineSegment3> list = mWireframe.GetSplittingLines(plane);

            foreach (LineSegment3 seg in list)
            {
                mWireframe.AddEdge(seg);
            }

            mWireframe.EndOperation();
        }

        protected void AddSegments(Vect2F pMousepos)
        {
            mHitPoint = Vect3.Zero;

            // check if the first splitting line is hit
            WireframeElement elementHit =  Pick(pMousepos, out mHitPoint);

            mWireframe.CallActionStarted();
            // New edges go into the group of the picked element when it belongs to one, otherwise
            // into the manager's group.
            mWireframe.BeginOperation((elementHit != null && elementHit.IsGrouped) ? elementHit.Group : mManager.Group);

            // Segments for all heights are added inside the same Begin/End operation.
            foreach (List<LineSegment3> curList in mSplits)
            {
                foreach (LineSegment3 curSegment in curList)
                {
                    mWireframe.AddEdge(curSegment);
                }
            }

            mWireframe.EndOperation();

            // Views are updated, the scene committed and the control invalidated so the new edges
            // appear.
            Wireframe.UpdateViews(mManager.ViewFilter, true);
            Scene.CommitChanges();
            Control.Invalidate();
        }

        protected override void DrawFeedbackCore()
        {
            base.DrawFeedbackCore();

            switch (State)
            {
                case States.Idle:
                    // Idle shows only the split at the cursor height.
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

                    // The first list, when there is one, is at the starting height, so it overlaps
                    // the starting split.
                    foreach (List<LineSegment3> curList in mSplits)
                    {
                        DrawSegments(curList);
                    }

                    break;
            }

            Scene.CommitChanges();
            Control.Invalidate();
        }

        private void DrawSegments(List<LineSegment3> pSegments)
        {
            foreach (LineSegment3 splLine in pSegments)
            {
                // Each segment becomes one red line in the feedback group.
                FeedbackGroup.Add(new Line3D(splLine.Start, splLine.End, Vect4F.Red));
            }
        }
    }
}
