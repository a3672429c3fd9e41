/*
 * Lets the user build a planar polygon face in a wireframe model by clicking points or typing
 * coordinates into a palette. Each mouse move computes a candidate point (mConstraintVertex) from
 * the pick ray, snapping, the definition plane and the current constraint state. A left click or
 * palette entry passes that point to AddNextVertex, which draws an edge to the previous vertex
 * inside the feedback group, within a wireframe operation begun at the first vertex. Once
 * MinimumNrOfVertices exist, clicking the first or last vertex, or typing a point near the first
 * one, calls Finish and then Reset. Escape removes the last edge and vertex, and holding Shift
 * applies the angle constraint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;
using Welnevan.Math.Geometry;
using Welnevan.Math;
using Welnevan.VisualModeler3.Appearance;
using Vect3F = Welnevan.MathF.LinearAlgebra.Vect3F;
using System.Windows.Forms;


namespace Welnevan.CustomGeometry
{
    public class CGPolygonTool : CustomGeometryTool
    {
        /// <summary>
        /// Plane through the first two vertices and the first later vertex that is not on their
        /// line. It stays null until such a vertex exists, or when CreateConstrainingDefintionPlane
        /// is false. MousePos3D keeps points on it.
        /// </summary>
        protected Plane3 mDefinitionPlane;

        /// <summary>
        /// Placed vertices in click order. The last one is the start of every constraint and of the
        /// feedback line.
        /// </summary>
        protected List<Vect3> mVertices = new List<Vect3>();

        /// <summary>
        /// Edge i joins vertex i and vertex i+1, so while building there is one edge fewer than
        /// vertices. Escape removes the last entry of both lists.
        /// </summary>
        protected List<WireframeEdge> mEdges = new List<WireframeEdge>();

        /// <summary>
        /// Face built by the latest AddFace call, handed to OnFaceAdded.
        /// </summary>
        protected WireframeFace mFaceAdded;

        /// <summary>
        /// Set by OnMouseMove when the candidate point lies within SnapRange pixels of the first
        /// vertex. It is cleared again at the start of every mouse move.
        /// </summary>
        protected bool mSnappedOnFirst;

        /// <summary>
        /// Like mSnappedOnFirst, but for the last placed vertex. It is only tested when the first
        /// vertex did not snap.
        /// </summary>
        protected bool mSnappedOnLast;
        
        /// <summary>
        /// Holds the in-progress edges. It is created once under the root group and emptied by
        /// Reset and before the final face is built.
        /// </summary>
        protected WireframeGroup mWfFeedbackGroup;

        /// <summary>
        /// Candidate for the next vertex, recomputed on every mouse move. This is what a left click
        /// adds.
        /// </summary>
        protected Vect3 mConstraintVertex;

        /// <summary>
        /// Edge picked in ParallelLineEdgeSelection. Its direction drives the ParallelLine state.
        /// </summary>
        protected WireframeEdge mReferenceEdge;
        
        /// <summary>
        /// Face picked in PerpendicularLineFaceSelection. Its normal drives the PerpendicularLine
        /// state.
        /// </summary>
        protected WireframeFace mReferenceFace;
   
        /// <summary>
        /// Offset along the workplane normal from the workplane origin to the last vertex, set on
        /// entering AngleConstraint. The angle constraint works in a parallel plane through that
        /// vertex.
        /// </summary>
        protected Vect3 mWorkPlaneOffset;

        /// <summary>
        /// Unit direction of the vertical, perpendicular or parallel line. The sign of a typed or
        /// displayed length is taken relative to it.
        /// </summary>
        protected Vect3 mDirection;
        
        /// <summary>
        /// Length from the angle constraint, or the signed length along mDirection in the line
        /// states.
        /// </summary>
        protected double mLength;

        /// <summary>
        /// Angle in radians from the angle constraint. The palette shows it in degrees.
        /// </summary>
        protected double mAngle;

        protected VisualMaterial mMaterial;

        /// <summary>
        /// True in the four states where the next point is derived from LastVertex by a constraint.
        /// Only these states get edge snapping along the constraint line and a feedback line to the
        /// constrained point.
        /// </summary>
        protected bool ApplyingConstraint
        {
            get
            {
                return (State == States.AngleConstraint) ||
                       (State == States.VerticalLine) ||
                       (State == States.PerpendicularLine) ||
                       (State == States.ParallelLine);
            }
        }

        /// <summary>
        /// True if the first vertex has been placed.
        /// </summary>
        public bool FirstVertexPlaced
        {
            get { return mVertices.Count > 0; }
        }

        /// <summary>
        /// Returns the vertex that was added last.
        /// </summary>
        protected Vect3 LastVertex
        {
            // Callers must make sure at least one vertex exists, since the List indexer throws on
            // an empty list.
            get { return mVertices[mVertices.Count - 1]; }
        }

        /// <summary>
        /// Chooses the 3D point under the cursor. With a definition plane, a snap is projected onto
        /// the plane, or else the pick ray is intersected with it. Without a plane, the snap point
        /// is used as is, or else the workplane hit is used. It returns Vect3.Zero when no source
        /// yields a point.
        /// </summary>
        protected Vect3 MousePos3D
        {
            get
            {
                Vect3 p = Vect3.Zero;
                if (mDefinitionPlane != null)
                {
                    if (mSnappedVertex != null || mSnappedEdge != null || mSnappedOnFirst)
                    {
                        p = mSnapPoint;
                        // Orthogonal projection onto the plane, assuming a unit normal. For plane
                        // z=2 with normal (0,0,1) and snap point (1,1,5), direction is (1,1,3),
                        // the dot product is 3, and p becomes (1,1,2).
                        Vect3 direction = p - mDefinitionPlane.NearestPointToOrigo;
                        p = p - Vect3.Dot(direction, mDefinitionPlane.Normal) * mDefinitionPlane.Normal;
                    }
                    else
                    {
                        // A ray that misses the plane, such as one parallel to it, leaves p at
                        // zero.
                        Ray3 r = Control.Renderer.PickRay(mLastMousepos);
                        Intersection i = IntersectionUtil.Intersect(r, mDefinitionPlane);
                        if (i.IntersectionType == IntersectionType.Intersecting)
                        {
                            p = i.GetVect3();
                        }
                    }
                }
                else if (mSnappedVertex != null || mSnappedEdge != null || mSnappedOnFirst)
                {
                    p = mSnapPoint;
                }
                else if (mManager.Workplane != null)
                {
                    // The workplane snap point replaces the hit only when the ray actually meets
                    // the workplane.
                    if (mManager.Workplane.WorkPlane.Intersect(Control.Renderer.PickRay(mLastMousepos), out p))
                    {
                        if (mWorkPlaneSnapped)
                        {
                            p = mWPSnapPoint;
                        }
                    }
                }
                return p;
            }
        }

        /// <summary>
        /// Gets/sets the group the faces should be added to.
        /// </summary>
        public WireframeGroup TargetGroup { get; set; }

        /// <summary>
        /// The polygon can only be closed once at least this many vertices are placed. Subclasses
        /// may override it.
        /// </summary>
        protected virtual int MinimumNrOfVertices
        {
            get { return 3; }
        }

        /// <summary>
        /// Subclasses return false so points are not held to a plane through the placed vertices.
        /// </summary>
        protected virtual bool CreateConstrainingDefintionPlane
        {
            get { return true; }
        }

        public CGPolygonTool(WireframeModel pWireframe, CustomGeometryManager pManager)
            : base(pWireframe, pManager)
        {
            mWorkPlaneSnapEnabled = true;
            mVertexSnapEnabled = true;
            mEdgeSnapEnabled = true;

            // The feedback group lives for the whole tool lifetime under the root group. Only its
            // elements are removed later.
            mWfFeedbackGroup = mWireframe.CreateWireframeGroup();
            mWireframe.RootGroup.AddGroup(mWfFeedbackGroup);

            mMaterial = new VisualMaterial() {DiffuseColor = (Vect3F)Vect3.Zero};

            // Faces go to the manager's group unless TargetGroup is changed.
            TargetGroup = pManager.Group;
        }

        /// <summary>
        /// Returns to Idle and drops all vertices, edges and the definition plane. It removes the
        /// feedback edges before ending any open operation.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            SetState(States.Idle);
            mVertices = new List<Vect3>();
            mEdges = new List<WireframeEdge>();
            mDefinitionPlane = null;

            mWireframe.RemoveGroupLocalElements(mWfFeedbackGroup);

            // if an operation is still in progress, i.e. if the user canceled it,
            // cancel it.
            if (mWireframe.OperationState == WireframeModel.OperationStates.InProgress)
            {
                mWireframe.EndOperation();
            }
        }

        /// <summary>
        /// When the selection yields a single face, it places that face in a new WireframePolygon
        /// group built on a copy of the workplane, in its own operation, and refreshes the views.
        /// The vertex-building state is left untouched.
        /// </summary>
        public virtual void Reset(CGSelection pSelection)
        {
            WireframeFace f;
            if (pSelection.ContainsASingleFace(out f))
            {
                WireframePolygon wfp = new WireframePolygon(mManager.Workplane.WorkPlane.Copy());
                mWireframe.CallActionStarted();
                mWireframe.BeginOperation(wfp);
                mWireframe.RootGroup.AddGroup(wfp);
                wfp.AddRecursive(f);
                mWireframe.EndOperation();
                Wireframe.UpdateViews(mManager.ViewFilter, true);

                base.Scene.CommitChanges();
                base.Control.Invalidate();
            }
        }
        
        protected override void OnAttached()
        {
            base.OnAttached();

            // The XYZ coordinate palette is shown while the tool is attached.
            mManager.Palette.ShowXYZCoordsControl();
        }

        protected override void OnDetached()
        {
            base.OnDetached();
            // The coordinate palette is hidden before any unfinished feedback operation is ended.
            mManager.Palette.HideCoordsControl();

            // if an operation is still in progress, i.e. if the tool was detached
            // before the face was completed, cancel it.
            // caution: the call to EndOperation MUST happen before the feedback is removed
            // from the scene graph.
            if (mWireframe.OperationState == WireframeModel.OperationStates.InProgress)
            {
                mWireframe.EndOperation();
            }
        }

        public override void OnEnterState(States pState)
        {
            base.OnEnterState(pState);
            // Each state gets its own palette control. The line states also highlight their
            // reference face or edge.
            switch (pState)
            {
                case States.Idle:
                    mManager.Palette.ShowXYZCoordsControl();
                    break;
                case States.AngleConstraint:
                    mLength = 0;
                    mAngle = 0;
                    mManager.Palette.ShowLengthAngleControl();
                    // The dot product gives the signed distance of the last vertex from the
                    // workplane along its normal. With origin (0,0,0), normal (0,0,1) and last
                    // vertex (3,4,2), d is 2 and the offset is (0,0,2).
                    double d = ((LastVertex - mManager.Workplane.WorkPlane.Origin) * mManager.Workplane.WorkPlane.Normal);
                    mWorkPlaneOffset = d * mManager.Workplane.WorkPlane.Normal;
                    // Workplane snapping stays on only when the last vertex lies on the workplane
                    // (d about zero). Otherwise a snap would pull the point off the offset plane.
                    mWorkPlaneSnapEnabled = ApproximateComparer.LegacyEpsilonApx.IsZero(d);
                    break;
                case States.VerticalLine:
                    mManager.Palette.ShowSingleCoordControl("length");
                    break;
                case States.PerpendicularLine:
                    mManager.Palette.ShowSingleCoordControl("length");
                    mReferenceFace.SetSelection(true, mManager.ViewFilter, true);
                    break;
                case States.ParallelLine:
                    mManager.Palette.ShowSingleCoordControl("length");
                    mReferenceEdge.SetSelection(true, mManager.ViewFilter, true);
                    break;
            }
        }

        /// <summary>
        /// Leaving the angle constraint turns workplane snapping back on.
        /// </summary>
        public override void OnLeaveState(States pState)
        {
            base.OnLeaveState(pState);
            switch (pState)
            {
                case States.AngleConstraint:
                    mWorkPlaneSnapEnabled = true;
                    break;
                case States.ParallelLine:
                    // The reference edge is deselected only if it is still in the wireframe.
                    if (mWireframe.Contains(mReferenceEdge))
                    {
                        mReferenceEdge.SetSelection(false, mManager.ViewFilter, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Updates the candidate point for the current state, refines it by snapping to an edge on
        /// the constraint line, checks snapping to the first or last vertex, then refreshes the
        /// palette and the feedback. It always returns false.
        /// </summary>
        protected override bool OnMouseMove(Vect2F pMousepos, MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);

            // Both flags are recomputed below on every move.
            mSnappedOnFirst = false;
            mSnappedOnLast = false;

            switch (State)
            {
                case States.Idle:
                    mConstraintVertex = MousePos3D;
                    break;
                case States.AngleConstraint:
                    // A vertical snap takes precedence. Otherwise the angle constraint runs in a
                    // copy of the workplane shifted by the offset, so the manager's workplane is
                    // not changed.
                    if (SnapToVertical(LastVertex))
                    {
                        mConstraintVertex = VerticalConstraint(LastVertex);
                    }
                    else
                    {
                        WorkPlane wp = mManager.Workplane.WorkPlane.Copy();
                        wp.Origin = wp.Origin + mWorkPlaneOffset;
                        mConstraintVertex = AngleConstraint(LastVertex, wp, out mLength, out mAngle);
                    }
                    break;
                case States.VerticalLine:
                    // Vertical means world Z here.
                    mDirection = Vect3.UnitZ;
                    mConstraintVertex = VerticalConstraint(LastVertex);
                    break;
                case States.PerpendicularLine:
                    mDirection = mReferenceFace.Normal;
                    mConstraintVertex = PerpendicularConstraint(LastVertex, mReferenceFace);
                    break;
                case States.ParallelLine:
                    mDirection = Vect3.Normalize(mReferenceEdge.Direction);
                    mConstraintVertex = ParallelConstraint(LastVertex, mReferenceEdge);
                    break;
                case States.PerpendicularLineFaceSelection:
                    break;
            }
                      
            if (ApplyingConstraint)
            {
                Vect3 direction;
                // test for edge snapping
                if (mSnappedVertex != null || mSnappedEdge != null)
                {
                    direction = Vect3.Normalize(mConstraintVertex - LastVertex);
                    // Here * between vectors is a dot product. With last vertex (0,0,0), direction
                    // (1,0,0) and snap point (3,2,0), the result is (3,0,0).
                    mConstraintVertex = (mSnapPoint - LastVertex) * direction * direction + LastVertex;
                }
                // Snap range in world units at the candidate's distance from the camera.
                double worldSnapRange = SnapRangeInWorld(Vect3.Distance(mConstraintVertex, Control.Camera.EyeLocation.ToVect3()));
                direction = Vect3.Normalize(mConstraintVertex - LastVertex);
                // The segment runs one snap range past the candidate, so edges just beyond it are
                // still found.
                LineSegment3 ls = new LineSegment3(LastVertex, mConstraintVertex + direction * worldSnapRange);
                if (mEdgeSnapEnabled)
                {
                    foreach (WireframeEdge e in mWireframe.AllEdges)
                    {
                        Intersection i = IntersectionUtil.Intersect(e.Segment, ls);
                        if (i.IntersectionType == IntersectionType.Intersecting)
                        {
                            Vect3 v = i.GetVect3();
                            // A crossing is accepted only if its distance from the last vertex
                            // differs from the candidate's distance by less than the snap range.
                            // With a candidate 10 away and a range of 0.5, a crossing at 10.3 is
                            // taken and one at 8 is not. The first accepted edge wins.
                            if (System.Math.Abs(Vect3.GetLength(v - ls.Start) - Vect3.GetLength(mConstraintVertex - LastVertex)) < worldSnapRange)
                            {
                                mConstraintVertex = v;
                                mSnappedEdge = e;
                                break;
                            }
                        }
                    }
                }
            }

            // test for first vertex snapping
            if (mVertices.Count > 1)
            {
                // first test snapping to first vertex
                Vect2F v1 = PresentationUtils.ProjectToViewport(Control.Renderer, mVertices[0].ToVect3F());
                // Screen-space projections, so SnapRange is compared in pixels. The first vertex
                // is tested before the last.
                Vect2F v2 = PresentationUtils.ProjectToViewport(Control.Renderer, mVertices[mVertices.Count - 1].ToVect3F());
                Vect2F v3 = PresentationUtils.ProjectToViewport(Control.Renderer, mConstraintVertex.ToVect3F());
                if (Vect2F.Distance(ref v1, ref v3) < SnapRange)
                {
                    mSnappedOnFirst = true;
                    mSnapPoint = mVertices[0];
                }
                else if (Vect2F.Distance(ref v2, ref v3) < SnapRange)
                {
                    mSnappedOnLast = true;
                    mSnapPoint = mVertices[mVertices.Count - 1];
                }
            }

            // The palette is only refreshed in graphical mode, so numbers the user typed in
            // numerical mode are not overwritten.
            if (mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
            {
                SetPaletteCoords();
            }
            
            base.DrawFeedback();
            base.Scene.CommitChanges();
            base.Control.Invalidate();
            return false;
        }

        /// <summary>
        /// Handles clicks in priority order: picking a reference edge or face, closing on the first
        /// or last vertex, then adding the candidate as a new vertex.
        /// </summary>
        protected override bool OnLeftButtonUp(Vect2F pMousepos)
        {
            if (base.OnLeftButtonUp(pMousepos))
            {
                return true;
            }            

            bool handled = false;

            if (mState == States.ParallelLineEdgeSelection)
            {
                WireframeEdge e = PickEdge(pMousepos);
                if (e != null)
                {
                    mReferenceEdge = e;
                    SetState(States.ParallelLine);
                }
                // The click counts as handled even when nothing was picked, and the selection
                // state remains.
                handled = true;
            }
            else if (mState == States.PerpendicularLineFaceSelection)
            {
                WireframeFace e = PickFace(pMousepos);
                if (e != null)
                {
                    mReferenceFace = e;
                    SetState(States.PerpendicularLine);
                }
                handled = true;
            }
            else if (mSnappedOnFirst)
            {
                // Below the minimum, a click on the first vertex adds nothing, because the
                // branches are exclusive.
                if (mVertices.Count >= MinimumNrOfVertices)
                {
                    Finish();
                    mSnappedOnFirst = false;
                    // Reset after Finish clears the vertices and the feedback for the next
                    // polygon.
                    Reset();
                    handled = true;
                }
            }
            else if (mSnappedOnLast)
            {
                if (mVertices.Count >= MinimumNrOfVertices)
                {
                    Finish();
                    mSnappedOnLast = false;
                    Reset();
                    handled = true;
                }
            }
            else if (!VertexExists(mConstraintVertex))
            {
                // Placing a vertex ends any constraint state.
                SetState(States.Idle);
                AddNextVertex(mConstraintVertex);
                handled = true;
            }

            Wireframe.UpdateViews(mManager.ViewFilter, true);
            base.DrawFeedback();
            base.Scene.CommitChanges();
            base.Control.Invalidate();

            return handled;
        }

        /// <summary>
        /// Approximate comparison against every placed vertex.
        /// </summary>
        private bool VertexExists(Vect3 pv)
        {
            return mVertices.Any(vx => ApproximateComparer.LegacyEpsilonApx.Equals(pv, vx));
        }

        /// <summary>
        /// Hook for subclasses that end the polygon differently. The default builds the face.
        /// </summary>
        protected virtual void Finish()
        {
            AddFace();
        }

        /// <summary>
        /// Removes the feedback edges and ends their operation, then builds the real face in a new
        /// WireframePolygon group under TargetGroup within a fresh operation.
        /// </summary>
        private void AddFace()
        {
            mWireframe.RemoveGroupLocalElements(mWfFeedbackGroup);
            mWireframe.EndOperation();
            mWireframe.CallActionStarted();

            WireframePolygon wfp = new WireframePolygon(mManager.Workplane.WorkPlane.Copy());
            TargetGroup.AddGroup(wfp);
            mWireframe.BeginOperation(wfp);
            try
            {
                mFaceAdded = mWireframe.AddFace(mVertices);
                // The face is reversed when its normal points away from the workplane normal
                // (negative dot product).
                if (mFaceAdded.Normal * mManager.Workplane.WorkPlane.Normal < 0)
                {
                    mWireframe.ReverseFace(mFaceAdded);
                }
            }
            catch (Exception)
            {
                // On failure the new polygon group is removed and a message is shown. The
                // operation is still ended and OnFaceAdded still called afterwards.
                mWireframe.RemoveGroup(wfp);
                MessageBox.Show("Invalid polygon.", "Custom Geometry", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            mWireframe.EndOperation();
            OnFaceAdded(mFaceAdded);
        }

        /// <summary>
        /// A right click released at the press position switches graphical input to numerical. It
        /// returns true even if the mode was already numerical.
        /// </summary>
        protected override bool OnRightButtonUp(Vect2F pMousepos)
        {
            if (base.OnRightButtonUp(pMousepos))
            {
                return true;
            }

            if (pMousepos.x == MouseDownPos.x && pMousepos.y == MouseDownPos.y)
            {
                if (mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
                {
                    mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
                }
                return true;
            }

            return false;
        }

        protected override bool OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.ShiftKey)
            {
                // Shift enters the angle constraint only from Idle and once a vertex exists.
                if (mState == States.Idle && FirstVertexPlaced)
                {
                    SetState(States.AngleConstraint);
                }
            }
            return false;
        }

        protected override bool OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            bool handled = false;

            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                    // Releasing Shift only leaves the angle constraint, not the other line states.
                    if (mState == States.AngleConstraint)
                    {
                        SetState(States.Idle);
                    }
                    break;
                case Keys.Escape:
                    // first remove any edges that have been added
                    if (mEdges.Count > 0)
                    {
                        // The edge is removed before its end vertex, keeping mEdges one shorter
                        // than mVertices.
                        mWireframe.RemoveEdgeAndTryCollapseVertices(mEdges[mEdges.Count - 1]);
                        mEdges.RemoveAt(mEdges.Count - 1);
                    }

                    // now remove vertices
                    if (mVertices.Count > 0)
                    {
                        mVertices.RemoveAt(mVertices.Count - 1);
                        if (mVertices.Count == 0)
                        {
                            // no vertex is left, so end the operation begun with the first vertex
                            mWireframe.EndOperation();
                        }
                    }

                    // The removed vertex may have defined the plane. With fewer than three
                    // vertices the plane becomes null.
                    UpdateDefinitionPlane();
                    // Escape also cancels any constraint or selection state.
                    SetState(States.Idle);
                    handled = true;
                    Wireframe.UpdateViews(mManager.ViewFilter, true);
                    base.DrawFeedback();
                    base.Scene.CommitChanges();
                    base.Control.Invalidate();
                    break;
            }

            return handled;
        }

        /// <summary>
        /// Draws a 2D rubber-band line from the last vertex to the mouse in Idle, or to the
        /// constrained point. It also draws a cross on the first vertex when snapped to it.
        /// </summary>
        protected override void DrawFeedbackCore()
        {
            base.DrawFeedbackCore();

            if (mVertices.Count > 0)
            {
                if (mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
                {
                    Vect2F lastVertex = PresentationUtils.ProjectToViewport(Control.Renderer, LastVertex.ToVect3F());

                    if (State == States.Idle)
                    {
                        // first line segments
                        FeedbackGroup.Add(new Line2D(lastVertex, mLastMousepos, FeedbackColor));
                    }
                    else if (ApplyingConstraint)
                    {
                        Vect2F v2 = PresentationUtils.ProjectToViewport(Control.Renderer, mConstraintVertex.ToVect3F());
                        FeedbackGroup.Add(new Line2D(lastVertex, v2, FeedbackColor));
                    }
                }

                // snap information
                if (mSnappedOnFirst)
                {
                    Vect2F v = PresentationUtils.ProjectToViewport(Control.Renderer, (Vect3F)mSnapPoint);
                    // The cross has 6-pixel arms on each side of the snap point.
                    FeedbackGroup.Add(new Line2D(new Vect2F(v.x - 6, v.y), new Vect2F(v.x + 6, v.y), FeedbackColor));
                    FeedbackGroup.Add(new Line2D(new Vect2F(v.x, v.y - 6), new Vect2F(v.x, v.y + 6), FeedbackColor));
                }
            }
        }

        /// <summary>
        /// Fills the palette with the current point and a reference point (the last vertex, or the
        /// point itself before any vertex), in world or workplane coordinates.
        /// </summary>
        protected void SetPaletteCoords()
        {
            Vect3 d = Vect3.Zero;
            switch (mState)
            {
                case States.Idle:
                    if (mSnappedVertex != null || mSnappedEdge != null)
                    {
                        // A vertex or edge snap is shown in world coordinates.
                        Vect3 lastpos = FirstVertexPlaced ? LastVertex : mSnapPoint;
                        mManager.Palette.CoordsControl.Set(mSnapPoint, lastpos, CoordsControl.CoordSysTypes.World, lastpos);
                    }
                    else if (mWorkPlaneSnapped)
                    {
                        // Workplane positions are shown in workplane coordinates through the
                        // inverse transform.
                        mManager.Palette.CoordsControl.Set(
                            mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(mWPSnapPoint),
                            FirstVertexPlaced ? mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(LastVertex) : mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(mWPSnapPoint),
                            CoordsControl.CoordSysTypes.WorkPlane,
                            FirstVertexPlaced ? LastVertex : mWPSnapPoint);
                    }
                    else if (IntersectWorkPlane(mLastMousepos, out d))
                    {
                        mManager.Palette.CoordsControl.Set(
                            mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(d),
                            FirstVertexPlaced ? mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(LastVertex) : mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(d),
                            CoordsControl.CoordSysTypes.WorkPlane,
                            FirstVertexPlaced ? LastVertex : d);
                    }
                    else
                    {
                        // When no point is found, zeros are shown.
                        mManager.Palette.CoordsControl.Set(Vect3.Zero, Vect3.Zero, CoordsControl.CoordSysTypes.WorkPlane, Vect3.Zero);
                    }
                    break;
                case States.AngleConstraint:
                    // The angle is shown in degrees.
                    mManager.Palette.CoordsControl.Set(new Vect2(mLength, BaseMath.Rad2Deg(mAngle)), Vect2.Zero, CoordsControl.CoordSysTypes.Length, LastVertex);
                    break;
                case States.VerticalLine:
                case States.PerpendicularLine:
                case States.ParallelLine:
                    // The sign of the dot product with mDirection gives the length its sign. With
                    // direction (0,0,1), last vertex (0,0,5) and candidate (0,0,2), diff is
                    // (0,0,-3) and mLength is -3.
                    Vect3 diff = mConstraintVertex - LastVertex;
                    double sign = System.Math.Sign(mDirection * diff);
                    mLength = sign * diff.Length;
                    mManager.Palette.CoordsControl.Set(mLength, 0, CoordsControl.CoordSysTypes.Length, LastVertex);
                    break;
                case States.PerpendicularLineFaceSelection:
                    break;
            }
        }

        /// <summary>
        /// Turns the palette values into a point for the current state. It closes the polygon if
        /// the point is near the first vertex, and otherwise adds it as a vertex.
        /// </summary>
        protected override void OnPaletteApplied(object sender, EventArgs e)
        {
            Vect3 v = Vect3.Zero;

            switch (State)
            {
                case States.Idle:
                    if (mManager.Palette.CoordsControl.CoordSys == CoordsControl.CoordSysTypes.WorkPlane)
                    {
                        // Workplane coordinates are mapped back to world coordinates.
                        v = mManager.Workplane.WorkPlane.Transform.HomogeneTransform(mManager.Palette.CoordsControl.GetVect3());
                    }
                    else
                    {
                        v = mManager.Palette.CoordsControl.GetVect3();
                    }
                    break;
                case States.AngleConstraint:
                    Vect2 d = mManager.Palette.CoordsControl.GetVect2();
                    // Polar input is length d.x at d.y degrees in the workplane XY plane, rotated
                    // into world space without translation. For example, 2 at 90 degrees gives
                    // (0,2,0) in workplane axes.
                    v = mManager.Workplane.WorkPlane.Transform.AffineTransformWithoutTranslation(new Vect3(
                        d.x * System.Math.Cos(BaseMath.Deg2Rad(d.y)),
                        d.x * System.Math.Sin(BaseMath.Deg2Rad(d.y)),
                        0));
                    if (mVertices.Count > 0)
                    {
                        v = v + mVertices[mVertices.Count - 1];
                    }
                    break;
                case States.VerticalLine:
                case States.PerpendicularLine:
                case States.ParallelLine:
                    // Adds the last vertex plus the signed length along mDirection, the same sign
                    // convention as SetPaletteCoords. At least one vertex must exist.
                    v = mVertices[mVertices.Count - 1] + mDirection * mManager.Palette.CoordsControl.GetScalar();
                    break;
                case States.PerpendicularLineFaceSelection:
                    break;
            }
            SetState(States.Idle);

            // special case: first vertex == snapped
            if (mVertices.Count >= MinimumNrOfVertices)
            {
                // The polygon closes when the typed point is within the world snap range of the
                // first vertex and is not the last vertex again.
                double worldSnapRange = SnapRangeInWorld(Vect3.Distance(mVertices[0], (Control.Camera as PerspectiveCamera).EyeLocation));
                if (!ApproximateComparer.LegacyEpsilonApx.Equals(v, mVertices[mVertices.Count - 1]) && BaseMath.NearZero(v - mVertices[0], worldSnapRange))
                {
                    Finish();
                    Reset();
                    mManager.MoveFocusOnPaletteOwner();
                    base.DrawFeedback();
                    return;
                }
            }

            AddNextVertex(v);
            mManager.MoveFocusOnPaletteOwner();

            Wireframe.UpdateViews(mManager.ViewFilter, true);
            base.DrawFeedback();
            base.Scene.CommitChanges();
            base.Control.Invalidate();
        }

        /// <summary>
        /// Appends a vertex and, from the second one on, an edge to the previous vertex. A point
        /// equal to the last vertex is ignored.
        /// </summary>
        private void AddNextVertex(Vect3 pPoint)
        {
            // don't process the same point twice
            if (mVertices.Count != 0 && ApproximateComparer.LegacyEpsilonApx.Equals(pPoint, LastVertex))
            {
                return;
            }
            
            // we don't want to start the actual WFOperation until the first vertex is created;
            // otherwise we cannot roll back the operation without doing funny things between
            // BeginOperation/EndOperation.
            if (mVertices.Count == 0)
            {
                mWireframe.BeginOperation(mWfFeedbackGroup);
            }

            mVertices.Add(pPoint);
            if (mVertices.Count >= 2)
            {
                // extremely important that we use AddEdge(Vect3, Vect3, ...) instead of AddEdge(Wireframe Vertex, Wireframe Vertex, ...).
                // Otherwise multiple instances of CGPolygon will create edges between vertices that are perfectly identical,
                // effectively making it impossible to create an edge between vertices when they already shared the same position
                // for another CGPolygon.
                mEdges.Add(mWireframe.AddEdge(mVertices[mVertices.Count - 2], mVertices[mVertices.Count - 1]));
            }
            // Once found, the plane is kept until Escape or Reset recomputes it.
            if (mDefinitionPlane == null)
            {
                UpdateDefinitionPlane();
            }
            OnVertexAdded(pPoint);
        }

        /// <summary>
        /// Searches from index 2 for the first vertex off the line through vertices 0 and 1. For
        /// (0,0,0), (1,0,0), (2,0,0) and (2,1,0), index 2 is on the line, so the plane goes through
        /// vertices 0, 1 and 3. With only collinear points the plane stays null.
        /// </summary>
        protected virtual void UpdateDefinitionPlane()
        {
            if (!CreateConstrainingDefintionPlane)
            {
                return;
            }

            mDefinitionPlane = null;

            if (mVertices.Count >= 3)
            {
                Line3 l = new Line3(new LineSegment3(mVertices[0], mVertices[1]));
                for (int i = 2; i < mVertices.Count; i++)
                {
                    if (!l.ContainsPoint(mVertices[i]))
                    {
                        mDefinitionPlane = new Plane3(mVertices[0], mVertices[1], mVertices[i]);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called after every added vertex. Empty by default.
        /// </summary>
        protected virtual void OnVertexAdded(Vect3 pPoint) { }
        
        /// <summary>
        /// Called after AddFace, even when building the face failed.
        /// </summary>
        protected virtual void OnFaceAdded(WireframeFace pFace) { }
    }

}
