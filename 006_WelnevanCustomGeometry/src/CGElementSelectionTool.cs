/*
 * Turns mouse and keyboard input over a wireframe model into a selection of vertices, edges and
 * faces, and into the points of move, rotate-axis and mirror-plane operations. Each mouse handler
 * switches on the current state, then moves to the next state through SetState, which calls
 * OnEnterState and OnLeaveState to turn snapping on or off and to show palette controls. Drags and
 * picks fill shared fields such as the clicked vertex, the start position and the current offset;
 * later events read those fields. Finished operations are passed to subscribers through the
 * MoveTargetSelected, RotationAxisSelected and MirrorPlaneSelected events. Single vertex moves,
 * edge appends and deletions are applied to the wireframe here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Welnevan.AppFwExt.ProjectFramework;

using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.Wireframe;

namespace Welnevan.CustomGeometry
{
  /// <summary>
  /// Selection tool that keeps a CGSelection in step with the highlighting in the scene, and whose
  /// state machine (inherited through CustomGeometryTool) collects the points for move, rotate and
  /// mirror operations.
  /// </summary>
  public class CGElementSelectionTool : CustomGeometryTool
  {
    #region Construction/Destruction

    /// <summary>
    /// When pUpdateWorld is false, no highlight handlers are attached, so selecting only changes
    /// mSelection and the scene shows nothing until a subscriber reacts to the events.
    /// </summary>
    public CGElementSelectionTool(Boolean pUpdateWorld, CGSelection pSelection, WireframeModel pWireframe, CustomGeometryManager pManager)
      : base(pWireframe, pManager)
    {
      // The caller's selection object is used directly rather than copied, so the caller sees
      // every change this tool makes.
      mSelection = pSelection;

      if (pUpdateWorld)
      {
        ElementSelected += new ElementSelectionDelegate(OnElementSelected);
        ElementDeselected += new ElementSelectionDelegate(OnElementDeselected);
      }

      mVertexSnapEnabled = true;
    }

    /// <summary>
    /// Uses the selection created by the field initializer and always attaches the highlight
    /// handlers.
    /// </summary>
    public CGElementSelectionTool(WireframeModel pWireframe, CustomGeometryManager pManager)
      : base(pWireframe, pManager)
    {
      ElementSelected += new ElementSelectionDelegate(OnElementSelected);
      ElementDeselected += new ElementSelectionDelegate(OnElementDeselected);

      mVertexSnapEnabled = true;
    }
    #endregion // Construction/Destruction

    /// <summary>
    /// pRefresh tells the handler whether to commit the scene and repaint now or leave that to a
    /// batched caller.
    /// </summary>
    public delegate void ElementSelectionDelegate(WireframeElement pElement, Boolean pRefresh);
    /// <summary>
    /// Move, axis and mirror events report only the chosen geometry; the subscriber applies the
    /// transform.
    /// </summary>
    public delegate void MoveTargetSelectionDelegate(Vect3 pOffset);
    public delegate void RotationAxisSelectionDelegate(LineSegment3 pSegment);
    public delegate void MirrorPlaneSelectionDelegate(Plane3 pPlane);

    public event ElementSelectionDelegate ElementSelected;
    public event ElementSelectionDelegate ElementDeselected;
    public event MoveTargetSelectionDelegate MoveTargetSelected;
    public event RotationAxisSelectionDelegate RotationAxisSelected;
    public event MirrorPlaneSelectionDelegate MirrorPlaneSelected;

    #region Additional API for State Machine
    /// <summary>
    /// Turns on the snap kinds each state needs; OnLeaveState turns the same ones back off, so the
    /// two switches must list matching states.
    /// </summary>
    public override void OnEnterState(States pState)
    {
      base.OnEnterState (pState);
      switch (pState)
      {
      // Collects the selected edges that touch the clicked vertex. mVertexClicked must already be
      // set by the mouse-down handler. The list decides whether MoveVertex moves the vertex or
      // splits it.
      case States.VertexDragStarted:
        mWorkPlaneSnapEnabled = true;
        mEdgeSnapEnabled = true;
        mManager.Palette.ShowXYZCoordsControl();
        mManager.Palette.CoordsControl.AbsRelSwitchEnabled = true;
        mSelectedVertexEdges.Clear();
        foreach (WireframeEdge lEdge in mSelection.Edges)
        {
          if (lEdge.HasVertex(mVertexClicked))
            mSelectedVertexEdges.Add(lEdge);
        }
        break;
      case States.TranslationFree:
        mWorkPlaneSnapEnabled = true;
        mVertexSnapEnabled = true;
        mEdgeSnapEnabled = true;
        mManager.Palette.ShowXYZCoordsControl();
        mManager.Palette.CoordsControl.AbsRelSwitchEnabled = true;
        break;
      case States.TranslationInWorkplane:
        mWorkPlaneSnapEnabled = true;
        mManager.Palette.ShowXYZCoordsControl();
        mManager.Palette.CoordsControl.AbsRelSwitchEnabled = true;
        break;
      case States.TranslationElevate:
        // Elevation is measured from the centre of the selected vertices' bounding box, and the
        // palette shows a single height value instead of XYZ.
        AABB3 lBB = mSelection.VertexBoundingBox;
        mTranslateStartPosition = lBB.Center;
        mManager.Palette.ShowSingleCoordControl("height");
        break;
      // All point-drawing states allow snapping to the workplane, to vertices and to edges.
      case States.DrawAxisFirstPoint:
      case States.DrawAxisSecondPoint:
      case States.DrawMirrorFaceFirstPoint:
      case States.DrawMirrorFaceSecondPoint:
      case States.DrawMirrorFaceThirdPoint:
      case States.DrawMirrorSegmentFirstPoint:
      case States.DrawMirrorSegmentSecondPoint:
        mWorkPlaneSnapEnabled = true;
        mVertexSnapEnabled = true;
        mEdgeSnapEnabled = true;
        break;
      case States.AxisSelectionOnWorkplane:
        mWorkPlaneSnapEnabled = true;
        break;
      }
    }

    public override void OnLeaveState(States pState)
    {
      base.OnLeaveState (pState);

      switch (pState)
      {
      // Clears the snap results as well as the flags, so an old snapped vertex or edge cannot be
      // used by the next drag.
      case States.VertexDragStarted:
        mWorkPlaneSnapEnabled = false;
        mEdgeSnapEnabled = false;
        mWorkPlaneSnapped = false;
        mSnappedVertex = null;
        mSnappedEdge = null;
        break;
      case States.TranslationFree:
        mWorkPlaneSnapEnabled = false;
        mVertexSnapEnabled = false;
        mEdgeSnapEnabled = false;
        mWorkPlaneSnapped = false;
        mSnappedVertex = null;
        mSnappedEdge = null;
        // Resets the height offset that OnMouseMove uses for dragging on a shifted workplane.
        mWorkPlaneOffset = Vect3.Zero;
        break;
      case States.TranslationInWorkplane:
        mWorkPlaneSnapEnabled = false;
        mWorkPlaneSnapped = false;
        mTranslateOffset = Vect3.Zero;
        break;
       case States.DrawAxisFirstPoint:
       case States.DrawAxisSecondPoint:
       case States.DrawMirrorFaceFirstPoint:
       case States.DrawMirrorFaceSecondPoint:
       case States.DrawMirrorFaceThirdPoint:
       case States.DrawMirrorSegmentFirstPoint:
       case States.DrawMirrorSegmentSecondPoint:
        mWorkPlaneSnapEnabled = false;
        mVertexSnapEnabled = false;
        mEdgeSnapEnabled = false;
        mWorkPlaneSnapped = false;
        mSnappedVertex = null;
        mSnappedEdge = null;
        break;
      case States.AxisSelectionOnWorkplane:
        mWorkPlaneSnapEnabled = false;
        mWorkPlaneSnapped = false;
        break;
      }
    }

    public override void Reset()
    {
      base.Reset();
      SetState(States.Idle);
    }

    /// <summary>
    /// Rebuilds the highlight from pSelection: everything is deselected first, then each element
    /// goes through Select, so hole faces and filtered element kinds are skipped.
    /// </summary>
    public virtual void Reset(CGSelection pSelection)
    {
      DeselectAll();
      SetState(States.Idle);
      Select(pSelection.Elements, true);
    }

    #endregion // Additional API for State Machine

    #region Properties
    /// <summary>
    /// Sets the currently active selection mode
    /// </summary>
    public SelectionTargets SelectionTarget
    {
      get { return mSelectionTarget; }
      // Changing the target clears the selection, so no element of a kind that is now excluded
      // stays selected.
      set
      {
        mSelectionTarget = value;
        DeselectAll();
      }
    }

    /// <summary>
    /// The selection currently controlled by this tool
    /// </summary>
    public CGSelection Selection
    {
      get { return mSelection; }
    }

    /// <summary>
    /// Indicates whether the given element is contained in the tool's selection
    /// </summary>
    /// <param name="pElement">An element to examine</param>
    /// <returns>Indication of membership</returns>
    protected virtual Boolean IsSelected(WireframeElement pElement)
    {
      return mSelection.Contains(pElement);
    }

    /// <summary>
    /// Pressing the delete key only deletes the selection if this flag is true
    /// </summary>
    public Boolean DeleteEnabled
    {
      get { return mDeleteEnabled; }
      set { mDeleteEnabled = value; }
    }

    public Boolean MoveEnabled
    {
      get { return mMoveEnabled; }
      set { mMoveEnabled = value; }
    }
    #endregion // Properties

    #region Event Handling
    /// <summary>
    /// Mouse down event handler. Sets tool up for certain operations.
    /// </summary>
    protected override Boolean OnLeftButtonDown(Vect2F pMousepos)
    {
      // The base result is ignored, and this handler always returns false.
      base.OnLeftButtonDown (pMousepos);

      mHitPoint = Vect3.Zero;
      // mHitPoint receives the 3D hit position and is used to find the nearest selected vertex.
      WireframeElement lElement = Pick(pMousepos, out mHitPoint);

      // A press only starts something in Idle; in every other state the matching button-up handles
      // the click.
      if (mState == States.Idle)
      {
        if (lElement != null)
        {
          if (IsSelected(lElement))
          {
            // A selected element has been clicked on. We determine the closest vertex.
            mVertexClicked = mSelection.GetNearestVertex(mHitPoint);
            // MouseDownOnSelected lets a drag that follows move the whole selection, starting from
            // the nearest vertex.
            SetState(States.MouseDownOnSelected);
          }
          else
          {
            if (lElement is WireframeVertex)
            {
              // A non-selected vertex has been clicked on. If it does not belong to an object, we switch
              // to the Vertex States which is able to move individual vertices.
              mVertexClicked = lElement as WireframeVertex;
              // A vertex that belongs to an object leaves the tool in Idle, so dragging it does
              // nothing.
              if (!IsPartOfObject(mVertexClicked))
                SetState(States.MouseDownOnVertex);
            }
            else
              SetState(States.MouseDown);
          }
        }
        else
          SetState(States.MouseDown);
      }
      return false;
    }

    /// <summary>
    /// Mouse up event handler. Determines action depending on event source.
    /// </summary>
    protected override Boolean OnLeftButtonUp(Vect2F pMousepos)
    {
      // If the base handler reports it handled the event, nothing here runs and no commit or
      // repaint happens.
      if (base.OnLeftButtonUp (pMousepos))
        return true;

      // Set when Escape cancelled a lasso or vertex drag while the button was still down, so this
      // release must not complete the cancelled action.
      if (mSkipHandlingLeftButtonUpFlag)
      {
        mSkipHandlingLeftButtonUpFlag = false;
        return true;
      }

      WireframeElement        lElement    = Pick(pMousepos);
      WireframeVertex         lVertex;
      switch (mState)
      {
      case States.Idle:
      case States.MouseDown:
      case States.MouseDownOnVertex:
      // Any press state that never turned into a drag counts as a plain click.
      case States.MouseDownOnSelected:
        // If we were on the background, a left-click means clear-all
        if (mState != States.Idle)
          SetState(States.Idle);

        // Nothing was clicked on, we deselect everything currently selected
        if (lElement == null)
        {
          if (!mSelection.IsEmpty)
          {
            // With Shift or Ctrl held, a click on the background keeps the current selection.
            if (MultiSelectionKeyPressed)
            {
              SetState (States.Idle);
            }
            else
            {
              // Mouse-clicked on background so deselect all
              DeselectAll();
            }
          }
          else
          {
            SetState(States.Idle);
          }
        }
        else
        {
          // Handle item clicked on
          HandleElementClick(lElement);
        }
        break;
      // LassoStarted is only left through Escape or this release; this file never enters it.
      case States.LassoStarted:
        HandleLasso(pMousepos);
        SetState(States.Idle);
        break;
      case States.ClickDragLassoStarted:
        // If the pointer came back to the press position, the lasso rectangle is empty and the
        // existing selection stays.
        if (!ApproximateComparerF.LegacyEpsilonApx.Equals(pMousepos, MouseDownPos))
        {
          // Without a multi-select key the lasso replaces the selection; with one it toggles the
          // elements inside.
          if (!MultiSelectionKeyPressed)
            DeselectAll();
          HandleLasso(pMousepos);
        }
        SetState(States.Idle);
        break;
      case States.VertexDragStarted:
        if (!ApproximateComparerF.LegacyEpsilonApx.Equals(pMousepos, MouseDownPos))
        {
          // Snap priority is a snapped vertex or edge first, then the workplane snap, then the
          // free offset worked out during mouse move.
          if (mSnappedVertex != null || mSnappedEdge != null)
          {
            MoveVertex(mSnapPoint);
          }
          else
          {
            if (mWorkPlaneSnapEnabled && mWorkPlaneSnapped)
              MoveVertex(mWPSnapPoint);
            else
              MoveVertex(mTranslateStartPosition + mTranslateOffset);
          }
        }
        SetState(States.Idle);
        break;
      case States.TranslationFreeVertexSelection:
        // A click that hits no vertex leaves the state unchanged, so the user can click again.
        lVertex = PickVertex(pMousepos);
        if (lVertex != null)
        {
          mTranslateStartPosition = lVertex.Coords;
          SetState(States.TranslationFree);
        }
        break;
      case States.TranslationInWorkplaneVertexSelection:
        lVertex = PickVertex(pMousepos);
        if (lVertex != null)
        {
          mTranslateStartPosition = lVertex.Coords;
          SetState(States.TranslationInWorkplane);
        }
        break;
      case States.TranslationFree:
      case States.TranslationInWorkplane:
      case States.TranslationElevate:
        // Reports the offset from the last mouse move; the subscriber moves the selection.
        if (MoveTargetSelected != null)
          MoveTargetSelected(mTranslateOffset);
        SetState(States.Idle);
        break;
      case States.AxisSelection:
        // Clicks on anything other than an edge are ignored and the tool waits for an edge.
        if (lElement is WireframeEdge)
        {
          if (RotationAxisSelected != null)
            RotationAxisSelected((lElement as WireframeEdge).Segment);
          SetState(States.Idle);
        }
        break;
      case States.DrawAxisFirstPoint:
        // The first point is taken from the click; the second is taken from the last mouse move.
        mAxisFirstPoint = GetSnapPoint(pMousepos);
        SetState(States.DrawAxisSecondPoint);
        break;
      case States.DrawAxisSecondPoint:
        if (RotationAxisSelected != null)
          RotationAxisSelected(new LineSegment3(mAxisFirstPoint, mAxisSecondPoint));
        SetState(States.Idle);
        break;
      case States.AxisSelectionOnWorkplane:
        if (RotationAxisSelected != null)
          RotationAxisSelected(new LineSegment3(mAxisPoint, mAxisPoint + mManager.Workplane.WorkPlane.Normal));
        SetState(States.Idle);
        break;
      case States.MirrorFaceSelection:
        if (lElement is WireframeFace)
        {
          if (MirrorPlaneSelected != null)
            MirrorPlaneSelected((lElement as WireframeFace).Plane);
          SetState(States.Idle);
        }
        break;
      case States.DrawMirrorFaceFirstPoint:
        mMirrorFaceFirstPoint = GetSnapPoint(pMousepos);
        SetState(States.DrawMirrorFaceSecondPoint);
        break;
      case States.DrawMirrorFaceSecondPoint:
        mMirrorFaceSecondPoint = GetSnapPoint(pMousepos);
        // A second point equal to the first within tolerance is refused, because two equal points
        // cannot span a plane.
        if (!ApproximateComparer.LegacyEpsilonApx.Equals(mMirrorFaceSecondPoint, mMirrorFaceFirstPoint))
          SetState(States.DrawMirrorFaceThirdPoint);
        break;
      case States.DrawMirrorFaceThirdPoint:
        // Three points on one line leave the plane undefined, so a collinear third point is
        // ignored and the state waits for another click.
        if (!new Line3(new LineSegment3(mMirrorFaceFirstPoint, mMirrorFaceSecondPoint)).ContainsPoint(mMirrorFaceThirdPoint))
        {
          if (MirrorPlaneSelected != null)
            MirrorPlaneSelected(new Plane3(mMirrorFaceFirstPoint, mMirrorFaceSecondPoint, mMirrorFaceThirdPoint));
          SetState (States.Idle);
        }
        break;
      case States.DrawMirrorSegmentFirstPoint:
        mMirrorSegmentFirstPoint = GetSnapPoint(pMousepos);
        SetState(States.DrawMirrorSegmentSecondPoint);
        break;
      case States.DrawMirrorSegmentSecondPoint:
        if (MirrorPlaneSelected != null)
          MirrorPlaneSelected(new Plane3(mMirrorSegmentFirstPoint, mMirrorSegmentSecondPoint, mMirrorSegmentSecondPoint + mManager.Workplane.WorkPlane.Normal));
        SetState(States.Idle);
        break;
      case States.Popup:
        SetState(States.Idle);
        break;
      }
      // Commits and repaints after every case and reports the event as handled.
      this.Scene.CommitChanges();
      Control.Invalidate();
      return true;
    }

    /// <summary>
    /// Right mouse up handling
    /// </summary>
    protected override Boolean OnRightButtonUp(Vect2F pMousepos)
    {
      // A right click with no mouse movement opens numeric input for the clicked vertex, the
      // selection or the running translation.
      if (base.OnRightButtonUp(pMousepos))
        return true;

      switch (mState)
      {
      case States.Idle:
        if (mMoveEnabled)
        {
          // Exact float equality is used here, so any pointer movement at all cancels the numeric
          // input.
          if (MouseDownPos.x == pMousepos.x && MouseDownPos.y == pMousepos.y)
          {
            // Only if there was no mouse move, we check for a vertex beneath the mouse pointer
            WireframeVertex lVertex = PickVertex(pMousepos);

            // next statement: only allow standalone vertices for numeric input
            if ((lVertex != null) && IsPartOfObject(lVertex))
              lVertex = null;

            if (lVertex != null)
            {
              mVertexClicked = lVertex;
              mNeighbourEdge = null;
              mSelectedVertexEdges.Clear();

              foreach (WireframeEdge lEdge in mSelection.Edges)
              {
                if (lEdge.HasVertex(mVertexClicked))
                  mSelectedVertexEdges.Add(lEdge);
              }

              // An end vertex with exactly one edge uses that edge as the direction for length
              // input.
              if (mVertexClicked.Degree == 1)
                foreach (WireframeEdge lEdge in mVertexClicked.AllEdges)
                { // pick first edge (there is only one anyway)
                  mNeighbourEdge = lEdge;
                  break;
                }

              // When exactly one selected edge meets the vertex, that edge wins over the
              // degree-one choice above.
              if (mSelectedVertexEdges.Count == 1)
                mNeighbourEdge = mSelectedVertexEdges[0];

              if (mNeighbourEdge != null)
              { // we have an endpoint and will ask for length input
                mManager.Palette.ShowXYZLengthCoordsControl();
                // Sets the same point as both value and reference with w set to 1.
                // OnPaletteApplied treats a w of zero as a position and any other w as a length.
                mManager.Palette.CoordsControl.Set(new Vect4(lVertex.Coords.x, lVertex.Coords.y, lVertex.Coords.z, 1.0d), 
                                                   new Vect4(lVertex.Coords.x, lVertex.Coords.y, lVertex.Coords.z, 1.0d), CoordsControl.CoordSysTypes.World, Vect3.Zero);
                mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
              }
              else
              {
                // Popup numerical input
                mManager.Palette.ShowXYZCoordsControl();
                mManager.Palette.CoordsControl.Set(lVertex.Coords, lVertex.Coords, CoordsControl.CoordSysTypes.World, Vect3.Zero);
                mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
              }
            }
            else if (mSelection.Vertices.Count > 0)
            {
              mManager.Palette.ShowXYZCoordsControl();
              mManager.Palette.CoordsControl.Set(Vect3.Zero, Vect3.Zero, CoordsControl.CoordSysTypes.World, Vect3.Zero);
              mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
            }
            // Returns true only when the numeric input path ran; every other case returns false.
            return true;
          }
        }
        break;
      case States.VertexDragStarted:
        // A right click during a vertex drag switches to numeric input for the drag that is
        // running.
        mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
        mManager.Palette.CoordsControl.AbsRelSwitchEnabled = true;
        break;
      case States.TranslationFree:
      case States.TranslationInWorkplane:
        if (MouseDownPos.x == pMousepos.x && MouseDownPos.y == pMousepos.y)
        {
          mManager.Palette.CoordsControl.Set(GetSnapPoint(pMousepos), mTranslateStartPosition, CoordsControl.CoordSysTypes.World, Vect3.Zero);
          mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
        }
        break;
      case States.TranslationElevate:
        if (MouseDownPos.x == pMousepos.x && MouseDownPos.y == pMousepos.y)
        {
          // Elevation input is shown as a single length taken from the z part of the current
          // offset.
          mManager.Palette.CoordsControl.Set(mTranslateOffset.z, 0.0d, CoordsControl.CoordSysTypes.Length, Vect3.Zero);
          mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
        }
        break;
      case States.Popup:
        SetState(States.Idle);
        break;
      }

      return false;
    }

        /// <summary>
    /// Mouse move handling
    /// </summary>
    protected override Boolean OnMouseMove(Vect2F pMousepos, MouseButtons pButton)
    {
      if (base.OnMouseMove(pMousepos, pButton))
        return true;

      Vect3 lPos;
      switch (mState)
      {
      case States.MouseDown:
        // Two pixels separate a click from a drag. From a press at (10,10), moving to (11,11) is
        // about 1.41 and stays a click; moving to (12,10) is exactly 2 and starts the lasso.
        if (Vect2F.Distance(MouseDownPos, pMousepos) >= 2.0f)
        {
          mLassoFirstPoint = MouseDownPos;
          SetState(States.ClickDragLassoStarted);
        }
        break;
      case States.MouseDownOnVertex:
        if (mMoveEnabled && Vect2F.Distance(MouseDownPos, pMousepos) >= 2.0f)
        {
          // SetState runs first because OnEnterState turns workplane snapping on and fills the
          // selected-edge list. The lines below then overwrite the snap flag.
          SetState(States.VertexDragStarted);
          mTranslateStartPosition = mVertexClicked.Coords;
          // Dot product of the vertex's position relative to the workplane origin with the normal:
          // its height above the plane. Origin (0,0,0), normal (0,0,1), vertex (3,4,5) gives 5 and
          // an offset of (0,0,5).
          Double lDistance = (mTranslateStartPosition - mManager.Workplane.WorkPlane.Origin) * mManager.Workplane.WorkPlane.Normal;
          mWorkPlaneOffset = lDistance * mManager.Workplane.WorkPlane.Normal;
          // Workplane snapping stays on only for a vertex lying in the workplane; a raised vertex
          // is dragged in a parallel plane at its own height.
          mWorkPlaneSnapEnabled = ApproximateComparer.LegacyEpsilonApx.IsZero(lDistance);
        }
        break;
      case States.MouseDownOnSelected:
        // GetNearestVertex may have found no vertex; then the press never starts a translation.
        if (mMoveEnabled && Vect2F.Distance(MouseDownPos, pMousepos) >= 2.0f && (mVertexClicked != null))
        {
          SetState(States.TranslationFree);
          mTranslateStartPosition = mVertexClicked.Coords;
          Double lDistance = (mTranslateStartPosition - mManager.Workplane.WorkPlane.Origin) * mManager.Workplane.WorkPlane.Normal;
          mWorkPlaneOffset = lDistance * mManager.Workplane.WorkPlane.Normal;
          mWorkPlaneSnapEnabled = ApproximateComparer.LegacyEpsilonApx.IsZero(lDistance);
        }
        break;
      case States.VertexDragStarted:
        Vect3 lOriginalCoords = mVertexClicked.Coords;
        // While a vertex or edge snap is active, the palette shows the snapped point in world
        // coordinates.
        if (mSnappedVertex != null || mSnappedEdge != null)
          mManager.Palette.CoordsControl.Set(mSnapPoint, lOriginalCoords, CoordsControl.CoordSysTypes.World, lOriginalCoords);
        else
        {
          if (mWorkPlaneSnapEnabled && mWorkPlaneSnapped)
            mManager.Palette.CoordsControl.Set(mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(mWPSnapPoint), mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(lOriginalCoords), CoordsControl.CoordSysTypes.WorkPlane, lOriginalCoords);
          else
          {
            // use one workplane at right height
            WorkPlane lWP = mManager.Workplane.WorkPlane.Copy();
            lWP.Origin = lWP.Origin + mWorkPlaneOffset;
            if (lWP.Intersect(Control.Renderer.PickRay(pMousepos), out lPos))
              mTranslateOffset = lPos - mTranslateStartPosition;
            else
              mTranslateOffset = Vect3.Zero;

            mManager.Palette.CoordsControl.Set(mTranslateOffset + mTranslateStartPosition, mTranslateStartPosition, CoordsControl.CoordSysTypes.World, mTranslateStartPosition);
          }
        }
        break;
      case States.TranslationInWorkplane:
        mTranslateOffset = GetSnapPoint(pMousepos) - mTranslateStartPosition;
        mManager.Palette.CoordsControl.Set(GetSnapPoint(pMousepos), mTranslateStartPosition, CoordsControl.CoordSysTypes.World, mTranslateStartPosition);
        break;
      case States.TranslationElevate:
        // The offset comes from the perpendicular constraint on the start position. Only its z
        // part is shown, and OnPaletteApplied moves along z alone.
        mTranslateOffset = PerpendicularConstraint(mTranslateStartPosition) - mTranslateStartPosition;
        mManager.Palette.CoordsControl.Set(mTranslateOffset.z, 0.0d, CoordsControl.CoordSysTypes.Length, Vect3.Zero);
        break;
      case States.TranslationFree:
        // A raised selection with no active snap moves in the plane at its own height; otherwise
        // the general snap point is used.
        if (mSnappedVertex == null && mSnappedEdge == null && !ApproximateComparer.LegacyEpsilonApx.IsZero(mWorkPlaneOffset))
        {
          WorkPlane lWP = mManager.Workplane.WorkPlane.Copy();
          lWP.Origin = lWP.Origin + mWorkPlaneOffset;
          if (lWP.Intersect(Control.Renderer.PickRay(pMousepos), out lPos))
            mTranslateOffset = lPos - mTranslateStartPosition;
          else
            mTranslateOffset = Vect3.Zero;
        }
        else
        {
          mTranslateOffset = GetSnapPoint(pMousepos) - mTranslateStartPosition;
        }
        mManager.Palette.CoordsControl.Set(mTranslateOffset + mTranslateStartPosition, mTranslateStartPosition, CoordsControl.CoordSysTypes.World, mTranslateStartPosition);
        break;
      case States.DrawAxisFirstPoint:
        mAxisFirstPoint = GetSnapPoint(pMousepos);
        break;
      case States.DrawAxisSecondPoint:
        mAxisSecondPoint = GetSnapPoint(pMousepos);
        break;
      case States.AxisSelectionOnWorkplane:
        mAxisPoint = GetSnapPoint(pMousepos);
        break;
      case States.DrawMirrorFaceFirstPoint:
        mMirrorFaceFirstPoint = GetSnapPoint(pMousepos);
        break;
      case States.DrawMirrorFaceSecondPoint:
        mMirrorFaceSecondPoint = GetSnapPoint(pMousepos);
        break;
      case States.DrawMirrorFaceThirdPoint:
        mMirrorFaceThirdPoint = GetSnapPoint(pMousepos);
        break;
      case States.DrawMirrorSegmentFirstPoint:
        mMirrorSegmentFirstPoint = GetSnapPoint(pMousepos);
        break;
      case States.DrawMirrorSegmentSecondPoint:
        mMirrorSegmentSecondPoint = GetSnapPoint(pMousepos);
        break;
      }
      // Refreshes the views, rebuilds feedback and repaints on every move, whatever the state.
      this.mWireframe.UpdateViews(this.mManager.ViewFilter, true);
      DrawFeedback();
      Scene.CommitChanges();
      Control.Invalidate();
      return false;
    }

    /// <summary>
    /// Creates a selection tool lasso from two screen positions.
    /// </summary>
    protected void HandleLasso(Vect2F pMousepos)
    {
      // The box spans the press position and the release position, in screen coordinates.
      AABB2F lBounds = new AABB2F(mLassoFirstPoint, pMousepos);
      // Elements come from a 2D box pick and go to the virtual list handler, which subclasses may
      // override.
      List<WireframeElement> lElementList = Pick(lBounds);

      HandleElementLasso(lElementList);

      Scene.CommitChanges();
      Control.Invalidate();
    }

    /// <summary>
    /// Handle the click event
    /// </summary>
    /// <param name="pElement">The clicked-on element</param>
    protected virtual void HandleElementClick(WireframeElement pElement)
    {
      // If nothing is selected already, we handle a single element selection
      if (mSelection.IsEmpty)
      {
        Select(pElement, true);
      }
      else
      { // Otherwise we check, wether a multi-selection mode is active
        if (MultiSelectionKeyPressed)
        { // If a multi-selection mode is active we invert the picked element's selection status
          InvertSelection(pElement, true);
        }
        else
        {
          // If the multi-selection mode is not active, we check wether the
          // picked element is already contained in the selection
          if (mSelection.ContainsOnly(pElement))
          { // If so, we invert its selection status
            InvertSelection(pElement, true);
          }
          else
          { // otherwise we clear all selections and select the picked element only
            DeselectAll();
            Select(pElement, true);
          }
        }
      }
      Scene.CommitChanges();
      Control.Invalidate();
    }

    /// <summary>
    /// Handles the end of a lasso selection
    /// </summary>
    /// <param name="pElements">All elements inside the lasso</param>
    protected virtual void HandleElementLasso(List<WireframeElement> pElements)
    {
      // Each element is toggled with refresh off, and one commit and repaint happen afterwards.
      foreach (WireframeElement lElement in pElements)
        HandleElementLasso(lElement);
      Scene.CommitChanges();
      Control.Invalidate();
    }

    /// <summary>
    /// The lasso always applies the target flags, unlike Select, which can skip them through
    /// FilterAppliesToSingleSelection. With targets Vertex|Edge (3), a face checks 3 &amp; 4 = 0
    /// and is skipped.
    /// </summary>
    protected void HandleElementLasso(WireframeElement pElement)
    {
      if ((pElement is WireframeVertex) && ((mSelectionTarget & SelectionTargets.Vertex) != 0))
        InvertSelection(pElement, false);
      if ((pElement is WireframeEdge) && ((mSelectionTarget & SelectionTargets.Edge) != 0))
        InvertSelection(pElement, false);
      if ((pElement is WireframeFace) && ((mSelectionTarget & SelectionTargets.Face) != 0))
        InvertSelection(pElement, false);
    }

    /// <summary>
    /// Handle keyEvents.
    /// </summary>
    /// <param name="e">Event argument. Carrying keyboard information.</param>
    protected override Boolean OnKeyDown (KeyEventArgs e) 
    {
      // The base result is ignored; only the keys handled here decide the return value.
      base.OnKeyDown(e);
      Boolean result = false;

      if (e.Control && e.KeyCode == Keys.A)
      {
        SelectAll();
        result = true;
      }

      // Delete is reported as handled even when deletion is off, so the key does not reach any
      // other handler.
      if (e.KeyCode == Keys.Delete)
      {
        if (mDeleteEnabled)
          DeleteSelected();
        result = true;
      }

      if (e.KeyCode == Keys.Escape)
      { // Abort current operation
        switch (this.State)
        {
        case States.LassoStarted:
          SetState(States.Idle);
          break;
        case States.ClickDragLassoStarted:
          SetState(States.Idle);
          // The button is still held, so the next left-button-up is swallowed rather than
          // finishing the lasso.
          mSkipHandlingLeftButtonUpFlag = true;
          break;
        case States.VertexDragStarted:
          SetState(States.Idle);
          mSkipHandlingLeftButtonUpFlag = true;
          break;
        case States.TranslationFreeVertexSelection:
        case States.TranslationFree:
        case States.TranslationInWorkplaneVertexSelection:
        case States.TranslationInWorkplane:
        case States.TranslationElevate:
        case States.AxisSelection:
        case States.DrawAxisFirstPoint:
        case States.DrawAxisSecondPoint:
        case States.AxisSelectionOnWorkplane:
        case States.MirrorFaceSelection:
        case States.DrawMirrorFaceFirstPoint:
        case States.DrawMirrorFaceSecondPoint:
        case States.DrawMirrorFaceThirdPoint:
        case States.DrawMirrorSegmentFirstPoint:
        case States.DrawMirrorSegmentSecondPoint:
          SetState(States.Idle);
          break;
        }
      }
      this.mWireframe.UpdateViews(this.mManager.ViewFilter, true);
      DrawFeedback();
      Scene.CommitChanges();
      Control.Invalidate();
      return result;
    }

    /// <summary>
    /// The selection is copied before DeselectAll empties mSelection. The removal is then done as a
    /// command on the copied elements.
    /// </summary>
    protected virtual void DeleteSelected()
    {
      if (mSelection.ElementCount > 0)
      {
        CGSelection lSelCopy = mSelection.Copy();
        this.DeselectAll();
        mWireframe.Execute(new RemoveElementsCommand(lSelCopy.Elements, mWireframe));
      }
    }

    protected override void DrawFeedbackCore()
    {
      base.DrawFeedbackCore();

      switch (this.State)
      {
      case States.ClickDragLassoStarted:
      case States.LassoStarted:
        // Four lines make the lasso rectangle between the press corner and the last mouse
        // position.
        FeedbackGroup.Add(new Line2D(mLassoFirstPoint, new Vect2F(mLastMousepos.x, mLassoFirstPoint.y), FeedbackColor));
        FeedbackGroup.Add(new Line2D(new Vect2F(mLastMousepos.x, mLassoFirstPoint.y), mLastMousepos, FeedbackColor));
        FeedbackGroup.Add(new Line2D(mLastMousepos, new Vect2F(mLassoFirstPoint.x, mLastMousepos.y), FeedbackColor));
        FeedbackGroup.Add(new Line2D(new Vect2F(mLassoFirstPoint.x, mLastMousepos.y), mLassoFirstPoint, FeedbackColor));
        FeedbackGroup.Add(new Line2D(new Vect2F(), new Vect2F(), FeedbackColor));
        break;
      case States.VertexDragStarted:
        // Follows MoveVertex: when none or all of the vertex's edges are selected, every edge
        // follows the mouse; otherwise only the selected edges, which are the ones that will move
        // to the new vertex.
        if (mSelectedVertexEdges.Count == 0 || mSelectedVertexEdges.Count == mVertexClicked.Degree)
        {
          foreach (WireframeEdge lEdge in mVertexClicked.AllEdges)
          {
            // Each rubber-band line runs from the projected far end of an edge to the cursor.
            Vect2F start = PresentationUtils.ProjectToViewport(Control.Renderer, lEdge.OppositeVertex(mVertexClicked).Coords.ToVect3F());
            FeedbackGroup.Add(new Line2D(start, mLastMousepos, FeedbackColor));
          }
        }
        else
        {
          foreach (WireframeEdge lEdge in mSelectedVertexEdges)
          {
            Vect2F start = PresentationUtils.ProjectToViewport(Control.Renderer, lEdge.OppositeVertex(mVertexClicked).Coords.ToVect3F());
            FeedbackGroup.Add(new Line2D(start, mLastMousepos, FeedbackColor));
          }
        }
        break;
      case States.TranslationFree:
      case States.TranslationInWorkplane:
      case States.TranslationElevate:
        // lets highlight the selected edges
        foreach (WireframeEdge lEdge in mSelection.Edges)
        {
          FeedbackGroup.Add(new Line3D((lEdge.StartVertex.Coords + mTranslateOffset).ToVect3F(), (lEdge.EndVertex.Coords + mTranslateOffset).ToVect3F(), FeedbackColor));
        }
        foreach (WireframeObject lObj in mSelection.Objects)
        {
          foreach (WireframeEdge lEdge in lObj.AllEdges)
            FeedbackGroup.Add(new Line3D((lEdge.StartVertex.Coords + mTranslateOffset).ToVect3F(), (lEdge.EndVertex.Coords + mTranslateOffset).ToVect3F(), FeedbackColor));
        }
        break;
      case States.DrawAxisSecondPoint:
        FeedbackGroup.Add(new Line3D(mAxisFirstPoint.ToVect3F(), mAxisSecondPoint.ToVect3F(), FeedbackColor));
        break;
      case States.DrawMirrorFaceSecondPoint:
        FeedbackGroup.Add(new Line3D(mMirrorFaceFirstPoint.ToVect3F(), mMirrorFaceSecondPoint.ToVect3F(), FeedbackColor));
        break;
      case States.DrawMirrorFaceThirdPoint:
        FeedbackGroup.Add(new Line3D(mMirrorFaceFirstPoint.ToVect3F(), mMirrorFaceSecondPoint.ToVect3F(), FeedbackColor));
        FeedbackGroup.Add(new Line3D(mMirrorFaceSecondPoint.ToVect3F(), mMirrorFaceThirdPoint.ToVect3F(), FeedbackColor));
        break;
      case States.DrawMirrorSegmentSecondPoint:
        FeedbackGroup.Add(new Line3D(mMirrorSegmentFirstPoint.ToVect3F(), mMirrorSegmentSecondPoint.ToVect3F(), FeedbackColor));
        break;
      }
    }

    /// <summary>
    /// Applies numeric palette input. Translation states report a move offset; otherwise a clicked
    /// vertex is moved or extended, or else the selected vertices are moved.
    /// </summary>
    protected override void OnPaletteApplied(Object sender, System.EventArgs e)
    {
      base.OnPaletteApplied (sender, e);

      if ((mState == States.TranslationFree) || (mState == States.TranslationInWorkplane))
      {
        if (MoveTargetSelected != null)
          MoveTargetSelected(mManager.Palette.CoordsControl.GetVect3() - mTranslateStartPosition);
        SetState(States.Idle);
      }
      else if (mState == States.TranslationElevate)
      {
        if (MoveTargetSelected != null)
          MoveTargetSelected(Vect3.UnitZ * mManager.Palette.CoordsControl.GetScalar());
        SetState(States.Idle);
      }
      else if (mVertexClicked != null)
      {
        if (mNeighbourEdge != null)
        { // so we have an endpoint + edge
          Vect4 lPoint = mManager.Palette.CoordsControl.GetVect4();
          // A w of zero means the user typed a position, so the endpoint is moved. A non-zero w is
          // read as a length, and a new edge grows beyond the endpoint by that length. For
          // example, with A=(2,0,0), B=(0,0,0) and w=3, the new edge runs from A to (5,0,0).
          if (ApproximateComparer.LegacyEpsilonApx.IsZero(lPoint.w)) // approxed, but should be exact, but that's ok
          {
            if (mManager.Palette.CoordsControl.CoordSys == CoordsControl.CoordSysTypes.WorkPlane)
              MoveVertex(mManager.Workplane.WorkPlane.Transform.HomogeneTransform(mManager.Palette.CoordsControl.GetVect3()));
            else
              MoveVertex(mManager.Palette.CoordsControl.GetVect3());
          }
          else // append vertex
          {
            // Added edges are created as one action, like vertex moves in MoveVertex.
            mWireframe.CallActionStarted();
            Vect3 A = mVertexClicked.Coords;
            Vect3 B = mNeighbourEdge.OppositeVertex(mVertexClicked).Coords;
            // The new edge starts at the endpoint A and reaches past it along the direction from B
            // to A. If A and B coincide, A-B is
            // the zero vector and the normalization has no defined direction.
            mWireframe.AddEdge(A, A + (Vect3.Normalize(A - B) * lPoint.w));
          }
          // Cleared so that the next numeric input does not reuse this edge.
          mNeighbourEdge = null;
        }
        else if (mManager.Palette.CoordsControl.CoordSys == CoordsControl.CoordSysTypes.WorkPlane)
          MoveVertex(mManager.Workplane.WorkPlane.Transform.HomogeneTransform(mManager.Palette.CoordsControl.GetVect3()));
        else
          MoveVertex(mManager.Palette.CoordsControl.GetVect3());

        mManager.Palette.HideCoordsControl();
        mManager.MoveFocusOnPaletteOwner();
        // MoveVertex has already cleared mVertexClicked on the move paths, so a later palette
        // apply will not go into this branch again.
        SetState (States.Idle);
      }
      else if (mSelection.Vertices.Count > 0)
      {
        // The vertex list is taken before DeselectAll empties the selection.
        List<WireframeVertex> lList = mSelection.Vertices;
        DeselectAll();

        mWireframe.MoveVertices(lList, mManager.Palette.CoordsControl.GetVect3());
        Scene.CommitChanges();
        Control.Invalidate();

        mManager.Palette.HideCoordsControl();
        mManager.MoveFocusOnPaletteOwner();
      }
    }

    /// <summary>
    /// Moves the clicked vertex, or splits it. If none or all of its edges are selected, the vertex
    /// itself moves. Otherwise a new vertex is made at the destination, and only the selected edges
    /// are moved onto it.
    /// </summary>
    private void MoveVertex(Vect3 pDestination)
    {
      DeselectAll();
      mWireframe.CallActionStarted();

      // Example: a vertex with three edges, one selected. The new vertex takes that one edge, and
      // the old vertex keeps the other two where they were.
      if (mSelectedVertexEdges.Count == 0 || mSelectedVertexEdges.Count == mVertexClicked.Degree)
      {
        // MoveVertex is given the offset from the current position, not the destination.
        mWireframe.MoveVertex(mVertexClicked, pDestination - mVertexClicked.Coords);
      }
      else
      {
        // The split steps are bracketed by Begin/EndOperation on the vertex's group.
        mWireframe.BeginOperation(mVertexClicked.Group);
        WireframeVertex lNewVertex = mWireframe.AddVertex(pDestination);
        foreach (WireframeEdge lEdge in mSelectedVertexEdges)
        {
          // Each selected edge is rebuilt from the new vertex to its far end before the old edge
          // is removed.
          mWireframe.AddEdge(lNewVertex, lEdge.OppositeVertex(mVertexClicked));
          mWireframe.RemoveEdge(lEdge);
        }
        mWireframe.EndOperation();
      }

      // Cleared so that later palette input does not act on a vertex that has already been moved.
      mVertexClicked = null;
      Scene.CommitChanges();
      Control.Invalidate();
    }
    #endregion // Event Handling


    #region Interface Implementations

    /// <summary>
    /// Goes through OnKeyDown, so DeleteEnabled is respected and the views are refreshed as for a
    /// real key press.
    /// </summary>
    public void HandleDeletePressed()
    {
      OnKeyDown(new KeyEventArgs(Keys.Delete));
    }
    #endregion // Interface Implementations

    #region Selection Methods

    #region Single Element Selection
    /// <summary>
    /// Adds an element to the current selection and fires appropriate event. Only a new element, which
    /// has not already been selected, will be added and hence cause the event.
    /// </summary>
    /// <param name="pElement">Newly selected element</param>
    public void Select(WireframeElement pElement, Boolean pRefresh)
    {
      // Elements not in the wireframe and hole faces are never selected, and no event fires for
      // them.
      if (!mWireframe.Contains(pElement))
        return;

      WireframeFace lFace = pElement as WireframeFace;
      if (lFace != null && lFace.IsHole)
        return;

      // When the filter applies, only vertices, edges and faces whose target flag is set are
      // added. Other element kinds, and kinds with their flag cleared, are dropped.
      if (FilterAppliesToSingleSelection)
      {
        if (((pElement is WireframeVertex) && ((mSelectionTarget & SelectionTargets.Vertex) != 0)) ||
             ((pElement is WireframeFace) && ((mSelectionTarget & SelectionTargets.Face) != 0)) ||
             ((pElement is WireframeEdge) && ((mSelectionTarget & SelectionTargets.Edge) != 0)))
        {
          mSelection.Add(pElement);
          if (ElementSelected != null)
            ElementSelected(pElement, pRefresh);
        }
      }
      else
      {
        // Without the filter, every element that passed the checks above is added, whatever its
        // kind.
        mSelection.Add(pElement);
        if (ElementSelected != null)
          ElementSelected(pElement, pRefresh);
      }
    }

    /// <summary>
    /// Removes the given element from the current selection and fires appropriate event. 
    /// Only an element that was contained in the selection will cause the event.
    /// </summary>
    /// <param name="pElement">Element which has been deselected</param>
    public void Deselect(WireframeElement pElement, Boolean pRefresh)
    {
      if (!mWireframe.Contains(pElement))
        return;
      
      WireframeFace lFace = pElement as WireframeFace;
      if (lFace != null && lFace.IsHole)
        return;

      // The element is removed first; the event fires for non-faces, and for faces only while
      // ContainsFace still reports them.
      mSelection.Remove(pElement);
      if (!(pElement is WireframeFace) || mWireframe.ContainsFace(pElement as WireframeFace))
      {
        if (ElementDeselected != null)
          ElementDeselected(pElement, pRefresh);
      }
    }

    private void OnElementSelected(WireframeElement pElement, Boolean pRefresh)
    {
      // Puts the element's selected highlight in the views that the manager's view filter selects.
      pElement.SetSelection(true, mManager.ViewFilter, true);

      if (pRefresh)
      {
        Scene.CommitChanges();
        Control.Invalidate();
      }
    }

    private void OnElementDeselected(WireframeElement pElement, Boolean pRefresh)
    {
      pElement.SetSelection(false, mManager.ViewFilter, true);

      if (pRefresh)
      {
        Scene.CommitChanges();
        Control.Invalidate();
      }
    }

    /// <summary>
    /// A (multi-)selected element can be handled separately (e.g. dragged).
    /// The group's selection status will be handled here.
    /// </summary>
    /// <param name="pElement">A multiply selected element</param>
    public void InvertSelection(WireframeElement pElement, Boolean pRefresh)
    {
      // Decides by membership in mSelection and then goes through Select or Deselect, so the same
      // filters and events apply.
      if (mSelection.Contains(pElement))
        Deselect(pElement, pRefresh); // event will be fired
      else
        Select(pElement, pRefresh); // event will be fired
    }
    #endregion // Single Element Selection

    #region Group Element Selection
    /// <summary>
    /// Selects all given elements
    /// </summary>
    /// <param name="pList">The element list</param>
    public void Select(IEnumerable<WireframeElement> pList, Boolean pRefresh) 
    {
      // Each element is selected with refresh off, so a long list causes one commit and repaint at
      // most.
      foreach (WireframeElement lElement in pList)
        Select(lElement, false);

      if (pRefresh)
      {
        Scene.CommitChanges();
        Control.Invalidate();
      }
    }

    /// <summary>
    /// Deselects all given elements
    /// </summary>
    /// <param name="pList">The element list</param>
    public void Deselect(IEnumerable<WireframeElement> pList, Boolean pRefresh) 
    {
      foreach (WireframeElement lElement in pList)
        Deselect(lElement, false);

      if (pRefresh)
      {
        Scene.CommitChanges();
        Control.Invalidate();
      }
    }

    public void InvertSelection (IEnumerable<WireframeElement> pList, Boolean pRefresh)
    {
      foreach (WireframeElement lElement in pList)
        InvertSelection(lElement, false);

      if (pRefresh)
      {
        Scene.CommitChanges();
        Control.Invalidate();
      }
    }

    /// <summary>
    /// Clears the selection without firing deselection events, then selects every vertex, edge and
    /// face through Select, so the target filter still applies.
    /// </summary>
    public virtual void SelectAll ()
    {
      mSelection.ClearElements();
#region Select all vertices
      foreach (WireframeVertex lVert in mWireframe.Verts)
      {
        Select(lVert, false);
      }
#endregion // Select all vertices
#region Select all edges
      foreach (WireframeEdge lEdge in mWireframe.AllEdges)
      {
        Select(lEdge, false);
      }
#endregion // Select all edges
#region Select all faces
      foreach (WireframeFace lFace in mWireframe.AllFaces)
      {
        Select(lFace, false);
      }
#endregion // Select all faces
      Scene.CommitChanges();
      Control.Invalidate();
    }

    public virtual void DeselectAll()
    {
      // Iterates over a copy because each Deselect removes the element from mSelection.
      foreach (WireframeElement lElem in new List<WireframeElement>(mSelection.Elements))
      {
        Deselect(lElem, false);
      }
      Scene.CommitChanges();
      Control.Invalidate();
    }
    #endregion // Group Element Selection
    #endregion // Selection

    #region Object Selection
    /// <summary>
    /// Virtual hook that decides which vertices count as standalone for dragging and numeric
    /// editing.
    /// </summary>
    protected virtual Boolean IsPartOfObject(WireframeElement element)
    {
      return element.IsPartOfObject;
    }

    protected virtual WireframeObject GetContainerObject(WireframeElement element)
    {
      // Returns null for elements that belong to no object.
      return (element.IsPartOfObject ? element.ContainerObject : null);
    }
    #endregion // Object Selection

    #region Selection Commands
    /// <summary>
    /// Bit flags combined with |; a kind is allowed when its bit survives &amp; with the current
    /// target.
    /// </summary>
    [Flags]
    public enum SelectionTargets
    {
      None    = 0,
      Vertex  = 1,
      Edge    = 2,
      Face    = 4,
      Object  = 8
    }
    #endregion // Selection Commands

    #region Move Commands
    protected void OnDragSelected(Object sender, System.EventArgs e)
    {
      mWireframe.MoveVertices(mSelection.Vertices, new Vect3(1000,0,0));
      SetState(States.Idle);
    }
    #endregion // Move Commands

    #region Rotate Commands
    protected void OnRotateInPlane(Object sender, System.EventArgs e) 
    {
      mWireframe.RotateVertices(mSelection.Vertices, 0.785, Vect3.Zero);
      SetState(States.Idle);
    }
    protected void OnRotateArbitrary(Object sender, System.EventArgs e) 
    {

    }
    #endregion // Rotate Commands

    #region Members
    /// <summary>
    /// All four kinds are allowed by default.
    /// </summary>
    protected SelectionTargets      mSelectionTarget = SelectionTargets.Object | 
                                                       SelectionTargets.Face | 
                                                       SelectionTargets.Edge | 
                                                       SelectionTargets.Vertex;
    protected CGSelection                  mSelection = new CGSelection();
    protected VisualWorkplane           mStoredWorkPlane;
    protected Vect2F                      mLassoFirstPoint;
    /// <summary>
    /// Set when the mouse goes down or on a right click, and read by drags, feedback and numeric
    /// input. Cleared again after a move.
    /// </summary>
    protected WireframeVertex               mVertexClicked;
    /// <summary>
    /// Set only for numeric input on an end vertex, and cleared after that input is applied.
    /// </summary>
    protected WireframeEdge                 mNeighbourEdge;
    /// <summary>
    /// Selected edges that touch the clicked vertex. Decides between moving and splitting the
    /// vertex.
    /// </summary>
    protected List<WireframeEdge>           mSelectedVertexEdges = new List<WireframeEdge>();
    /// <summary>
    /// Height of the dragged vertex above the workplane, along the normal. Zero means the vertex
    /// lies in the workplane.
    /// </summary>
    protected Vect3                       mWorkPlaneOffset;
    protected Boolean                      mSkipHandlingLeftButtonUpFlag;
    protected Vect3                       mHitPoint;
    protected Vect3                       mTranslateStartPosition;
    /// <summary>
    /// Offset from mTranslateStartPosition to the current pointer target, updated on each mouse
    /// move.
    /// </summary>
    protected Vect3                       mTranslateOffset;
    protected Vect3                       mAxisFirstPoint;
    protected Vect3                       mAxisSecondPoint;
    protected Vect3                       mAxisPoint;
    protected Vect3                       mMirrorFaceFirstPoint;
    protected Vect3                       mMirrorFaceSecondPoint;
    protected Vect3                       mMirrorFaceThirdPoint;
    protected Vect3                       mMirrorSegmentFirstPoint;
    protected Vect3                       mMirrorSegmentSecondPoint;
    protected Boolean                      mDeleteEnabled = true;
    protected Boolean                      mMoveEnabled   = true;

    /// <summary>
    /// When false, single clicks and Select ignore the target flags; lasso selection always applies
    /// them.
    /// </summary>
    protected Boolean FilterAppliesToSingleSelection { get; set; } = true;
    
    #endregion // Members

    /// <summary>
    /// Shift or Ctrl turns on multi-selection, in the same way for clicks and for lasso.
    /// </summary>
    protected Boolean MultiSelectionKeyPressed
    {
      get { return( ShiftKeyPressed ||
                    ControlKeyPressed); }
    }
  }
}
