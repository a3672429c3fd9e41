/*
 * Builds a graph of covering faces, linked wherever their contours share wireframe edges, and
 * numbers vertices into rows and columns across it. GetCoveringFaceGrid creates the nodes and
 * edges and records the shared vertices. NumberElements buckets one face's vertices into Lines by
 * projected y and Columns by projected x. The merge methods walk the graph depth first from a
 * start node: each newly reached node aligns its Lines or Columns with its parent's grouped list
 * through the shared vertices, and all reached nodes end up holding that one list. Only
 * NumberElements fills Lines and Columns, so it must run first on every node reached.
 */
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Framework3D.Geometry.Numbering
{
    public class HydroWireframeCoveringFaceGridNode
    {
        public HydroWireframeCoveringFace CoveringFace { get; private set; } = null;
        /// <summary>
        /// Edges to adjacent nodes; each edge object is listed in the Neighbors of both its
        /// endpoints.
        /// </summary>
        public List<HydroWireframeCoveringFaceGridEdge> Neighbors { get; private set; } = new List<HydroWireframeCoveringFaceGridEdge>();
        /// <summary>
        /// Groups of this face's vertices whose projected y lies within 0.01 of the group's first
        /// vertex, in ascending y.
        /// </summary>
        public List<List<WireframeVertex>> Lines { get; private set; } = new List<List<WireframeVertex>>();
        /// <summary>
        /// Stays null until a horizontal merge reaches this node, so null marks a node not yet
        /// visited; afterwards it is the same list object as the start node's.
        /// </summary>
        public List<List<WireframeVertex>> GroupedLines { get; private set; } = null;
        public List<List<WireframeVertex>> Columns { get; private set; } = new List<List<WireframeVertex>>();
        /// <summary>
        /// Same role as GroupedLines, for the vertical merge over Columns.
        /// </summary>
        public List<List<WireframeVertex>> GroupedColumns { get; private set; } = null;

        private HydroWireframeCoveringFaceGridNode(HydroWireframeCoveringFace coveringFace)
        {
            this.CoveringFace = coveringFace;
        }

        /// <summary>
        /// Covering faces whose first face belongs to a HydroWireframeSash get no node in the first
        /// pass, and every covering face needs at least one face, since First throws on an empty
        /// sequence.
        /// </summary>
        public static HydroWireframeCoveringFaceGrid GetCoveringFaceGrid(HydroWireframeModel wireframe)
        {
            HydroWireframeCoveringFaceGrid coveringFaceGrid = new HydroWireframeCoveringFaceGrid();
            Dictionary<HydroWireframeCoveringFace, HydroWireframeCoveringFaceGridNode> coveringFaceGridNodes = new Dictionary<HydroWireframeCoveringFace, HydroWireframeCoveringFaceGridNode>();
            List<HydroWireframeCoveringFace> coveringFaces = wireframe.CoveringFaces.Where(cf => !(cf.Faces.First().Group is HydroWireframeSash)).ToList();
            foreach (HydroWireframeCoveringFace coveringFace in coveringFaces)
            {
                HydroWireframeCoveringFaceGridNode coveringFaceGridNode = new HydroWireframeCoveringFaceGridNode(coveringFace);
                coveringFaceGridNodes[coveringFace] = coveringFaceGridNode;
                coveringFaceGrid.Nodes.Add(coveringFaceGridNode);
            }
            // Second pass: for each contour edge that has an adjacent covering face in Item2, the
            // two nodes are linked; pairs whose Item2 is null are skipped.
            foreach (HydroWireframeCoveringFace coveringFace in coveringFaces)
            {
                HydroWireframeCoveringFaceGridNode coveringFaceGridNode = coveringFaceGridNodes[coveringFace];
                List<List<Tuple<HydroWireframeEdge, HydroWireframeCoveringFace>>> coveringFaceContours = coveringFace.GetContours();

                foreach (var contour in coveringFaceContours)
                {
                    foreach (var pair in contour)
                    {
                        if (pair.Item2 != null)
                        {
                            HydroWireframeCoveringFaceGridNode linkedcoveringFaceGridNode;
                            // An adjacent face missing from the map, such as a filtered sash face,
                            // gets a node here, but its own contours are not read because it is
                            // not in coveringFaces.
                            if (!coveringFaceGridNodes.ContainsKey(pair.Item2))
                            {
                                linkedcoveringFaceGridNode = new HydroWireframeCoveringFaceGridNode(pair.Item2);
                                coveringFaceGrid.Nodes.Add(linkedcoveringFaceGridNode);
                                coveringFaceGridNodes[pair.Item2] = linkedcoveringFaceGridNode;
                            }
                            else
                                linkedcoveringFaceGridNode = coveringFaceGridNodes[pair.Item2];

                            //direction not important, seems to be ok in traces

                            HydroWireframeCoveringFaceGridEdge coveringFaceGridEdge = coveringFaceGridNode.Neighbors.Find(e => (e.FirstNode == linkedcoveringFaceGridNode && e.SecondNode == coveringFaceGridNode) || (e.FirstNode == coveringFaceGridNode && e.SecondNode == linkedcoveringFaceGridNode));
                            // The search above matches either direction, so each pair of faces
                            // gets a single edge whichever contour is read first; a new edge is
                            // added to the grid and to both nodes' Neighbors.
                            if (coveringFaceGridEdge == null)
                            {
                                coveringFaceGridEdge = new HydroWireframeCoveringFaceGridEdge(coveringFaceGridNode, linkedcoveringFaceGridNode);
                                coveringFaceGrid.Edges.Add(coveringFaceGridEdge);
                                coveringFaceGridNode.Neighbors.Add(coveringFaceGridEdge);
                                linkedcoveringFaceGridNode.Neighbors.Add(coveringFaceGridEdge);
                            }
                            // Both ends of the shared wireframe edge are appended with no
                            // duplicate check, so a vertex can appear more than once. This happens
                            // when it is shared by consecutive contour edges or seen again from
                            // the neighbour's contour; later code only tests membership.
                            coveringFaceGridEdge.Vertices.Add(pair.Item1.StartVertex);
                            coveringFaceGridEdge.Vertices.Add(pair.Item1.EndVertex);
                        }
                    }
                }
            }
            return coveringFaceGrid;
        }

        /// <summary>
        /// Fills Lines and Columns by appending to them, without clearing them first.
        /// </summary>
        internal void NumberElements()
        {
            // The inverse of the face's Transform2Dto3D is applied to each vertex, and the x and y
            // of the result are the sort keys below.
            Welnevan.Math.LinearAlgebra.Matrix4x4 transformMatrix = CoveringFace.Transform2Dto3D.Inverse;
            Dictionary<WireframeVertex, Welnevan.Math.LinearAlgebra.Vect3> projectedvertices = new Dictionary<WireframeVertex, Welnevan.Math.LinearAlgebra.Vect3>();
            foreach (WireframeVertex vertex in CoveringFace.Vertices)
            {
                projectedvertices[vertex] = transformMatrix.AffineTransform(vertex.Coords);
            }
            SortedList<double, WireframeVertex> sortedVertices = new SortedList<double, WireframeVertex>(new DuplicateKeyComparer<double>());
            foreach (KeyValuePair<WireframeVertex, Welnevan.Math.LinearAlgebra.Vect3> pair in projectedvertices)
                sortedVertices.Add(pair.Value.y, pair.Key);
            double previousvalue = double.MinValue;
            List<WireframeVertex> currentcolumn = null;
            foreach (KeyValuePair<double, WireframeVertex> pair in sortedVertices)
            {
                // A new line opens when a key exceeds the first key of the current line by more
                // than 0.01, not the previous vertex's key: y values 0, 0.005, 0.009, 0.02 give
                // [0, 0.005, 0.009] and [0.02]. Starting from double.MinValue makes the first
                // vertex always open a line, so currentcolumn is set before Add.
                if ((pair.Key-previousvalue) > 0.01)
                {
                    currentcolumn = new List<WireframeVertex>();
                    Lines.Add(currentcolumn);
                    previousvalue = pair.Key;
                    
                }
                currentcolumn.Add(pair.Value);
            }

            // The same sorted list is reused, now keyed by projected x, to build Columns with the
            // same 0.01 rule.
            sortedVertices.Clear();
            foreach (KeyValuePair<WireframeVertex, Welnevan.Math.LinearAlgebra.Vect3> pair in projectedvertices)
                sortedVertices.Add(pair.Value.x, pair.Key);

             previousvalue = double.MinValue;
            currentcolumn = null;
            foreach (KeyValuePair<double, WireframeVertex> pair in sortedVertices)
            {
                if ((pair.Key - previousvalue) > 0.01)
                {
                    currentcolumn = new List<WireframeVertex>();
                    Columns.Add(currentcolumn);
                    previousvalue = pair.Key;

                }
                currentcolumn.Add(pair.Value);
            }
        }

        internal void HorizontalMergeNumbering()
        {
            // The outer list is new but holds the same inner lists as Lines, so vertices merged
            // into a group later are added to this node's own Lines entries too.
            GroupedLines = new List<List<WireframeVertex>>(Lines);
            HorizontalNeighborMergeNumbering();
        }

        /// <summary>
        /// Visits neighbours across Vertical edges first, then across Horizontal ones. A neighbour
        /// whose GroupedLines is still null is merged into this node's grouped list and then
        /// continues the walk from itself, so the traversal is depth first and each node is merged
        /// once.
        /// </summary>
        internal void HorizontalNeighborMergeNumbering()
        {
            foreach (HydroWireframeCoveringFaceGridEdge edge in Neighbors)
            {
                if (edge.Orientation == EdgeOrientation.Vertical)
                {
                    HydroWireframeCoveringFaceGridNode otherNode = edge.FirstNode != this ? edge.FirstNode : edge.SecondNode;
                    if (otherNode.GroupedLines == null)
                    {
                        otherNode.RecursiveHorizontalMergeNumbering(this, edge);
                        otherNode.HorizontalNeighborMergeNumbering();
                    }
                }
            }
            foreach (HydroWireframeCoveringFaceGridEdge edge in Neighbors)
            {
                if (edge.Orientation == EdgeOrientation.Horizontal)
                {
                    HydroWireframeCoveringFaceGridNode otherNode = edge.FirstNode != this ? edge.FirstNode : edge.SecondNode;
                    if (otherNode.GroupedLines == null)
                    {
                        otherNode.RecursiveHorizontalMergeNumbering(this, edge);
                        otherNode.HorizontalNeighborMergeNumbering();
                    }
                }
            }
        }

        /// <summary>
        /// Aligns this node's Lines with parent.GroupedLines using the vertices on the shared edge.
        /// Lines before the first one touching the edge are inserted before the first parent group
        /// touching it, and that line's vertices are added to the group. Each later parent group
        /// touching the edge is paired with this node's next touching line in the same way, with
        /// non-touching lines inserted before it. Lines left over are appended as copies. Example:
        /// parent [A, B, C], Lines [p, q, r], edge vertices in B and q only, gives [A, p, B+q, C,
        /// r].
        /// </summary>
        internal void RecursiveHorizontalMergeNumbering(HydroWireframeCoveringFaceGridNode parent, HydroWireframeCoveringFaceGridEdge edge)
        {
            int i = 0, j = 0;
            List<WireframeVertex> group = parent.GroupedLines[j];
            WireframeVertex vertex = edge.Vertices.FirstOrDefault(e => group.Contains(e));
            // Requires some parent group, and below some line of this node, to hold an edge
            // vertex; otherwise indexing runs past the end of the list and throws.
            while (vertex == null)
            {
                j++;
                group = parent.GroupedLines[j];
                vertex = edge.Vertices.FirstOrDefault(e => group.Contains(e));
            }

            List<WireframeVertex> currentLines = Lines[i];
            vertex = edge.Vertices.FirstOrDefault(e => currentLines.Contains(e));
            while (vertex == null)
            {
                // Inserting shifts the matched group one place right, so j advances with it; the
                // inserted list is this node's own Lines entry, not a copy.
                parent.GroupedLines.Insert(j, currentLines);
                j++;
                i++;
                currentLines = Lines[i];
                vertex = edge.Vertices.FirstOrDefault(e => currentLines.Contains(e));
            }
            foreach (WireframeVertex vert in Lines[i])
            {
                if (!group.Contains(vert))
                {
                    group.Add(vert);
                }
            }

            j++;

            for (; j < parent.GroupedLines.Count; j++)
            {
                group = parent.GroupedLines[j];
                vertex = edge.Vertices.FirstOrDefault(e => group.Contains(e));
                // Skips ahead to the next parent group touching the edge, stopping at the last
                // group; if none is found the remaining groups are left untouched.
                while (vertex == null && j + 1 < parent.GroupedLines.Count)
                {
                    j++;
                    group = parent.GroupedLines[j];
                    vertex = edge.Vertices.FirstOrDefault(e => group.Contains(e));
                }
                // Finds this node's next line touching the edge and inserts the lines skipped on
                // the way, tmp to i - 1, before the matched group.
                if (vertex != null)
                {
                    i++;
                    int tmp = i;
                    currentLines = Lines[i];
                    vertex = edge.Vertices.FirstOrDefault(e => currentLines.Contains(e));
                    while (vertex == null)
                    {
                        i++;
                        currentLines = Lines[i];
                        vertex = edge.Vertices.FirstOrDefault(e => currentLines.Contains(e));
                    }
                    while (tmp < i)
                    {
                        parent.GroupedLines.Insert(j, Lines[tmp]);
                        tmp++;
                        j++;
                    }
                    foreach (WireframeVertex vert in Lines[i])
                    {
                        if (!group.Contains(vert))
                        {
                            group.Add(vert);
                        }
                    }
                }
            }
            // i still points at the last merged line, so it is stepped past before the rest are
            // appended.
            i++;
            for (; i < Lines.Count; i++)
            {
                parent.GroupedLines.Add(new List<WireframeVertex>(Lines[i]));
            }
            // Shares the parent's list object, so every node reached in one merge holds the same
            // GroupedLines.
            this.GroupedLines = parent.GroupedLines;
        }

        internal void VerticalMergeNumbering()
        {
            // Mirrors HorizontalMergeNumbering for Columns; the inner lists are shared in the same
            // way.
            GroupedColumns = new List<List<WireframeVertex>>(Columns);
            VerticalNeighborMergeNumbering();
        }

        /// <summary>
        /// Mirrors the horizontal walk over GroupedColumns, but visits neighbours across Horizontal
        /// edges before those across Vertical ones.
        /// </summary>
        internal void VerticalNeighborMergeNumbering()
        {
            foreach (HydroWireframeCoveringFaceGridEdge edge in Neighbors)
            {
                if (edge.Orientation == EdgeOrientation.Horizontal)
                {
                    HydroWireframeCoveringFaceGridNode otherNode = edge.FirstNode == this ? edge.SecondNode : edge.FirstNode;
                    if (otherNode.GroupedColumns == null)
                    {
                        otherNode.RecursiveVerticalNeighborMergeNumbering(this, edge);
                        otherNode.VerticalNeighborMergeNumbering();
                    }
                }
            }
            foreach (HydroWireframeCoveringFaceGridEdge edge in Neighbors)
            {
                if (edge.Orientation == EdgeOrientation.Vertical)
                {
                    HydroWireframeCoveringFaceGridNode otherNode = edge.FirstNode == this ? edge.SecondNode : edge.FirstNode;
                    if (otherNode.GroupedColumns == null)
                    {
                        otherNode.RecursiveVerticalNeighborMergeNumbering(this, edge);
                        otherNode.VerticalNeighborMergeNumbering();
                    }
                }
            }
        }

        /// <summary>
        /// Same alignment as RecursiveHorizontalMergeNumbering, applied to Columns and
        /// parent.GroupedColumns. It has the same requirement that the shared edge touch at least
        /// one group on each side.
        /// </summary>
        internal void RecursiveVerticalNeighborMergeNumbering(HydroWireframeCoveringFaceGridNode parent, HydroWireframeCoveringFaceGridEdge edge)
        {
            int i = 0, j = 0;
            List<WireframeVertex> group = parent.GroupedColumns[j];
            WireframeVertex vertex = edge.Vertices.FirstOrDefault(e => group.Contains(e));
            while (vertex == null)
            {
                j++;
                group = parent.GroupedColumns[j];
                vertex = edge.Vertices.FirstOrDefault(e => group.Contains(e));
            }

            List<WireframeVertex> currentLines = Columns[i];
            vertex = edge.Vertices.FirstOrDefault(e => currentLines.Contains(e));
            while (vertex == null)
            {
                parent.GroupedColumns.Insert(j, currentLines);
                j++;
                i++;
                currentLines = Columns[i];
                vertex = edge.Vertices.FirstOrDefault(e => currentLines.Contains(e));
            }
            foreach (WireframeVertex vert in Columns[i])
            {
                if (!group.Contains(vert))
                {
                    group.Add(vert);
                }
            }

            j++;

            for (; j < parent.GroupedColumns.Count; j++)
            {
                group = parent.GroupedColumns[j];
                vertex = edge.Vertices.FirstOrDefault(e => group.Contains(e));
                while(vertex == null && j+1 < parent.GroupedColumns.Count)
                {
                    j++;
                    group = parent.GroupedColumns[j];
                    vertex = edge.Vertices.FirstOrDefault(e => group.Contains(e));
                }
                if (vertex != null)
                {
                    i++;
                    int tmp = i;
                    currentLines = Columns[i];
                    vertex = edge.Vertices.FirstOrDefault(e => currentLines.Contains(e));
                    while (vertex == null)
                    {
                        i++;
                        currentLines = Columns[i];
                        vertex = edge.Vertices.FirstOrDefault(e => currentLines.Contains(e));
                    }
                    while (tmp < i)
                    {
                        parent.GroupedColumns.Insert(j, Columns[tmp]);
                        tmp++;
                        j++;
                    }
                    foreach (WireframeVertex vert in Columns[i])
                    {
                        if (!group.Contains(vert))
                        {
                            group.Add(vert);
                        }
                    }
                }
            }
            i++;
            for (; i < Columns.Count; i++)
            {
                parent.GroupedColumns.Add(new List<WireframeVertex>(Columns[i]));
            }
            // Shares the parent's list object, as in the horizontal version.
            this.GroupedColumns = parent.GroupedColumns;
        }

    }
}
