/*
 * Interactive CAD tools that turn mouse clicks into drawing commands: a polygon tool and a
 * polyline tool that share a point-collecting base, a rotate tool, and tools that split a line or
 * a polygon edge at a clicked point. A click enters OnLeftButtonDown, which dispatches on the
 * tool's state to HandleButtonDown. That method checks the point, builds new visual elements
 * through the drawing factory and passes them, wrapped in a BatchCommand, to the
 * application-execute delegate; Terminate then resets the tool. DrawFeedback runs separately and
 * draws temporary lines on the device from the collected points and the current mouse position,
 * without adding them to the drawing.
 */
#region using
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Win32;

using GdiDrawingControl;
using GdiDrawingControl.CadDrawing;
using GdiDrawingControl.CadDrawing.Commands;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Commands;
using Welnevan.Math;
using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.Math.Geometry;
#endregion using
namespace GdiDrawingControl.CadDrawing
{
  #region Polyline Tools
  #region CDPolylineBaseTool
  public abstract class CDPolylineBaseTool : CDConstraintTool
  {
    /// <summary>
    /// When false, a click on the first or last vertex while only two points are collected is
    /// rejected, so the shape cannot finish as a single segment.
    /// </summary>
    protected bool _allowFromTwoPoints = true;
    /// <summary>
    /// When false, any click on the start vertex is rejected, so the shape can never be closed.
    /// </summary>
    protected bool _allowClosed = true;
    /// <summary>
    /// When false, a point whose new segment would make the polyline cross itself is rejected, as
    /// tested by Polyline2.CausesIntersection.
    /// </summary>
    protected bool _allowIntersection;
    /// <summary>
    /// When the user finishes by clicking the last vertex, the start vertex is appended again so
    /// the result comes out closed.
    /// </summary>
    protected bool _autoClose = true;
    /// <summary>
    /// Vertices in click order; index 0 is the base tool's _firstPoint, added in OnActivate, so the
    /// list holds at least one point while drawing.
    /// </summary>
    protected List<Vect2> _points;
    /// <summary>
    /// Holds one VisualLine per accepted segment. The polyline tool commits this curve itself, and
    /// the polygon tool uses its curves as the polygon's contour.
    /// </summary>
    protected VisualPolyCurve _feedbackCurve;
    #region Properties
    public bool AllowIntersection
    {
      get { return _allowIntersection; }
      set { _allowIntersection = value; }
    }
    #endregion Properties

    #region Constructing and destructing

    protected CDPolylineBaseTool(ApplicationExecute appExec)
      : base(appExec)
    {
    }

    #endregion Constructing and destructing

    #region Methods
    #region interface CDTool
    /// <summary>
    /// Seeds the vertex list with the start point and creates an empty, parentless poly curve that
    /// receives each accepted segment.
    /// </summary>
    internal override void OnActivate()
    {
      base.OnActivate();

      _points = new List<Vect2> { _firstPoint };
      _feedbackCurve = mDrawing.Factory.GetVisualPolyCurve(
        _layer,
        _drawingPriority,
        null,
        Matrix3x3.Identity,
        FeedbackStrongRsc);
    }

