/*
 * Base for CAD tools whose second point can be constrained to an angle. Holding Shift latches the
 * direction from the origin to the nearest multiple of a fixed step, and picking a reference line
 * latches that line's angle plus a parallel, perpendicular or arbitrary offset. The latched angle
 * is kept in _snapAngle, with _snappedToAngle as its flag. Once set, every later
 * CalculateConstrainedPoint call reuses it until Terminate, a Shift key-up or a right-click resets
 * the flag. Derived tools call GetReferenceLine while in the GetReferenceLine state and
 * CalculateConstrainedPoint while placing a point.
 */
using System;
using System.Windows.Forms;
namespace GdiDrawingControl.CadDrawing
{
 using Welnevan.Math;
 using Welnevan.Math.Geometry;
 using Welnevan.Math.LinearAlgebra;
 using VisualDrawing;
 using VisualDrawing.Elements;
 using VisualDrawing.Graphics;

 /// <summary>Base class for tools with special mouse input behaivior (for constrainted drawing).</summary>
 public abstract class CDConstraintTool : CadDrawingTool
 {
  public enum State { None, GetReferenceLine, GetPoint, GetFirstPoint, GetSecondPoint,
   // The name the RenviRen drawing tool bar uses when it restarts the point picking.
   WaitForStartPoint = GetReferenceLine }
  public enum Constraint { None, Parallel, Perpendicular, ArbitraryAngle }

  /// <summary>
  /// CurrentState calls OnStateChange and refreshes the control, while direct writes to this field
  /// skip both.
  /// </summary>
  protected State _state;
  protected Constraint _constraint;
  /// <summary>
  /// Offset in radians added to the reference line's angle in GetReferenceLine; the
  /// CurrentConstraint setter keeps it at 0 for Parallel and π/2 for Perpendicular.
  /// </summary>
  protected double _constraintAngle;
  protected bool _shiftConstraintEnabled = true;
  protected bool _angleConstraintEnabled = true;
  protected double _shiftConstraintAngleStep = 15 * Math.PI / 180;
  protected bool _drawConstraintFeedbackLine = true;
  protected LineSegment2 _referenceLine;
  /// <summary>
  /// True once a direction has been latched into _snapAngle; while true, constrained points reuse
  /// that angle instead of recomputing it.
  /// </summary>
  protected bool _snappedToAngle;
  protected double _snapAngle;

  /// <summary>
  /// Coarser tolerance than ApproximateComparer.Default, used by derived tools to treat points
  /// closer than 1e-3 as the same click.
  /// </summary>
  protected readonly ApproximateComparer LargeEpsApx = new ApproximateComparer(1e-3);

  public double ConstraintAngle
  {
   get
   {
    return _constraintAngle;
   }
   set
   {
    // Wraps the value into 0..2π by whole turns; exactly 2π is left as is.
    _constraintAngle = value;

    while (_constraintAngle > 2 * Math.PI) _constraintAngle -= 2 * Math.PI;
    while (_constraintAngle < 0) _constraintAngle += 2 * Math.PI;

    // Setting Parallel or Perpendicular then overwrites _constraintAngle with its exact value, so
    // 3π wraps to π, is classed Parallel and ends as 0.
    if (ApproximateComparer.Default.IsZero(_constraintAngle)
     || ApproximateComparer.Default.Equals(_constraintAngle, Math.PI)
     || ApproximateComparer.Default.IsZero(_constraintAngle + Math.PI))
    {
     CurrentConstraint = Constraint.Parallel;
    }
    else if (ApproximateComparer.Default.Equals(_constraintAngle, BaseMath.HalfPI)
     || ApproximateComparer.Default.IsZero(_constraintAngle + BaseMath.HalfPI))
    {
     CurrentConstraint = Constraint.Perpendicular;
    }
    else
    {
     CurrentConstraint = Constraint.ArbitraryAngle;
    }
   }
  }

  public State CurrentState
  {
   get { return _state; }
   // The old state is captured first so OnStateChange can compare it with the new one, and the
   // control is repainted so state-dependent feedback updates.
   set { State oldState = _state; _state = value; OnStateChange(oldState); if (mControl != null) mControl.Refresh(); }
  }

  public Constraint CurrentConstraint
  {
   get
   {
    return _constraint;
   }
   set
   {
    _constraint = value;
    switch (_constraint)
    {
     case Constraint.Parallel: _constraintAngle = 0f; break;
     case Constraint.Perpendicular: _constraintAngle = BaseMath.HalfPI; break;
    }
   }
  }

