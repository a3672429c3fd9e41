using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace LANRORIX.RevitTools
{
  /// <summary>
  /// The axis-aligned box around the points, curves and curve loops added to it; empty until the first point.
  /// </summary>
  public class BoundingBox3D
  {
    /// <summary>The corner with the smallest coordinates, or null while the box is empty.</summary>
    public XYZ Min { get; private set; }

    /// <summary>The corner with the largest coordinates, or null while the box is empty.</summary>
    public XYZ Max { get; private set; }

    /// <summary>The extent along X.</summary>
    public double Width
    {
      get { return Min == null ? 0.0 : Max.X - Min.X; }
    }

    /// <summary>The extent along Z, the vertical.</summary>
    public double Height
    {
      get { return Min == null ? 0.0 : Max.Z - Min.Z; }
    }

    public void Add(XYZ point)
    {
      if (Min == null)
      {
        Min = point;
        Max = point;
        return;
      }
      Min = new XYZ(Math.Min(Min.X, point.X), Math.Min(Min.Y, point.Y), Math.Min(Min.Z, point.Z));
      Max = new XYZ(Math.Max(Max.X, point.X), Math.Max(Max.Y, point.Y), Math.Max(Max.Z, point.Z));
    }

    public void Add(IList<XYZ> points)
    {
      foreach (XYZ point in points)
        Add(point);
    }

    /// <summary>
    /// The points along each curve of the loop, so arcs count with their bulge.
    /// </summary>
    public void Add(CurveArray curves)
    {
      Add(GeomUtils.GetTesselatedPoints(curves, GeomUtils.TesselationMode.TESSELATION));
    }

    public void Add(CurveArrArray loops)
    {
      foreach (CurveArray loop in loops)
        Add(loop);
    }
  }
}
