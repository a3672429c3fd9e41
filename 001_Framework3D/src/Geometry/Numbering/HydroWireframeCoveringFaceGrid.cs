/*
 * Holds grid nodes and edges and turns each node's grouped lines and columns into a [column, line]
 * index pair per vertex. MergeNumbering has every node whose groups are still null build its
 * horizontal groups, and then its vertical ones. GetIndexedObjects reads those groups, so it needs
 * them to be non-null. It clears each group after reading it, so a second call finds the groups
 * empty. Vertices that no group covers are given column 1 and fresh line numbers. The NumFH and
 * NumFV counts are added as variables.
 */
namespace Framework3D.Geometry.Numbering
{
    using System.Linq;
    using System.Collections.Generic;
    using Kernel.dotnet.Framework;

    public class HydroWireframeCoveringFaceGrid
    {

        #region properties

        public List<HydroWireframeCoveringFaceGridNode> Nodes { get; private set; } = new List<HydroWireframeCoveringFaceGridNode>();
        public List<HydroWireframeCoveringFaceGridEdge> Edges { get; private set; } = new List<HydroWireframeCoveringFaceGridEdge>();

        #endregion

        #region methods

        internal void MergeNumbering()
        {
            {
                // HORIZONTAL
                var scanNodes = new List<HydroWireframeCoveringFaceGridNode>(Nodes);

                foreach (var node in scanNodes)
                {
                    // Nodes that already have grouped lines are skipped, so repeating the call
                    // does not regroup them.
                    if (node.GroupedLines == null)
                    {
                        node.HorizontalMergeNumbering();
                    }
                }
            }

            {
                // VERTICAL
                var scanNodes = new List<HydroWireframeCoveringFaceGridNode>(Nodes);

                foreach (var node in scanNodes)
                {
                    if (node.GroupedColumns == null)
                    {
                        node.VerticalMergeNumbering();
                    }
                }
            }
        }

        public virtual IIndexedWireframeObjects GetIndexedObjects(HydroWireframeModel wireframe)
        {
            var indexedObjects = new IndexedWireframeObjects();

            var horNumbers = new Dictionary<IHydroWireframeVertex, int>();
            var verNumbers = new Dictionary<IHydroWireframeVertex, int>();

            // horCounter counts the vertices that get a line number and goes on to supply line
            // numbers for leftover vertices. lineCounter tracks the highest line number used in
            // any node.
            int horCounter = 1;
            int verCounter = 1, lineCounter = 1;

            foreach (var node in this.Nodes)
            {
                // Line numbers restart at 1 in each node, so lines in different nodes can share a
                // number.
                int lcCounter = 1;

                foreach (var line in node.GroupedLines)
                {
                    if (line.Count > 0)
                    {
                        // For a node with three non-empty lines, lcCounter takes the values 1, 2
                        // and 3, so lineCounter ends at 3.
                        lineCounter = System.Math.Max(lcCounter, lineCounter);

                        foreach (HydroWireframeVertex vert in line)
                        {
                            // The first line that holds a vertex decides its number, and later
                            // lines are ignored for it.
                            if (!horNumbers.Keys.Contains(vert))
                            {
                                horNumbers[vert] = lcCounter;
                                horCounter++;
                            }
                        }

                        // Clearing the group here is why the groups must be rebuilt before the
                        // next call.
                        line.Clear();
                        lcCounter++;
                    }
                }

                // Column numbers run on across all nodes, rising once for each non-empty column.
                foreach (var column in node.GroupedColumns)
                {
                    if (column.Count > 0)
                    {
                        foreach (HydroWireframeVertex vert in column)
                        {
                            if (!verNumbers.Keys.Contains(vert))
                            {
                                verNumbers[vert] = verCounter;
                            }
                        }

                        column.Clear();
                        verCounter++;
                    }
                }
            }
            // Only vertices that have both a column and a line number are recorded, stored as
            // [column, line].
            foreach (var kvPair in horNumbers)
            {
                if (verNumbers.ContainsKey(kvPair.Key))
                {
                    indexedObjects.IndexedVertices[kvPair.Key] = new int[] { verNumbers[kvPair.Key], kvPair.Value };
                }
            }

            // Remaining vertices of each sub-group get column 1 and a line number that continues
            // from horCounter. With 4 vertices already numbered, horCounter is 5, so the first
            // leftover vertex gets [1, 5].
            foreach (var layer in wireframe.RootGroup.SubGroups)
            {
                foreach (HydroWireframeVertex vert in layer.Verts)
                {
                    if (!indexedObjects.IndexedVertices.Keys.Contains(vert))
                    {
                        indexedObjects.IndexedVertices[vert] = new int[] { 1, horCounter++ };
                    }
                }
            }

            // verCounter ends one above the number of columns, so 3 columns give NumFH = 4 - 2 =
            // 2. With no nodes at all, NumFH is -1 and NumFV is 0.
            indexedObjects.Variables.Add(new System.Tuple<string, int>("NumFH", verCounter - 2));
            indexedObjects.Variables.Add(new System.Tuple<string, int>("NumFV", lineCounter - 1));

            return indexedObjects;
        }

        #endregion
    }
}
