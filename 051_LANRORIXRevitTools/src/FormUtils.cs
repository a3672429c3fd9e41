using Autodesk.Revit.DB;

namespace LANRORIX.RevitTools
{
    /// <summary>
    /// A library of tools to work with solid geometry, used primarily for Mass commands.
    /// </summary>
    public class FormUtils
    {
        /// <summary>
        /// Create a new reference arc from three points.
        /// </summary>
        /// <param name="familyDocument"></param>
        /// <param name="ptA"></param>
        /// <param name="ptB"></param>
        /// <param name="ptC"></param>
        /// <returns></returns>
        static public ModelCurve MakeArc(
            Autodesk.Revit.DB.Document familyDocument,
            Autodesk.Revit.DB.XYZ ptA,
            Autodesk.Revit.DB.XYZ ptB,
            Autodesk.Revit.DB.XYZ ptC)
        {
            // get arc
            Autodesk.Revit.DB.Arc arc = familyDocument.Application.Create.NewArc(ptA, ptB, ptC);

            // create temporary plane
            Autodesk.Revit.DB.Line lineA = familyDocument.Application.Create.NewLine(ptA, ptB, true);
            // The three chords of the arc form a closed triangle that defines the arc's plane. The
            // points must not lie on one line.
            Autodesk.Revit.DB.Line lineB = familyDocument.Application.Create.NewLine(ptB, ptC, true);
            Autodesk.Revit.DB.Line lineC = familyDocument.Application.Create.NewLine(ptC, ptA, true);
            Autodesk.Revit.DB.CurveArray temporaryArc = new Autodesk.Revit.DB.CurveArray();
            temporaryArc.Append(lineA);
            temporaryArc.Append(lineB);
            temporaryArc.Append(lineC);
            // This sketch plane is created in the family document each time a curve is made; it is
            // not reused between calls.
            Autodesk.Revit.DB.Plane plane = familyDocument.Application.Create.NewPlane(temporaryArc);
            Autodesk.Revit.DB.SketchPlane sketchPlane = familyDocument.FamilyCreate.NewSketchPlane(plane);

            //create model line
            return familyDocument.FamilyCreate.NewModelCurve(arc, sketchPlane);
        }

        /// <summary>
        /// Create a new reference line from two points.
        /// </summary>
        /// <param name="familyDocument"></param>
        /// <param name="ptA"></param>
        /// <param name="ptB"></param>
        /// <returns></returns>
        static public ModelCurve MakeLine(
            Autodesk.Revit.DB.Document familyDocument,
            Autodesk.Revit.DB.XYZ ptA,
            Autodesk.Revit.DB.XYZ ptB)
        {
            // create line from points
            Autodesk.Revit.DB.Line line = familyDocument.Application.Create.NewLine(ptA, ptB, true);

            // ptA × ptB is measured from the world origin, so the result is normal to the plane
            // through the origin and both points. When the points are collinear with the origin
            // the cross product is zero, so BasisZ is used when both points share the same Z, else a
            // horizontal normal perpendicular to the line (BasisX for a vertical line).
            Autodesk.Revit.DB.XYZ norm = ptA.CrossProduct(ptB);
            if (norm.GetLength() == 0)
                norm = ptA.Z == ptB.Z ? XYZ.BasisZ : (ptB - ptA).CrossProduct(XYZ.BasisZ);
            if (norm.GetLength() == 0)
                norm = XYZ.BasisX;
            // create temporary plane
            Autodesk.Revit.DB.Plane plane = familyDocument.Application.Create.NewPlane(norm, ptB);
            // The normal is perpendicular to the line, so the plane through ptB holds the line.
            Autodesk.Revit.DB.SketchPlane sketchPlane = familyDocument.FamilyCreate.NewSketchPlane(plane);

            //create model line
            return familyDocument.FamilyCreate.NewModelCurve(line, sketchPlane);
        }
    }
}
