/*
 * Mirrors the current selection across an axis through _firstPoint and a clicked point. The
 * selection is captured at activation. During drawing, the preview mirrors each feedback element
 * temporarily, and a click issues one batched mirror command and terminates. The CopyElements flag
 * is passed through to that command.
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

 public class CDMirrorTool : CDTransformationTool
 {
  public const CDTools DefaultType = CDTools.Mirror;
  public const string DefaultName = "Mirror";

  public CDMirrorTool(VisualDrawingTool.ApplicationExecute appExec) : base(appExec)
  {
   _name = DefaultName;
   _type = CDTools.Mirror;
  }

  internal override void OnActivate()
  {
   base.OnActivate();

   // Capturing the selection at activation means later selection changes do not alter what gets
   // mirrored.
   Elements = mDrawing.SelectedElementsCopy;
   Dot = null;
  }//OnActivate

  public override void OnLeftButtonDown(Vect2 pMousepos)
  {
   base.OnLeftButtonDown(pMousepos);

   switch (_state)
   {
    case State.GetReferenceLine:
     GetReferenceLine(); _state = State.GetPoint; break;
    case State.GetPoint:
    {
     // CalculateActualPoint constrains only when an angle is latched, measured from _prevPoint.
     Vect2 p = CalculateActualPoint();

     HandleButtonDown(p);
    } break;
   }
  }//OnLeftButtonDown

  public override void OnMouseMove(Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
  {
   base.OnMouseMove(pMousepos, pButton);
   if (mIsSnapEnabled)
   {
    // Converts the device snap range to a world length by transforming a horizontal vector without
    // translation; at 2 pixels per world unit, a 10-pixel range becomes 5.
    double range = mControl.Device.TransformToWorld.AffineTransformWithoutTranslation(new Vect2(mSnapRange, 0.0)).Length;

    var result = Dot.Snap(mControl.LastMouseposWorld, range, mControl.Device);
    // An empty result leaves the previous mSnapResult in place.
    if (result.IsNotNull)
    {
     mSnapResult = result;
    }
   }
  }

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
     {
      VisualDrawingElement line = mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, FeedbackStrongRsc, _firstPoint, act);
      line.Draw(Device);

      // The axis passes through _firstPoint with direction act - _firstPoint.
      Matrix3x3 mirrorMatrix = Matrix3x3.CreateMirror(_firstPoint, act - _firstPoint);

      foreach (VisualDrawingElement element in this.FeedbackElements)
      {
       // Each element is mirrored, drawn, then mirrored back with the inverse, so the preview
       // leaves the elements where they were.
       element.ExecuteTransform(mirrorMatrix);
       element.Draw(Device);
       element.ExecuteTransform(mirrorMatrix.Inverse);
      }
     }
    } break;
   }
  }//DrawFeedback

  internal override void HandleButtonDown(Vect2 point)
  {
   // Coincident points give no axis direction, so no command is issued.
   if (!ApproximateComparer.Default.Equals(ref _firstPoint, ref point))
   {
    MirrorElementsCommand cmddMirrorElements = new MirrorElementsCommand(Elements, _firstPoint, point - _firstPoint, mDrawing, CopyElements);

    mApplicationExecute(new Welnevan.Commands.BatchCommand(cmddMirrorElements));
   }

   Terminate();
  }
 }
}
