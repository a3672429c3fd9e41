using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices ;

namespace LANRORIX.RevitTools
{
  /// <summary>
  /// Derives from the Revit class Plane. 
  /// This class defines a few frequently used convenience methods and  
  /// adds an additional User Normalized value for the normal vector, D value and UV coordinates for the plane.
  /// 
  /// </summary>
  public class Plane : Autodesk.Revit.DB.Plane
  {
    // Members
    private double m_D;

    /// <summary>
    /// Get the normal coordinates of the plane.
    /// </summary>
    public double CoefficientA 
    {
      get {return Normal.X;}
    }

    /// <summary>
    /// Get the normal coordinates of the plane.
    /// </summary>
    public double CoefficientB 
    {
      get {return Normal.Y;}
    }

    /// <summary>
    /// Get the normal coordinates of the plane.
    /// </summary>
    public double CoefficientC 
    {
      get {return Normal.Z;}
    }

    /// <summary>
    /// Get the D value of the plane. (Distance from origin)
    /// </summary>
    public double CoefficientD
    { 
      get{return m_D;}
    }

    /// <summary>
    /// Default Constructor for Plane class.
    /// </summary>
    public Plane() : this(new XYZ(0, 0, 1), new XYZ(0, 0, 0))
    {
    }

    /// <summary>
    /// Constructor for Plane class with a Normal and Origin.
    /// </summary>
    /// <param name="normal">
    /// The normal of the plane.
    /// </param>
    /// <param name="origin">
    /// The origin of the plane.
    /// </param>
    public Plane(
      XYZ normal,
      XYZ origin )
      : base(normal, origin)
    {
      // D is computed from the unit normal so that Normal·P + D = 0 describes the plane.
      // SignedDistance and Project(point, direction) use the raw Normal with this D, so they agree
      // only when the base class keeps the normal at unit length.
      m_D = -(GeomUtils.GetNormalizedVector(normal).DotProduct(origin));
    }

    /// <summary>
    /// Constructor for Plane class with a Normal and Origin.
    /// </summary>
    /// <param name="xDir">
    /// The X axis direction of the plane.
    /// </param>
    /// <param name="yDir">
    /// The Y axis of the plane.
    /// </param>
    /// <param name="origin">
    /// The origin of the plane. The Z axis is X cross Y
    /// </param>
    public Plane(
      XYZ xDir,
      XYZ yDir,
      XYZ origin )
      : base(xDir, yDir, origin)
    {
      // The normal is X cross Y, so swapping the two axes flips the normal and the sign of D.
      m_D = -(GeomUtils.GetNormalizedVector(xDir.CrossProduct(yDir)).DotProduct(origin));
    }

    /// <summary>
    /// Constructor for the Plane class with a Revit plane object.
    /// </summary>
    /// <param name="plane">
    /// A Revit plane object.
    /// </param>
    public Plane(Autodesk.Revit.DB.Plane plane)
      : base(plane.Normal, plane.Origin)
    {
      m_D = -(GeomUtils.GetNormalizedVector(Normal).DotProduct(Origin));
    }

    /// <summary>
    /// Determines if this plane has the same origin and direction as another plane, 
    /// within minor differences for double precision.
    /// </summary>
    /// <param name="otherPlane"></param>
    /// <returns></returns>
    public bool IsCoplanar(Plane otherPlane)
    {
      // The normals must match in direction, not just be parallel: planes with opposite normals
      // are reported as not coplanar.
      bool bIsCoplanar = (GeomUtils.GetNormalizedVector(Normal) -
                            GeomUtils.GetNormalizedVector(otherPlane.Normal)).IsZeroLength();

      // The fixed 1e-5 tolerance here does not use Tolerance.Global.
      bIsCoplanar = bIsCoplanar &&
                Math.Abs(SignedDistance(otherPlane.Origin)) < 0.00001;

      return bIsCoplanar;
    }

    /// <summary>
    /// Determines how far way a point is from plane
    /// </summary>
    /// <param name="point"></param>
    /// <returns>
    /// Positive = side of plane where the normal points,
    /// Negative = side of the plane where the normal does not point,
    /// Zero = point lies on plane.
    /// </returns>
    public double SignedDistance(XYZ point)
    {
      // Example: normal (0,0,1) with origin (0,0,2) gives D = -2, so the point (0,0,5) is at
      // distance 3.
      return ( Normal.DotProduct(point) + m_D) / Normal.GetLength();
    }

