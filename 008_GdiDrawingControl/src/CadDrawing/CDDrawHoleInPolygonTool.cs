/*
 * Polyline tool whose finished curve becomes a hole in OwnerPolygon. When placement reports
 * Finished, the curves get a clone of the polygon resource, are added through one batched command,
 * and the tool terminates.
 */
using System.Linq;
namespace GdiDrawingControl.CadDrawing
{
 using VisualDrawing;
 using VisualDrawing.Elements;
 using Commands;
 using Welnevan.Math.LinearAlgebra;

 public class CDDrawHoleInPolygonTool : CDPolylineBaseTool
 {
  VisualShape _ownerPolygon;

  public VisualShape OwnerPolygon { get { return _ownerPolygon; } set { _ownerPolygon = value; } }
  
  public CDDrawHoleInPolygonTool(VisualDrawingTool.ApplicationExecute appExec) : base(appExec)
  {
   _name = "PolygonHole";
   _type = CDTools.PolygonHole;
   _allowFromTwoPoints = false;
  }

  internal override void HandleButtonDown(Vect2 point)
  {
   if (PrepareForPlacement(point) == PrepareState.Finished)
   {
    if (_ownerPolygon != null)
    {
     // Without an owner polygon the curve is discarded, and the tool still terminates.
     var polyRsc = PolygonRsc.Clone();
     foreach (var curve in _feedbackCurve.Curves) { curve.GraphicsResource = polyRsc; }

     var cmdAddHole = new AddHoleToPolygonCommand(_ownerPolygon, _feedbackCurve.Curves.ToList());

     mApplicationExecute(new Welnevan.Commands.BatchCommand(cmdAddHole));
    }

    Terminate();
   }
  }
 }
}