  #region Public Properties

  public bool ShiftConstraintEnabled { get { return _shiftConstraintEnabled; } set { _shiftConstraintEnabled = value; } }

  public double ShiftConstraintAngleStep { get { return _shiftConstraintAngleStep; } set { _shiftConstraintAngleStep = value; } }

  public bool DrawConstraintFeedbackLine { get { return _drawConstraintFeedbackLine; } set { _drawConstraintFeedbackLine = value; } }

  /// <summary>
  /// Reads and writes the latch flag itself, so setting it true makes constrained points use
  /// whatever _snapAngle currently holds.
  /// </summary>
  public bool SnapToAngleEnabled { get { return _snappedToAngle; } set { _snappedToAngle = value; } }

  #endregion

  protected CDConstraintTool(VisualDrawingTool.ApplicationExecute appExec) : base(appExec) { }

  internal override void OnActivate()
  {
   base.OnActivate();

   _state = State.GetPoint;
  }

  internal virtual void OnStateChange(State oldState)
  { }

  protected override void Terminate()
  {
   _referenceLine = null;
   _snappedToAngle = false;
   base.Terminate();
  }

  protected override Vect2 CalculateActualPoint()
  {
   // Only a latched angle constrains here, measured from _prevPoint; holding Shift alone has no
   // effect in this method.
   Vect2 p = ActualMouseposWorld;

   if (_snappedToAngle)
   {
    p = CalculateConstrainedPoint(_prevPoint, p);
   }

   return p;
  }

  public override void OnKeyUp(KeyEventArgs e)
  {
   base.OnKeyUp(e);
   // Releasing Shift drops the latch, so the next Shift press computes a fresh snap direction.
   if (e.KeyCode == Keys.ShiftKey) _snappedToAngle = false;
  }

  public override void OnRightButtonDown(Vect2 pMousepos)
  {
   base.OnRightButtonDown(pMousepos);
   // Latches or releases snapping according to whether Shift is held at the right-click; without a
   // control the flag is left as it was.
   if (this.GdiDrawingControl != null) _snappedToAngle = GdiDrawingControl.ShiftKeyPressed;
  }

  public override void DrawFeedback()
  {
   base.DrawFeedback();

   if (_state == State.GetReferenceLine)
   {
    // The marker is drawn in device coordinates, so it keeps a fixed pixel size at any zoom: an X
    // at the previous point, 4 pixels wide at the top and 6 at the bottom.
    Vect2 p = Device.TransformToDevice.HomogeneTransform(_prevPoint);
    Vect2 p0 = p + new Vect2(-2d, -2d), p1 = p + new Vect2(2, -2), p2 = p + new Vect2(-3, 3), p3 = p + new Vect2(3, 3);
    Device.DrawLine(ref p0, ref p3);
    Device.DrawLine(ref p1, ref p2);

    switch (_constraint)
    {
     // Two horizontal 10-pixel strokes, 4 pixels apart, 10 to 20 pixels right of the cursor.
     case Constraint.Parallel:

      Vect2 v1 = mControl.LastMouseposCtrl + new Vect2(10.0, 0.0);
      Vect2 v2 = mControl.LastMouseposCtrl + new Vect2(20.0, 0.0);

      Vect2 v3 = mControl.LastMouseposCtrl + new Vect2(10.0, 4.0);
      Vect2 v4 = mControl.LastMouseposCtrl + new Vect2(20.0, 4.0);

      Device.DrawLine(ref v1, ref v2);
      Device.DrawLine(ref v3, ref v4);

      break;
     // An 8-pixel vertical stroke at x+15 ending on an 11-pixel horizontal stroke, forming a
     // right-angle sign.
     case Constraint.Perpendicular:

      v1 = mControl.LastMouseposCtrl + new Vect2(15.0, -4.0);
      v2 = mControl.LastMouseposCtrl + new Vect2(15.0, 4.0);
      v3 = mControl.LastMouseposCtrl + new Vect2(10.0, 4.0);
      v4 = mControl.LastMouseposCtrl + new Vect2(21.0, 4.0);

      Device.DrawLine(ref v1, ref v2);
      Device.DrawLine(ref v3, ref v4);

      break;
    }//switch
   }//if
  }//DrawFeedback