    /// <summary>
    /// Project a point onto the plane
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public XYZ Project(XYZ point)
    {
      return point - SignedDistance(point) * GeomUtils.GetNormalizedVector(Normal);
    }

    /// <summary>
    ///  Project a point onto the plane in a specific direction.
    /// </summary>
    /// <param name="point">
    /// The point to project
    /// </param>
    /// <param name="direction">
    /// The direction in which to project the point onto the plane.
    /// </param>
    /// <returns>
    /// The point, XYZ, in a 3 D XYZ coordinates.
    /// </returns>
    public XYZ Project(XYZ point, XYZ direction)
    {
      // The equation of the plane is:
      // (Normal dot Point) + D = 0, where D is the distance from origin to the plane.

      // The equation of a line is:
      // Point = TVec * t + Origin, where TVec is a unit vector in the direction of the line, 
      // t is the parameter value representing the distance from the selected point 
      // and the point on the line, and Origin is the origin of the line.

      // The purpose of this algorithm is to solve for the value of t, substitute the value of t back into 
      // the equation for the line and construct the new point on the plane using 
      // the result of the equation for the line.

      // Of course this can only be solved when the when the dot product between 
      // the normal of the plane and the direction is not zero, because this would
      // mean the direction is in the same plane as the normal of the plane and can
      // not intersect the plane and an exception must thrown.

      if (GeomUtils.IsPerpendicular(Normal, direction))
      {
        throw new ArithmeticException(
          "LANRORIX Plane : projection direction is parallel to plane");
      }

      double angle = Normal.DotProduct(direction);
      double distance1 = Normal.DotProduct(point);
      // Solves Normal·(point + t·direction) + D = 0 for t. Direction is not normalized, so t
      // scales with its length but the resulting point is the same.
      double distance2 = -distance1 - CoefficientD;
      distance2 /= angle;
      return point + direction * distance2;
    }

    /// <summary>
    ///  Project a list of points onto the plane
    /// </summary>
    /// <param name="points">
    /// The list of points to project.
    /// </param>
    /// <returns>
    /// The list of points that represent the projected points.
    /// </returns>
    public IList<XYZ> Project(IList<XYZ> points)
    {
      IList<XYZ> projectedPoints = new List<XYZ>();

      foreach (XYZ point in points)
      {
        projectedPoints.Add(
          point - SignedDistance(point) * GeomUtils.GetNormalizedVector(Normal));
      }

      return projectedPoints;
    }

    /// <summary>
    /// Project a curve onto the plane
    /// </summary>
    /// <param name="curve"></param>
    /// <param name="app">
    /// Revit Applicaton object.
    /// </param>
    /// <returns>Curve representing projected </returns>
    public Curve Project(Curve curve, Autodesk.Revit.ApplicationServices.Application app)
    {
       Curve projCurve = null;

      XYZ projStart = Project(curve.get_EndPoint(0));
      XYZ projEnd = Project(curve.get_EndPoint(1));

      // for an Arc project the mideNormal
      Arc arc = curve as Arc;
      // An arc is rebuilt through its projected mid point, since its two ends alone do not fix the
      // arc.
      XYZ projMiddle = null;
      if (arc != null)
      {
        projMiddle = Project(arc.Evaluate(0.5, true));
      }

      // Only the Arc and Line types are projected; any other curve type gives null, which then
      // reaches Append in the array overloads.
      switch(curve.GetType().Name)
      {
          case "Arc":
              projCurve = app.Create.NewArc(projStart, projEnd, projMiddle);
              break;
          case "Line":
              projCurve = app.Create.NewLine(projStart, projEnd, true);
              break;
      }

      return projCurve;
    }

    /// <summary>
    /// Project a curve array onto the plane
    /// </summary>
    /// <param name="curveArray"></param>
    /// <param name="app">
    /// Revit Applicaton object.
    /// </param>
    /// <returns></returns>
    public CurveArray Project(CurveArray curveArray, Autodesk.Revit.ApplicationServices.Application app)
    {
      CurveArray projectedCurveArray = new CurveArray();

      int curveArraySize = curveArray.Size;
      for (int curveIndex = 0; curveIndex < curveArraySize; curveIndex++ )
      {
        projectedCurveArray.Append(Project(curveArray.get_Item(curveIndex), app ));
      }

      return projectedCurveArray;
    }

