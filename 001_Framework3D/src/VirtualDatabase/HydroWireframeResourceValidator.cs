/*
 * Supplies the Hydro resource types as defaults. Whenever the base validator needs a resource for
 * a vertex, edge or face, the matching override builds a HydroWireframeVertexResource,
 * HydroWireframeEdgeResource or HydroWireframeFaceResource on that element's own view context,
 * with the placeholder name and empty type those constructors set.
 */
using Welnevan.Wireframe;

using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Kernel.dotnet.SceneGraph;

using Welnevan.Math.LinearAlgebra;

namespace Framework3D.VirtualDatabase
{
    public class HydroWireframeResourceValidator : DefaultWireframeResourceValidator
    {
        /// <summary>
        /// Only the view context is taken from the vertex; nothing else about it is read.
        /// </summary>
        protected override WireframeResource CreateDefaultVertexResource(WireframeVertex vertex)
        {
            HydroWireframeVertexResource newResource = new HydroWireframeVertexResource(vertex.ViewContext);
            return newResource;
        }

        protected override WireframeResource CreateDefaultEdgeResource(WireframeEdge edge)
        {
            HydroWireframeEdgeResource newResource = new HydroWireframeEdgeResource(edge.ViewContext);
            return newResource;
        }

        protected override WireframeResource CreateDefaultFaceResource(WireframeFace face)
        {
            HydroWireframeFaceResource newResource = new HydroWireframeFaceResource(face.ViewContext);
            return newResource;
        }

        public HydroWireframeResourceValidator()
            : base(true)
        {
        }
    } // class HydroWireframeResourceValidator
} // namespace Framework3D.VirtualDatabase
