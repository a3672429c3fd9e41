/*
 * Assigns each edge meeting at a wireframe vertex to one of eight numbered end slots, using
 * geometry: horizontal edges, near-vertical edges, pairs that run through the vertex, and angles
 * in a 2D projection. UpdateNumbering picks one of four strategies from the vertex's edge counts.
 * Each strategy takes the base class's normalized edges as a working list, and each helper moves
 * the edges it picks from that list into m_numberedEdges. A helper fills only slots that are still
 * empty, so earlier steps take priority. OrderNum then fixes the order within slot pairs,
 * UpdateDiagonals places leftover edges by angular neighbourhood, and UpdateNumberedEdges writes
 * the slots back into the vertex's EndEdges. IsNumberingValid checks an existing numbering without
 * changing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;


using Framework3D.Geometry;

namespace Framework3D.VirtualDatabase
{
    /// <summary>
    /// The working state is m_numberedEdges, indexed like the vertex's EndEdges. The strategy
    /// methods clear it only through UpdateNumbering or UpdateStdNumbering, so calling another
    /// strategy directly starts from whatever slots are already set.
    /// </summary>
    public class StdNodeNumberer : NodeNumberer
    {
        /// <summary>
        /// Always holds exactly eight entries, one per end slot, with null meaning the slot is
        /// free; every helper assigns through the indexer and relies on this length.
        /// </summary>
        [Skip()]
        protected List<NormalizedEdge> m_numberedEdges;

        /// <summary>
        /// Both constructors add eight nulls instead of relying on the capacity argument, because a
        /// list created with capacity 8 still has Count 0 and its indexer would throw on the first
        /// slot assignment.
        /// </summary>
        public StdNodeNumberer()
        {
            m_numberedEdges = new List<NormalizedEdge>(8);
            for (int i = 0; i < 8; ++i)
            {
                m_numberedEdges.Add(null);
            }
        }

        /// <summary>
        /// Same eight-null slot setup as the parameterless constructor, after the base class has
        /// stored the vertex.
        /// </summary>
        public StdNodeNumberer(HydroWireframeVertex vertex) : base(vertex)
        {
            m_numberedEdges = new List<NormalizedEdge>(8);
            for (int i = 0; i < 8; ++i)
            {
                m_numberedEdges.Add(null);
            }
        }

        /// <summary>
        /// Reads the current EndEdges in a fixed traversal order and returns false as soon as the
        /// projected edges stop turning counterclockwise about +Z relative to the first present
        /// edge. For example, angles of 0.5, 1.2 and then 0.9 from the first edge fail at 0.9. A
        /// vertex with no edges, or with one, is valid.
        /// </summary>
        public override bool IsNumberingValid()
        {
            List<NormalizedEdge> normalizedEdges = new List<NormalizedEdge>();
            // The slot order in which a correct numbering is expected to sweep around the vertex;
            // only the order of angles is checked, not their sizes.
            EdgeEndNumberInNode[] tabOrder = new EdgeEndNumberInNode[]{EdgeEndNumberInNode.EdgeEnd1, EdgeEndNumberInNode.EdgeEnd8,
                                                                       EdgeEndNumberInNode.EdgeEnd4, EdgeEndNumberInNode.EdgeEnd6,
                                                                       EdgeEndNumberInNode.EdgeEnd2, EdgeEndNumberInNode.EdgeEnd7,
                                                                       EdgeEndNumberInNode.EdgeEnd3, EdgeEndNumberInNode.EdgeEnd5};
            foreach (EdgeEndNumberInNode EENIN in tabOrder)
            {
                if (m_vertex.EndEdges[(int)EENIN] != null)
                {
                    normalizedEdges.Add(new NormalizedEdge(m_vertex.EndEdges[(int)EENIN], m_vertex));
                }
                else
                {
                    // Empty slots are kept as null placeholders so each list position still
                    // matches its place in tabOrder; the loops below skip them.
                    normalizedEdges.Add(null);
                }
            }

            // Projection is needed before comparing m_projectedEdge values below.
            Compute2DProjection(normalizedEdges);
            double max_orientation = 0;
            // Starts at 8 so that with no edges at all the second loop begins at 9, never runs,
            // and the method reports true.
            int start = 8;
            for (int i = 0; i < 8; ++i)
            {
                if (normalizedEdges[i] != null)
                {
                    start = i;
                    break;
                }
            }

            // max_orientation starts at 0 and only grows, so each later edge must lie at least as
            // far counterclockwise from the start edge as the one before it.
            for (int i = start + 1; i < 8; ++i)
            {
                if (normalizedEdges[i] != null)
                {
                    // Always measured from the first present edge rather than from the previous
                    // one, so a full sweep yields angles increasing toward 2π.
                    double orientation = Utility.EnclosingAngleCounterClockwise(normalizedEdges[start].m_projectedEdge, normalizedEdges[i].m_projectedEdge, new Vect3(0, 0, 1));
                    if (orientation < max_orientation)
                    {
                        return false;
                    }
                    else
                    {
                        max_orientation = orientation;
                    }
                }
            }
            // All present edges were in non-decreasing counterclockwise order.
            return true;
        }

        /// <summary>
        /// Clears all slots, then runs the first strategy whose conditions match; the branches are
        /// tested in order, so a vertex that fits several gets the earliest one. Every strategy
        /// ends by writing EndEdges, except UpdateStdNumbering when there are more than eight
        /// edges.
        /// </summary>
        public override void UpdateNumbering()
        {
            // Resetting here lets the strategies below assume every slot starts empty; only
            // UpdateStdNumbering clears again itself.
            for (int i = 0; i < 8; ++i)
            {
                m_numberedEdges[i] = null;
            }

            // Special treatment for triangles having all angles lower than 90 degrees ( vertical prism )
            if (m_vertex.IsVertex3D() && !m_vertex.HasUpwardEdge() && m_vertex.EdgesCount == 3 && m_vertex.VerticalEdgesCount == 0 && m_vertex.HorizontalEdgesCount == 1 && !m_vertex.Is3Symetric())
            {
                UpdateStupidBlockNumbering();
            }
            else if (m_vertex.IsVertex3D() && !m_vertex.HasUpwardEdge() && m_vertex.EdgesCount == 4 && m_vertex.VerticalEdgesCount == 0 && m_vertex.HorizontalEdgesCount == 1 && m_vertex.hasOrthogonalEdges())
            {
                // Four edges with exactly one horizontal edge and orthogonal edges reuse the
                // three-edge block numbering; a four-edge vertex with two or more horizontal edges
                // falls to the next branch instead.
                UpdateStupidBlockNumbering();
            }
            else if (m_vertex.IsVertex3D() && !m_vertex.HasUpwardEdge() && m_vertex.EdgesCount >= 4 && m_vertex.VerticalEdgesCount == 0 && m_vertex.HorizontalEdgesCount >= 2)// triangle or quadrangle with all angles lower than 90 degrees ( vertical pyramid )
            {
                // Needs at least four edges with two or more horizontal and none vertical, and no
                // upward edge.
                UpdateRayonnanteLTNumbering();
            }
            else if (m_vertex.IsVertex3D() && m_vertex.EdgesCount == 3 && m_vertex.VerticalEdgesCount == 1 && m_vertex.HorizontalEdgesCount == 1 && m_vertex.HasUpwardEdge() && m_vertex.HasDownwardEdge())
            {                
                 // A vertex with three edges, one vertical and one horizontal, going both up and
                 // down.
                 UpdateBlockCornerNumbering();
            }
            else
            {
                // Every vertex not matched above, including 2D vertices and vertices with an
                // upward edge in the first three cases.
                UpdateStdNumbering();
            }
        }

        /// <summary>
        /// Puts a horizontal edge in EdgeEnd2, the edge at the widest angle from it in EdgeEnd1,
        /// and the least vertical of the rest in EdgeEnd3. Any edges left over become diagonals
        /// through UpdateDiagonals.
        /// </summary>
        public void UpdateStupidBlockNumbering()
        {
            List<NormalizedEdge> normalizedEdges = NormalizedEdges;

            // The copy holds the same edge objects, so it keeps every edge after the helpers
            // remove their picks from the working list, and it sees projections computed on those
            // objects.
            List<NormalizedEdge> save = new List<NormalizedEdge>(normalizedEdges);
            Compute2DProjection(normalizedEdges);
            Reorder2DProjection(normalizedEdges);
            UpdateNumHorizontalStrict(normalizedEdges, EdgeEndNumberInNode.EdgeEnd2);
            // Reads the EdgeEnd2 slot, so it relies on the previous step having found a horizontal
            // edge.
            UpdateNumMostOppositeToEdgeEnd2(normalizedEdges);
            UpdateNumMoreHorizontal(normalizedEdges, EdgeEndNumberInNode.EdgeEnd3);

            // Orders the chosen pair by height and the EdgeEnd3 and EdgeEnd4 pair by handedness
            // before diagonals are placed around them.
            OrderNum();

            // Diagonal placement needs the full edge set sorted by projected angle, not the partly
            // consumed working list.
            normalizedEdges = save;
            Reorder2DProjection(normalizedEdges);
            // Fills diagonal slots from the unnumbered edges that follow numbered ones in the
            // angular order.
            UpdateDiagonals(normalizedEdges);

            // Finally update the right numbered edges
            UpdateNumberedEdges();
        }

        /// <summary>
        /// Puts the two angularly adjacent edges with the widest 3D angle between them into
        /// EdgeEnd3 and EdgeEnd4, then a horizontal edge into EdgeEnd1, before ordering and
        /// diagonals.
        /// </summary>
        public void UpdateRayonnanteLTNumbering()
        {
            List<NormalizedEdge> normalizedEdges = NormalizedEdges;

            List<NormalizedEdge> save = new List<NormalizedEdge>(normalizedEdges);
            Compute2DProjection(normalizedEdges);
            Reorder2DProjection(normalizedEdges);
            // Must run after the sort, because it only compares neighbours in the sorted list,
            // plus the wrap-around pair of last and first.
            Set_3_4_BiggerAngle(normalizedEdges);
            // Takes the first horizontal edge left after EdgeEnd3 and EdgeEnd4 were removed.
            UpdateNumHorizontalStrict(normalizedEdges, EdgeEndNumberInNode.EdgeEnd1);
            OrderNum();

            // Restores the full edge set for diagonal placement, as in the block numbering.
            normalizedEdges = save;
            Reorder2DProjection(normalizedEdges);
            UpdateDiagonals(normalizedEdges);

            // Finally update the right numbered edges
            UpdateNumberedEdges();
        }

        /// <summary>
        /// Takes the most vertical edge for EdgeEnd1, the next most vertical for EdgeEnd2 and the
        /// least vertical remaining for EdgeEnd3. OrderNum then puts the lower of the first two in
        /// EdgeEnd1. No diagonal pass runs, so any fourth edge would stay unnumbered.
        /// </summary>
        public void UpdateBlockCornerNumbering()
        {
            List<NormalizedEdge> normalizedEdges = NormalizedEdges;
            Compute2DProjection(normalizedEdges);
            Reorder2DProjection(normalizedEdges);
            // Because the first call removes its pick, the second call on the same list takes the
            // next most vertical edge.
            UpdateNumMoreVertical(normalizedEdges, EdgeEndNumberInNode.EdgeEnd1);
            UpdateNumMoreVertical(normalizedEdges, EdgeEndNumberInNode.EdgeEnd2);
            UpdateNumMoreHorizontal(normalizedEdges, EdgeEndNumberInNode.EdgeEnd3);
            OrderNum();
            UpdateNumberedEdges();
        }

        /// <summary>
        /// General numbering with three paths: a special three-face corner, a full sequence of
        /// helpers when projection succeeds or the vertex has no normal, and a fallback that takes
        /// a horizontal run-through pair and spreads the rest over free slots.
        /// </summary>
        public void UpdateStdNumbering()
        {
            List<NormalizedEdge> normalizedEdges = NormalizedEdges;
            // On conserve la liste d'objets normalisés telle quelle
            List<NormalizedEdge> save = new List<NormalizedEdge>(normalizedEdges);

            // On vide la numérotation en cours
            for (int i = 0; i < 8; ++i)
            {
                m_numberedEdges[i] = null;
            }

            // More than eight edges cannot fit the slots; the method returns with all slots empty
            // and without touching EndEdges.
            if (normalizedEdges.Count > 8)
            {
                return;
            }

            // The corner test runs on raw 3D directions before any projection. Compute2DProjection
            // is called inside the next condition, so both other paths have projected edges.
            if (Is3Faces90AngleUpCorner((normalizedEdges)))
            {
                Compute2DProjection(normalizedEdges);
                // Takes the most vertical edge, here the one pointing down, leaving the two other
                // edges in the list.
                UpdateNumFirstMoreVertical(normalizedEdges);
                // The counterclockwise angle about +Z from the first remaining projected edge to
                // the second decides which of them gets EdgeEnd4. For example, at π/2 the first
                // goes to EdgeEnd4 and the second to EdgeEnd2; at 3π/2 this is reversed.
                bool orientation = Utility.EnclosingAngleCounterClockwise(normalizedEdges[0].m_projectedEdge, normalizedEdges[1].m_projectedEdge, new Vect3(0, 0, 1)) < (System.Math.PI);
                if (orientation)
                {
                    // Each call takes the first horizontal edge still in the list, so two calls in
                    // a row assign the two remaining edges in list order.
                    UpdateNumHorizontalStrict(normalizedEdges, EdgeEndNumberInNode.EdgeEnd4);
                    UpdateNumHorizontalStrict(normalizedEdges, EdgeEndNumberInNode.EdgeEnd2);
                }
                else
                {
                    UpdateNumHorizontalStrict(normalizedEdges, EdgeEndNumberInNode.EdgeEnd2);
                    UpdateNumHorizontalStrict(normalizedEdges, EdgeEndNumberInNode.EdgeEnd4);
                }
            }
            else if (Compute2DProjection(normalizedEdges) || m_vertex.Normal.Length == 0)
            {
                // The steps run in priority order and each fills only slots still empty. The
                // exception is the vertical run-through step, which may replace slots 0 and 1.
                // Run-through pairs come first, then strictly horizontal edges for EdgeEnd3 and
                // EdgeEnd4, then vertical and least-vertical choices. The opposite-edge and
                // second-horizontal steps may hand an edge back to the list when the chosen set
                // turns out to lie on one side.
                UpdateNumHorizontalStrictRunningThrough(normalizedEdges);
                UpdateNumMostVerticalRunningThrough(normalizedEdges);
                UpdateNumMostHorizontalRunningThrough(normalizedEdges);
                UpdateNumFirstHorizontalStrict(normalizedEdges);
                UpdateNumSecondHorizontalStrict(normalizedEdges);
                UpdateNumFirstMoreVertical(normalizedEdges);
                UpdateNumMostOppositeToFirstVertical(normalizedEdges);
                UpdateNumFirstMoreHorizontal(normalizedEdges);
                UpdateNumSecondMoreHorizontal(normalizedEdges);
            }
            else
            {
                // Without a usable projection only a horizontal run-through pair is chosen by
                // geometry. The remaining edges go to the diagonal slots and then to any free
                // slot, in list order.
                UpdateNumHorizontalStrictRunningThrough(normalizedEdges);
                SetOthersAsDiagonal(normalizedEdges);
                FillRemainingEdges(normalizedEdges);
            }

            // Normalizes slot pairs before diagonal placement, since diagonal slots are chosen
            // relative to the numbered slots' positions.
            OrderNum();
            // Tests the working list after consumption, so the diagonal pass runs only when some
            // edge is still unnumbered.
            if (normalizedEdges.Count > 0)
            {
                // On recopie la liste des normalized edges avant traitement
                normalizedEdges = save;
                // The saved list is sorted by projected angle so UpdateDiagonals can walk the
                // edges in order around the vertex.
                Reorder2DProjection(normalizedEdges);
                UpdateDiagonals(normalizedEdges);
            }

            // Finally update the right numbered edges
            UpdateNumberedEdges();
        }

        /// <summary>
        /// Writes each slot's underlying edge into the matching EndEdges index, and null into the
        /// empty ones, so the vertex's previous numbering is fully replaced.
        /// </summary>
        protected void UpdateNumberedEdges()
        {
            for (int i = 0; i < m_numberedEdges.Count; ++i)
            {
                if (m_numberedEdges[i] == null)
                {
                    m_vertex.EndEdges[i] = null;
                }
                else
                {
                    m_vertex.EndEdges[i] = m_numberedEdges[i].m_edge;
                }
            }
        }

        /// <summary>
        /// True only for exactly three edges, each shared by at least two faces, where the cross
        /// product of the first two directions, in either order, approximately equals the third,
        /// and one of the three points along -Z. An empty list returns false.
        /// </summary>
        private static bool Is3Faces90AngleUpCorner(List<NormalizedEdge> edges)
        {
            foreach (NormalizedEdge NE in edges)
            {
                // This face check runs over all edges before the count check, so a list of any
                // size with a single-face edge returns false here.
                if (NE.m_edge.FaceCount < 2)
                {
                    return false;
                }
            }

            // If there are only three edges special numbering for "3 faces with 90 degrees angles to up"

            if (edges.Count == 3)
            {
                Vect3 U = -Vect3.UnitZ;
                // Testing both cross-product orders accepts either handedness of the three
                // mutually perpendicular directions.
                if (Vect3.Cross(edges[0].m_normalizedEdge, edges[1].m_normalizedEdge).ApproximateEquals(ref edges[2].m_normalizedEdge) ||
                    Vect3.Cross(edges[1].m_normalizedEdge, edges[0].m_normalizedEdge).ApproximateEquals(ref edges[2].m_normalizedEdge))
                {
                    if (edges[0].m_normalizedEdge.ApproximateEquals(ref U) || edges[1].m_normalizedEdge.ApproximateEquals(ref U) || edges[2].m_normalizedEdge.ApproximateEquals(ref U))
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns the list index of the first horizontal edge, or -1 when there is none.
        /// </summary>
        private static int FindFirstHorizontalIndex(List<NormalizedEdge> edges)
        {
            for (int i = 0; i < edges.Count; ++i)
            {
                if (edges[i].IsHorizontal())
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Looks for pairs anchored on the first horizontal edge in the list whose partner is any
        /// later edge that RunThrough accepts. The first such pair goes to slots 2 and 3, and a
        /// second pair from the remaining edges goes to slots 0 and 1. If the first horizontal edge
        /// has no partner, no pair is taken in that round, even if other horizontal edges would
        /// pair.
        /// </summary>
        public void UpdateNumHorizontalStrictRunningThrough(List<NormalizedEdge> edges)
        {
            int numEdgeHorizontal = FindFirstHorizontalIndex(edges);

            // On essaie d'attraper les arêtes horizontales qui sont coplanaires
            if (numEdgeHorizontal >= 0)
            {
                // Only edges after the anchor are tried, so each pair is tested once.
                for (int i = numEdgeHorizontal + 1; i < edges.Count; ++i)
                {
                    if (edges[numEdgeHorizontal].RunThrough(edges[i]))
                    {
                        m_numberedEdges[2] = edges[numEdgeHorizontal];
                        m_numberedEdges[3] = edges[i];

                        // Both picked edges leave the working list, so later steps cannot number
                        // them twice.
                        edges.Remove(edges[i]);
                        edges.Remove(edges[numEdgeHorizontal]);
                        break;
                    }
                }
            }

            // Classic process for horizontal edges
            numEdgeHorizontal = FindFirstHorizontalIndex(edges);
            // The search is redone on the shortened list, so a second run-through pair fills slots
            // 0 and 1.
            if (numEdgeHorizontal >= 0)
            {
                for (int i = numEdgeHorizontal + 1; i < edges.Count; ++i)
                {

                    if (edges[numEdgeHorizontal].RunThrough(edges[i]))
                    {
                        m_numberedEdges[0] = edges[numEdgeHorizontal];
                        m_numberedEdges[1] = edges[i];

                        edges.Remove(edges[i]);
                        edges.Remove(edges[numEdgeHorizontal]);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Collects every run-through pair left, picks the one whose first edge is most vertical,
        /// and puts it in slots 0 and 1 when that edge lies within minAngle of the Z axis. It does
        /// not check whether slots 0 and 1 are already set, so an accepted pair replaces an earlier
        /// one.
        /// </summary>
        public void UpdateNumMostVerticalRunningThrough(List<NormalizedEdge> edges)
        {
            // If we manage to correctly setup the two edges for the 2D Frontal (XZ), we need to
            // choose the most vertical running throug edges for the first number edges
            List<NormalizedEdge[]> runningThroughEdges = new List<NormalizedEdge[]>();

            // Each unordered pair is listed once, with the lower-index edge first; only that first
            // edge's direction is used for ranking and for the angle test.
            for (int i = 0; i < edges.Count; ++i)
            {
                for (int j = i + 1; j < edges.Count; ++j)
                {
                    if (edges[i].RunThrough(edges[j]))
                    {
                        runningThroughEdges.Add(new NormalizedEdge[] { edges[i], edges[j] });
                    }
                }
            }

            if (runningThroughEdges.Count > 0)
            {
                // Weight is the absolute Z component of the unit direction, so 1 means vertical
                // and 0 horizontal; ties keep the earlier pair.
                double mostVerticalWeight = System.Math.Abs(Vect3.Dot(runningThroughEdges[0][0].m_normalizedEdge, new Vect3(0, 0, 1)));
                int index = 0;
                double angle = Vect3.EnclosingAngle(runningThroughEdges[0][0].m_normalizedEdge, new Vect3(0, 0, 1));
                for (int i = 1; i < runningThroughEdges.Count; ++i)
                {
                    double weight = System.Math.Abs(Vect3.Dot(runningThroughEdges[i][0].m_normalizedEdge, new Vect3(0, 0, 1)));
                    if (weight > mostVerticalWeight)
                    {
                        angle = Vect3.EnclosingAngle(runningThroughEdges[i][0].m_normalizedEdge, new Vect3(0, 0, 1));
                        mostVerticalWeight = weight;
                        index = i;
                    }
                }

                var V = m_vertex.Normal;
                // The default tolerance of π/4 applies when the vertex normal is missing or very
                // short.
                double minAngle = System.Math.PI / 4;
                if (V.LengthSquared > 0.1)
                {
                    if (V.z<0) V.z = -V.z;
                    var angleV = Vect3.EnclosingAngle(V, new Vect3(0, 0, 1));
                    // Flipping z makes the normal point upward, so angleV is at most π/2 and
                    // minAngle falls between π/4 and π/2. For example, a horizontal normal gives
                    // π/4, and a normal 45° from +Z gives 3π/8.
                    minAngle = (System.Math.PI - angleV) / 2.0;
                }

                // Accepts edges near vertical in either direction: the angle to +Z must be under
                // minAngle or over π minus minAngle.
                if (angle < minAngle || angle > (System.Math.PI - minAngle))
                {
                    m_numberedEdges[0] = runningThroughEdges[index][0];
                    m_numberedEdges[1] = runningThroughEdges[index][1];
                    edges.Remove(runningThroughEdges[index][0]);
                    edges.Remove(runningThroughEdges[index][1]);
                }
            }
        }

        /// <summary>
        /// Only when slot 2 is still empty, takes the run-through pair whose first edge has the
        /// smallest absolute Z component and puts it in slots 2 and 3, with no angle threshold.
        /// </summary>
        public void UpdateNumMostHorizontalRunningThrough(List<NormalizedEdge> edges)
        {
            if (m_numberedEdges[2] == null)
            {
                List<NormalizedEdge[]> runningThroughEdges = new List<NormalizedEdge[]>();

                for (int i = 0; i < edges.Count; ++i)
                {
                    for (int j = i + 1; j < edges.Count; ++j)
                    {
                        if (edges[i].RunThrough(edges[j]))
                        {
                            runningThroughEdges.Add(new NormalizedEdge[] { edges[i], edges[j] });
                        }
                    }
                }

                if (runningThroughEdges.Count > 0)
                {
                    double mostVerticalWeight = System.Math.Abs(Vect3.Dot(runningThroughEdges[0][0].m_normalizedEdge, new Vect3(0, 0, 1)));
                    int index = 0;
                    for (int i = 1; i < runningThroughEdges.Count; ++i)
                    {
                        double weight = System.Math.Abs(Vect3.Dot(runningThroughEdges[i][0].m_normalizedEdge, new Vect3(0, 0, 1)));
                        // Despite the variable name, this keeps the smallest weight, that is the
                        // most horizontal pair; ties keep the earlier pair.
                        if (weight < mostVerticalWeight)
                        {
                            mostVerticalWeight = weight;
                            index = i;
                        }
                    }

                    m_numberedEdges[2] = runningThroughEdges[index][0];
                    m_numberedEdges[3] = runningThroughEdges[index][1];
                    edges.Remove(runningThroughEdges[index][0]);
                    edges.Remove(runningThroughEdges[index][1]);
                }
            }
        }

        public void UpdateNumFirstHorizontalStrict(List<NormalizedEdge> edges)
        {
            UpdateNumHorizontalStrict(edges, EdgeEndNumberInNode.EdgeEnd3);
        }

        public void UpdateNumSecondHorizontalStrict(List<NormalizedEdge> edges)
        {
            UpdateNumHorizontalStrict(edges, EdgeEndNumberInNode.EdgeEnd4);
        }

        /// <summary>
        /// Fills the given slot, if empty, with the first edge in list order for which IsHorizontal
        /// holds; nothing changes when none is horizontal.
        /// </summary>
        public void UpdateNumHorizontalStrict(List<NormalizedEdge> edges, EdgeEndNumberInNode number)
        {
            if (m_numberedEdges[(int)number] == null)
            {
                for (int i = 0; i < edges.Count; ++i)
                {
                    if (edges[i].IsHorizontal())
                    {
                        m_numberedEdges[(int)number] = edges[i];
                        edges.Remove(edges[i]);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Fills EdgeEnd1 with the most vertical remaining edge.
        /// </summary>
        public void UpdateNumFirstMoreVertical(List<NormalizedEdge> edges)
        {
            UpdateNumMoreVertical(edges, EdgeEndNumberInNode.EdgeEnd1);
        }

        /// <summary>
        /// If EdgeEnd1 is empty, fills it with the remaining edge that has the largest 3D angle to
        /// the edge in EdgeEnd2, whatever the size of that angle. EdgeEnd2 must already be set when
        /// any edges remain.
        /// </summary>
        public void UpdateNumMostOppositeToEdgeEnd2(List<NormalizedEdge> edges)
        {
            if (edges.Count > 0)
            {
                // Read before the EdgeEnd1 check, so it is dereferenced even when EdgeEnd1 is
                // already filled.
                Vect3 n = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2].m_normalizedEdge;
                if (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] == null)
                {
                    double maxAngle = -1.0;
                    int maxAngleIndex = -1;
                    for (int i = 0; i < edges.Count; ++i)
                    {
                        double angle = Vect3.EnclosingAngle(edges[i].m_normalizedEdge, n);
                        if (angle > maxAngle)
                        {
                            maxAngle = angle;
                            maxAngleIndex = i;
                        }
                    }
                    if (maxAngleIndex >= 0)
                    {
                        m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] = edges[maxAngleIndex];
                        edges.Remove(edges[maxAngleIndex]);
                    }
                }
            }
        }

        /// <summary>
        /// Picks as EdgeEnd2 the remaining edge most opposite to EdgeEnd1, but only under
        /// face-normal and angle conditions. It then checks the numbered set and may hand EdgeEnd2,
        /// EdgeEnd3 or EdgeEnd4 back to the list.
        /// </summary>
        public void UpdateNumMostOppositeToFirstVertical(List<NormalizedEdge> edges)
        {
            if (edges.Count > 0)
            {
                // In the standard sequence EdgeEnd1 is always set here: any edge still in the list
                // means the previous step had one to assign.
                Vect3 n = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1].m_normalizedEdge;
                if (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] == null)
                {
                    double maxAngle = -1.0;
                    int maxAngleIndex = -1;
                    for (int i = 0; i < edges.Count; ++i)
                    {
                        double angle = Vect3.EnclosingAngle(edges[i].m_normalizedEdge, n);
                        if (angle > maxAngle)
                        {
                            maxAngle = angle;
                            maxAngleIndex = i;
                        }
                    }
                    if (maxAngleIndex >= 0)
                    {
                        // Compares the face normals of the two edges, not the vertex normal.
                        Vect3 normalNumberedEdge = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1].m_edge.Normal;
                        Vect3 normalCandidateEdge = edges[maxAngleIndex].m_edge.Normal;
                        // When the normals match, or the vertex has three edges and the candidate
                        // lies on a single face, the stricter test below applies. Otherwise the
                        // else branch accepts more easily.
                        if (Vect3.EqualNormals(ref normalNumberedEdge, ref normalCandidateEdge, ref ApproximateComparer.LargeTolerance) || (Vertex.EdgesCount == 3 && edges[maxAngleIndex].m_edge.FaceCount == 1))
                        {
                            // Needs more than 135°, unless EdgeEnd1 lies on one face of a
                            // three-edge vertex. For example, matching normals at 120° leave
                            // EdgeEnd2 empty, while differing normals at 120° are accepted in the
                            // else branch if EdgeEnd3 or EdgeEnd4 is set.
                            if (maxAngle > (3.0 * System.Math.PI / 4.0) || (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1].m_edge.FaceCount == 1 && Vertex.EdgesCount == 3))
                            {
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] = edges[maxAngleIndex];
                                edges.Remove(edges[maxAngleIndex]);
                            }
                        }
                        else if (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3] != null || m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4] != null || maxAngle > (3.0 * System.Math.PI / 4.0))
                        {
                            // Any edge already in EdgeEnd3 or EdgeEnd4 is enough to accept the
                            // candidate.
                            m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] = edges[maxAngleIndex];
                            edges.Remove(edges[maxAngleIndex]);
                        }
                    }
                }

                // With all four main slots set, the check below works on their projected
                // directions.
                if (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4] != null)
                {
                    Vect3 v1 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1].m_projectedEdge;
                    Vect3 v2 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2].m_projectedEdge;
                    Vect3 v3 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3].m_projectedEdge;
                    Vect3 v4 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4].m_projectedEdge;
                    Vect3 n1 = Vect3.Cross(v1, v3);
                    n1.Normalize();
                    Vect3 n2 = Vect3.Cross(v2, v3);
                    n2.Normalize();
                    n1 = n1 - n2;
                    // Equal normalized cross products mean v1 and v2 turn the same way from v3.
                    // For example, with v3 = (1,0,0), v1 = (0,1,0) and v2 = (-1,1,0) both give
                    // (0,0,-1), so EdgeEnd2 goes back to the list; v2 = (0,-1,0) gives (0,0,1) and
                    // is kept.
                    if (n1.Length < 1e-4)
                    {
                        edges.Add(m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2]);
                        m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] = null;
                        return;
                    }
                }
                else if (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4] != null)
                {
                    // EdgeEnd2 is empty here; the check below may return one of EdgeEnd3 and
                    // EdgeEnd4 to the list.
                    Vect3 v1 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1].m_projectedEdge;
                    Vect3 v3 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3].m_projectedEdge;
                    Vect3 v4 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4].m_projectedEdge;
                    Vect3 n3 = Vect3.Cross(v1, v3);
                    n3.Normalize();
                    Vect3 n4 = Vect3.Cross(v1, v4);
                    n4.Normalize();
                    // Near-parallel or antiparallel normals mean v1, v3 and v4 are about coplanar.
                    if (System.Math.Abs(Vect3.Dot(n3, n4)) > 0.9999)
                    {
                        double angle13 = Vect3.EnclosingAngle(v1, v3);
                        double angle14 = Vect3.EnclosingAngle(v1, v4);
                        double angle34 = Vect3.EnclosingAngle(v3, v4);

                        // Both side edges must be within the fixed bound of v1, and closer to each
                        // other than the larger of their angles to v1. For example, v3 at 30° and
                        // v4 at 60° from v1 are 30° apart, under 60°, so the closer one, EdgeEnd3,
                        // goes back to the list.
                        if (angle13 < 1.5715821178538234 && angle14 < 1.5715821178538234 && angle34 < System.Math.Max(angle13, angle14))
                        {
                            if (angle13 < angle14)
                            {
                                edges.Add(m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3]);
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3] = null;
                            }
                            else
                            {
                                edges.Add(m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4]);
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4] = null;
                            }

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the given slot, if empty, with the edge having the largest absolute Z component;
        /// ties keep the earliest edge. Unlike the strict helpers it always takes an edge when any
        /// remain.
        /// </summary>
        public void UpdateNumMoreVertical(List<NormalizedEdge> edges, EdgeEndNumberInNode number)
        {
            if (edges.Count > 0 && m_numberedEdges[(int)number] == null)
            {
                double mostVerticalWeight = System.Math.Abs(Vect3.Dot(edges[0].m_normalizedEdge, new Vect3(0, 0, 1)));
                int index = 0;
                for (int i = 1; i < edges.Count; ++i)
                {
                    double weight = System.Math.Abs(Vect3.Dot(edges[i].m_normalizedEdge, new Vect3(0, 0, 1)));
                    if (weight > mostVerticalWeight)
                    {
                        mostVerticalWeight = weight;
                        index = i;
                    }
                }

                NormalizedEdge NE = edges[index];
                m_numberedEdges[(int)number] = NE;
                edges.Remove(NE);
            }
        }

        /// <summary>
        /// Fills EdgeEnd3 with the least vertical remaining edge.
        /// </summary>
        public void UpdateNumFirstMoreHorizontal(List<NormalizedEdge> edges)
        {
            UpdateNumMoreHorizontal(edges, EdgeEndNumberInNode.EdgeEnd3);
        }

        /// <summary>
        /// Fills EdgeEnd4 with the least vertical remaining edge, then may hand back an edge when
        /// the chosen ones fall on one side.
        /// </summary>
        public void UpdateNumSecondMoreHorizontal(List<NormalizedEdge> edges)
        {
            UpdateNumMoreHorizontal(edges, EdgeEndNumberInNode.EdgeEnd4);

            // With all four slots set, EdgeEnd4 is returned if v3 and v4 turn the same way around
            // the direction v1 minus v2.
            if (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4] != null)
            {
                Vect3 v1 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1].m_projectedEdge;
                Vect3 v2 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2].m_projectedEdge;
                Vect3 v3 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3].m_projectedEdge;
                Vect3 v4 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4].m_projectedEdge;
                // Rebinds the local v1 to the direction from the EdgeEnd2 projection to the
                // EdgeEnd1 projection; the slots themselves are not changed.
                v1 -= v2;
                v1.Normalize();
                Vect3 n1 = Vect3.Cross(v3, v1);
                n1.Normalize();
                Vect3 n2 = Vect3.Cross(v4, v1);
                n2.Normalize();
                n1 = n1 - n2;
                // A difference below 1e-4 means the two normalized cross products coincide, so
                // EdgeEnd3 and EdgeEnd4 lie on the same side.
                if (n1.Length < 1e-4)
                {
                    edges.Add(m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4]);
                    m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4] = null;
                    return;
                }
            }
            else if (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3] != null)
            {
                Vect3 v1 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1].m_projectedEdge;
                Vect3 v2 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2].m_projectedEdge;
                Vect3 v3 = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3].m_projectedEdge;
                Vect3 n1 = Vect3.Cross(v3, v1);
                n1.Normalize();
                Vect3 n2 = Vect3.Cross(v3, v2);
                n2.Normalize();
                // Same coplanarity test as in UpdateNumMostOppositeToFirstVertical, here with v3
                // as the reference direction.
                if (System.Math.Abs(Vect3.Dot(n1, n2)) > 0.9999)
                {
                    double angle13 = Vect3.EnclosingAngle(v3, v1);
                    double angle14 = Vect3.EnclosingAngle(v3, v2);
                    double angle34 = Vect3.EnclosingAngle(v1, v2);

                    // Here angle13 and angle14 measure from v3 to the EdgeEnd1 and EdgeEnd2
                    // projections. Whichever of the two is closer to v3 goes back to the list.
                    if (angle13 < 1.5715821178538234 && angle14 < 1.5715821178538234 && angle34 < System.Math.Max(angle13, angle14))
                    {
                        if (angle13 < angle14)
                        {
                            edges.Add(m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1]);
                            m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] = null;
                        }
                        else
                        {
                            edges.Add(m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2]);
                            m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] = null;
                        }

                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Fills the given slot, if empty, with the edge having the smallest absolute Z component,
        /// whether or not it is strictly horizontal; ties keep the earliest.
        /// </summary>
        public void UpdateNumMoreHorizontal(List<NormalizedEdge> edges, EdgeEndNumberInNode number)
        {
            if (edges.Count > 0 && m_numberedEdges[(int)number] == null)
            {
                double mostVerticalWeight = System.Math.Abs(Vect3.Dot(edges[0].m_normalizedEdge, new Vect3(0, 0, 1)));
                int index = 0;
                for (int i = 1; i < edges.Count; ++i)
                {
                    double weight = System.Math.Abs(Vect3.Dot(edges[i].m_normalizedEdge, new Vect3(0, 0, 1)));
                    if (weight < mostVerticalWeight)
                    {
                        mostVerticalWeight = weight;
                        index = i;
                    }
                }

                m_numberedEdges[(int)number] = edges[index];
                edges.Remove(edges[index]);
            }
        }

        /// <summary>
        /// Makes EdgeEnd1 the lower of the first pair, then swaps EdgeEnd3 and EdgeEnd4 when
        /// EdgeEnd3 lies on the negative side of EdgeEnd1 crossed with the vertex normal.
        /// </summary>
        public void OrderNum()
        {
            // Order 1st and 2nd
            if (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] != null)
            {
                // For example, EdgeEnd1 with z = 0.8 and EdgeEnd2 with z = -0.8 are swapped, so
                // the lower edge ends in EdgeEnd1.
                if (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1].m_normalizedEdge.z > m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2].m_normalizedEdge.z)
                {
                    NormalizedEdge tmp = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1];
                    m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2];
                    m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] = tmp;
                }
            }

            // Klugy right-hand check:
            if (m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] != null && m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3] != null)
            {
                Vect3 cross = Vect3.Cross(m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1].m_normalizedEdge, m_vertex.Normal);
                double dot = Vect3.Dot(m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3].m_normalizedEdge, cross);
                // The swap also runs when EdgeEnd4 is empty, which moves EdgeEnd3's edge into
                // EdgeEnd4 and leaves EdgeEnd3 null.
                if (dot < 0)
                {
                    NormalizedEdge tmp = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3];
                    m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3] = m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4];
                    m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4] = tmp;
                }
            }
        }

        /// <summary>
        /// Counterclockwise angle from origin to v, seen around +Z.
        /// </summary>
        protected double angle(Vect3 origin, Vect3 v)
        {
            double a = Utility.EnclosingAngleCounterClockwise(origin, v, new Vect3(0, 0, 1));
            return a;
        }

        /// <summary>
        /// Measured from +X, which gives each projected edge an absolute angular position for
        /// sorting.
        /// </summary>
        protected double angle(Vect3 v)
        {
            return angle(new Vect3(1, 0, 0), v);
        }

        /// <summary>
        /// Orders edges by that angle; equal angles compare as 0.
        /// </summary>
        protected int compare(NormalizedEdge A, NormalizedEdge B)
        {
            double angleA = angle(A.m_projectedEdge);
            double angleB = angle(B.m_projectedEdge);
            return angleA < angleB ? -1 : angleA > angleB ? 1 : 0;
        }

        /// <summary>
        /// List.Sort is not stable, so edges with equal projected angles may end up in any order.
        /// </summary>
        public void Reorder2DProjection(List<NormalizedEdge> edges)
        {
                edges.Sort(compare);
        }

        /// <summary>
        /// Repeatedly rotates the angle-sorted list until a numbered edge is followed by an
        /// unnumbered one. The unnumbered edge goes to the diagonal slot tied to the preceding
        /// edge's slot index, and the scan restarts. For example, with sorted [A, B, C] and A in
        /// slot 0, B is the first unnumbered successor and goes to EdgeEnd8.
        /// </summary>
        public void UpdateDiagonals(List<NormalizedEdge> edges)
        {
            while (true)
            {
                int i = 0;
                int position = -1;
                int old = -1;
                while (true)
                {
                    // Stops after Count + 2 rotations without finding such a pair, which covers
                    // every neighbour pair including the wrap-around one.
                    if (i > edges.Count + 1)
                    {
                        return;
                    }

                    ++i;

                    old = position;
                    // Position is -1 when the head edge is not numbered.
                    position = m_numberedEdges.IndexOf(edges[0]);
                    // The preceding head, in old, was numbered and the current head is not, so the
                    // current head is placed by old's slot.
                    if (old > -1 && position < 0)
                    {
                        break;
                    }

                    // Rotates the head to the end, so the list's order changes but its contents do
                    // not.
                    edges.Add(edges[0]);
                    edges.RemoveAt(0);
                }

                // Each numbered slot index maps to the diagonal slot that follows it. An
                // assignment numbers the edge, which ends the search once no numbered-unnumbered
                // pair is left.
                switch (old)
                {
                    case 0:
                        {
                            if (m_numberedEdges.IndexOf(edges[0]) < 0)
                            {
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd8] = edges[0];
                            }
                            break;
                        }
                    case 1:
                        {
                            if (m_numberedEdges.IndexOf(edges[0]) < 0)
                            {
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd7] = edges[0];
                            }
                            break;
                        }
                    case 2:
                        {
                            if (m_numberedEdges.IndexOf(edges[0]) < 0)
                            {
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd5] = edges[0];
                            }
                            break;
                        }
                    case 3:
                        {
                            if (m_numberedEdges.IndexOf(edges[0]) < 0)
                            {
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd6] = edges[0];
                            }
                            break;
                        }
                    case 4:
                        {
                            if (m_numberedEdges.IndexOf(edges[0]) < 0)
                            {
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd1] = edges[0];
                            }
                            break;
                        }
                    case 5:
                        {
                            if (m_numberedEdges.IndexOf(edges[0]) < 0)
                            {
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd2] = edges[0];
                            }
                            break;
                        }
                    case 6:
                        {
                            if (m_numberedEdges.IndexOf(edges[0]) < 0)
                            {
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3] = edges[0];
                            }
                            break;
                        }
                    case 7:
                        {
                            if (m_numberedEdges.IndexOf(edges[0]) < 0)
                            {
                                m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4] = edges[0];
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Gives the remaining edges, in list order, to the slots from EdgeEnd5's index up to the
        /// last slot, overwriting those slots. Edges that do not fit stay in the list.
        /// </summary>
        public void SetOthersAsDiagonal(List<NormalizedEdge> edges)
        {
            for (int i = (int)EdgeEndNumberInNode.EdgeEnd5; edges.Count > 0 && i < 8; ++i)
            {
                m_numberedEdges[i] = edges[0];
                edges.Remove(edges[0]);
            }
        }

        /// <summary>
        /// Puts any edges still in the list into the empty slots, lowest index first; edges beyond
        /// the free slots stay unnumbered.
        /// </summary>
        public void FillRemainingEdges(List<NormalizedEdge> edges)
        {
            for (int i = 0; edges.Count > 0 && i < 8; ++i)
            {
                if (m_numberedEdges[i] == null)
                {
                    m_numberedEdges[i] = edges[0];
                    edges.Remove(edges[0]);
                }
            }
        }

        /// <summary>
        /// Needs a non-empty list that is already sorted by projected angle. The widest-angle pair
        /// of neighbours goes to EdgeEnd3 and EdgeEnd4, and both edges leave the list.
        /// </summary>
        public void Set_3_4_BiggerAngle(List<NormalizedEdge> normalizedEdges)
        {
            // Find bigger angle between two edges and set lines 3 and 4 accordingly, managing wrap around
            NormalizedEdge E1 = normalizedEdges[normalizedEdges.Count - 1];
            NormalizedEdge E2 = normalizedEdges[0];
            // Starts from the wrap-around pair of last and first. Because the comparison below is
            // strict, ties keep the earliest widest pair, with the wrap-around pair first of all.
            double biggerAngle = Vect3.EnclosingAngle(E1.m_normalizedEdge, E2.m_normalizedEdge);
            for (int i = 1; i < normalizedEdges.Count; ++i)
            {
                double angle = Vect3.EnclosingAngle(normalizedEdges[i - 1].m_normalizedEdge, normalizedEdges[i].m_normalizedEdge);
                // Angles here are between 3D directions, although the list order comes from the
                // projection.
                if (angle > biggerAngle)
                {
                    biggerAngle = angle;
                    E1 = normalizedEdges[i - 1];
                    E2 = normalizedEdges[i];
                }
            }

            // E1 is the earlier edge of the pair in sorted order, except for the wrap-around pair,
            // where E1 is the last edge.
            m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd3] = E1;
            normalizedEdges.Remove(E1);
            m_numberedEdges[(int)EdgeEndNumberInNode.EdgeEnd4] = E2;
            normalizedEdges.Remove(E2);
        }

        /// <summary>
        /// Largest absolute Z component among the edges, or 0 for an empty list.
        /// </summary>
        private double getMostVerticalEdgeWeight(List<NormalizedEdge> edges)
        {
            double max = 0.0;
            foreach (NormalizedEdge current in edges)
            {
                double curW = System.Math.Abs(Vect3.Dot(current.m_normalizedEdge, new Vect3(0, 0, 1)));
                if (curW > max)
                {
                    max = curW;
                }
            }
            return max;
        }
    }
}
