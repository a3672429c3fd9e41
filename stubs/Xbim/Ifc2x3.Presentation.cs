// Replacement for the xBIM toolkit's IFC 2x3 representation, presentation (colour and surface style), property
// and measure entities and its select types: the attributes the exporter sets, in IFC 2x3 schema order.
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.XbimExtensions;
using Xbim.XbimExtensions.SelectTypes;

namespace Xbim.XbimExtensions.SelectTypes
{
    /// <summary>A measure value that is written with its type name, as IFCLABEL('...').</summary>
    public interface IfcValue
    {
        object Value { get; }
    }

    public interface IfcBooleanOperand { }
    public interface IfcAxis2Placement { }
    public interface IfcColourOrFactor { }
    public interface IfcSurfaceStyleElementSelect { }
    public interface IfcPresentationStyleSelect { }
}

namespace Xbim.Ifc2x3.MeasureResource
{
    public struct IfcLabel : IfcValue
    {
        private readonly string _value;

        public IfcLabel(string value)
        {
            _value = value;
        }

        public object Value => _value ?? "";

        public override string ToString() => _value;
    }

    internal enum IfcUnitEnum
    {
        LENGTHUNIT, AREAUNIT, VOLUMEUNIT, PLANEANGLEUNIT
    }

    internal enum IfcSIPrefix
    {
        MILLI
    }

    internal enum IfcSIUnitName
    {
        METRE, SQUARE_METRE, CUBIC_METRE, RADIAN
    }

    internal class IfcSIUnit : PersistIfcEntity
    {
        public IfcUnitEnum UnitType;
        public IfcSIPrefix? Prefix;
        public IfcSIUnitName Name;

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { Derived.Value, UnitType, Prefix, Name });
        }
    }

    internal class IfcUnitAssignment : PersistIfcEntity
    {
        public readonly List<IfcSIUnit> Units = new List<IfcSIUnit>();

        internal override void Attributes(List<object> v)
        {
            v.Add(Units);
        }
    }
}

namespace Xbim.Ifc2x3.PropertyResource
{
    public abstract class IfcProperty : PersistIfcEntity
    {
        public string Name { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.Add(Name);
            v.Add(null); // Description
        }
    }

    public class IfcPropertySingleValue : IfcProperty
    {
        public IfcValue NominalValue { get; set; }

        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(NominalValue);
            // Unit is always $ in this stub, while the xBIM IfcPropertySingleValue lets Unit be
            // set.
            v.Add(null); // Unit
        }
    }
}

namespace Xbim.Ifc2x3.RepresentationResource
{
    public abstract class IfcRepresentationItem : PersistIfcEntity
    {
    }

    public abstract class IfcRepresentationContext : PersistIfcEntity
    {
    }

    public class IfcGeometricRepresentationContext : IfcRepresentationContext
    {
        internal string ContextType;
        internal IfcAxis2Placement3D WorldCoordinateSystem;
        internal IfcDirection TrueNorth;

        internal override void Attributes(List<object> v)
        {
            // Identifier is always $, CoordinateSpaceDimension always 3 and Precision always 1e-5
            // in this stub. The xBIM IfcGeometricRepresentationContext has settable properties for
            // each.
            v.AddRange(new object[] { null, ContextType, 3, 1e-5, WorldCoordinateSystem, TrueNorth });
        }
    }

    public abstract class IfcRepresentation : PersistIfcEntity
    {
        public IfcRepresentationContext ContextOfItems { get; set; }
        public string RepresentationIdentifier { get; set; }
        public string RepresentationType { get; set; }
        public List<IfcRepresentationItem> Items { get; } = new List<IfcRepresentationItem>();

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { ContextOfItems, RepresentationIdentifier, RepresentationType, Items });
        }
    }

    public class IfcShapeRepresentation : IfcRepresentation
    {
    }

    public abstract class IfcProductRepresentation : PersistIfcEntity
    {
        public List<IfcRepresentation> Representations { get; } = new List<IfcRepresentation>();

        internal override void Attributes(List<object> v)
        {
            // Name and Description are always $ here, though the xBIM IfcProductRepresentation has
            // properties for both.
            v.AddRange(new object[] { null, null, Representations });
        }
    }

    public class IfcProductDefinitionShape : IfcProductRepresentation
    {
        /// <summary>ShapeOfProduct (SET [1:1] OF IfcProduct FOR Representation): exactly one product uses it.</summary>
        internal override IEnumerable<string> BrokenInverses()
        {
            int users = ModelOf.Instances.OfType<IfcProduct>().Count(p => p.Representation == this);
            if (users != 1)
                yield return "ShapeOfProduct must hold exactly one product, it holds " + users + ".";
        }
    }
}

namespace Xbim.Ifc2x3.PresentationResource
{
    public class IfcColourRgb : PersistIfcEntity, IfcColourOrFactor
    {
        public double Red { get; set; }
        public double Green { get; set; }
        public double Blue { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { null, Red, Green, Blue });
        }
    }
}

namespace Xbim.Ifc2x3.PresentationAppearanceResource
{
    using Xbim.Ifc2x3.PresentationResource;
    using Xbim.Ifc2x3.RepresentationResource;

    public enum IfcSurfaceSide
    {
        BOTH
    }

    public enum IfcReflectanceMethodEnum
    {
        GLASS,
        METAL
    }

    public class IfcSurfaceStyleRendering : PersistIfcEntity, IfcSurfaceStyleElementSelect
    {
        public IfcColourRgb SurfaceColour { get; set; }
        public double? Transparency { get; set; }
        public IfcColourOrFactor DiffuseColour { get; set; }
        public IfcColourOrFactor SpecularColour { get; set; }
        public IfcReflectanceMethodEnum ReflectanceMethod { get; set; }

        internal override void Attributes(List<object> v)
        {
            // TransmissionColour, DiffuseTransmissionColour, ReflectionColour and
            // SpecularHighlight are always $ here. The xBIM IfcSurfaceStyleRendering has settable
            // properties for them.
            v.AddRange(new object[] { SurfaceColour, Transparency, DiffuseColour, null, null, null, SpecularColour, null, ReflectanceMethod });
        }
    }

    public class IfcSurfaceStyle : PersistIfcEntity, IfcPresentationStyleSelect
    {
        public string Name { get; set; }
        public IfcSurfaceSide Side { get; set; }
        public List<IfcSurfaceStyleElementSelect> Styles { get; } = new List<IfcSurfaceStyleElementSelect>();

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { Name, Side, Styles });
        }
    }

    public class IfcPresentationStyleAssignment : PersistIfcEntity
    {
        public List<IfcPresentationStyleSelect> Styles { get; } = new List<IfcPresentationStyleSelect>();

        internal override void Attributes(List<object> v)
        {
            v.Add(Styles);
        }
    }

    public class IfcStyledItem : IfcRepresentationItem
    {
        public IfcRepresentationItem Item { get; set; }
        public List<IfcPresentationStyleAssignment> Styles { get; } = new List<IfcPresentationStyleAssignment>();

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { Item, Styles, null });
        }
    }
}
