/*
 * Abstract constraint tool that supplies a VisualDot, created on first read at _firstPoint with a
 * new Guid on the tool's layer and priority. Assigning null makes the next read create a fresh dot
 * at the then-current _firstPoint.
 */
using System;
using System.Windows.Forms;

using Welnevan.Commands;

namespace GdiDrawingControl.CadDrawing
{
 using Welnevan.Math;
 using Welnevan.Math.LinearAlgebra;
 using VisualDrawing;
 using VisualDrawing.Elements;
 using VisualDrawing.Graphics;
 using VisualDrawing.Commands;

 public abstract class CDModifierTool : CDConstraintTool
 {
  VisualDot _dot;
  protected VisualDot Dot
  {
   get
   {
    if (_dot == null)
    {
     _dot = mDrawing.Factory.GetVisualDot(Guid.NewGuid(), _layer, _drawingPriority, null, _firstPoint);
    }
    return _dot;
   }
   set { _dot = value; }
  }

  protected CDModifierTool(VisualDrawingTool.ApplicationExecute appExec) : base(appExec) { }
 }
}
