using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ResourcePreservation;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;

namespace RenviRen.App
{
    /// <summary>
    /// What a part of a covering plane's division is made of: a named profile of a width for the
    /// bars, a named infill for the panes, a named node for the crossings.
    /// </summary>
    public class DivisionResource : WireframeResource
    {
        protected DivisionResource() { }

        public DivisionResource(IViewContext viewContext, string name, double width = 0) : base(viewContext)
        {
            Name = name;
            Width = width;
        }

        public string Name { get; set; }

        /// <summary>
        /// The width of a bar's profile in mm, half on each side of its centre line.
        /// </summary>
        public double Width { get; set; }

        public override WireframeResource Clone()
        {
            return new DivisionResource(ViewContext, Name, Width);
        }

        public override bool Equals(WireframeResource other)
        {
            return other is DivisionResource resource && resource.Name == Name && ApproximateComparer.Default.Equals(resource.Width, Width);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The resources the divisions of RenviRen's covering planes may have; new bars, panes and
    /// crossings get the first of their kind.
    /// </summary>
    public class DivisionResourceWatcher : ResourceWatcher<DivisionResource, DivisionResource, DivisionResource>
    {
        public DivisionResourceWatcher(IViewContext viewContext)
            : base(new ResourcePrototypeCollection<DivisionResource, DivisionResource, DivisionResource>(
                new[] { new DivisionResource(viewContext, "Node") },
                new[] { new DivisionResource(viewContext, "Mullion 50", 50), new DivisionResource(viewContext, "Mullion 80", 80) },
                new[] { new DivisionResource(viewContext, "Glass"), new DivisionResource(viewContext, "Panel") }))
        {
        }

        protected override WireframeResource GetDefaultEdgeResource(Segment segment)
        {
            return ResourcePrototypes.EdgePrototypes.First().Clone();
        }

        protected override WireframeResource GetDefaultInfillResource(GridPolygonInfill infill)
        {
            return ResourcePrototypes.InfillPrototypes.First().Clone();
        }

        protected override WireframeResource GetDefaultVertexResource(NetNode node)
        {
            return ResourcePrototypes.VertexPrototypes.First().Clone();
        }

        protected override ProfileThickness GetProfileThicknessHint(Orientation orientation, XDimensionTargets dimensionTargets, GridPolygon targetPolygon)
        {
            double half = ResourcePrototypes.EdgePrototypes.First().Width / 2;
            return new ProfileThickness(half, half);
        }
    }

    /// <summary>
    /// Keeps the resources the elements of a divided group have, and gives those without one the
    /// first prototype of the division resources: the bars and edges a profile, the panes an
    /// infill, the crossings a node. The division manager writes the changed grid back keeping only
    /// the resources of elements it moved, so the new bars and panes get theirs here.
    /// </summary>
    public class DivisionResourceValidator : DefaultWireframeResourceValidator
    {
        private readonly WireframeResource _edge, _face, _vertex;

        public DivisionResourceValidator(ResourcePrototypeCollection<DivisionResource, DivisionResource, DivisionResource> prototypes)
        {
            _edge = prototypes.EdgePrototypes.First();
            _face = prototypes.InfillPrototypes.First();
            _vertex = prototypes.VertexPrototypes.First();
        }

        protected override WireframeResource CreateDefaultEdgeResource(WireframeEdge edge) => _edge.Clone();

        protected override WireframeResource CreateDefaultFaceResource(WireframeFace face) => _face.Clone();

        protected override WireframeResource CreateDefaultVertexResource(WireframeVertex vertex) => _vertex.Clone();
    }
}
