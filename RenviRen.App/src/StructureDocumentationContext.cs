using System.Collections.Generic;
using System.Linq;
using RenviRen.Common.Documentation;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace RenviRen.App
{
    /// <summary>
    /// What the documentation reads of the structure: its visible edges, covering planes and
    /// extent; the scene keeps its transparency and ground while the pages are drawn.
    /// </summary>
    public class StructureDocumentationContext : DocumentationContext
    {
        private readonly RenviRenApplication _application;

        public StructureDocumentationContext(RenviRenApplication application)
        {
            _application = application;
        }

        private WireframeModel Wireframe { get { return _application.Structure.Wireframe; } }

        public override void DisableTransparency() { }
        public override void EnableTransparency() { }
        public override void ShowGround() { }
        public override void HideGround() { }

        public override IEnumerable<LineSegment3> GetEdges()
        {
            return Wireframe.Edges.Select(e => new LineSegment3(e.StartVertex.Coords, e.EndVertex.Coords));
        }

        public override IEnumerable<CoveringPlane> GetCoveringPlanes()
        {
            return Wireframe.AllCoveringPlanes;
        }

        /// <summary>
        /// A twentieth of the structure's larger horizontal extent, between the drawing's views.
        /// </summary>
        public override double GetGapSize()
        {
            AABB3 box = GetModelBBox();
            return System.Math.Max(box.SizeX, box.SizeY) / 20.0;
        }

        /// <summary>
        /// The extent of the structure's vertices; an empty structure has the extent of a metre
        /// cube at the origin, so that its pages show empty views.
        /// </summary>
        public override AABB3 GetModelBBox()
        {
            var box = new AABB3(Wireframe.Verts.Select(v => v.Coords));
            return box.IsValid ? box : new AABB3(Vect3.Zero, new Vect3(1000, 1000, 1000));
        }
    }
}
