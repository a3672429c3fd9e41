/*
 * Single-method export contract: construction data, wireframe model, application and user info,
 * and an output folder path.
 */
using ConstructionExport.IFC;
using Framework3D.Geometry;

namespace ConstructionExport.Interfaces
{
    public interface IConstructionExporter
    {
        void Export(ConstructionInfo constructionInfo, HydroWireframeModel wireframeModel, ApplicationInfo appInfo, UserAndOrganizationInfo userInfo, string exportFolder);
    }
}