  internal Vect2 CalculateConstrainedPoint(Vect2 origin, Vect2 point)
  {
   // Coincident points have no direction, so the point is returned unconstrained and nothing is
   // latched.
   if (ApproximateComparer.Default.Equals(ref origin, ref point)) return point;

   if (!_snappedToAngle)
   {
    double currentAngle = Vect2.GetAngle(point - origin);

    // With a 15° step, a direction of 37° gives 37/15 ≈ 2.47, which rounds to 2, so 30° is
    // latched. Math.Round rounds exact halves to even, so 22.5° goes to 30° and 7.5° to 0°.
    _snapAngle = _shiftConstraintAngleStep * Math.Round(currentAngle / _shiftConstraintAngleStep);
    _snappedToAngle = true;
   }
   Vect2 snapDir = new Vect2(Math.Cos(_snapAngle), Math.Sin(_snapAngle));

   return point.ProjectToLine(new Line2(origin, snapDir));
  }//CalculateConstrainedPoint

  /// <summary>
  /// On the first call this also offers the direction of dir as a candidate, and latches whichever
  /// of it and the nearest step multiple is closer to the drag direction.
  /// </summary>
  internal Vect2 CalculateConstrainedPoint(Vect2 origin, Vect2 dir, Vect2 point)
  {
   if (ApproximateComparer.Default.Equals(ref origin, ref point)) return point;

   if (!_snappedToAngle)
   {
    double currentAngle = Vect2.GetAngle(point - origin);
    double argDirAngle = dir.Angle;

    // When the two angles are more than half a turn apart, dir is replaced by its opposite; in
    // degrees, a drag at 10° with dir at 200° turns dir into 20°.
    if (Math.Abs(currentAngle - argDirAngle) > Math.PI) argDirAngle += argDirAngle > Math.PI ? -Math.PI : Math.PI;

    _snapAngle = _shiftConstraintAngleStep * Math.Round(currentAngle / _shiftConstraintAngleStep);

    // In that example the grid candidate is 15°, 5° away, against 10° for dir, so 15° wins. A drag
    // at 50° with dir at 47° latches 47° instead of 45°.
    if (Math.Abs(currentAngle - argDirAngle) < Math.Abs(currentAngle - _snapAngle)) _snapAngle = argDirAngle;

    _snappedToAngle = true;
   }
   Vect2 snapDir = new Vect2(Math.Cos(_snapAngle), Math.Sin(_snapAngle));

   return point.ProjectToLine(new Line2(origin, snapDir));
  }//CalculateConstrainedPoint
  
  internal LineSegment2 GetClickedLine(Hit hit, Vect2 point)
  {
   if (hit == null) return null;

   if (hit.Type != Hit.Types.ElementHit) return null;

   if (hit.Top is VisualLine)
   {
    return GetClickedLineSegment(hit.Top as VisualLine, point);
   }
   else if (hit.Top is VisualPolyCurve || hit.Top is VisualShape)
   {
    foreach (VisualDrawingElement element in hit.Trace)
     if (element is VisualLine)
      return GetClickedLineSegment(element as VisualLine, point);
   }

   return null;
  }//GetClickedLine

  internal LineSegment2 GetClickedLineSegment(VisualLine line, Vect2 point)
  {
   // A point on the line itself yields the stored segment unchanged.
   if (line.BaseSegment.Line.ContainsPoint(point)) return line.BaseSegment;

   Vect2 projPoint = line.BaseSegment.Line.ProjectPoint(point);
   Vect2 localLineDir = point - projPoint;

   // Rotating the foot-to-point offset by 90° gives a segment from the foot, parallel to the line,
   // as long as the click distance. For a line along the x axis, a click at (3,2) gives end (1,0),
   // pointing in -x, while (3,-2) gives (5,0), pointing in +x.
   return new LineSegment2(projPoint, new Vect2(projPoint.x - localLineDir.y, projPoint.y + localLineDir.x));
  }

  internal void GetReferenceLine()
  {
   Hit hit = mControl.PickFirst(Device.TransformToDevice.HomogeneTransform(ActualMouseposWorld));

   _referenceLine = GetClickedLine(hit, ActualMouseposWorld);

   // If nothing usable was picked, the previous snap state stays as it was.
   if (_referenceLine != null) { _snapAngle = _referenceLine.Angle + _constraintAngle; _snappedToAngle = true; }
  }//GetReferenceLine
 }
}
