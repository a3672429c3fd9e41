/*
 * Holds the settings that the DXF resource provider reads while converting entities.
 */
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace VisualDrawing.CADInterop.Import.Dxf2
{
  public class ImportConfiguration
  {
    #region Properties

    public int NumberOfSegmentsPerSplineInterval { get; set; } = 6;
    public Vect4 EditorForegroundColor;
    public double PixelsPerMillimeter;
    /// <summary>
    /// If PixelsPerMillimeter is left at 0, this yields infinity.
    /// </summary>
    public double PixelSizeInMillimeter => 1 / this.PixelsPerMillimeter;
    public VisualPen.LineStyles DefaultLineStyle;
    public VisualDot.DotType DefaultPointType;
    public double DefaultPointSize;

    #endregion
  }
}
