/*
 * Builds a many-to-many edge mapping between a memento graph and a current graph from a one-to-one
 * vertex mapping. For each mapped vertex pair, it asks TopologyUtils for the continuous star of
 * both vertices. Edge geometry and point-on-curve tests come from the subclass. Each branch of the
 * current star is paired with the first memento branch that contains the mapped image of one of
 * its vertices. Edges along both branches, up to those matching vertices, are then associated. A
 * shared set of processed edges gives each current edge its associations only once.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Welnevan.Collections;
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// Both graphs share the geometry type TEdgeGeometry, so one containment test shape serves
    /// current and memento vertices alike.
    /// </summary>
    public abstract class SegmentMappingBuilder<TVertex, TVertexMemento, TEdge, TEdgeMemento, TEdgeGeometry>
        where TVertex : class, IGraphVertex
        where TVertexMemento : class, IGraphVertex
        where TEdge : class, IGraphEdge
        where TEdgeMemento : class, IGraphEdge
    {
        /// <summary>
        /// Writes the center, then one line per branch: the branch index, the vertex count and the
        /// vertices separated by " | ".
        /// </summary>
        static void PrintStar<T>(T center, IList<IList<T>> star)
        {
            var sb = new StringBuilder();
            sb.AppendLine("C: " + center);
            int i = 0;
            foreach (var branch in star)
            {
                sb.AppendFormat("[{0}] - {1} ", i, branch.Count);
                foreach (var vertex in branch)
                {
                    sb.Append(vertex + " | ");
                }
                sb.AppendLine();
                ++i;
            }
            Console.WriteLine(sb);
        }

        /// <summary>
        /// These supply the edge geometry that GetContinousStar uses to decide which edges continue
        /// a branch through a vertex.
        /// </summary>
        protected abstract TEdgeGeometry GetEdgeGeometry(TEdge edge);
        protected abstract TEdgeGeometry GetEdgeMementoGeometry(TEdgeMemento edgeMemento);

        protected abstract bool ContainsVertex(TEdgeGeometry geometry, TVertex vertex);
        protected abstract bool ContainsVertexMemento(TEdgeGeometry geometry, TVertexMemento vertexMemento);

        /// <summary>
        /// Returning true stops the walk along the current branch at that edge, so no later edge on
        /// that branch gets an association from this center.
        /// </summary>
        protected virtual bool SkipEdge(TEdge edge)
        {
            return false;
        }

        /// <summary>
        /// A skipped vertex is not used as a star center, but its edges can still be mapped from
        /// the star of another center.
        /// </summary>
        protected virtual bool SkipVertex(TVertex vertex)
        {
            return false;
        }

        protected virtual bool DebugVertex(TVertex v)
        {
            return false;
        }

        public void Build(One2OneMapping<TVertexMemento, TVertex> nodeMapping, Many2ManyMapping<TEdgeMemento, TEdge> segmentMapping)
        {
            // Each current edge is mapped from the first center whose walk reaches it; when the
            // walk from its other endpoint reaches it, the edge is passed over.
            var processedEdges = new HashSet<TEdge>();

            foreach (var vertexPair in nodeMapping.ForwardPairs)
            {
                var vertexMemento = vertexPair.Key;
                var vertex = vertexPair.Value;
                if (SkipVertex(vertex))
                {
                    continue;
                }

                // TopologyUtils works on IGraphEdge and IGraphVertex, so the lambdas cast back to
                // the concrete types before calling the abstract members.
                var star = TopologyUtils.GetContinousStar(vertex,
                    (IGraphEdge e) => GetEdgeGeometry((TEdge)e),
                    (g, v) => ContainsVertex((TEdgeGeometry)g, (TVertex)v));

                var starMemento = TopologyUtils.GetContinousStar(vertexMemento,
                    (IGraphEdge e) => GetEdgeMementoGeometry((TEdgeMemento)e),
                    (g, v) => ContainsVertexMemento((TEdgeGeometry)g, (TVertexMemento)v));

                foreach (var branch1 in star)
                {
                    foreach (var branch2 in starMemento)
                    {
                        TVertexMemento shared = null;
                        TVertex sharedVertex = null;
                        // The branch is scanned outward from the center. A null from the vertex
                        // mapping means the vertex is unmapped. The first match fixes where both
                        // walks stop.
                        foreach (var currentVert in branch1)
                        {
                            var mappedMemento = nodeMapping[currentVert];
                            if ((mappedMemento != null) && branch2.Contains(mappedMemento))
                            {
                                shared = mappedMemento;
                                sharedVertex = currentVert;
                                break;
                            }
                        }
                        if (shared != null)
                        {
                            // Connect segments in the star and memento stars
                            var prevGeoVert = vertex;
                            // Walks edges center-to-branch1[0], branch1[0]-to-branch1[1], and so
                            // on, until the edge that ends at sharedVertex.
                            for (var geoIndex = 0; geoIndex < branch1.Count; ++geoIndex)
                            {
                                // The memento walk restarts at the center for every current edge.
                                // For current branch [A, B] and memento branch [X, Y], with Y the
                                // image of B, both current edges are each associated with memento
                                // edges (center', X) and (X, Y).
                                var prevMementoVert = vertexMemento;

                                // process the shared segment
                                var sharedSegment = (TEdge)TopologyUtils.EdgeBeetween(prevGeoVert,
                                    branch1[geoIndex]);
                                // When no edge joins the two vertices, nothing is associated, but
                                // the walk still advances to the next vertex.
                                if (sharedSegment != null)
                                {
                                    if (SkipEdge(sharedSegment))
                                    {
                                        break;
                                    }
                                    if (!processedEdges.Contains(sharedSegment))
                                    {
                                        for (var memIndex = 0; memIndex < branch2.Count; ++memIndex)
                                        {
                                            var memEdge = (TEdgeMemento)
                                                TopologyUtils.EdgeBeetween(prevMementoVert,
                                                branch2[memIndex]);
                                            segmentMapping.AddAssociation(memEdge, sharedSegment);
                                            prevMementoVert = branch2[memIndex];
                                            if (prevMementoVert == shared)
                                            {
                                                break;
                                            }
                                        }
                                        processedEdges.Add(sharedSegment);
                                    }
                                }

                                prevGeoVert = branch1[geoIndex];
                                if (prevGeoVert == sharedVertex)
                                {
                                    break;
                                }
                            }
                            // Only the first memento branch that matches is used, so each current
                            // branch pairs with at most one memento branch.
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Treats every edge as a straight Line2 segment and tests vertex positions against it with
    /// CurveContainsPoint, in both graphs.
    /// </summary>
    public class SegmentMappingBuilder2D<TVertex, TVertexMemento, TEdge, TEdgeMemento> :
        SegmentMappingBuilder<TVertex, TVertexMemento, TEdge, TEdgeMemento, ICurve2>
        where TVertex : class, IVertex2
        where TVertexMemento : class, IVertex2
        where TEdge : class, IEdge2
        where TEdgeMemento : class, IEdge2
    {
        protected override ICurve2 GetEdgeGeometry(TEdge edge)
        {
            return new Line2(edge);
        }

        protected override ICurve2 GetEdgeMementoGeometry(TEdgeMemento edgeMemento)
        {
            return new Line2(edgeMemento);
        }

        protected override bool ContainsVertex(ICurve2 geometry, TVertex vertex)
        {
            return IntersectionUtil.CurveContainsPoint(geometry, vertex.Position);
        }

        protected override bool ContainsVertexMemento(ICurve2 geometry, TVertexMemento vertexMemento)
        {
            return IntersectionUtil.CurveContainsPoint(geometry, vertexMemento.Position);
        }
    }
}
