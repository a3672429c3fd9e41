using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace LANRORIX.RevitTools
{
  /// <summary>
  /// Geometry helpers: vectors, curve loops and their planes, the planar faces of elements, placing elements by
  /// a transform, and the lookup of elements and views in a document.
  /// </summary>
  public static class GeomUtils
  {
    /// <summary>
    /// How a curve loop is turned into points.
    /// </summary>
    public enum TesselationMode
    {
      /// <summary>The start point of each curve.</summary>
      NO_TESSELATION,
      /// <summary>Points along each curve, its start and end included.</summary>
      TESSELATION
    }

    /// <summary>
    /// Where an element goes: its location point and its rotation about the vertical axis through it.
    /// </summary>
    public class LocationTransform
    {
      private readonly Autodesk.Revit.ApplicationServices.Application m_application;

      internal LocationTransform(XYZ translation, double angle, Autodesk.Revit.ApplicationServices.Application application)
      {
        Translation = translation;
        Angle = angle;
        m_application = application;
      }

      /// <summary>The location point.</summary>
      public XYZ Translation { get; private set; }

      /// <summary>The rotation about the vertical axis, in radians, counterclockwise seen from above.</summary>
      public double Angle { get; private set; }

      /// <summary>
      /// Moves the element's location point to the translation and turns it by the angle. Elements that are
      /// not placed by a point are left as they are.
      /// </summary>
      public void Transform(Element element)
      {
        LocationPoint location = element.Location as LocationPoint;
        if (location == null)
          return;
        location.Point = Translation;
        if (Math.Abs(Angle) > Tolerance.Global.Epsilon)
          location.Rotate(m_application.Create.NewLineBound(Translation, Translation + XYZ.BasisZ), Angle);
      }
    }

    /// <summary>
    /// The vector scaled to length 1.
    /// </summary>
    public static XYZ GetNormalizedVector(XYZ vector)
    {
      return vector / vector.GetLength();
    }

    /// <summary>
    /// True when the two vectors point the same or the opposite way.
    /// </summary>
    public static bool IsParallel(XYZ first, XYZ second)
    {
      return GetNormalizedVector(first).CrossProduct(GetNormalizedVector(second)).GetLength() < Tolerance.Global.Epsilon;
    }

    /// <summary>
    /// True when the two vectors are at right angles.
    /// </summary>
    public static bool IsPerpendicular(XYZ first, XYZ second)
    {
      return Math.Abs(GetNormalizedVector(first).DotProduct(GetNormalizedVector(second))) < Tolerance.Global.Epsilon;
    }

    /// <summary>
    /// The elements of the document of the given class.
    /// </summary>
    public static IList<T> GetElements<T>(Document document) where T : Element
    {
      FilteredElementCollector collector = new FilteredElementCollector(document);
      return collector.WherePasses(new ElementClassFilter(typeof(T))).ToElements().OfType<T>().ToList();
    }

    /// <summary>
    /// The points of a curve loop, in the order of its curves.
    /// </summary>
    public static IList<XYZ> GetTesselatedPoints(CurveArray curves, TesselationMode mode)
    {
      const int steps = 16;
      List<XYZ> points = new List<XYZ>();
      foreach (Curve curve in curves)
      {
        if (mode == TesselationMode.NO_TESSELATION)
        {
          points.Add(curve.get_EndPoint(0));
          continue;
        }
        for (int step = 0; step < steps; step++)
          points.Add(curve.Evaluate((double)step / steps, true));
        points.Add(curve.get_EndPoint(1));
      }
      return points;
    }

    /// <summary>
    /// The plane that a curve loop lies in: false when its points span no plane or do not all lie in one.
    /// </summary>
    public static bool GetPlane(CurveArray curves, ref Plane plane)
    {
      IList<XYZ> points = GetTesselatedPoints(curves, TesselationMode.TESSELATION);
      if (points.Count < 3)
        return false;
      XYZ origin = points[0];
      XYZ normal = null;
      for (int i = 1; i < points.Count - 1 && normal == null; i++)
        for (int j = i + 1; j < points.Count && normal == null; j++)
        {
          XYZ cross = (points[i] - origin).CrossProduct(points[j] - origin);
          if (cross.GetLength() > Tolerance.Global.Epsilon)
            normal = cross;
        }
      if (normal == null)
        return false;
      Plane candidate = new Plane(normal, origin);
      foreach (XYZ point in points)
      {
        if (Math.Abs(candidate.SignedDistance(point)) > Tolerance.Global.Epsilon)
          return false;
      }
      plane = candidate;
      return true;
    }

    /// <summary>
    /// The planar faces of an element's solids.
    /// </summary>
    private static IEnumerable<PlanarFace> GetPlanarFaces(Element element)
    {
      GeometryElement geometry = element.get_Geometry(new Options());
      if (geometry == null)
        yield break;
      foreach (GeometryObject geometryObject in geometry)
      {
        Solid solid = geometryObject as Solid;
        if (solid == null)
          continue;
        foreach (Face face in solid.Faces)
        {
          PlanarFace planarFace = face as PlanarFace;
          if (planarFace != null)
            yield return planarFace;
        }
      }
    }

    /// <summary>
    /// The planar face of the element whose outward normal points along the direction, or null.
    /// </summary>
    public static PlanarFace findFace(Element element, XYZ normal)
    {
      XYZ direction = GetNormalizedVector(normal);
      foreach (PlanarFace face in GetPlanarFaces(element))
      {
        if (GetNormalizedVector(face.Normal).DotProduct(direction) > 1.0 - Tolerance.Global.Epsilon)
          return face;
      }
      return null;
    }

    /// <summary>
    /// The planar face of the element that, placed by the transform, lies in the plane, or null.
    /// </summary>
    public static Face GetFace(Element element, Transform transform, Plane plane)
    {
      foreach (PlanarFace face in GetPlanarFaces(element))
      {
        Plane facePlane = new Plane(transform.OfVector(face.Normal), transform.OfPoint(face.Origin));
        if (plane.IsCoplanar(facePlane))
          return face;
      }
      return null;
    }

    /// <summary>
    /// A copy of each curve of the loop, placed by the transform.
    /// </summary>
    public static CurveArray getTransformedCopy(CurveArray curves, Transform transform)
    {
      CurveArray copy = new CurveArray();
      foreach (Curve curve in curves)
        copy.Append(curve.get_Transformed(transform));
      return copy;
    }

    /// <summary>
    /// A copy of each loop, placed by the transform.
    /// </summary>
    public static CurveArrArray getTransformedCopy(CurveArrArray loops, Transform transform)
    {
      CurveArrArray copy = new CurveArrArray();
      foreach (CurveArray loop in loops)
        copy.Append(getTransformedCopy(loop, transform));
      return copy;
    }

    /// <summary>
    /// The loops with a line added where a loop's last curve does not end at the start of its first.
    /// </summary>
    public static CurveArrArray closeLoops(CurveArrArray loops, Autodesk.Revit.ApplicationServices.Application application)
    {
      CurveArrArray closed = new CurveArrArray();
      foreach (CurveArray loop in loops)
      {
        CurveArray copy = new CurveArray();
        foreach (Curve curve in loop)
          copy.Append(curve);
        if (!loop.IsEmpty)
        {
          XYZ end = loop.get_Item(loop.Size - 1).get_EndPoint(1);
          XYZ start = loop.get_Item(0).get_EndPoint(0);
          if (end.DistanceTo(start) > Tolerance.Global.Epsilon)
            copy.Append(application.Create.NewLineBound(end, start));
        }
        closed.Append(copy);
      }
      return closed;
    }

    /// <summary>
    /// Splits a transform into the location point and the rotation about the vertical axis that place an
    /// element by it.
    /// </summary>
    public static LocationTransform DecomposeMatrix(Transform transform, Document document)
    {
      double angle = Math.Atan2(transform.BasisX.Y, transform.BasisX.X);
      return new LocationTransform(transform.Origin, angle, document.Application);
    }

    /// <summary>
    /// A view of the first of the preferred view types that the document has, looking along the direction
    /// where such a view exists; null when the document has no view of those types.
    /// </summary>
    public static View GetViewByDirection(Document document, IList<ViewType> preferredViewTypes, XYZ direction)
    {
      IList<View> views = GetElements<View>(document);
      foreach (ViewType viewType in preferredViewTypes)
      {
        List<View> ofType = views.Where(v => v.ViewType == viewType).ToList();
        if (ofType.Count == 0)
          continue;
        View along = ofType.FirstOrDefault(v => v.ViewDirection != null && IsParallel(v.ViewDirection, direction));
        return along ?? ofType[0];
      }
      return null;
    }
  }
}
