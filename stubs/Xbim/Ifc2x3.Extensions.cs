// Replacement for the xBIM toolkit's IFC 2x3 helper extensions that the exporter calls: project set-up
// (units and model context), relations (aggregation, property sets, spatial containment) and coordinates.
using System.Linq;
using Xbim.Ifc;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.IO;

namespace Xbim.Ifc
{
    /// <summary>The unit set a project is initialised with.</summary>
    public enum ProjectUnits
    {
        /// <summary>SI units as UK building practice uses them: lengths in millimetres, areas in square
        /// metres, volumes in cubic metres, angles in radians.</summary>
        SIUnitsUK
    }
}

namespace Xbim.Ifc2x3.Extensions
{
    public static class IfcExtensions
    {
        /// <summary>Gives the project its units and its 3-D model context.</summary>
        public static void Initialize(this IfcProject project, ProjectUnits units)
        {
            var i = project.ModelOf.Instances;
            var assignment = i.New<IfcUnitAssignment>();
            assignment.Units.Add(Unit(i, IfcUnitEnum.LENGTHUNIT, IfcSIUnitName.METRE, IfcSIPrefix.MILLI));
            assignment.Units.Add(Unit(i, IfcUnitEnum.AREAUNIT, IfcSIUnitName.SQUARE_METRE, null));
            assignment.Units.Add(Unit(i, IfcUnitEnum.VOLUMEUNIT, IfcSIUnitName.CUBIC_METRE, null));
            assignment.Units.Add(Unit(i, IfcUnitEnum.PLANEANGLEUNIT, IfcSIUnitName.RADIAN, null));
            project.UnitsInContext = assignment;

            var wcs = i.New<IfcAxis2Placement3D>();
            wcs.SetNewLocation(0, 0, 0);
            var north = i.New<IfcDirection>();
            north.DirectionRatios.Add(0);
            north.DirectionRatios.Add(1);
            var context = i.New<IfcGeometricRepresentationContext>();
            context.ContextType = "Model";
            context.WorldCoordinateSystem = wcs;
            context.TrueNorth = north;
            project.RepresentationContexts.Add(context);
        }

        private static IfcSIUnit Unit(XbimInstanceCollection i, IfcUnitEnum type, IfcSIUnitName name, IfcSIPrefix? prefix)
        {
            var u = i.New<IfcSIUnit>();
            u.UnitType = type;
            u.Name = name;
            u.Prefix = prefix;
            return u;
        }

        /// <summary>The project's 3-D "Model" context.</summary>
        public static IfcGeometricRepresentationContext ModelContext(this IfcProject project)
        {
            return project.RepresentationContexts.OfType<IfcGeometricRepresentationContext>()
                          .FirstOrDefault(c => c.ContextType == "Model");
        }

        /// <summary>Puts the building under the project (IfcRelAggregates).</summary>
        public static void AddBuilding(this IfcProject project, IfcBuilding building)
        {
            project.AddDecomposingObjectToFirstAggregation(project.ModelOf, building);
        }

        /// <summary>Adds <paramref name="part"/> to the first IfcRelAggregates that decomposes
        /// <paramref name="whole"/>, making that relation when there is none.</summary>
        public static void AddDecomposingObjectToFirstAggregation(this IfcObjectDefinition whole, XbimModel model, IfcObjectDefinition part)
        {
            var rel = model.Instances.OfType<IfcRelAggregates>().FirstOrDefault(r => r.RelatingObject == whole);
            if (rel == null)
            {
                rel = model.Instances.New<IfcRelAggregates>();
                rel.RelatingObject = whole;
            }
            rel.RelatedObjects.Add(part);
        }

        /// <summary>Attaches the property set to the object (IfcRelDefinesByProperties).</summary>
        public static void AddPropertySet(this IfcObject obj, IfcPropertySet propertySet)
        {
            var rel = obj.ModelOf.Instances.New<IfcRelDefinesByProperties>();
            rel.RelatedObjects.Add(obj);
            rel.RelatingPropertyDefinition = propertySet;
        }

        /// <summary>Places the element in the building (IfcRelContainedInSpatialStructure).</summary>
        public static void AddElement(this IfcBuilding building, IfcProduct element)
        {
            var i = building.ModelOf.Instances;
            var rel = i.OfType<IfcRelContainedInSpatialStructure>().FirstOrDefault(r => r.RelatingStructure == building);
            if (rel == null)
            {
                rel = i.New<IfcRelContainedInSpatialStructure>();
                rel.RelatingStructure = building;
            }
            rel.RelatedElements.Add(element);
        }

        public static void SetNewLocation(this IfcAxis2Placement3D placement, double x, double y, double z)
        {
            placement.Location = placement.ModelOf.Instances.New<IfcCartesianPoint>();
            placement.Location.SetXYZ(x, y, z);
        }

        public static void SetXYZ(this IfcCartesianPoint point, double x, double y, double z)
        {
            point.Coordinates.Clear();
            point.Coordinates.Add(x);
            point.Coordinates.Add(y);
            point.Coordinates.Add(z);
        }

        public static void SetXYZ(this IfcDirection direction, double x, double y, double z)
        {
            direction.DirectionRatios.Clear();
            direction.DirectionRatios.Add(x);
            direction.DirectionRatios.Add(y);
            direction.DirectionRatios.Add(z);
        }
    }
}
