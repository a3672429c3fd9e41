// Revit API stand-in (stubs/RevitAPI): elements of a document and their locations. Elements are plain objects
// that keep what is set on them; a built-in parameter exists once asked for, a named parameter once it is bound to
// the element's category or added to it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId
    {
        public ElementId(int value) { IntegerValue = value; }

        /// <summary>
        /// Internal here, so code outside this assembly cannot read the number, unlike Revit, where
        /// IntegerValue is public.
        /// </summary>
        internal int IntegerValue { get; }

        public override bool Equals(object obj) => obj is ElementId id && id.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
    }

    public class Element
    {
        private readonly List<Parameter> _parameters = new List<Parameter>();

        public ElementId Id { get; internal set; }
        public string UniqueId { get; } = Guid.NewGuid().ToString();
        public Document Document { get; internal set; }
        public string Name { get; set; }
        public Category Category { get; set; }
        public Location Location { get; set; }

        public ParameterSet Parameters
        {
            get
            {
                BindSharedParameters();
                var set = new ParameterSet();
                foreach (var p in _parameters) set.Insert(p);
                return set;
            }
        }

        /// <summary>The element's geometry: none for an element that is not a solid form.</summary>
        public virtual GeometryElement get_Geometry(Options options) => new GeometryElement(new GeometryObject[0]);

        public Parameter get_Parameter(BuiltInParameter parameter)
        {
            var p = _parameters.FirstOrDefault(x => x.BuiltIn == parameter);
            // Makes the parameter on first request for any element and built-in id, so this never
            // gives null, unlike Revit, which gives null when the element has no such parameter.
            if (p == null) _parameters.Add(p = new Parameter(new Definition(parameter.ToString()), parameter));
            return p;
        }

        public Parameter get_Parameter(string name)
        {
            BindSharedParameters();
            return _parameters.FirstOrDefault(x => x.Definition.Name == name);
        }

        internal void AddParameter(Definition definition)
        {
            if (_parameters.All(p => p.Definition.Name != definition.Name))
                _parameters.Add(new Parameter(definition, null));
        }

        private void BindSharedParameters()
        {
            if (Document == null || Category == null) return;
            foreach (var binding in Document.ParameterBindings.For(Category))
                AddParameter(binding);
        }
    }

    public abstract class Location
    {
        /// <summary>Rotates the location by <paramref name="angle"/> about <paramref name="axis"/>.</summary>
        public bool Rotate(Line axis, double angle)
        {
            var p0 = axis.get_EndPoint(0);
            Apply(Transform.get_Rotation(p0, axis.get_EndPoint(1) - p0, angle));
            return true;
        }

        internal abstract void Apply(Transform transform);
    }

    public class LocationPoint : Location
    {
        public XYZ Point { get; set; }

        internal override void Apply(Transform transform) => Point = transform.OfPoint(Point);
    }

    public class LocationCurve : Location
    {
        public Curve Curve { get; set; }

        internal override void Apply(Transform transform) => Curve = Curve.Transformed(transform);
    }

    public class Category
    {
        /// <summary>
        /// Name is the enum member's own name, such as OST_Doors, where Revit gives the category's
        /// display name.
        /// </summary>
        public Category(BuiltInCategory id) { Id = id; Name = id.ToString(); }

        /// <summary>
        /// Revit's Category.Id is a public ElementId. Here it is an internal BuiltInCategory.
        /// </summary>
        internal BuiltInCategory Id { get; }
        public string Name { get; }
    }

    public class Level : Element
    {
        public double Elevation { get; set; }
    }

    public class View : Element
    {
        public ViewType ViewType { get; internal set; }

        /// <summary>The direction the view looks in.</summary>
        public XYZ ViewDirection { get; internal set; }
    }

    public class Family : Element
    {
        public FamilySymbolSet Symbols { get; } = new FamilySymbolSet();
    }

    public class FamilySymbol : Element
    {
        public Family Family { get; set; }
    }

    public class FamilyInstance : Element
    {
        /// <summary>
        /// Internal here, while Revit's FamilyInstance.Symbol is public.
        /// </summary>
        internal FamilySymbol Symbol { get; set; }
        public Element Host { get; set; }
    }

    public class Wall : Element
    {
        public CurtainGrid CurtainGrid { get; set; }
        /// <summary>
        /// Settable here. In Revit, Flipped is read-only and a wall is flipped by calling Flip.
        /// </summary>
        public bool Flipped { get; set; }
        public XYZ Orientation { get; set; }
    }

    public class CurtainSystem : Element
    {
        public CurtainGridSet CurtainGrids { get; } = new CurtainGridSet();
    }

    public class ReferencePlane : Element
    {
        public ReferencePlane() { Reference = new Reference(this); }

        public Plane Plane { get; set; }
        public XYZ Normal => Plane?.Normal;
        public Reference Reference { get; }
    }

    public class SketchPlane : Element
    {
        internal Plane Plane { get; set; }
    }

    public class ModelCurve : Element
    {
        public Curve GeometryCurve { get; set; }
    }

    /// <summary>A solid or void made from a profile (extrusions, forms).</summary>
    public class GenericForm : Element
    {
        public bool IsSolid { get; set; }
        internal FamilyElementVisibility Visibility { get; private set; }

        public void SetVisibility(FamilyElementVisibility visibility) => Visibility = visibility;
    }

    public class Extrusion : GenericForm
    {
        internal CurveArrArray Profile { get; set; }
        internal SketchPlane SketchPlane { get; set; }
        internal double ExtrusionEnd { get; set; }

        /// <summary>
        /// The body swept from the sketch plane by the extrusion end along the plane's normal: its bottom and top,
        /// and one side per straight edge of the outer profile loop, each with its outward normal.
        /// </summary>
        public override GeometryElement get_Geometry(Options options)
        {
            var faces = new List<Face>();
            var plane = SketchPlane?.Plane;
            if (plane != null && Profile != null && !Profile.IsEmpty)
            {
                var n = plane.Normal;
                var loop = Profile.get_Item(0);
                var start = loop.get_Item(0).get_EndPoint(0);
                faces.Add(new PlanarFace(this, -n, start));
                faces.Add(new PlanarFace(this, n, start + n * ExtrusionEnd));
                var centre = XYZ.Zero;
                foreach (var c in loop) centre = centre + c.get_EndPoint(0);
                centre = centre / loop.Size;
                // Only straight edges get a side face, so an arc in the loop leaves the solid
                // without a face there, where Revit's extrusion geometry has a curved face for it.
                foreach (var c in loop.OfType<Line>())
                {
                    var p0 = c.get_EndPoint(0);
                    var side = (c.get_EndPoint(1) - p0).CrossProduct(n);
                    if (side.IsZeroLength()) continue;
                    side = side.Normalize();
                    if (side.DotProduct(p0 - centre) < 0) side = -side;
                    faces.Add(new PlanarFace(this, side, p0));
                }
            }
            return new GeometryElement(new GeometryObject[] { new Solid(faces) });
        }
    }

    public class Form : GenericForm
    {
    }

    public class Opening : Element
    {
    }

    public class Dimension : Element
    {
    }

    public class FamilyElementVisibility
    {
        public FamilyElementVisibility(FamilyElementVisibilityType type) { Type = type; }

        internal FamilyElementVisibilityType Type { get; }
        public bool IsShownInCoarse { get; set; } = true;
        public bool IsShownInMedium { get; set; } = true;
        public bool IsShownInFine { get; set; } = true;
        public bool IsShownInFrontBack { get; set; } = true;
        public bool IsShownInLeftRight { get; set; } = true;
        public bool IsShownInTopBottom { get; set; } = true;
        public bool IsShownInPlanRCPCut { get; set; } = true;
    }

    public class FamilySymbolSet : RevitArray<FamilySymbol>
    {
        public FamilySymbolSetIterator ForwardIterator() => new FamilySymbolSetIterator(this);
    }

    public class FamilySymbolSetIterator : RevitIterator<FamilySymbol>
    {
        internal FamilySymbolSetIterator(IEnumerable<FamilySymbol> items) : base(items) { }
    }

    /// <summary>Steps through a list: MoveNext first, then Current.</summary>
    public class RevitIterator<T> : System.Collections.IEnumerator
    {
        private readonly List<T> _items;
        private int _index = -1;

        internal RevitIterator(IEnumerable<T> items) { _items = items.ToList(); }

        public object Current => _items[_index];
        public bool MoveNext() => ++_index < _items.Count;
        public void Reset() => _index = -1;
    }
}
