// Replacement for the xBIM toolkit's IFC 2x3 placement, geometry, solid model, topology and profile
// entities: the attributes the exporter sets, written in IFC 2x3 schema order.
using System.Collections.Generic;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.XbimExtensions;
using Xbim.XbimExtensions.SelectTypes;

namespace Xbim.Ifc2x3.GeometricConstraintResource
{
    public abstract class IfcObjectPlacement : PersistIfcEntity
    {
    }

    public class IfcLocalPlacement : IfcObjectPlacement
    {
        public IfcObjectPlacement PlacementRelTo { get; set; }
        public IfcAxis2Placement RelativePlacement { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.Add(PlacementRelTo);
            v.Add(RelativePlacement);
        }
    }
}

namespace Xbim.Ifc2x3.GeometryResource
{
    public abstract class IfcGeometricRepresentationItem : IfcRepresentationItem
    {
    }

    public class IfcCartesianPoint : IfcGeometricRepresentationItem
    {
        public List<double> Coordinates { get; } = new List<double>();

        public double X
        {
            get { return Coordinates.Count > 0 ? Coordinates[0] : 0; }
            set { Set(0, value); }
        }

        public double Y
        {
            get { return Coordinates.Count > 1 ? Coordinates[1] : 0; }
            set { Set(1, value); }
        }

        private void Set(int i, double value)
        {
            while (Coordinates.Count <= i)
                Coordinates.Add(0);
            Coordinates[i] = value;
        }

        internal override void Attributes(List<object> v)
        {
            v.Add(Coordinates);
        }
    }

    public class IfcDirection : IfcGeometricRepresentationItem
    {
        public List<double> DirectionRatios { get; } = new List<double>();

        internal override void Attributes(List<object> v)
        {
            v.Add(DirectionRatios);
        }
    }

    public class IfcAxis2Placement3D : IfcGeometricRepresentationItem, IfcAxis2Placement
    {
        public IfcCartesianPoint Location { get; set; }
        public IfcDirection Axis { get; set; }
        public IfcDirection RefDirection { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { Location, Axis, RefDirection });
        }
    }

    public abstract class IfcCurve : IfcGeometricRepresentationItem
    {
    }

    public class IfcPolyline : IfcCurve
    {
        public List<IfcCartesianPoint> Points { get; } = new List<IfcCartesianPoint>();

        internal override void Attributes(List<object> v)
        {
            v.Add(Points);
        }
    }

    public abstract class IfcSurface : IfcGeometricRepresentationItem
    {
    }

    public class IfcPlane : IfcSurface
    {
        public IfcAxis2Placement3D Position { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.Add(Position);
        }
    }
}

namespace Xbim.Ifc2x3.GeometricModelResource
{
    using Xbim.Ifc2x3.ProfileResource;
    using Xbim.Ifc2x3.TopologyResource;

    /// <summary>
    /// Holds only DIFFERENCE, whereas the IFC 2x3 schema's IfcBooleanOperator also defines UNION
    /// and INTERSECTION, so in this stub a boolean result can only subtract its second operand from
    /// its first.
    /// </summary>
    public enum IfcBooleanOperator
    {
        DIFFERENCE
    }

    public abstract class IfcSolidModel : IfcGeometricRepresentationItem, IfcBooleanOperand
    {
    }

    public class IfcExtrudedAreaSolid : IfcSolidModel
    {
        public IfcProfileDef SweptArea { get; set; }
        public IfcAxis2Placement3D Position { get; set; }
        public IfcDirection ExtrudedDirection { get; set; }
        public double Depth { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { SweptArea, Position, ExtrudedDirection, Depth });
        }
    }

    public class IfcHalfSpaceSolid : IfcGeometricRepresentationItem, IfcBooleanOperand
    {
        public IfcSurface BaseSurface { get; set; }
        public bool AgreementFlag { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.Add(BaseSurface);
            v.Add(AgreementFlag);
        }
    }

    public class IfcBooleanResult : IfcGeometricRepresentationItem, IfcBooleanOperand
    {
        public IfcBooleanOperator Operator { get; set; }
        public IfcBooleanOperand FirstOperand { get; set; }
        public IfcBooleanOperand SecondOperand { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.AddRange(new object[] { Operator, FirstOperand, SecondOperand });
        }
    }

    public class IfcFaceBasedSurfaceModel : IfcGeometricRepresentationItem
    {
        public List<IfcConnectedFaceSet> FbsmFaces { get; } = new List<IfcConnectedFaceSet>();

        internal override void Attributes(List<object> v)
        {
            v.Add(FbsmFaces);
        }
    }
}

namespace Xbim.Ifc2x3.TopologyResource
{
    public abstract class IfcTopologicalRepresentationItem : IfcRepresentationItem
    {
    }

    public class IfcConnectedFaceSet : IfcTopologicalRepresentationItem
    {
        public List<IfcFace> CfsFaces { get; } = new List<IfcFace>();

        internal override void Attributes(List<object> v)
        {
            v.Add(CfsFaces);
        }
    }

    public class IfcFace : IfcTopologicalRepresentationItem
    {
        public List<IfcFaceBound> Bounds { get; } = new List<IfcFaceBound>();

        internal override void Attributes(List<object> v)
        {
            v.Add(Bounds);
        }
    }

    public class IfcFaceBound : IfcTopologicalRepresentationItem
    {
        public IfcLoop Bound { get; set; }
        public bool Orientation { get; set; } = true;

        internal override void Attributes(List<object> v)
        {
            v.Add(Bound);
            v.Add(Orientation);
        }
    }

    public class IfcFaceOuterBound : IfcFaceBound
    {
    }

    public abstract class IfcLoop : IfcTopologicalRepresentationItem
    {
    }

    public class IfcPolyLoop : IfcLoop
    {
        public List<IfcCartesianPoint> Polygon { get; } = new List<IfcCartesianPoint>();

        internal override void Attributes(List<object> v)
        {
            v.Add(Polygon);
        }
    }
}

namespace Xbim.Ifc2x3.ProfileResource
{
    /// <summary>
    /// Holds only AREA, whereas the IFC 2x3 schema's IfcProfileTypeEnum also defines CURVE.
    /// </summary>
    public enum IfcProfileTypeEnum
    {
        AREA
    }

    public abstract class IfcProfileDef : PersistIfcEntity
    {
        public IfcProfileTypeEnum ProfileType { get; set; }

        internal override void Attributes(List<object> v)
        {
            v.Add(ProfileType);
            // The IFC 2x3 schema gives IfcProfileDef an optional ProfileName label after
            // ProfileType. This stub has no property for it and always writes that attribute as
            // unset, which keeps the derived profiles' attributes in schema order.
            v.Add(null); // ProfileName
        }
    }

    public class IfcArbitraryClosedProfileDef : IfcProfileDef
    {
        public IfcCurve OuterCurve { get; set; }

        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(OuterCurve);
        }
    }

    public class IfcArbitraryProfileDefWithVoids : IfcArbitraryClosedProfileDef
    {
        public List<IfcCurve> InnerCurves { get; } = new List<IfcCurve>();

        internal override void Attributes(List<object> v)
        {
            base.Attributes(v);
            v.Add(InnerCurves);
        }
    }
}
