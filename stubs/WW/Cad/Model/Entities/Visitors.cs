// Replacement for the DXF library's entity visitors: IEntityVisitor has one Visit per entity type, and
// BasicEntityVisitor visits nothing unless a method is overridden.
using WW.Cad.Model.InventorDrawing;

namespace WW.Cad.Model.Entities
{
    public interface IEntityVisitor
    {
        void Visit(Dxf3DFace entity);
        void Visit(Dxf3DSolid entity);
        void Visit(DxfArc entity);
        void Visit(DxfAttribute entity);
        void Visit(DxfAttributeDefinition entity);
        void Visit(DxfCircle entity);
        void Visit(DxfDimension.Aligned entity);
        void Visit(DxfDimension.Angular3Point entity);
        void Visit(DxfDimension.Angular4Point entity);
        void Visit(DxfDimension.Arc entity);
        void Visit(DxfDimension.Diametric entity);
        void Visit(DxfDimension.Linear entity);
        void Visit(DxfDimension.Ordinate entity);
        void Visit(DxfDimension.Radial entity);
        void Visit(DxfEllipse entity);
        void Visit(DxfHatch entity);
        void Visit(DxfImage entity);
        void Visit(DxfProxyEntity entity);
        void Visit(DxfWipeout entity);
        void Visit(DxfInsert entity);
        void Visit(DxfIDBlockReference entity);
        void Visit(DxfLeader entity);
        void Visit(DxfLine entity);
        void Visit(DxfLwPolyline entity);
        void Visit(DxfMeshFace entity);
        void Visit(DxfMLeader entity);
        void Visit(DxfMLine entity);
        void Visit(DxfMText entity);
        void Visit(DxfPoint entity);
        void Visit(DxfPolyfaceMesh entity);
        void Visit(DxfPolygonMesh entity);
        void Visit(DxfPolygonSplineMesh entity);
        void Visit(DxfPolyline2D entity);
        void Visit(DxfPolyline2DSpline entity);
        void Visit(DxfPolyline3D entity);
        void Visit(DxfPolyline3DSpline entity);
        void Visit(DxfRay entity);
        void Visit(DxfShape entity);
        void Visit(DxfRegion entity);
        void Visit(DxfBody entity);
        void Visit(DxfSequenceEnd entity);
        void Visit(DxfSolid entity);
        void Visit(DxfSpline entity);
        void Visit(DxfTable entity);
        void Visit(DxfText entity);
        void Visit(DxfTolerance entity);
        void Visit(DxfVertex2D entity);
        void Visit(DxfVertex3D entity);
        void Visit(DxfViewport entity);
        void Visit(DxfXLine entity);
        void Visit(DxfOle entity);
    }

    public abstract class BasicEntityVisitor : IEntityVisitor
    {
        public virtual void Visit(Dxf3DFace entity) { }
        public virtual void Visit(Dxf3DSolid entity) { }
        public virtual void Visit(DxfArc entity) { }
        public virtual void Visit(DxfAttribute entity) { }
        public virtual void Visit(DxfAttributeDefinition entity) { }
        public virtual void Visit(DxfCircle entity) { }
        public virtual void Visit(DxfDimension.Aligned entity) { }
        public virtual void Visit(DxfDimension.Angular3Point entity) { }
        public virtual void Visit(DxfDimension.Angular4Point entity) { }
        public virtual void Visit(DxfDimension.Arc entity) { }
        public virtual void Visit(DxfDimension.Diametric entity) { }
        public virtual void Visit(DxfDimension.Linear entity) { }
        public virtual void Visit(DxfDimension.Ordinate entity) { }
        public virtual void Visit(DxfDimension.Radial entity) { }
        public virtual void Visit(DxfEllipse entity) { }
        public virtual void Visit(DxfHatch entity) { }
        public virtual void Visit(DxfImage entity) { }
        public virtual void Visit(DxfProxyEntity entity) { }
        public virtual void Visit(DxfWipeout entity) { }
        public virtual void Visit(DxfInsert entity) { }
        public virtual void Visit(DxfIDBlockReference entity) { }
        public virtual void Visit(DxfLeader entity) { }
        public virtual void Visit(DxfLine entity) { }
        public virtual void Visit(DxfLwPolyline entity) { }
        public virtual void Visit(DxfMeshFace entity) { }
        public virtual void Visit(DxfMLeader entity) { }
        public virtual void Visit(DxfMLine entity) { }
        public virtual void Visit(DxfMText entity) { }
        public virtual void Visit(DxfPoint entity) { }
        public virtual void Visit(DxfPolyfaceMesh entity) { }
        public virtual void Visit(DxfPolygonMesh entity) { }
        public virtual void Visit(DxfPolygonSplineMesh entity) { }
        public virtual void Visit(DxfPolyline2D entity) { }
        public virtual void Visit(DxfPolyline2DSpline entity) { }
        public virtual void Visit(DxfPolyline3D entity) { }
        public virtual void Visit(DxfPolyline3DSpline entity) { }
        public virtual void Visit(DxfRay entity) { }
        public virtual void Visit(DxfShape entity) { }
        public virtual void Visit(DxfRegion entity) { }
        public virtual void Visit(DxfBody entity) { }
        public virtual void Visit(DxfSequenceEnd entity) { }
        public virtual void Visit(DxfSolid entity) { }
        public virtual void Visit(DxfSpline entity) { }
        public virtual void Visit(DxfTable entity) { }
        public virtual void Visit(DxfText entity) { }
        public virtual void Visit(DxfTolerance entity) { }
        public virtual void Visit(DxfVertex2D entity) { }
        public virtual void Visit(DxfVertex3D entity) { }
        public virtual void Visit(DxfViewport entity) { }
        public virtual void Visit(DxfXLine entity) { }
        public virtual void Visit(DxfOle entity) { }
    }
}
