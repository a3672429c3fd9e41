// Replacement for the xBIM toolkit's IFC 2x3 kernel, product, building element, actor and owner-history
// entities: the attributes the exporter sets, written in IFC 2x3 schema order.
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc2x3.ActorResource;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.XbimExtensions;

namespace Xbim.Ifc2x3.ActorResource
{
    public class IfcPerson : PersistIfcEntity
    {
        public string FamilyName { get; set; }

        internal override void Attributes(List<object> v)
        {
            // Only FamilyName is written here: Id, GivenName and the other IfcPerson attributes
            // always come out as $. The xBIM IfcPerson has settable properties for them.
            v.AddRange(new object[] { null, FamilyName, null, null, null, null, null, null });
        }
    }

    public class IfcOrganization : PersistIfcEntity
    {
        public string Name { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { null, Name ?? "", null, null, null });
        }
    }

    public class IfcPersonAndOrganization : PersistIfcEntity
    {
        public IfcPerson ThePerson { get; set; }
        public IfcOrganization TheOrganization { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { ThePerson, TheOrganization, null });
        }
    }
}

namespace Xbim.Ifc2x3.UtilityResource
{
    internal enum IfcChangeActionEnum
    {
        ADDED
    }

    public class IfcApplication : PersistIfcEntity
    {
        public IfcOrganization ApplicationDeveloper { get; set; }
        public string Version { get; set; }
        public string ApplicationFullName { get; set; }
        public string ApplicationIdentifier { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { ApplicationDeveloper, Version ?? "", ApplicationFullName ?? "", ApplicationIdentifier ?? "" });
        }
    }

    public class IfcOwnerHistory : PersistIfcEntity
    {
        public IfcPersonAndOrganization OwningUser { get; set; }
        public IfcApplication OwningApplication { get; set; }
        internal int CreationDate;

        internal override void Attributes(List<object> v)
        {
            // ChangeAction is always ADDED in this stub, and LastModifiedDate, LastModifyingUser
            // and LastModifyingApplication are always $. The xBIM IfcOwnerHistory lets each of
            // these be set.
            v.AddRange(new object[] { OwningUser, OwningApplication, null, IfcChangeActionEnum.ADDED, null, null, null, CreationDate });
        }
    }
}

namespace Xbim.Ifc2x3.Kernel
{
    public abstract class IfcRoot : PersistIfcEntity
    {
        public string GlobalId { get; set; }
        public IfcOwnerHistory OwnerHistory { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { GlobalId, OwnerHistory, Name, Description });
        }
    }

    public abstract class IfcObjectDefinition : IfcRoot
    {
    }

    public abstract class IfcObject : IfcObjectDefinition
    {
        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            // ObjectType is always $ in this stub, while the xBIM IfcObject has a settable
            // ObjectType property.
            v.Add(null); // ObjectType
        }
    }

    public abstract class IfcProduct : IfcObject
    {
        public IfcObjectPlacement ObjectPlacement { get; set; }
        public IfcProductRepresentation Representation { get; set; }

        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(ObjectPlacement);
            v.Add(Representation);
        }
    }

    public class IfcProject : IfcObject
    {
        internal readonly List<IfcRepresentationContext> RepresentationContexts = new List<IfcRepresentationContext>();
        internal IfcUnitAssignment UnitsInContext;

        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.AddRange(new object[] { null, null, RepresentationContexts, UnitsInContext });
        }
    }

    public class IfcPropertySet : IfcRoot
    {
        public List<IfcProperty> HasProperties { get; } = new List<IfcProperty>();

        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(HasProperties);
        }
    }

    internal class IfcRelAggregates : IfcRoot
    {
        public IfcObjectDefinition RelatingObject;
        public readonly List<IfcObjectDefinition> RelatedObjects = new List<IfcObjectDefinition>();

        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(RelatingObject);
            v.Add(RelatedObjects);
        }
    }

    internal class IfcRelDefinesByProperties : IfcRoot
    {
        public readonly List<IfcObject> RelatedObjects = new List<IfcObject>();
        public IfcPropertySet RelatingPropertyDefinition;

        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(RelatedObjects);
            v.Add(RelatingPropertyDefinition);
        }
    }
}

namespace Xbim.Ifc2x3.ProductExtension
{
    using Xbim.Ifc2x3.Kernel;

    public enum IfcElementCompositionEnum
    {
        ELEMENT
    }

    internal enum IfcElementAssemblyTypeEnum
    {
        NOTDEFINED
    }

    public abstract class IfcElement : IfcProduct
    {
        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            // Tag is always $ here, unlike in the xBIM IfcElement, whose Tag can be set.
            v.Add(null); // Tag
        }
    }

    public abstract class IfcBuildingElement : IfcElement
    {
    }

    public class IfcElementAssembly : IfcElement
    {
        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(null); // AssemblyPlace
            v.Add(IfcElementAssemblyTypeEnum.NOTDEFINED);
        }
    }

    public class IfcBuilding : IfcProduct
    {
        public IfcElementCompositionEnum CompositionType { get; set; }
        public double? ElevationOfRefHeight { get; set; }

        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            // LongName, ElevationOfTerrain and BuildingAddress are always $ here, though the xBIM
            // IfcBuilding exposes them as settable properties.
            v.AddRange(new object[] { null, CompositionType, ElevationOfRefHeight, null, null });
        }
    }

    internal class IfcRelContainedInSpatialStructure : IfcRoot
    {
        public readonly List<IfcProduct> RelatedElements = new List<IfcProduct>();
        public IfcBuilding RelatingStructure;

        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(RelatedElements);
            v.Add(RelatingStructure);
        }
    }
}

namespace Xbim.Ifc2x3.SharedBldgElements
{
    using Xbim.Ifc2x3.ProductExtension;

    public class IfcMember : IfcBuildingElement
    {
    }

    public class IfcPlate : IfcBuildingElement
    {
    }

    public class IfcCurtainWall : IfcBuildingElement
    {
    }

    public class IfcDoor : IfcBuildingElement
    {
        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(null); // OverallHeight
            v.Add(null); // OverallWidth
        }
    }

    public class IfcWindow : IfcBuildingElement
    {
        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(null); // OverallHeight
            v.Add(null); // OverallWidth
        }
    }
}
