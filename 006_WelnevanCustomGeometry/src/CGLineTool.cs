/*
 * Lets the user draw straight wireframe edges one at a time, by clicking two points in the view or
 * by typing values into the palette. The mouse, key and palette handlers drive the state machine
 * inherited from the base tool. Idle takes the first point. SelectingSecondPoint, or one of the
 * constraint states, takes the end point, and each committed edge sends the tool back to Idle.
 * OnMouseMove recomputes mConstraintVertex for the active constraint and OnLeftButtonUp commits
 * it; OnPaletteApplied builds the edge from typed numbers instead. Every edge is added between
 * CallActionStarted/BeginOperation and EndOperation on the model, and the views are refreshed
 * afterwards.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.Wireframe;

namespace Welnevan.CustomGeometry
{
    //------------------------------------------------------------------------------------------------------------
    public class CGLineTool : CustomGeometryTool
    {
        //--------------------------------------------------------------------------------------------------------
        protected Vect3 mFirstVertex;
        /// <summary>
        /// End point computed on each mouse move while a constraint state is active; a left click
        /// commits it only when it differs from mFirstVertex.
        /// </summary>
        protected Vect3 mConstraintVertex;
        /// <summary>
        /// Edge picked in ParallelLineEdgeSelection; its direction defines the ParallelLine
        /// constraint, and it stays selected while that state is active.
        /// </summary>
        protected WireframeEdge mReferenceEdge;
        /// <summary>
        /// Face picked in PerpendicularLineFaceSelection; its normal defines the PerpendicularLine
        /// constraint, and it stays selected while that state is active.
        /// </summary>
        protected WireframeFace mReferenceFace;
        /// <summary>
        /// Component of mFirstVertex along the workplane normal, recorded on entering
        /// AngleConstraint; it is added to a copy of the workplane origin so the angle is measured
        /// in a parallel plane through the first vertex.
        /// </summary>
        protected Vect3 mWorkPlaneOffset;
        /// <summary>
        /// Direction used by the vertical, perpendicular and parallel states to sign the palette
        /// length and to build the edge from a typed scalar.
        /// </summary>
        protected Vect3 mDirection;
        /// <summary>
        /// Length reported by AngleConstraint, or the signed length for the other constraints;
        /// reset to zero on entering AngleConstraint.
        /// </summary>
        protected double mLength;
        /// <summary>
        /// Angle from AngleConstraint in radians; SetPaletteCoords converts it to degrees for
        /// display.
        /// </summary>
        protected double mAngle;

        //--------------------------------------------------------------------------------------------------------
        protected bool ApplyingConstraint
        {get { return mState == States.AngleConstraint ||
                     mState == States.VerticalLine ||
                     mState == States.PerpendicularLine ||
                     mState == States.ParallelLine
                     ;}}

        //--------------------------------------------------------------------------------------------------------
        public CGLineTool(WireframeModel pModel, CustomGeometryManager pManager)
            : base(pModel, pManager)
        {
            // All three snap kinds start enabled; AngleConstraint can switch workplane snapping
            // off for its duration, and OnLeaveState turns it back on.
            mWorkPlaneSnapEnabled = true;
            mVertexSnapEnabled = true;
            mEdgeSnapEnabled = true;
        }

        //--------------------------------------------------------------------------------------------------------
        public override void Reset()
        {
            base.Reset();
            // Any in-progress line is dropped, and OnEnterState(Idle) restores the XYZ coordinate
            // control.
            SetState(States.Idle);
        }

        //--------------------------------------------------------------------------------------------------------
        public override void OnEnterState(States pState)
        {
            base.OnEnterState(pState);
            // Sets up the palette control and the per-state data that OnMouseMove,
            // SetPaletteCoords and OnPaletteApplied rely on.
            switch (pState)
            {
                case States.Idle:
                    mManager.Palette.ShowXYZCoordsControl();
                    break;
                case States.SelectingSecondPoint:
                    mManager.Palette.ShowXYZCoordsControl();
                    break;
                case States.AngleConstraint:
                    mLength = 0.0;
                    mAngle = 0.0;
                    mManager.Palette.ShowLengthAngleControl();
                    // Signed distance of the first vertex from the workplane along its normal;
                    // e.g. with normal (0,0,1) and the first vertex 2 units above the plane,
                    // offset = 2 and mWorkPlaneOffset = (0,0,2).
                    double offset = (mFirstVertex - mManager.Workplane.WorkPlane.Origin) * mManager.Workplane.WorkPlane.Normal;
                    mWorkPlaneOffset = offset * mManager.Workplane.WorkPlane.Normal;
                    // Workplane snapping stays on only when the first vertex already lies on the
                    // workplane; otherwise the snapped points would lie off the shifted plane the
                    // angle is measured in.
                    mWorkPlaneSnapEnabled = ApproximateComparer.LegacyEpsilonApx.IsZero(offset);
                    break;
                case States.VerticalLine:
                    mManager.Palette.ShowSingleCoordControl("length");
                    break;
                case States.PerpendicularLine:
                    mManager.Palette.ShowSingleCoordControl("length");
                    // The reference face is highlighted while the constraint is active;
                    // OnLeaveState clears it.
                    mReferenceFace.SetSelection(selected: true, viewFilter: mManager.ViewFilter);
                    break;
                case States.ParallelLine:
                    mManager.Palette.ShowSingleCoordControl("length");
                    // The reference edge is highlighted while the constraint is active;
                    // OnLeaveState clears it.
                    mReferenceEdge.SetSelection(selected: true, viewFilter: mManager.ViewFilter);
                    break;
            }
        }

        //--------------------------------------------------------------------------------------------------------
        public override void OnLeaveState(States pState)
        {
            base.OnLeaveState(pState);
            switch (pState)
            {
                case States.AngleConstraint:
                    // Restores the workplane snapping that OnEnterState may have turned off for
                    // AngleConstraint.
                    mWorkPlaneSnapEnabled = true;
                    break;
                case States.PerpendicularLine:
                    // Deselection is done only if the model still contains the reference face.
                    if (mWireframe.Contains(mReferenceFace))
                    {
                        mReferenceFace.SetSelection(selected: false, viewFilter: mManager.ViewFilter);
                    }
                    break;
                case States.ParallelLine:
                    // Deselection is done only if the model still contains the reference edge.
                    if (mWireframe.Contains(mReferenceEdge))
                    {
                        mReferenceEdge.SetSelection(selected: false, viewFilter: mManager.ViewFilter);
                    }
                    break;
            }
        }
  
        //--------------------------------------------------------------------------------------------------------
        protected override bool OnLeftButtonUp(Vect2F pMousepos)
        {
            // A click the base tool has handled is not processed again here.
            if (base.OnLeftButtonUp(pMousepos))
            {
                return true;
            }

            var wpPoint = Vect3.Zero;
            WireframeEdge newEdge = null;
            WireframeFace pickedFace = null;

            switch (State)
            {
                case States.Idle:
                    // The first point is taken in priority order: a vertex or edge snap, then a
                    // workplane snap, then the raw intersection of the mouse ray with the
                    // workplane; if none applies, the tool stays Idle.
                    if (mSnappedVertex != null || mSnappedEdge != null)
                    {
                        // Before the snapped geometry is used, CheckSnapGeometry may ask to
                        // explode the object that contains it.
                        CheckSnapGeometry();
                        mFirstVertex = mSnapPoint;
                        // Holding Shift on the first click goes straight to the angle constraint
                        // instead of free second-point picking.
                        if (ShiftKeyPressed)
                        {
                            SetState(States.AngleConstraint);
                        }
                        else
                        {
                            SetState(States.SelectingSecondPoint);
                        }
                    }
                    else if (mWorkPlaneSnapped)
                    {
                        mFirstVertex = mWPSnapPoint;
                        if (ShiftKeyPressed)
                        {
                            SetState(States.AngleConstraint);
                        }
                        else
                        {
                            SetState(States.SelectingSecondPoint);
                        }
                    }
                    else if (IntersectWorkPlane(pMousepos, out wpPoint))
                    {
                        mFirstVertex = wpPoint;
                        if (ShiftKeyPressed)
                        {
                            SetState(States.AngleConstraint);
                        }
                        else
                        {
                            SetState(States.SelectingSecondPoint);
                        }
                    }
                    break;

                case States.SelectingSecondPoint:
                    // Uses the same snap priority as the first point, and each branch wraps
                    // AddEdge in one model operation.
                    try
                    {
                        if (mSnappedVertex != null || mSnappedEdge != null)
                        {
                            CheckSnapGeometry();
                            mWireframe.CallActionStarted();
                            mWireframe.BeginOperation(mManager.Group);
                            newEdge = mWireframe.AddEdge(mFirstVertex, mSnapPoint);
                            mWireframe.EndOperation();
                            newEdge.UpdateViews(mManager.ViewFilter);
                            SetState(States.Idle);
                        }
                        else if (mWorkPlaneSnapped)
                        {
                            mWireframe.CallActionStarted();
                            mWireframe.BeginOperation(mManager.Group);
                            newEdge = mWireframe.AddEdge(mFirstVertex, mWPSnapPoint);
                            mWireframe.EndOperation();
                            newEdge.UpdateViews(mManager.ViewFilter);
                            SetState(States.Idle);
                        }
                        else if (IntersectWorkPlane(pMousepos, out wpPoint))
                        {
                            mWireframe.CallActionStarted();
                            mWireframe.BeginOperation(mManager.Group);
                            newEdge = mWireframe.AddEdge(mFirstVertex, wpPoint);
                            mWireframe.EndOperation();
                            newEdge.UpdateViews(mManager.ViewFilter);
                            SetState(States.Idle);
                        }
                    }
                    catch (WireframeArgumentException)
                    {
                        // If AddEdge throws after BeginOperation, the still-open operation is
                        // closed here; the tool stays in SelectingSecondPoint, so the user can try
                        // another end point.
                        if (mWireframe.OperationState == WireframeModel.OperationStates.Operation)
                        {
                            mWireframe.EndOperation();
                        }
                    }
                    break;

                case States.AngleConstraint:
                case States.VerticalLine:
                case States.PerpendicularLine:
                case States.ParallelLine:
                    // A click while the constrained end point coincides with the first vertex does
                    // nothing, so no zero-length edge is added.
                    if (!ApproximateComparer.LegacyEpsilonApx.Equals(mFirstVertex, mConstraintVertex))
                    {
                        mWireframe.CallActionStarted();
                        mWireframe.BeginOperation(mManager.Group);
                        newEdge = mWireframe.AddEdge(mFirstVertex, mConstraintVertex);
                        mWireframe.EndOperation();
                        newEdge.UpdateViews(mManager.ViewFilter);
                        SetState(States.Idle);
                    }
                    break;

                case States.ParallelLineEdgeSelection:
                    // The picked edge only becomes the reference for the parallel constraint; no
                    // new edge is created here.
                    newEdge = PickEdge(pMousepos);
                    if (newEdge != null)
                    {
                        mReferenceEdge = newEdge;
                        SetState(States.ParallelLine);
                    }
                    break;

                case States.PerpendicularLineFaceSelection:
                    // The picked face becomes the reference whose normal drives the perpendicular
                    // constraint.
                    pickedFace = PickFace(pMousepos);
                    if (pickedFace != null)
                    {
                        mReferenceFace = pickedFace;
                        SetState(States.PerpendicularLine);
                    }
                    break;

            }

            // Views are refreshed after every click, whether or not the state changed, and the
            // click is always reported as handled.
            mWireframe.UpdateViews(mManager.ViewFilter);
            Scene.CommitChanges();
            Control.Invalidate();
            return true;
        }
  
        //--------------------------------------------------------------------------------------------------------
        protected override bool OnRightButtonUp(Vect2F pMousepos)
        {
            if (base.OnRightButtonUp(pMousepos))
            {
                return true;
            }

            // Only a right click without movement between press and release toggles between
            // graphical and numerical input; a right drag returns false.
            if (pMousepos.x == MouseDownPos.x && pMousepos.y == MouseDownPos.y)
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
  
        //--------------------------------------------------------------------------------------------------------
        protected override bool OnMouseMove(Vect2F pMousepos, MouseButtons pButton)
        {
            // In numerical mode, mouse movement is ignored completely: no constraint, snapping,
            // palette update or feedback.
            if (mManager.InputMode == CustomGeometryManager.InputModes.Numerical)
            {
                return true;
            }

            base.OnMouseMove(pMousepos, pButton);
            switch (State)
            {
                case States.AngleConstraint:
                    // Near-vertical cursor positions switch the angle constraint to a vertical
                    // line through the first vertex.
                    if (SnapToVertical(mFirstVertex))
                    {
                        mConstraintVertex = VerticalConstraint(mFirstVertex);
                    }
                    else
                    { 
                        // The workplane is copied so that shifting its origin by mWorkPlaneOffset
                        // does not move the shared workplane.
                        var wp = mManager.Workplane.WorkPlane.Copy();
                        wp.Origin += mWorkPlaneOffset;
                        mConstraintVertex = AngleConstraint(mFirstVertex, wp, out mLength, out mAngle);
                    }
                    break;

                case States.VerticalLine:
                    // Vertical means world Z, which SetPaletteCoords and OnPaletteApplied use as
                    // the line direction.
                    mDirection = Vect3.UnitZ;
                    mConstraintVertex = VerticalConstraint(mFirstVertex);
                    break;

                case States.PerpendicularLine:
                    // The face normal is the direction used for the sign of the length and for
                    // typed lengths.
                    mDirection = mReferenceFace.Normal;
                    mConstraintVertex = PerpendicularConstraint(mFirstVertex, mReferenceFace);
                    break;

                case States.ParallelLine:
                    // The edge direction is normalized so a typed scalar in OnPaletteApplied is a
                    // true length.
                    mDirection = Vect3.Normalize(mReferenceEdge.Direction);
                    mConstraintVertex = ParallelConstraint(mFirstVertex, mReferenceEdge);
                    break;
            }

            var pickPoint = Vect3.Zero;
            if (ApplyingConstraint)
            {
                // A vertex or edge snap is projected onto the constraint line; e.g. first (0,0,0),
                // constraint (5,0,0) and snap (3,2,0) give dir (1,0,0) and a new end point of
                // (3,0,0).
                if (mSnappedVertex != null || mSnappedEdge != null)
                {
                    var dir = Vect3.Normalize(mConstraintVertex - mFirstVertex);
                    mConstraintVertex = ((mSnapPoint - mFirstVertex) * dir) * dir + mFirstVertex;
                }

                // The screen snap range is converted to world units at the end point's distance
                // from the eye, and the test segment extends that far past the end point so edges
                // just beyond it can still be hit.
                var snapRangeInWorld = SnapRangeInWorld(Vect3.Distance(mConstraintVertex, CenteredCamera.EyeLocation));
                var dx = Vect3.Normalize(mConstraintVertex - mFirstVertex);
                var far = mConstraintVertex + dx * snapRangeInWorld;
                var segment = new LineSegment3(mFirstVertex, far);

                if (mEdgeSnapEnabled)
                {
                    foreach (var edge in mWireframe.AllEdges)
                    {
                        var inters = IntersectionUtil.Intersect(edge.Segment, segment);
                        if (inters.IntersectionType == IntersectionType.Point)
                        {
                            pickPoint = inters.GetVect3();
                            // An intersection is accepted only if its distance from the first
                            // vertex is within the snap range of the current line length; e.g.
                            // length 5 and range 0.2 accept a hit at 5.1. The first edge that
                            // passes wins.
                            if (System.Math.Abs(Vect3.GetLength(pickPoint - segment.Start) - Vect3.GetLength(mConstraintVertex - mFirstVertex)) < snapRangeInWorld)
                            {
                                mConstraintVertex = pickPoint;
                                mSnappedEdge = edge;
                                break;
                            }
                        }
                    }
                }
            }

            if (mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
            {
                // The palette shows live coordinates only in graphical mode, so values the user is
                // typing are not overwritten.
                SetPaletteCoords();
            }

            DrawFeedback();
            Scene.CommitChanges();
            Control.Invalidate();
            // Returns false, so mouse moves are not reported as consumed.
            return false;
        }

        //--------------------------------------------------------------------------------------------------------
        protected override bool OnKeyDown(KeyEventArgs e)
        {
            bool doRefresh = false;
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                    // Only SelectingSecondPoint can switch to the angle constraint on a Shift
                    // press; base.OnKeyDown runs after this switch.
                    if (!ShiftKeyPressed && mState == States.SelectingSecondPoint)
                    {
                        SetState(States.AngleConstraint);
                    }
                    break;

                case Keys.Escape:
                    // Escape drops the line in progress; leaving the state also clears any
                    // highlighted reference edge or face.
                    SetState(States.Idle);
                    doRefresh = true;
                    break;
            }
            base.OnKeyDown(e);
            DrawFeedback();
            // Only Escape requests a refresh from the caller.
            return doRefresh;
        }
        
        //--------------------------------------------------------------------------------------------------------
        protected override bool OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                    // Releasing Shift returns from the angle constraint to free picking and keeps
                    // the first vertex.
                    if (mState == States.AngleConstraint)
                    {
                        SetState(States.SelectingSecondPoint);
                    }
                    break;
            }
            return false;
        }

        //--------------------------------------------------------------------------------------------------------
        protected override void DrawFeedbackCore()
        {
            base.DrawFeedbackCore();
            // Feedback is drawn in screen space: a rubber band to the last mouse position while
            // picking freely, or to the projected constraint end point while a constraint is
            // active.
            if (mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
            {
                var s2 = PresentationUtils.ProjectToViewport(Control.Renderer, mFirstVertex.ToVect3F());
                if (State == States.SelectingSecondPoint)
                {
                    FeedbackGroup.Add(new VisualModeler3.SceneGraph.Line2D(s2, mLastMousepos, FeedbackColor));
                }
                else if (ApplyingConstraint)
                {
                    var s1 = PresentationUtils.ProjectToViewport(Control.Renderer, mConstraintVertex.ToVect3F());
                    FeedbackGroup.Add(new VisualModeler3.SceneGraph.Line2D(s2, s1, FeedbackColor));
                }
            }
        }
        
        //--------------------------------------------------------------------------------------------------------
        protected void SetPaletteCoords()
        {
            switch (mState)
            {
                case States.Idle:
                case States.SelectingSecondPoint:
                    if (mSnappedVertex != null || mSnappedEdge != null)
                    {
                        // When Idle, the reference equals the snapped point, so the relative
                        // values are zero; when picking the second point, they are measured from
                        // the first vertex.
                        var reference = (mState == States.SelectingSecondPoint ? mFirstVertex : mSnapPoint);
                        mManager.Palette.CoordsControl.Set(mSnapPoint, reference, CoordsControl.CoordSysTypes.World, reference);
                    }
                    else if (mWorkPlaneSnapped)
                    {
                        // Workplane hits are shown in workplane-local coordinates through the
                        // inverse transform, with the same choice of reference point as above.
                        mManager.Palette.CoordsControl.Set(
                            mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(mWPSnapPoint),
                            (mState != States.SelectingSecondPoint)
                            ? mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(mWPSnapPoint)
                            : mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(mFirstVertex),
                            CoordsControl.CoordSysTypes.WorkPlane,
                            (mState != States.SelectingSecondPoint)
                            ? mWPSnapPoint
                            : mFirstVertex);
                    }
                    else if (IntersectWorkPlane(mLastMousepos, out var wpPoint))
                    {
                        mManager.Palette.CoordsControl.Set(
                            mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(wpPoint),
                            (mState != States.SelectingSecondPoint)
                            ? mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(wpPoint)
                            : mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(mFirstVertex),
                            pCoordSys: CoordsControl.CoordSysTypes.WorkPlane,
                            pCoordSysLocation: (mState == States.SelectingSecondPoint) ? mFirstVertex : wpPoint);
                    }
                    else
                    {
                        // Without any hit, the palette shows zeros.
                        mManager.Palette.CoordsControl.Set(Vect3.Zero, Vect3.Zero, CoordsControl.CoordSysTypes.WorkPlane, Vect3.Zero);
                    }
                    break;
                case States.AngleConstraint:
                    // The palette shows the length and the angle in degrees around the first
                    // vertex.
                    mManager.Palette.CoordsControl.Set(
                        new Vect2(mLength, BaseMath.Rad2Deg(mAngle)),
                        Vect2.Zero,
                        CoordsControl.CoordSysTypes.Length,
                        mFirstVertex);
                    break;

                case States.VerticalLine:
                case States.PerpendicularLine:
                case States.ParallelLine:
                    // The length is signed by the side of mDirection it lies on; e.g. direction
                    // (0,0,1) and dx (0,0,-3) give -3, and a zero dx gives 0.
                    var dx = mConstraintVertex - mFirstVertex;
                    var sign = System.Math.Sign(mDirection * dx);
                    mLength = sign * dx.Length;
                    mManager.Palette.CoordsControl.Set(
                        mLength,
                        0,
                        pCoordSys: CoordsControl.CoordSysTypes.Length,
                        pCoordSysLocation: mFirstVertex);
                    break;

                case States.PerpendicularLineFaceSelection:
                    // Face selection has nothing to display.
                    ;
                    break;
            }
        }
  
        //--------------------------------------------------------------------------------------------------------
        protected override void OnPaletteApplied(Object sender, EventArgs e)
        {
            WireframeEdge newEdge = null;
            switch (State)
            {
                case States.Idle:
                    // Coordinates typed in workplane mode are converted to world coordinates
                    // before being used as the first point.
                    if (mManager.Palette.CoordsControl.CoordSys == CoordsControl.CoordSysTypes.WorkPlane)
                    {
                        mFirstVertex = mManager.Workplane.WorkPlane.Transform.HomogeneTransform(
                            mManager.Palette.CoordsControl.GetVect3());
                    }
                    else
                    {
                        mFirstVertex = mManager.Palette.CoordsControl.GetVect3();
                    }
                    // A typed first point always leads to free second-point entry, even with Shift
                    // held.
                    SetState(States.SelectingSecondPoint);
                    break;

                case States.SelectingSecondPoint:
                    // The second point is read in the palette's current coordinate system and
                    // converted to world coordinates when it is in workplane mode.
                    mWireframe.CallActionStarted();
                    mWireframe.BeginOperation(mManager.Group);
                    if (mManager.Palette.CoordsControl.CoordSys == CoordsControl.CoordSysTypes.WorkPlane)
                    {
                        newEdge = mWireframe.AddEdge(mFirstVertex,
                            mManager.Workplane.WorkPlane.Transform.HomogeneTransform(
                            mManager.Palette.CoordsControl.GetVect3()));
                    }
                    else
                    {
                        newEdge = mWireframe.AddEdge(mFirstVertex, mManager.Palette.CoordsControl.GetVect3());
                    }
                    mWireframe.EndOperation();
                    newEdge.UpdateViews(mManager.ViewFilter);
                    SetState(States.Idle);
                    break;

                case States.AngleConstraint:
                    var v2 = mManager.Palette.CoordsControl.GetVect2();
                    mWireframe.CallActionStarted();
                    mWireframe.BeginOperation(mManager.Group);
                    // The typed length and angle in degrees form a workplane-local polar vector,
                    // which is rotated into world space without translation; e.g. length 4 at 90
                    // degrees gives about (0,4,0) locally.
                    newEdge = mWireframe.AddEdge(
                        mFirstVertex,
                        mFirstVertex +
                            mManager.Workplane.WorkPlane.Transform.AffineTransformWithoutTranslation(
                                new Vect3(
                                    v2.x * System.Math.Cos(BaseMath.Deg2Rad(v2.y)),
                                    v2.x * System.Math.Sin(BaseMath.Deg2Rad(v2.y)),
                                    0.0)));
                    mWireframe.EndOperation();
                    newEdge.UpdateViews(mManager.ViewFilter);
                    SetState(States.Idle);
                    break;

                case States.VerticalLine:
                case States.PerpendicularLine:
                case States.ParallelLine:
                    mWireframe.CallActionStarted();
                    mWireframe.BeginOperation(mManager.Group);
                    // The typed scalar is measured along mDirection as set by the latest
                    // OnMouseMove in this state; a negative value goes the opposite way.
                    newEdge = mWireframe.AddEdge(mFirstVertex, mFirstVertex + mDirection * mManager.Palette.CoordsControl.GetScalar());
                    mWireframe.EndOperation();
                    newEdge.UpdateViews(mManager.ViewFilter);
                    SetState(States.Idle);
                    break;

                case States.PerpendicularLineFaceSelection:
                    // Face selection cannot take typed input, so nothing happens.
                    ;
                    break;
            }

            // Focus goes back to the palette owner before the views and feedback are refreshed.
            mManager.MoveFocusOnPaletteOwner();
            mWireframe.UpdateViews(mManager.ViewFilter);
            Scene.CommitChanges();
            Control.Invalidate();
            DrawFeedback();
        }
 
        //--------------------------------------------------------------------------------------------------------
        protected virtual void CheckSnapGeometry()
        {
            // A snapped vertex takes precedence over a snapped edge, so at most one object is
            // offered for exploding.
            if (mSnappedVertex != null && mSnappedVertex.IsPartOfObject)
            {
                mManager.AskToExplode(mSnappedVertex.ContainerObject);
            }
            else if (mSnappedEdge != null && mSnappedEdge.IsPartOfObject)
            {
                mManager.AskToExplode(mSnappedEdge.ContainerObject);
            }
        }
    }

}