    /// <summary>
    /// A click in GetReferenceLine picks the reference for angle constraints and then switches to
    /// placing points. _snappedToAngle is cleared after each placement, so an angle snap applies to
    /// one click only.
    /// </summary>
    public override void OnLeftButtonDown(Vect2 pMousepos)
    {
      base.OnLeftButtonDown(pMousepos);

      switch (_state)
      {
        case State.GetReferenceLine:
          GetReferenceLine();
          _state = State.GetPoint;
          break;
        case State.GetPoint:
          Vect2 point = ActualMouseposWorld;
          // When Shift is held or an angle snap is active, the stored point is projected onto the
          // constrained direction from the last vertex. This keeps the placed point the same as
          // the feedback drawn for it.
          if (GdiDrawingControl.ShiftKeyPressed || _snappedToAngle)
          {
            point = CalculateConstrainedPoint(_points[_points.Count - 1], point);
          }
          HandleButtonDown(point);
          _snappedToAngle = false;
          break;
      }
    }
    /// <summary>
    /// Escape abandons the shape. Backspace undoes one vertex, and once only the start point is
    /// left it ends the tool.
    /// </summary>
    public override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);
      if (e.KeyCode == Keys.Escape)
      {
        Terminate();
      }
      else if (e.KeyCode == Keys.Back)
      {
        RemoveLastPoint();
      }
    }
    /// <summary>
    /// Marks the start point with a 6x6 pixel square centred on its device position. While points
    /// are being placed it also draws the committed segments, a dotted line from the raw to the
    /// constrained mouse position and a rubber-band segment from the last vertex. Lines of
    /// near-zero length are skipped through LargeEpsApx.
    /// </summary>
    public override void DrawFeedback()
    {
      base.DrawFeedback();

      // Draws with GDI+ directly on the device's HDC, so the cast needs Device to be a
      // GdiDrawingDevice; any other device type throws InvalidCastException.
      using (Graphics g = Graphics.FromHdc(((GdiDrawingDevice)Device).Hdc))
      {
        Brush brush = Brushes.Aquamarine;
        Vect2 pos = Device.TransformToDevice.HomogeneTransform(_firstPoint);
        g.FillRectangle(brush, (int)pos.x - 3, (int)pos.y - 3, 6, 6);
      }

      if (_state == State.GetPoint)
      {
        Vect2 pMousepos = ActualMouseposWorld;
        _feedbackCurve.Draw(mControl.Device);
        if (GdiDrawingControl.ShiftKeyPressed || this._snappedToAngle)
        {
          // The constraint is measured from the last placed vertex, so the rubber-band segment
          // shows the same point that a click would place.
          pMousepos = CalculateConstrainedPoint(_points[_points.Count - 1], pMousepos);
          if (_drawConstraintFeedbackLine)
          {
            if (!LargeEpsApx.Equals(ActualMouseposWorld, pMousepos))
            {
              VisualLine feedbackRefLine = mDrawing.Factory.GetVisualLine(
                _layer,
                _drawingPriority,
                null,
                Matrix3x3.Identity,
                FeedbackDottedRsc,
                ActualMouseposWorld,
                pMousepos);
              feedbackRefLine.Draw(mControl.Device);
            }
          }
        }
        if (!LargeEpsApx.Equals(_points[_points.Count - 1], pMousepos))
        {
          VisualLine feedbackLine = mDrawing.Factory.GetVisualLine(
            _layer,
            _drawingPriority,
            null,
            Matrix3x3.Identity,
            FeedbackStrongRsc,
            _points[_points.Count - 1],
            pMousepos);
          feedbackLine.Draw(Device);
        }
      }
    }
    /// <summary>
    /// Drops the feedback curve and empties the vertex list before the base clean-up; _points
    /// itself stays allocated.
    /// </summary>
    protected override void Terminate()
    {
      _feedbackCurve = null;
      _points.Clear();
      base.Terminate();
    }
    /// <summary>
    /// Once a segment exists and the mouse is within snap range of the last vertex, the mouse snaps
    /// to that vertex. A click there then finishes the shape through PrepareForPlacement.
    /// </summary>
    protected override SnapResult SnapImp(IEnumerable<Guid> pLayerIds)
    {
      if (_points != null && _points.Count > 1
        && Vect2.Distance(_points[_points.Count - 1], mControl.LastMouseposWorld) < SnapRangeInWorld)
      {
        return new SnapResult(_feedbackCurve.Id, SnapType.Line, _points[_points.Count - 1]);
      }
      return base.SnapImp(pLayerIds);
    }
    #endregion interface CDTool

    /// <summary>
    /// With fewer than two points only the start remains, and removing it would empty the list, so
    /// the tool ends instead. Otherwise the vertex and its segment are removed together so _points
    /// and _feedbackCurve stay aligned.
    /// </summary>
    protected void RemoveLastPoint()
    {
      if (_points.Count < 2)
      {
        Terminate();
        return;
      }
      _points.RemoveAt(_points.Count - 1);
      _feedbackCurve.RemoveEndingCurve(false);
    }
    /// <summary>
    /// Decides whether a click adds a vertex, finishes the shape or is rejected. Example: with
    /// vertices A,B,C and autoClose on, a click on C adds nothing for C, appends A and builds
    /// segment C-A, then returns Finished. A click on A instead appends A directly. With autoClose
    /// off, a click on C returns Finished with no new segment, leaving the polyline open.
    /// </summary>
    protected PrepareState PrepareForPlacement(Vect2 point)
    {
      // Clicking the start point again before any segment exists would give an empty shape, so the
      // whole tool ends.
      if (_points.Count == 1 && ApproximateComparer.Default.Equals(ref point, _points[0]))
      {
        Terminate();
        return PrepareState.Error;
      }
      if (!_allowClosed && ApproximateComparer.Default.Equals(ref point, _points[0]))
      {
        return PrepareState.Error;
      }
      // This runs before the finish test, so even a closing click is refused when it crosses
      // existing segments.
      if (!_allowIntersection && CausesIntersection(point))
      {
        return PrepareState.Error;
      }
      bool finished = false;
      int countBefore = _points.Count;
      // A click on the last vertex or on the start is read as "finish drawing" rather than as a
      // new vertex.
      if (ApproximateComparer.Default.Equals(ref point, _points[_points.Count - 1])
        || ApproximateComparer.Default.Equals(ref point, _points[0]))
      {
        if (!_allowFromTwoPoints && _points.Count == 2)
        {
          return PrepareState.Error;
        }
        // Re-clicking the last vertex does not duplicate it; only a click on the start adds a
        // point here.
        if (!ApproximateComparer.Default.Equals(ref point, _points[_points.Count - 1]))
        {
          _points.Add(point);
        }
        if (_autoClose && !ApproximateComparer.Default.Equals(ref point, _points[0]))
        {
          _points.Add(_points[0]);
        }
        finished = true;
      }
      else
      {
        _points.Add(point);
        _prevPoint = point;
      }
      // Builds the segment from the last two points in _points when this click appended a point,
      // so Count is at least 2 here.
      if (_points.Count > countBefore)
      {
        VisualLine line = mDrawing.Factory.GetVisualLine(
          _layer,
          _drawingPriority,
          _feedbackCurve,
          Matrix3x3.Identity,
          PolylineRsc,
          _points[_points.Count - 2],
          _points[_points.Count - 1]);
        line.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0.0)));
        _feedbackCurve.AddEndingCurve(line);
      }

      if (!finished)
      {
        return PrepareState.PointAdded;
      }
      return PrepareState.Finished;
    }
    /// <summary>
    /// A point on the start vertex closes the shape rather than crossing it, so it counts as an
    /// intersection only when closing is disallowed.
    /// </summary>
    protected bool CausesIntersection(Vect2 point)
    {
      if (ApproximateComparer.Default.Equals(ref point, _points[0]))
      {
        return !_allowClosed;
      }
      return Polyline2.CausesIntersection(_points, point);
    }
    #endregion Methods

    #region Events
    public delegate void PolylineErrorEventHandler();
    #endregion Events

    /// <summary>
    /// Error means the click was rejected (or the tool ended), PointAdded means drawing goes on,
    /// and Finished means the shape is complete and ready to commit.
    /// </summary>
    public enum PrepareState
    {
      Error,
      Finished,
      PointAdded
    }
  }
  #endregion CDPolylineBaseTool
  #region CDPolygonTool
  /// <summary>
  /// Polygon variant that sets _allowFromTwoPoints false, so a polygon finishes only after at least
  /// three vertices. Example: A,B,C plus a click on C closes it as A-B-C-A.
  /// </summary>
  public class CDPolygonTool : CDPolylineBaseTool
  {
    public const CDTools DefaultType = CDTools.Polygon;
    public const string DefaultName = "Polygon";

    #region Constructing and destructing
    public CDPolygonTool(ApplicationExecute appExec)
      : base(appExec)
    {
      _name = DefaultName;
      _type = DefaultType;

      // Closing and auto-close keep the base defaults, so every finished polygon has a closed
      // contour.
      _allowFromTwoPoints = false;
    }
    #endregion Constructing and destructing

    #region Methods
    /// <summary>
    /// When placement finishes, builds a filled shape with its contour shown, gives the shape and
    /// each collected segment the same cloned resource, and uses the feedback curve's segments as
    /// the main contour. The shape is then added through an AddElementCommand in a BatchCommand
    /// before the tool resets.
    /// </summary>
    internal override void HandleButtonDown(Vect2 point)
    {
      if (PrepareForPlacement(point) == PrepareState.Finished)
      {
        VisualGraphicsResource rsc = PolygonRsc.Clone();
        VisualShape polygon = mDrawing.Factory.GetVisualShape(
          _layer,
          _drawingPriority,
          null,
          Matrix3x3.Identity,
          rsc);

        polygon.Filled = true;
        polygon.ShowContour = true;

        foreach (VisualCurve line in _feedbackCurve.Curves)
        {
          line.GraphicsResource = rsc;
        }
        polygon.SetMainContour(_feedbackCurve.Curves.ToList());
        AddElementCommand addElement = new AddElementCommand(polygon, mDrawing, false);
        mApplicationExecute(new BatchCommand(addElement));
        Terminate();
      }
    }
    #endregion Methods

  /// <summary>
  /// Overrides the base snap: once at least three points exist, hovering near the start point snaps
  /// to it so the next click closes the polygon. Otherwise the base last-vertex and general
  /// snapping apply.
  /// </summary>
  protected override SnapResult SnapImp(IEnumerable<Guid> pLayerIds)
  {
    if (_points != null && _points.Count > 2
      && Vect2.Distance(_firstPoint, mControl.LastMouseposWorld) < SnapRangeInWorld)
    {
      return new SnapResult(_feedbackCurve.Id, SnapType.Line, _firstPoint);
    }
    return base.SnapImp(pLayerIds);
  }
  }
  #endregion CDPolygonTool
  #region CDPolylineTool
  /// <summary>
  /// Polyline variant whose closing, self-intersection and auto-close behaviour are set by the
  /// caller.
  /// </summary>
  public class CDPolylineTool : CDPolylineBaseTool
  {
    public const CDTools DefaultType = CDTools.Polyline;
    public const string DefaultName = "Polyline";

    #region Properties
    public bool AllowClosed
    {
      get { return _allowClosed; }
      set { _allowClosed = value; }
    }
    public bool AutoClose
    {
      get { return _autoClose; }
      set { _autoClose = value; }
    }
    #endregion Properties

    #region Constructing and destructing
    /// <summary>
    /// The constructor ANDs autoClose with allowClosed, so (allowClosed false, autoClose true)
    /// gives no auto-close.
    /// </summary>
    public CDPolylineTool(ApplicationExecute appExec, bool allowClosed, bool allowIntersection, bool autoClose)
      : base(appExec)
    {
      _name = DefaultName;
      _type = DefaultType;
      _allowClosed = allowClosed;
      _allowIntersection = allowIntersection;
      _autoClose = _allowClosed & autoClose;
    }
    #endregion Constructing and destructing

    #region Methods
    #region interface CDTool
    /// <summary>
    /// On finish, the feedback curve itself becomes the drawing element. It and each of its
    /// segments switch from the feedback style to PolylineRsc before being added, then Terminate
    /// drops the tool's reference to it.
    /// </summary>
    internal override void HandleButtonDown(Vect2 point)
    {
      if (PrepareForPlacement(point) == PrepareState.Finished)
      {
        _feedbackCurve.GraphicsResource = PolylineRsc;
        foreach (VisualCurve curve in _feedbackCurve.Curves)
        {
          curve.GraphicsResource = PolylineRsc;
        }

        AddElementCommand addElement = new AddElementCommand(_feedbackCurve, mDrawing, false);
        mApplicationExecute(new BatchCommand(addElement));

        Terminate();
      }
    }
    #endregion Methods
    #endregion interface CDTool
  }
  #endregion CDPolylineTool
  #endregion Polyline Tools

  #region CDRotateTool
  /// <summary>
  /// Rotates the selected elements about _firstPoint. The first click sets a reference direction
  /// and the second sets the target direction, and the rotation angle is the difference between the
  /// two directions' angles.
  /// </summary>
  public class CDRotateTool : CDTransformationTool
  {
    public const CDTools DefaultType = CDTools.Rotate;
    public const string DefaultName = "Rotate";

    /// <summary>
    /// End of the reference direction, which runs from _firstPoint to this point.
    /// </summary>
    protected Vect2 _secondPoint;
    /// <summary>
    /// The point-placing state to return to after a reference line is picked; OnStateChange records
    /// it.
    /// </summary>
    protected State _prevState;

    #region Constructing and destructing
    public CDRotateTool(ApplicationExecute appExec)
      : base(appExec)
    {
      _name = DefaultName;
      _type = DefaultType;
    }
    #endregion Constructing and destructing

    #region Methods
    #region interface CDTool
    /// <summary>
    /// Starts waiting for the reference direction and takes the drawing's SelectedElementsCopy as
    /// the elements to rotate.
    /// </summary>
    internal override void OnActivate()
    {
      base.OnActivate();

      _state = State.GetFirstPoint;
      _prevState = State.None;

      Elements = mDrawing.SelectedElementsCopy;
      Dot = null;
    }
    /// <summary>
    /// After a reference line is picked the tool returns to the point state it left. In both point
    /// states the angle-snap flag is cleared before the click is handled.
    /// </summary>
    public override void OnLeftButtonDown(Vect2 pMousepos)
    {
      base.OnLeftButtonDown(pMousepos);

      switch (_state)
      {
        case State.GetReferenceLine:
          GetReferenceLine();
          _state = _prevState;
          break;
        case State.GetFirstPoint:
        case State.GetSecondPoint:
          Vect2 point = CalculateActualPoint();
          _snappedToAngle = false;
          HandleButtonDown(point);
          break;
      }
    }
    public override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);
      if (e.KeyCode == Keys.Escape)
      {
        Terminate();
      }
    }
    /// <summary>
    /// In both point states the mouse position may be constrained relative to the pivot. In
    /// GetSecondPoint the tool draws the reference line, the current line and a preview of the
    /// rotated elements.
    /// </summary>
    public override void DrawFeedback()
    {
      base.DrawFeedback();

      Vect2 pMousepos = ActualMouseposWorld;
      if (_state == State.GetFirstPoint || _state == State.GetSecondPoint)
      {
        if (GdiDrawingControl.ShiftKeyPressed || _snappedToAngle)
        {
          pMousepos = CalculateConstrainedPoint(_firstPoint, pMousepos);
          if (_drawConstraintFeedbackLine)
          {
            if (!LargeEpsApx.Equals(ActualMouseposWorld, pMousepos))
            {
              VisualLine feedbackRefLine = mDrawing.Factory.GetVisualLine(
                _layer,
                _drawingPriority,
                null,
                Matrix3x3.Identity,
                FeedbackDottedRsc,
                ActualMouseposWorld,
                pMousepos);
              feedbackRefLine.Draw(mControl.Device);
            }
          }
        }
      }
      switch (_state)
      {
        case State.GetFirstPoint:
          if (!ApproximateComparer.Default.Equals(ref _firstPoint, ref pMousepos))
          {
            VisualLine feedback = mDrawing.Factory.GetVisualLine(
              _layer,
              _drawingPriority,
              null,
              Matrix3x3.Identity,
              FeedbackStrongRsc,
              _firstPoint,
              pMousepos);
            feedback.Draw(Device);
          }
          break;
        case State.GetSecondPoint:
          if (!ApproximateComparer.Default.Equals(ref _firstPoint, ref _secondPoint))
          {
            VisualLine feedback = mDrawing.Factory.GetVisualLine(
              _layer,
              _drawingPriority,
              null,
              Matrix3x3.Identity,
              FeedbackStrongRsc,
              _firstPoint,
              _secondPoint);
            feedback.Draw(Device);
          }
          if (!ApproximateComparer.Default.Equals(ref _firstPoint, ref pMousepos))
          {
            VisualLine feedback = mDrawing.Factory.GetVisualLine(
              _layer,
              _drawingPriority,
              null,
              Matrix3x3.Identity,
              FeedbackStrongRsc,
              _firstPoint,
              pMousepos);
            feedback.Draw(Device);
          }

          Vect2 refDir = _secondPoint - _firstPoint;
          Vect2 dir = pMousepos - _firstPoint;
          // Each feedback element is rotated, drawn, then rotated back by the inverse matrix, so
          // the preview leaves the elements where they were. Example: reference angle 0.5 and
          // mouse angle 2.0 give a preview rotation of 1.5 about the pivot.
          if (!ApproximateComparer.Default.Equals(refDir.Angle, dir.Angle))
          {
            Matrix3x3 transformation = Matrix3x3.CreateRotation(ref _firstPoint, dir.Angle - refDir.Angle);
            foreach (VisualDrawingElement element in FeedbackElements)
            {
              element.ExecuteTransform(transformation);
              element.Draw(Device);
              element.ExecuteTransform(transformation.Inverse);
            }
          }
          break;
        default:
          break;
      }
    }
    /// <summary>
    /// Remembers the last point-placing state so OnLeftButtonDown can return to it after a
    /// reference-line pick.
    /// </summary>
    internal override void OnStateChange(State oldState)
    {
      base.OnStateChange(oldState);
      if (oldState == State.GetFirstPoint || oldState == State.GetSecondPoint)
      {
        _prevState = oldState;
      }
    }
    /// <summary>
    /// A first click on the pivot itself gives no direction, so the tool ends. The second click
    /// rotates by the angle difference unless the two angles are approximately equal, and the tool
    /// ends either way.
    /// </summary>
    internal override void HandleButtonDown(Vect2 point)
    {
      switch (_state)
      {
        case State.GetFirstPoint:
          if (ApproximateComparer.Default.Equals(ref _firstPoint, ref point))
          {
      Terminate();
      return;
    }
          _secondPoint = point;
          _state = State.GetSecondPoint;
          break;
        case State.GetSecondPoint:
          Vect2 refDir = _secondPoint - _firstPoint;
          Vect2 dir = point - _firstPoint;

      if (!ApproximateComparer.Default.Equals(refDir.Angle, dir.Angle))
      {
            // CopyElements comes from the base tool and is passed on unchanged to the command.
            Command rotateElements = new RotateElementsCommand(
              Elements, _firstPoint, dir.Angle - refDir.Angle, mDrawing, CopyElements);
        mApplicationExecute(new BatchCommand(rotateElements));
      }
      Terminate();
          break;
      }
    }
    #endregion Methods
    #endregion interface CDTool
  }
  #endregion CDRotateTool

  #region CDDivideLineTool
  /// <summary>
  /// Splits the line in _line, which must be assigned before the tool gets a click or draws
  /// feedback, into two lines at the clicked point.
  /// </summary>
  public class CDDivideLineTool : CadDrawingTool
  {
    protected VisualLine _line;
    public VisualLine Line
    {
      get { return _line; }
      set { _line = value; }
    }

    #region Constructing and destructing
    public CDDivideLineTool(ApplicationExecute appExec)
      : base(appExec)
    {
      _name = "Split line";
      _type = CDTools.DivideLine;
    }
    #endregion Constructing and destructing

    #region Methods
    #region interface CDTool
    public override void OnLeftButtonDown(Vect2 pMousepos)
    {
      base.OnLeftButtonDown(pMousepos);

      HandleButtonDown(ActualMouseposWorld);
    }
    /// <summary>
    /// A click on either end vertex leaves the drawing unchanged. Otherwise the original is
    /// replaced by start-to-point, and point-to-end is added, selected if the original was. Both
    /// commands go in one BatchCommand so they run together, and the tool ends after any click.
    /// </summary>
    internal override void HandleButtonDown(Vect2 point)
    {
      if (!ApproximateComparer.Default.Equals(ref point, _line.StartVertex)
        && !ApproximateComparer.Default.Equals(ref point, _line.EndVertex))
      {
        VisualLine line1 = mDrawing.Factory.GetVisualLine(
          _line.LayerId,
          _line.DrawingPriority,
          null,
          Matrix3x3.Identity,
          _line.GraphicsResource,
          _line.StartVertex,
          point);
        line1.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0.0)));

        VisualLine line2 = mDrawing.Factory.GetVisualLine(
          _line.LayerId,
          _line.DrawingPriority,
          null,
          Matrix3x3.Identity,
          _line.GraphicsResource,
          point,
          _line.EndVertex);
        line2.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0.0)));

        BatchCommand subs = new BatchCommand(false);
        subs.Commands.Add(new ReplaceElementCommand(_line, line1, mDrawing));
        subs.Commands.Add(new AddElementCommand(line2, mDrawing, _line.IsSelected));

        mApplicationExecute(subs);
      }
      Terminate();
    }
    public override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);
      if (e.KeyCode == Keys.Escape)
      {
        Terminate();
      }
    }
    /// <summary>
    /// Previews the two pieces as lines from each end vertex of the line to the mouse, skipping
    /// either one when the mouse lies on that vertex.
    /// </summary>
    public override void DrawFeedback()
    {
      base.DrawFeedback();

      if (!ApproximateComparer.Default.Equals(_line.StartVertex, ActualMouseposWorld))
      {
        VisualLine feedbackLine1 = mDrawing.Factory.GetVisualLine(
          _layer,
          _drawingPriority,
          null,
          Matrix3x3.Identity,
          FeedbackStrongRsc,
          _line.StartVertex,
          ActualMouseposWorld);
        feedbackLine1.Draw(mControl.Device);
      }
      if (!ApproximateComparer.Default.Equals(_line.EndVertex, ActualMouseposWorld))
      {
        VisualLine feedbackLine2 = mDrawing.Factory.GetVisualLine(
          _layer,
          _drawingPriority,
          null,
          Matrix3x3.Identity,
          FeedbackStrongRsc,
          _line.EndVertex,
          ActualMouseposWorld);
        feedbackLine2.Draw(mControl.Device);
      }
    }
    #endregion Methods
    #endregion interface CDTool
  }
  #endregion CDDivideLineTool
  #region CDDividePolygonEdgeTool
  /// <summary>
  /// Splits one edge of a polygon's main contour or of one of its holes at a clicked point, then
  /// replaces the polygon with a rebuilt copy that has the extra vertex.
  /// </summary>
  public class CDDividePolygonEdgeTool : CDDividePolylineEdgeBaseTool
  {
    protected VisualShape _polygon;
    protected bool _isMainContour;
    protected int _holeIndex;

    #region Properties
    public VisualShape Polygon
    {
      get { return _polygon; }
      set { _polygon = value; }
    }
    /// <summary>
    /// IsMainContour and HoleIndex are kept consistent: setting this true sets HoleIndex to -1,
    /// while setting it false leaves HoleIndex unchanged.
    /// </summary>
    public bool IsMainContour
    {
      get { return _isMainContour; }
      set
      {
        _isMainContour = value;
        if (_isMainContour)
        {
          _holeIndex = -1;
        }
      }
    }
    /// <summary>
    /// Any index of 0 or more marks the edge as belonging to that hole and clears IsMainContour.
    /// </summary>
    public int HoleIndex
    {
      get { return _holeIndex; }
      set
      {
        _holeIndex = value;
        if (_holeIndex > -1)
        {
          _isMainContour = false;
        }
      }
    }
    #endregion Properties

    #region Constructing and destructing
    public CDDividePolygonEdgeTool(ApplicationExecute appExec)
      : base(appExec)
    {
      _name = "Split polygon edge";
      _type = CDTools.DividePolygonEdge;
    }
    #endregion Constructing and destructing

    #region Methods
    #region interface CDTool
    public override void OnLeftButtonDown(Vect2 pMousepos)
    {
      base.OnLeftButtonDown(pMousepos);

      HandleButtonDown(ActualMouseposWorld);
    }
    /// <summary>
    /// The new shape copies layer, priority and resource from the original. For the main contour,
    /// the split curves become the main contour and every hole is copied over. For a hole, the main
    /// contour is copied in world coordinates and the holes are re-added in order, with the split
    /// curves in place of the one at _holeIndex.
    /// </summary>
    internal override void HandleButtonDown(Vect2 point)
    {
      if (PrepareForPlacement(point))
      {
        VisualShape polygon = mDrawing.Factory.GetVisualShape(
          _polygon.LayerId,
          _polygon.DrawingPriority,
          null,
          Matrix3x3.Identity,
          _polygon.GraphicsResource);
        polygon.Filled = true;
        polygon.ShowContour = true;

        List<VisualCurve> mainCurves = GetModifiedCurve(point, polygon);

        if (_isMainContour)
        {
          polygon.SetMainContour(mainCurves);
          for (int i = 0; i < _polygon.HoleCount; ++i)
          {
            polygon.AddHole(_polygon.GetHole(i));
          }
        }
        else
        {
          polygon.SetMainContour(_polygon.GetMainContourInWorld());
          IList<List<VisualCurve>> holes = _polygon.GetHoles();
          for (int i = 0; i < holes.Count; ++i)
          {
            if (i != _holeIndex)
            {
              polygon.AddHole(holes[i]);
            }
            else
            {
              polygon.AddHole(mainCurves);
            }
          }
        }
        ReplaceElementCommand replacePolygon = new ReplaceElementCommand(_polygon, polygon, mDrawing);
        mApplicationExecute(new BatchCommand(replacePolygon));
        Terminate();
      }
    }
    /// <summary>
    /// Walks _lines in order and rebuilds each curve as a child of the new polygon with the
    /// polygon's resource. The edge that is the same object as _line becomes two lines meeting at
    /// point. Example: contour A-B, B-C, C-A with _line B-C and point P gives A-B, B-P, P-C, C-A.
    /// </summary>
    private List<VisualCurve> GetModifiedCurve(Vect2 point, VisualDrawingElement polygon)
    {
      List<VisualCurve> result = new List<VisualCurve>();
      foreach (VisualCurve line in _lines)
      {
        VisualLine lineA = line as VisualLine;
        if (lineA == _line)
        {
          VisualLine line1 = mDrawing.Factory.GetVisualLine(
            _polygon.LayerId,
            _polygon.DrawingPriority,
            polygon,
            Matrix3x3.Identity,
            _polygon.GraphicsResource,
            _line.StartVertex,
            point);
          line1.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0.0)));
          result.Add(line1);

          VisualLine line2 = mDrawing.Factory.GetVisualLine(
            _polygon.LayerId,
            _polygon.DrawingPriority,
            polygon,
            Matrix3x3.Identity,
            _polygon.GraphicsResource,
            point,
            _line.EndVertex);
          line2.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0.0)));
          result.Add(line2);
        }
        else if (line is VisualLine)
        {
          VisualLine line1 = mDrawing.Factory.GetVisualLine(
            _polygon.LayerId,
            _polygon.DrawingPriority,
            polygon,
            Matrix3x3.Identity,
            _polygon.GraphicsResource,
            line.GetStartVertex(),
            line.GetEndVertex());
          line1.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0.0)));
          result.Add(line1);
        }
        else
        {
          // Curves other than lines are rebuilt as arcs with the same vertices, centre and sweep
          // direction, and their hot spot goes at the new arc's middle vertex.
          VisualSimpleArc arc = line as VisualSimpleArc;
          VisualSimpleArc arc1 = mDrawing.Factory.GetVisualSimpleArc(
            _polygon.LayerId,
            _polygon.DrawingPriority,
            polygon,
            Matrix3x3.Identity,
            _polygon.GraphicsResource,
            arc.GetStartVertex(),
            arc.GetEndVertex(),
            arc.GetCenter(),
            arc.IsPositiveSweep);
          arc1.AddHotSpot(new VisualHotSpot(arc1.GetMiddleVertex()));
          result.Add(arc1);
        }
      }
      return result;
    }
    #endregion Methods
    #endregion interface CDTool
  }
  #endregion CDDividePolygonEdgeTool
}
