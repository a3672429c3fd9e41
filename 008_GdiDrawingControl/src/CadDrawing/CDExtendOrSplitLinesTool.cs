/*
 * Splits or extends every selected line against a cutting line drawn from _firstPoint to the next
 * click. A selected line whose extension crosses the cutting line away from its own endpoints is
 * split there if the crossing lies on it, or lengthened to reach the crossing otherwise. All
 * replacements and additions are gathered into one batch command, executed once, and the tool then
 * terminates. If activation starts on a line, that line's segment serves as the cutting line at
 * once.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
namespace GdiDrawingControl.CadDrawing
{
 using Welnevan.Math;
 using Welnevan.Math.Geometry;
 using Welnevan.Math.LinearAlgebra;
 using VisualDrawing;
 using VisualDrawing.Elements;
 using VisualDrawing.Graphics;
 using VisualDrawing.Commands;
 using Commands;

 public class CDExtendOrSplitLinesTool : CDConstraintTool
 {
  public CDExtendOrSplitLinesTool(VisualDrawingTool.ApplicationExecute appExec)
   : base(appExec)
  {
   _name = "Extend or split lines";
   _type = CDTools.ExtendOrSplitLines;
   _rightClickEnabled = false;
  }

  internal override void OnActivate()
  {
   base.OnActivate();
   // _firstPoint is picked in device coordinates; a hit on a line skips the second click entirely.
   Hit hit = mControl.PickFirst(Device.TransformToDevice.HomogeneTransform(_firstPoint));

   if (hit != null && hit.Top is VisualLine)
   {
    // If the hit line is itself selected, it is parallel to the cutting line and is left
    // unchanged.
    ExtendOrSplitLines(((VisualLine)hit.Top).Segment);
    Terminate();
   }
  }//OnActivate

  public override void OnLeftButtonDown(Vect2 pMousepos)
  {
   base.OnLeftButtonDown(pMousepos);

   Vect2 act = ActualMouseposWorld;

   if (GdiDrawingControl.ShiftKeyPressed)
   {
    act = CalculateConstrainedPoint(_firstPoint, act);
   }

   // A second point within 1e-3 of the first gives no usable line, so nothing changes; the tool
   // terminates either way.
   if (!LargeEpsApx.Equals(_firstPoint, act))
   {
    ExtendOrSplitLines(new LineSegment2(_firstPoint, act));
   }

   Terminate();
  }//OnLeftButtonDown

  public override void OnKeyDown(KeyEventArgs e)
  {
   base.OnKeyDown(e);
   if (e.KeyCode == Keys.Escape)
   {
    Terminate();
   }
  }//OnKeyDown

  public override void DrawFeedback()
  {
   base.DrawFeedback();

   Vect2 act = ActualMouseposWorld;

   if (GdiDrawingControl.ShiftKeyPressed)
   {
    act = CalculateConstrainedPoint(_firstPoint, act);

    if (_drawConstraintFeedbackLine)
    {
     // Draws a dotted line from the raw cursor to its constrained position, only when the two
     // differ by more than 1e-3.
     if (!LargeEpsApx.Equals(ActualMouseposWorld, act))
      mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackDottedRsc, ActualMouseposWorld, act).Draw(mControl.Device);
    }//if
   }//if

   if (!ApproximateComparer.Default.Equals(ref _firstPoint, ref act))
    mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackStrongRsc, _firstPoint, act).Draw(mControl.Device);
  }//DrawFeedback

  private void ExtendOrSplitLines(LineSegment2 segment)
  {
   Line2 line = new Line2(segment);

   // Both pairs of lists are filled in step, so index i of a line list matches index i of its
   // point list.
   List<VisualLine> linesToExtend = new List<VisualLine>();
   List<Vect2> extendPoints = new List<Vect2>();

   List<VisualLine> linesToSplit = new List<VisualLine>();
   List<Vect2> splitPoints = new List<Vect2>();

   foreach (var selLine in mDrawing.SelectedElements.OfType<VisualLine>())
   {
    // Parallel lines have no single crossing and are skipped.
    if (!line.IsParallelTo(selLine.Segment))
    {
     Intersection result = IntersectionUtil.Intersect(line, new Line2(selLine.Segment));

     if (result.IntersectionType == IntersectionType.Single)
     {
      Vect2 split = result.GetVect2();

      // A crossing at an existing endpoint would yield a zero-length piece or no change, so such
      // lines are skipped.
      if (ApproximateComparer.Default.Equals(ref split, selLine.Segment.Start) || ApproximateComparer.Default.Equals(ref split, selLine.Segment.End)) continue;

      if (selLine.Segment.ContainsPoint(split))
      {
       linesToSplit.Add(selLine);
       splitPoints.Add(split);
      }
      else
      {
       linesToExtend.Add(selLine);
       extendPoints.Add(split);
      }
     }
    }
   }//foreach

   Welnevan.Commands.BatchCommand cmdExtendOrSplit = new Welnevan.Commands.BatchCommand(false);

   for (int i = 0; i < linesToExtend.Count; i++)
   {
    // The end nearer the crossing moves. For (0,0)-(4,0) and a crossing at (6,0), the distance 6
    // from the start exceeds 2 from the end, giving (0,0)-(6,0); a crossing at (-2,0) gives
    // (-2,0)-(4,0).
    bool extendFromEnd = Vect2.Distance(extendPoints[i], linesToExtend[i].StartVertex) > Vect2.Distance(extendPoints[i], linesToExtend[i].EndVertex); ;

    VisualLine newLine = mDrawing.Factory.GetVisualLine(linesToExtend[i].LayerId, linesToExtend[i].DrawingPriority, null, Matrix3x3.Identity, linesToExtend[i].GraphicsResource,
     extendFromEnd ? linesToExtend[i].StartVertex : extendPoints[i], extendFromEnd ? extendPoints[i] : linesToExtend[i].EndVertex);

    cmdExtendOrSplit.Commands.Add(new ReplaceElementCommand(linesToExtend[i], newLine, mDrawing));
   }//for

   for (int i = 0; i < linesToSplit.Count; i++)
   {
    VisualLine newLine1 = mDrawing.Factory.GetVisualLine(linesToSplit[i].LayerId, linesToSplit[i].DrawingPriority, null, Matrix3x3.Identity, linesToSplit[i].GraphicsResource,
     linesToSplit[i].StartVertex, splitPoints[i]);

    // The original is replaced by its start half, and the end half is added with the original's
    // selection flag.
    cmdExtendOrSplit.Commands.Add(new ReplaceElementCommand(linesToSplit[i], newLine1, mDrawing));

    VisualLine newLine2 = mDrawing.Factory.GetVisualLine(linesToSplit[i].LayerId, linesToSplit[i].DrawingPriority, null, Matrix3x3.Identity, linesToSplit[i].GraphicsResource,
     splitPoints[i], linesToSplit[i].EndVertex);

    cmdExtendOrSplit.Commands.Add(new AddElementCommand(newLine2, mDrawing, linesToSplit[i].IsSelected));
   }//for

   // With no crossings, no command is executed.
   if (cmdExtendOrSplit.Commands.Count > 0)
   {
    mApplicationExecute(cmdExtendOrSplit);
   }
  }//ExtendOrSplitLines
 }//CDExtendOrSplitLinesTool
}//namespace
