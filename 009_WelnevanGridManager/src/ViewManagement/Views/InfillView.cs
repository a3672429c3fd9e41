/*
 * Draws the infill of a grid polygon as polygons offset from the polygon's chain sections by each
 * section's glass offset. CreateDrawingElements walks the polygon's net nodes and, for each edge,
 * picks the chain section that runs in the walking direction. It collects one start point and one
 * offset per section and hands both lists to OffsetedPolygons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VisualDrawing.Elements;
using VisualDrawing;
using VisualDrawing.Graphics;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.CalculatedObjects;

namespace Welnevan.GridManager.ViewManagement.Views
{
    public class InfillView : GridObjectView<GridPolygonInfill>
    {
        protected override ViewSettings Settings => Configuration.InfillSettings;

        [Obsolete("Use ViewType64 instead!")]
        public override Enum Type => GMViewTypes.Infills;
        protected override bool ShowIfNotEdited => false;


        /// <summary>
        /// True when the section's direction points from start to end. A zero dot product, as for
        /// coincident nodes, counts as false and selects the right section.
        /// </summary>
        private static bool NodesLieOnSection(ChainSection section, NetNode start, NetNode end)
        {
            double sign = Vect2.Dot(end.Position - start.Position, section.Direction);
            return sign > 0;
        }

        public override VisualDrawingElement?[] CreateDrawingElements()
        {
            var nodes = new List<Vect2>();
            var dimensions = new List<double>();
            var knownSections = new HashSet<ChainSection>();
            for (int i = 0; i < GridObject.VertexCountLastRepeated - 1;)
            {
                var node1 = GridObject.GetNetNode(i);
                var node2 = GridObject.GetNetNode(i + 1);
                var segment = node1.FindCommonStraightSegment(node2);
                var section = NodesLieOnSection(segment.LeftChainSection, node1, node2)
                                  ? segment.LeftChainSection
                                  : segment.RightChainSection;
                // Reaching a section already recorded means the walk has gone around the polygon,
                // so collecting stops. This also ends the loop if SegmentCountToEnd returns 0,
                // because the same section is found again on the next pass.
                if (knownSections.Contains(section))
                {
                    break;
                }

                knownSections.Add(section);
                nodes.Add(section.FirstNode.Position);
                // Kept in step with nodes: entry k is the negated glass offset of the section that
                // starts at nodes[k].
                dimensions.Add(-section.Dimensions.GlassOffset );
                // Skips all segments of this section at once, so each section adds one vertex.
                i += section.SegmentCountToEnd(node1);
            }

            var polygon = new SimplePolygon2(nodes);
            // Any exception from offsetting or shape creation yields an empty drawing.
            try
            {
                return polygon
                    .OffsetedPolygons(dimensions)
                    .Select(p => CreateVisualShape(p.Vertices, true))
                    .ToArray();
            }
            catch
            {
                return new VisualDrawingElement[0];
            }
        }
    }
}
