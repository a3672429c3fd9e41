// Revit API stand-in (stubs/RevitAPI): the factories that make geometry (Application.Create) and elements in a
// document (Document.Create, Document.FamilyCreate). New elements are added to the document and keep what they are
// made from.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        internal Application() { }

        public XYZ NewXYZ(XYZ source) => new XYZ(source.X, source.Y, source.Z);
        public Line NewLineBound(XYZ start, XYZ end) => new Line(start, end);
        /// <summary>
        /// The bound flag is ignored, so the line is always bound, unlike Revit, where false gives
        /// an unbound line.
        /// </summary>
        public Line NewLine(XYZ start, XYZ end, bool bound) => new Line(start, end);
        public Arc NewArc(XYZ end0, XYZ end1, XYZ pointOnArc) => new Arc(end0, end1, pointOnArc);
        public Plane NewPlane(XYZ normal, XYZ origin) => new Plane(normal, origin);

        /// <summary>The plane through the first three end points of the curves.</summary>
        public Plane NewPlane(CurveArray curves)
        {
            var p0 = curves.get_Item(0).get_EndPoint(0);
            var p1 = curves.get_Item(1).get_EndPoint(0);
            var p2 = curves.get_Item(2).get_EndPoint(0);
            return new Plane((p1 - p0).CrossProduct(p2 - p0), p0);
        }

        public CategorySet NewCategorySet() => new CategorySet();
        public TypeBinding NewTypeBinding(CategorySet categories) => new TypeBinding(categories);
        public InstanceBinding NewInstanceBinding(CategorySet categories) => new InstanceBinding(categories);
    }

    public class Document
    {
        internal Document(DB.Document document) { Target = document; }

        internal DB.Document Target { get; }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType type) =>
            Instance(symbol, new LocationPoint { Point = location });

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType type)
        {
            var instance = NewFamilyInstance(location, symbol, type);
            instance.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM).Set(level.Id);
            return instance;
        }

        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, StructuralType type) =>
            Instance(symbol, new LocationCurve { Curve = curve });

        public FamilyInstance NewFamilyInstance(Face face, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            var instance = Instance(symbol, new LocationPoint { Point = location });
            instance.Host = (face as PlanarFace)?.Reference.Element;
            return instance;
        }

        private FamilyInstance Instance(FamilySymbol symbol, Location location) =>
            Target.AddElement(new FamilyInstance { Symbol = symbol, Name = symbol.Name, Category = symbol.Category, Location = location });
    }

    public class FamilyItemFactory : Document
    {
        internal FamilyItemFactory(DB.Document document) : base(document) { }

        public SketchPlane NewSketchPlane(Plane plane) => Target.AddElement(new SketchPlane { Plane = plane });

        public ModelCurve NewModelCurve(Curve curve, SketchPlane sketchPlane)
        {
            var model = Target.AddElement(new ModelCurve { GeometryCurve = curve });
            curve.Reference = new Reference(model);
            return model;
        }

        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end) =>
            Target.AddElement(new Extrusion { IsSolid = isSolid, Profile = profile, SketchPlane = sketchPlane, ExtrusionEnd = end });

        /// <summary>
        /// Profile and direction are ignored in this stub, unlike Revit, which extrudes the profile
        /// along the direction.
        /// </summary>
        public Form NewExtrusionForm(bool isSolid, ReferenceArray profile, XYZ direction) =>
            Target.AddElement(new Form { IsSolid = isSolid });

        /// <summary>
        /// Host and profile are ignored here, unlike Revit, which cuts the profile out of the host.
        /// </summary>
        public Opening NewOpening(Element host, CurveArray profile) => Target.AddElement(new Opening());

        /// <summary>
        /// View and references are ignored in this stub, unlike Revit, which aligns the two
        /// references.
        /// </summary>
        public Dimension NewAlignment(View view, Reference reference1, Reference reference2) => Target.AddElement(new Dimension());
    }
}