    /// <summary>
    /// Project an array of curve arrays onto the plane
    /// </summary>
    /// <param name="curveArrArray"></param>
    /// <param name="app">
    /// Revit Applicaton object.
    /// </param>
    /// <returns></returns>
    public CurveArrArray Project(CurveArrArray curveArrArray, Autodesk.Revit.ApplicationServices.Application app)
    {
      CurveArrArray projectedCurveArrArray = new CurveArrArray();

      int size = curveArrArray.Size;
      for (int curveIndex = 0; curveIndex < size; curveIndex++)
      {
        projectedCurveArrArray.Append(Project(curveArrArray.get_Item(curveIndex), app));
      }

      return projectedCurveArrArray;
    }

    /// <summary>
    /// Get signed angle (in radians) between a direction vector and the plane normal 
    /// </summary>
    /// <param name="vector">The vector to get the angle to</param>
    /// <returns></returns>
    /// <remarks>
    /// If the vector is parallel to the plane normal then return Pi/2 or -Pi/2. 
    /// Otherwise project the vector on to the plane and get the angle between vector 
    /// and its projection which will always be between 0 and 0.5 pi.
    /// </remarks>
    public double SignedAngleTo(XYZ vector)
    {
      double angle = 0;
      // The sign is 0 when the vector lies in the plane, and then the angle is 0 as well.
      int sign = Math.Sign(Normal.DotProduct(vector));
      if (GeomUtils.IsParallel(vector, Normal))
      {
        angle = Math.PI / 2.0 * sign;
      }
      else
      {
        // The projection removes the vector's component along the normal, independent of the
        // plane's origin.
        XYZ projectedVec = vector - Normal.DotProduct(vector) / Normal.GetLength() *
          GeomUtils.GetNormalizedVector(Normal);
        angle = projectedVec.AngleTo(vector) * sign;
      }
      return angle;
    }

    /// <summary>
    /// Compute the UV coordinate of a XYZ point projected onto the plane.
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public  XYZ GetUV(XYZ point)
    {
      XYZ subVector = point - Origin;

      // U and V come from normalized X and Y directions, so they are distances in model units.
      // Evaluate below uses the same axes to map UV back to 3D.
      double u = GeomUtils.GetNormalizedVector(XVec).DotProduct(subVector);
      double v = GeomUtils.GetNormalizedVector(YVec).DotProduct(subVector);

      return new XYZ(u, v, 0);
    }

    /// <summary>
    /// Computes the UV coordinate of XYZ point projected onto the plane.
    /// </summary>
    /// <param name="points">The points to project</param>
    /// <returns></returns>
    public IList<XYZ> GetUV(IList<XYZ> points)
    {
      IList<XYZ> uvs = new List<XYZ>();
      foreach (XYZ p in points)
      {
        uvs.Add(GetUV(p));
      }
      return uvs;
    }

    /// <summary>
    /// Get the 3D coordinate given a UV point.
    /// </summary>
    /// <param name="uvPoint"></param>
    /// <returns></returns>
    public XYZ Evaluate(XYZ uvPoint)
    {
      return (Origin + (GeomUtils.GetNormalizedVector(XVec) * uvPoint.X) +
        (GeomUtils.GetNormalizedVector(YVec) * uvPoint.Y));
    }

    /// <summary>
    /// Get the 3D corrdinate given a set of UV points
    /// </summary>
    /// <param name="uvPoints">The UV points to evaluate</param>
    /// <returns></returns>
    public IList<XYZ> Evaluate(IList<XYZ> uvPoints)
    {
      IList<XYZ> XYZPoints = new List<XYZ>();
      foreach (XYZ uvPoint in uvPoints)
      {
        XYZPoints.Add(Origin +
          (GeomUtils.GetNormalizedVector(XVec) * uvPoint.X) +
          (GeomUtils.GetNormalizedVector(YVec) * uvPoint.Y));
      }
      return XYZPoints;
    }

  }
}
