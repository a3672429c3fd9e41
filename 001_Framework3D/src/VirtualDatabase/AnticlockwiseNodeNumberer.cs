/*
 * Orders the edges that end at a vertex anticlockwise and writes that order back into the vertex.
 * UpdateNumbering projects the base class's normalized edges to 2D, sorts them by enclosing angle,
 * rotates the list so the most horizontal edge comes first, and copies the result into EndEdges by
 * index.
 */
using Framework3D.Geometry;
using Welnevan.Math.LinearAlgebra;
using System.Collections.Generic;

namespace Framework3D.VirtualDatabase
{
    public class AnticlockwiseNodeNumberer : NodeNumberer
    {
        // Constructors:
        public AnticlockwiseNodeNumberer()
            : base()
        { }

        public AnticlockwiseNodeNumberer(HydroWireframeVertex vertex)
            : base(vertex)
        { }

        // NodeNumberer Members:
        public override bool IsNumberingValid()
        {
            return true;
        }

        public override void UpdateNumbering()
        {
            var edges = this.NormalizedEdges;

            Compute2DProjection(edges);

            edges.Sort((x, y) => NormalizedEdge.CompareEnclosingAngleCouterClockwise(x, y));

            var edge = this.GetMostHorizontal(edges);
            if (edge != null)
            {
                // Rotating keeps the cyclic order: sorted [A, B, C, D] with C most horizontal
                // becomes [C, D, A, B].
                while (edges[0] != edge)
                {
                    var removed = edges[0];
                    edges.RemoveAt(0);
                    edges.Add(removed);
                }
            }

            this.UpdateNumberedEdges(edges);
        }

        protected void UpdateNumberedEdges(List<NormalizedEdge> edges)
        {
            for (int i = 0; i < edges.Count; ++i)
            {
                // Assumes EndEdges has at least edges.Count slots; any slots beyond that keep
                // their old entries.
                m_vertex.EndEdges[i] = edges[i].m_edge;
            }
        }

        public NormalizedEdge GetMostHorizontal(List<NormalizedEdge> edges)
        {
            if (edges.Count > 0)
            {
                var minVertical = System.Math.Abs(Vect3.Dot(edges[0].m_normalizedEdge, new Vect3(0.0, 0.0, 1.0)));
                int index = 0;
                for (int i = 1; i < edges.Count; i++)
                {
                    // The dot product with the Z axis is the edge's Z component, so the smallest
                    // absolute value wins; on a tie the strict comparison keeps the earliest edge.
                    var verticalComp = System.Math.Abs(Vect3.Dot(edges[i].m_normalizedEdge, new Vect3(0.0, 0.0, 1.0)));
                    if (verticalComp < minVertical)
                    {
                        minVertical = verticalComp;
                        index = i;
                    }
                }
                return edges[index];
            }
            return null;
        }
    }
}
