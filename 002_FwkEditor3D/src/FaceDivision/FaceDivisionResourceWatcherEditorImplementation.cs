/*
 * Supplies the face division editor's default resources for a grid. The validator creates an empty
 * vertex, edge or face resource in the view context of the wireframe element. The watcher takes a
 * prototype collection and four edge type names and looks up four edge prototypes by name once. On
 * each request it picks one by segment shape, orientation and the owning polygon's classification,
 * then hands out a clone. Thickness hints come from the same choice, and vertex and infill
 * defaults are the prototypes named "---".
 */
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ResourcePreservation;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.Wireframe;
using Welnevan.Math;
using Welnevan.GridManager;
using System.Linq;
using System.Collections.Generic;

using Presentation.Winforms.Framework.Tools.GridManager;
using Kernel.dotnet.Framework;
using Welnevan.AppFwExt.ProjectFramework;

namespace FwkEditor3D.FaceDivision
{
    public class FaceDivisionResourceValidator : DefaultWireframeResourceValidator
	{
		public FaceDivisionResourceValidator() : base(true)
		{
		}

		protected override WireframeResource CreateDefaultVertexResource(WireframeVertex vertex)
		{
			var result = new FaceDivisionVertexResource(vertex.ViewContext);
			return result;
		}

		protected override WireframeResource CreateDefaultEdgeResource(WireframeEdge edge)
		{
            var result = new FaceDivisionEdgeResource(edge.ViewContext);
            return result; 
		}

		protected override WireframeResource CreateDefaultFaceResource(WireframeFace face)
		{
			var result = new FaceDivisionFaceResource(face.ViewContext);
			return result;
		}

    }

    /// <summary>
    /// Maps an orientation and a polygon classification to one of the five stored edge prototypes;
    /// the watcher's constructor fills all five.
    /// </summary>
    class DefaultResources
    {
        public FaceDivisionEdgeResource WallHorizontal { get; set; }
        public FaceDivisionEdgeResource WallVertical { get; set; }
        public FaceDivisionEdgeResource RoofHorizontal { get; set; }
        public FaceDivisionEdgeResource RoofVertical { get; set; }

        public FaceDivisionEdgeResource OtherCase { get; set; }

        public FaceDivisionEdgeResource GetDefaultResourceImpl(Orientation orientation, CPClassification classification)
        {
            // Example: ROOF_DELIVERY with VERTICAL gives RoofVertical, and so does any orientation
            // other than HORIZONTAL; a classification that is neither roof nor wall delivery gives
            // OtherCase.
            if (classification == CPClassification.ROOF_DELIVERY)
            {
                if (orientation != Orientation.HORIZONTAL)
                {
                    return RoofVertical;
                }
                else
                {
                    return RoofHorizontal;
                }
            }
            if (classification == CPClassification.WALL_DELIVERY)
            {
                if (orientation != Orientation.HORIZONTAL)
                {
                    return WallVertical;
                }
                else
                {
                    return WallHorizontal;
                }
            }
            return OtherCase;
        }

    }

    public class FaceDivisionResourceWatcher : ResourceWatcher<FaceDivisionVertexResource, FaceDivisionEdgeResource, FaceDivisionFaceResource>
    {
        DefaultResources _defaultResources = new DefaultResources();

        public FaceDivisionResourceWatcher(ResourcePrototypeCollection<FaceDivisionVertexResource, FaceDivisionEdgeResource, FaceDivisionFaceResource> resourcePrototypes, List<string> aDefaultEdgeNames) : base(resourcePrototypes)
        {
            // Names are read in a fixed order: roof horizontal, roof vertical, wall horizontal,
            // wall vertical. First throws if a name matches no edge prototype, and a list of fewer
            // than four names throws on the indexer.
            var edgePrototypes = resourcePrototypes.EdgePrototypes.Cast<FaceDivisionEdgeResource>();
            _defaultResources.RoofHorizontal = edgePrototypes.First((p) => p.Name == aDefaultEdgeNames[0]);
            _defaultResources.RoofVertical = edgePrototypes.First((p) => p.Name == aDefaultEdgeNames[1]);
            _defaultResources.WallHorizontal = edgePrototypes.First((p) => p.Name == aDefaultEdgeNames[2]);
            _defaultResources.WallVertical = edgePrototypes.First((p) => p.Name == aDefaultEdgeNames[3]);
            // OtherCase reuses the second name, so it is the same prototype object as
            // RoofVertical.
            _defaultResources.OtherCase = edgePrototypes.First((p) => p.Name == aDefaultEdgeNames[1]);
        }

        protected override WireframeResource GetDefaultEdgeResource(Segment segment)
        {
            
            var segment1 = segment as StraightSegment;
            WireframeResource resource;
            
            // Contour segments and any segment that is not straight fall to OtherCase without a
            // look at the polygon classification.
            if (segment.IsContourSegment || segment1 == null)
            {
                resource = _defaultResources.OtherCase;
            }
            else
            {
                var target = RenviRenGridManagerUtils.GetClassifiaction(segment.OwnerPolygon);
                if (segment1.HasOrientation(Orientation.HORIZONTAL))
                {
                    resource = _defaultResources.GetDefaultResourceImpl(Orientation.HORIZONTAL, target);
                }
                else if (segment1.HasOrientation(Orientation.VERTICAL))
                {
                    resource = _defaultResources.GetDefaultResourceImpl(Orientation.VERTICAL, target);
                }
                else
                {
                    // A straight segment that is neither horizontal nor vertical, such as a
                    // slanted one, also gets OtherCase.
                    resource = _defaultResources.OtherCase;
                }
            }
            // Returns a new copy, so changes made to the edge's resource do not alter the shared
            // prototype.
            return resource.Clone(); 
        }

        protected override ProfileThickness GetProfileThicknessHint(Orientation orientation, XDimensionTargets dahell, GridPolygon targetPolygon)
        {
            var target = RenviRenGridManagerUtils.GetClassifiaction(targetPolygon);
            FaceDivisionEdgeResource edgeResource = _defaultResources.GetDefaultResourceImpl(orientation, target);

            // When infills dominate the given targets, the hint uses the glass widths GL and GR
            // instead of the profile widths ML and MR of the same chosen prototype.
            if (GMUtils.InfillsDominate(dahell))
            {
                return edgeResource.DefaultGlassThickness;
            }

            return edgeResource.DefaultProfileThickness;
        }

        protected override WireframeResource GetDefaultInfillResource(GridPolygonInfill infill)
        {
            // First throws if no infill prototype is named "---"; the clone keeps later edits off
            // the prototype.
            var defaultResource = ResourcePrototypes.InfillPrototypes.First((r) => r.Name == "---");
            return defaultResource.Clone();
        }

        protected override WireframeResource GetDefaultVertexResource(NetNode node)
        {
            var defaultResource = ResourcePrototypes.VertexPrototypes.First((r) => r.Name == "---");
            return defaultResource.Clone();
        }
    }
}
