/*
 * Two-click line tool: the next left click creates a line from _firstPoint, constrained to a
 * latched angle when Shift is held or a reference line was picked. An optional reference-line
 * state picks that line first and then returns to point picking. The line is added through a
 * batched command, and the tool terminates after each placement attempt.
 */
using System;
using System.Windows.Forms;
namespace GdiDrawingControl.CadDrawing
{
 using Welnevan.Math;
 using Welnevan.Math.LinearAlgebra;
 using VisualDrawing;
 using VisualDrawing.Elements;
 using VisualDrawing.Graphics;
 using VisualDrawing.Commands;
 using Commands;

 public class CDLineTool : CDConstraintTool
 {
  public const CDTools DefaultType = CDTools.Line;
  public const string DefaultName = "Line";

  public CDLineTool(VisualDrawingTool.ApplicationExecute appExec)
   : base(appExec)
  {
   _name = DefaultName;
   _type = CDTools.Line;
  }

  public override void OnLeftButtonDown(Vect2 pMousepos)
  {
   base.OnLeftButtonDown(pMousepos);

   switch (_state)
   {
    case State.GetReferenceLine:
     // Sets the field directly, so OnStateChange and the refresh are skipped. The latch set by
     // GetReferenceLine constrains the next click even without Shift.
     GetReferenceLine(); _state = State.GetPoint; break;
    case State.GetPoint:
    {
     Vect2 p = ActualMouseposWorld;

     // Uses the same condition as DrawFeedback, so the created line matches the preview.
     if (GdiDrawingControl.ShiftKeyPressed || _snappedToAngle)
     {
      p = CalculateConstrainedPoint(_firstPoint, p);
     }

     HandleButtonDown(p);
    } break;
   }
  }//OnLeftButtonDown

  public override void OnKeyDown(KeyEventArgs e)
  {
   base.OnKeyDown(e);
   if (e.KeyCode == Keys.Escape) Terminate();
  }//OnKeyDown

  public override void DrawFeedback()
  {
   base.DrawFeedback();

   switch (_state)
   {
    case State.GetReferenceLine: break;
    case State.GetPoint:
    {
     Vect2 act = ActualMouseposWorld;

     if (GdiDrawingControl.ShiftKeyPressed || _snappedToAngle)
     {
      act = CalculateConstrainedPoint(_firstPoint, act);

      if (_drawConstraintFeedbackLine)
      {
       if (!LargeEpsApx.Equals(ActualMouseposWorld, act))
        mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackDottedRsc, ActualMouseposWorld, act).Draw(mControl.Device);
      }//if
     }//if

     if (!ApproximateComparer.Default.Equals(ref _firstPoint, ref act))
      mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackStrongRsc, _firstPoint, act).Draw(mControl.Device);
    } break;
   }
  }//DrawFeedback

  internal override void HandleButtonDown(Vect2 point)
  {
   // Endpoints within 1e-3 would give a degenerate line, so the click is dropped and the tool
   // still terminates.
   if (!LargeEpsApx.Equals(_firstPoint, point))
   {
    VisualDrawingElement newLine = mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, LineRsc, _firstPoint, point);
    // The hot spot is attached before the add command runs, so the stored element carries it.
    newLine.AddHotSpot(new VisualHotSpot(new Vect2(.5, .0)));
    AddElementCommand cmddAddElements = new AddElementCommand(newLine, mDrawing, false);

    mApplicationExecute(new Welnevan.Commands.BatchCommand(cmddAddElements));
   }

   Terminate();
  }
 }
}
