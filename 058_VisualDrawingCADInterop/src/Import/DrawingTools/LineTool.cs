/*
 * Draws a straight line from two left clicks, using a two-state machine held in mState. The first
 * click stores a start point, snapped to nearby geometry when the drawing finds a snap. The second
 * click builds a line element, adds it through the command executor and returns to the first
 * state; a right click abandons a started line. Points are kept in device coordinates and are
 * converted to world coordinates only when the line is built. DrawFeedback marks the snap point
 * with a circle and, after the first click, draws a rubber-band line to the cursor; Reset sets the
 * start state and builds the resource both use.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Commands;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace VisualDrawing.CADInterop.Import.DrawingTools
{
  /// <summary>
  /// Class representing a tool that draws lines.
  /// </summary>
  public class LineTool : VisualDrawingTool
  {
    #region Fields

    private States mState;
    private Vect2 mFirstPoint;
    private VisualGraphicsResource mRsc;

    #endregion

    #region Properties

    /// <summary>
    /// Layer for new lines; Guid.Empty means the drawing's current layer is used instead.
    /// </summary>
    public Guid TargetLayer { get; set; } = Guid.Empty;

    #endregion

    #region Construction

    /// <summary>
    /// Basic constructor to create a simple VisualDrawingTool.
    /// </summary>
    /// <param name="pAppExec">Delegate for the executor of commands.</param>
    public LineTool(ApplicationExecute pAppExec)
      : base(pAppExec)
    {
    }

    #endregion

    #region VisualDrawingTool Members

    /// <see cref="VisualDrawingTool.Reset"/>
    public override void Reset()
    {
      base.Reset();
      this.mState = States.FirstPoint;
      //pens
      VisualPen pen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
      VisualPen greenPen = new VisualPen(new Vect4(0, 0.8, 0), 1, VisualPen.LineStyles.Solid);
      VisualPen bluePen = new VisualPen(new Vect4(0.5, 0.7, 1), 1, VisualPen.LineStyles.Solid);
      VisualPen redPen = new VisualPen(Vect4.Red, 1, VisualPen.LineStyles.Solid);
      this.mRsc = this.mDrawing.Factory.GetCachedVisualResource(pen, greenPen, bluePen, redPen, null, null, null, null, null);
    }

    /// <see cref="VisualDrawingTool.OnLeftButtonDown"/>
    public override void OnLeftButtonDown(Vect2 pMousepos)
    {
      base.OnLeftButtonDown(pMousepos);

      SnapResult snapP;
      switch (this.mState)
      {
        case States.FirstPoint:
          // Snapping works on the world-space mouse position, and a found location is converted to
          // device coordinates so that it matches pMousepos.
          snapP = this.mDrawing.Snap(this.mControl.LastMouseposWorld, 1, this.mControl.Device);
          if (snapP.Type != SnapType.None)
          {
            snapP.Location = this.mControl.Device.TransformToDevice.HomogeneTransform(snapP.Location);
            this.mFirstPoint = snapP.Location;
          }
          else
            this.mFirstPoint = pMousepos;

          this.mState = States.SecondPoint;
          break;

        case States.SecondPoint:
          // The state goes back to FirstPoint before the line is built, so the next click starts a
          // new line.
          this.mState = States.FirstPoint;
          snapP = this.mDrawing.Snap(this.mControl.LastMouseposWorld, 1, this.mControl.Device);
          if (snapP.Type != SnapType.None)
          {
            snapP.Location = this.mControl.Device.TransformToDevice.HomogeneTransform(snapP.Location);
            pMousepos = snapP.Location;
          }

          // Both endpoints are converted from device to world coordinates here. For example, a
          // first click snapped to an endpoint and an unsnapped second click give a line from that
          // endpoint to the cursor.
          var line = this.mDrawing.Factory.GetVisualLine(this.TargetLayer != Guid.Empty ? this.TargetLayer : this.mDrawing.ActualLayer, this.mDrawing.ActualDrawingPriority, null, Matrix3x3.Identity, this.mRsc,
            this.mControl.Device.TransformToWorld.HomogeneTransform(this.mFirstPoint),
            this.mControl.Device.TransformToWorld.HomogeneTransform(pMousepos));
          this.mApplicationExecute(new VisualDrawingAction(new AddElementCommand(line, this.mDrawing)));
          break;
      }
    }

    /// <see cref="VisualDrawingTool.OnRightButtonDown"/>
    public override void OnRightButtonDown(Vect2 pMousepos)
    {
      // Drops a pending first point without creating anything.
      this.mState = States.FirstPoint;
    }

    /// <see cref="VisualDrawingTool.OnMouseMove"/>
    public override void OnMouseMove(Vect2 pMousepos, MouseButtons pButton)
    {
      base.OnMouseMove(pMousepos, pButton);
      this.Hover(pMousepos, pButton);
    }

    /// <see cref="VisualDrawingTool.DrawFeedback"/>
    public override void DrawFeedback()
    {
      base.DrawFeedback();

      SnapResult snapP;
      switch (this.mState)
      {
        case States.FirstPoint:
          this.Device.SelectResource(this.mRsc);
          //make snapping to visual for better feedback
          snapP = this.mDrawing.Snap(this.mControl.LastMouseposWorld, 1, this.mControl.Device);
          if (snapP.Type != SnapType.None)
          {
            snapP.Location = this.mControl.Device.TransformToDevice.HomogeneTransform(snapP.Location);
            var offsetCursor = Matrix3x3.CreateTranslation(snapP.Location);
            // A full circle (0 to 2π) of radius 10, translated to the snap point, marks where a
            // click would snap.
            this.Device.DrawArc(10, 10, 0, Math.PI * 2, ref offsetCursor);
          }
          this.Device.SelectPreviousResource();
          break;

        case States.SecondPoint:
          var m = this.mControl.LastMouseposCtrl;
          // The rubber-band line runs from the stored first point to the cursor in control
          // coordinates. It is drawn before mRsc is selected, so it uses whatever resource the
          // device already holds.
          this.Device.DrawLine(ref this.mFirstPoint, ref m);
          this.Device.SelectResource(this.mRsc);

          //make snapping to visual for better feedback
          snapP = this.mDrawing.Snap(this.mControl.LastMouseposWorld, 1, this.mControl.Device);
          if (snapP.Type != SnapType.None)
          {
            snapP.Location = this.mControl.Device.TransformToDevice.HomogeneTransform(snapP.Location);
            var offsetCursor = Matrix3x3.CreateTranslation(snapP.Location);
            this.Device.DrawArc(10, 10, 0, Math.PI * 2, ref offsetCursor);
          }
          // Restores the device's previous resource so that later drawing is not affected.
          this.Device.SelectPreviousResource();
          break;
      }
    }

    #endregion

    #region Utilities

    private enum States
    {
      FirstPoint,
      SecondPoint,
    }

    #endregion
  }
}
