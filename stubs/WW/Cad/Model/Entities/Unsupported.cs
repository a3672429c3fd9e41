// Replacement for the DXF library's entity types that the CAD interop only visits (it reports them as not
// imported): they exist so that visitors can name them. The reader skips these entity types and the writer
// does not write them.
using System;
using System.Collections.Generic;
using WW.Cad.IO;
using WW.Cad.Model.InventorDrawing;
using WW.Math;

namespace WW.Cad.Model.Entities
{
    /// <summary>An entity type that this replacement neither reads nor writes.</summary>
    public abstract class DxfUnsupportedEntity : DxfEntity
    {
        /// <summary>
        /// Writing any of these entities throws in this stub, unlike the library, which writes them
        /// to DXF.
        /// </summary>
        internal override void WriteDxf(DxfCodeWriter w)
        {
            throw new NotSupportedException("Writing " + EntityType + " entities is not supported.");
        }
    }

    public class Dxf3DFace : DxfUnsupportedEntity
    {
        public override string EntityType => "3DFACE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class Dxf3DSolid : DxfUnsupportedEntity
    {
        public override string EntityType => "3DSOLID";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfImage : DxfUnsupportedEntity
    {
        public override string EntityType => "IMAGE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfProxyEntity : DxfUnsupportedEntity
    {
        public override string EntityType => "ACAD_PROXY_ENTITY";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfWipeout : DxfUnsupportedEntity
    {
        public override string EntityType => "WIPEOUT";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfLeader : DxfUnsupportedEntity
    {
        public override string EntityType => "LEADER";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfMLeader : DxfUnsupportedEntity
    {
        public override string EntityType => "MULTILEADER";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfMLine : DxfUnsupportedEntity
    {
        public override string EntityType => "MLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfMText : DxfUnsupportedEntity
    {
        public override string EntityType => "MTEXT";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfRay : DxfUnsupportedEntity
    {
        public override string EntityType => "RAY";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfShape : DxfUnsupportedEntity
    {
        public override string EntityType => "SHAPE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfRegion : DxfUnsupportedEntity
    {
        public override string EntityType => "REGION";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfBody : DxfUnsupportedEntity
    {
        public override string EntityType => "BODY";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfSolid : DxfUnsupportedEntity
    {
        public override string EntityType => "SOLID";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfSpline : DxfUnsupportedEntity
    {
        public override string EntityType => "SPLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfTable : DxfUnsupportedEntity
    {
        public override string EntityType => "ACAD_TABLE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfTolerance : DxfUnsupportedEntity
    {
        public override string EntityType => "TOLERANCE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfViewport : DxfUnsupportedEntity
    {
        public override string EntityType => "VIEWPORT";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfXLine : DxfUnsupportedEntity
    {
        public override string EntityType => "XLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfOle : DxfUnsupportedEntity
    {
        public override string EntityType => "OLE2FRAME";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public abstract class DxfDimension : DxfUnsupportedEntity
    {
        public override string EntityType => "DIMENSION";

        public class Aligned : DxfDimension
        {
            public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
        }

        public class Angular3Point : DxfDimension
        {
            public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
        }

        public class Angular4Point : DxfDimension
        {
            public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
        }

        public class Arc : DxfDimension
        {
            public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
        }

        public class Diametric : DxfDimension
        {
            public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
        }

        public class Linear : DxfDimension
        {
            public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
        }

        public class Ordinate : DxfDimension
        {
            public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
        }

        public class Radial : DxfDimension
        {
            public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
        }
    }

    public class DxfVertex3D : DxfUnsupportedEntity
    {
        public Point3D Position { get; set; }
        public override string EntityType => "VERTEX";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfMeshFace : DxfUnsupportedEntity
    {
        public class Corner
        {
            public DxfVertex3D Vertex { get; set; }
        }

        public List<Corner> Corners { get; } = new List<Corner>();
        public override string EntityType => "VERTEX";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfPolyfaceMesh : DxfUnsupportedEntity
    {
        public List<DxfVertex3D> Vertices { get; } = new List<DxfVertex3D>();
        public List<DxfMeshFace> Faces { get; } = new List<DxfMeshFace>();
        public override string EntityType => "POLYLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfPolygonMesh : DxfUnsupportedEntity
    {
        public List<DxfVertex3D> Vertices { get; } = new List<DxfVertex3D>();
        public override string EntityType => "POLYLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfPolygonSplineMesh : DxfUnsupportedEntity
    {
        public List<DxfVertex3D> ApproximationPoints { get; } = new List<DxfVertex3D>();
        public List<DxfVertex3D> ControlPoints { get; } = new List<DxfVertex3D>();
        public override string EntityType => "POLYLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfPolyline3D : DxfUnsupportedEntity
    {
        public List<DxfVertex3D> Vertices { get; } = new List<DxfVertex3D>();
        public override string EntityType => "POLYLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfPolyline3DSpline : DxfUnsupportedEntity
    {
        public List<DxfVertex3D> ApproximationPoints { get; } = new List<DxfVertex3D>();
        public List<DxfVertex3D> ControlPoints { get; } = new List<DxfVertex3D>();
        public override string EntityType => "POLYLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }

    public class DxfPolyline2DSpline : DxfUnsupportedEntity
    {
        public List<DxfVertex2D> ApproximationPoints { get; } = new List<DxfVertex2D>();
        public List<DxfVertex2D> ControlPoints { get; } = new List<DxfVertex2D>();
        public override string EntityType => "POLYLINE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }
}

namespace WW.Cad.Model.InventorDrawing
{
    using WW.Cad.Model.Entities;

    /// <summary>A block reference of an Inventor drawing.</summary>
    public class DxfIDBlockReference : DxfUnsupportedEntity
    {
        public override string EntityType => "ACIDBLOCKREFERENCE";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);
    }
}
