/*
 * Exports the curtain grid of a selected Revit curtain wall or curtain system as a construction
 * layout made of nodes, edges, a boundary polyline and a placement, and writes it to an XML file.
 * ExportConstructionLayout gets the selection, converts the grid through ConvertCurtainGrid inside
 * a transaction that it always rolls back, then writes the project file and stores the element's
 * unique id in the current user's registry. ConvertCurtainGrid collects grid-line segments and
 * cell-loop curves into an EdgeHash, which names each node "column,row" by its position in the
 * grid, working in the curtain plane's UV coordinates. EdgeHash and the node loop in
 * ConvertCurtainGrid share one Coordinate2DHash, so a coordinate's index in that hash is also its
 * node index in both. Lengths leave Revit in feet and are written in millimetres.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;

// Revit API
using Autodesk.Revit.DB;

using LANRORIX.RevitTools;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using System.Runtime.Serialization.Json;

using RennoTix;

using System.Windows.Forms;

namespace QuateRex
{
    /// <summary>
    /// Instance methods keep no state between calls; apart from the nested EdgeHash, the only
    /// member data is the feet-to-millimetre constant.
    /// </summary>
    class ExportUtils
    {
        /// <summary>
        /// Collects the unique nodes and edges of one curtain grid. Each node index comes from the
        /// shared coordinate hash, and m_mapPointToColumnRow gives that node the column and row
        /// that become its name. Edges are keyed by their unordered pair of node indexes, so adding
        /// the same segment again, in either direction, returns the index of the existing edge
        /// instead of making a new one.
        /// </summary>
        public class EdgeHash
        {
            /// <summary>
            /// Grid position of one node; -1 in either field means that index is not known yet.
            /// </summary>
            public class ColumnRow
            {
                public int column;
                public int row;

                /// <summary>
                /// Both indexes start unknown; the edge-adding methods create an edge only once all
                /// four indexes of its two end nodes differ from -1.
                /// </summary>
                public ColumnRow()
                {
                    column = -1;
                    row = -1;
                }

                /// <summary>
                /// Gives the node name, for example column 3 and row 2 give "3,2", and a node whose
                /// column is still unknown gives "-1,2".
                /// </summary>
                public override string ToString()
                {
                    return string.Format("{0},{1}", column, row);
                }
            };

            /// <summary>
            /// maxColumn and maxRow are the far boundary indexes used by AddEdge(Curve);
            /// ConvertCurtainGrid passes the V line count plus 2 and the U line count plus 2, so a
            /// grid with 3 V lines has maxColumn 5.
            /// </summary>
            public EdgeHash(Coordinate2DHash nodesHash, LANRORIX.RevitTools.Plane curtainPlane,
                    int maxColumn, int maxRow)
            {
                m_nodesHash = nodesHash;
                m_curtainPlane = curtainPlane;

                m_maxRow = maxRow;
                m_maxColumn = maxColumn;
            }

            /// <summary>
            /// A point already in the coordinate hash gets its existing index back; only the first
            /// call for a point sets its column and row, and later calls leave them as they are.
            /// AddEdges uses this to fix the four corners of a grid that has no grid lines.
            /// </summary>
            public int AddNode(XYZ coordinate, int columnIndex, int rowIndex)
            {
                int nodeIndex = m_nodesHash.AddCoordinate(coordinate);
                ColumnRow data = null;
                if (!m_mapPointToColumnRow.TryGetValue(nodeIndex, out data))
                {
                    // new entry, so set the data fields
                    data = new ColumnRow();
                    m_mapPointToColumnRow.Add(nodeIndex, data);
                    data.column = columnIndex;
                    data.row = rowIndex;
                }
                return nodeIndex;
            }

            /// <summary>
            /// Registers a point without giving it a grid position; a new node keeps -1 for both
            /// indexes until an edge method fills them.
            /// </summary>
            public int AddNode(XYZ coordinate)
            {
                int nodeIndex = m_nodesHash.AddCoordinate(coordinate);
                ColumnRow data = null;
                if (!m_mapPointToColumnRow.TryGetValue(nodeIndex, out data))
                {
                    // new entry, so set the data fields
                    data = new ColumnRow();
                    m_mapPointToColumnRow.Add(nodeIndex, data);
                }
                return nodeIndex;
            }

            /// <summary>
            /// Unlike AddNode, this sets the column on every call, even for an existing node,
            /// overwriting any column set before, and leaves the row untouched. It serves segments
            /// along a U grid line, where the segment's position along the line is a column index.
            /// </summary>
            public int AddNodeFromRow(XYZ coordinate, int index)
            {
                int nodeIndex = m_nodesHash.AddCoordinate(coordinate);
                ColumnRow data = null;
                if (!m_mapPointToColumnRow.TryGetValue(nodeIndex, out data))
                {
                    // new entry, so create the data object
                    data = new ColumnRow();
                    m_mapPointToColumnRow.Add(nodeIndex, data);
                }
                data.column = index;
                return nodeIndex;
            }

            /// <summary>
            /// Counterpart of AddNodeFromRow for segments along a V grid line: sets the row on
            /// every call and leaves the column untouched.
            /// </summary>
            public int AddNodeFromColumn(XYZ coordinate, int index)
            {
                int nodeIndex = m_nodesHash.AddCoordinate(coordinate);
                ColumnRow data = null;
                if (!m_mapPointToColumnRow.TryGetValue(nodeIndex, out data))
                {
                    // new entry, so create the data object
                    data = new ColumnRow();
                    m_mapPointToColumnRow.Add(nodeIndex, data);
                }
                data.row = index;
                return nodeIndex;
            }

            /// <summary>
            /// Uses the dictionary indexer, so an index that never went through one of the AddNode
            /// methods throws KeyNotFoundException; ConvertCurtainGrid calls this for each index of
            /// the shared coordinate hash.
            /// </summary>
            public string NodeName(int pointIndex)
            {
                return m_mapPointToColumnRow[pointIndex].ToString();
            }


            /// <summary>
            /// Adds one segment of a grid line, where segmentIndex is its 1-based position along
            /// that line: the start node gets index segmentIndex and the end node segmentIndex + 1,
            /// so the third segment of a U line runs from column 3 to column 4. The other index is
            /// copied from whichever end already has it. If any index stays unknown, nothing is
            /// recorded and -1 is returned; unlike AddEdge(Curve), the curve is not queued for a
            /// retry.
            /// </summary>
            public int AddEdge(bool rowSegment, Autodesk.Revit.DB.Curve curve, int segmentIndex)
            {
                int edgeIndex = -1;

                XYZ startPoint = curve.get_EndPoint(0);
                XYZ endPoint = curve.get_EndPoint(1);

                // For arcs and other curve types only a message is shown; processing goes on with
                // the curve's two end points as if it were straight.
                if (typeof(Autodesk.Revit.DB.Line).IsInstanceOfType(curve))
                {
                }
                else if (typeof(Autodesk.Revit.DB.Arc).IsInstanceOfType(curve))
                {
                    MessageBox.Show("Arc Edges not supported yet!");
                }
                else
                {
                    MessageBox.Show("Edges type is not supported!");
                }

                // Nodes are keyed by the end points in the curtain plane's UV coordinates, so
                // segments of different lines that meet at a point share one node through the
                // coordinate hash.
                XYZ startUV = m_curtainPlane.GetUV(curve.get_EndPoint(0));
                XYZ endUV = m_curtainPlane.GetUV(curve.get_EndPoint(1));

                int startNodeIndex = -1;
                int endNodeIndex = -1;
                ColumnRow startData;
                ColumnRow endData;

                if (rowSegment)
                {
                    startNodeIndex = this.AddNodeFromRow(startUV, segmentIndex);
                    endNodeIndex = this.AddNodeFromRow(endUV, segmentIndex + 1);
                    startData = m_mapPointToColumnRow[startNodeIndex];
                    endData = m_mapPointToColumnRow[endNodeIndex];
                    // Both ends of a U-line segment lie on the same line and therefore share a
                    // row, so a row known at one end is copied to the other; for example start row
                    // 2 and end row -1 give end row 2. When both or neither are known, nothing
                    // changes.
                    if (startData.row != -1 && endData.row == -1)
                    {
                        endData.row = startData.row;
                    }
                    else if (endData.row != -1 && (startData.row == -1))
                    {
                        startData.row = endData.row;
                    }
                }
                else
                {
                    startNodeIndex = this.AddNodeFromColumn(startUV, segmentIndex);
                    endNodeIndex = this.AddNodeFromColumn(endUV, segmentIndex + 1);
                    startData = m_mapPointToColumnRow[startNodeIndex];
                    endData = m_mapPointToColumnRow[endNodeIndex];
                    // Same rule for V-line segments, which share a column: a column known at one
                    // end is copied to the other.
                    if (startData.column != -1 && endData.column == -1)
                    {
                        endData.column = startData.column;
                    }
                    else if (endData.column != -1 && startData.column == -1)
                    {
                        startData.column = endData.column;
                    }
                }

                // An edge is created only when both end nodes have a full position; otherwise
                // edgeIndex stays -1.
                if (startData.column != -1 && startData.row != -1 &&
                    endData.column != -1 && endData.row != -1)
                {
                    // The key ignores direction, so the same segment met again from the other end
                    // finds the existing edge.
                    string startEndKey = EdgeKey(startNodeIndex, endNodeIndex);
                    if (!m_edgeHash.TryGetValue(startEndKey, out edgeIndex))
                    {
                        RennoTix.DRAVATROEdge newEdge = new RennoTix.DRAVATROEdge();
                        edgeIndex = m_edges.Count;
                        m_edges.Add(newEdge);
                        newEdge.StartNodeId = NodeName(startNodeIndex);
                        newEdge.EndNodeId = NodeName(endNodeIndex);
                        // The edge takes its name from the start node's position, for example a
                        // row segment starting at column 3, row 2 becomes "B3,2".
                        newEdge.LocalId = EdgeName(rowSegment, startData.column, startData.row);
                        m_edgeHash.Add(startEndKey, edgeIndex);
                    }
                }

                return edgeIndex;
            }

            /// <summary>
            /// Adds a cell-loop curve, whose ends carry no position of their own. A missing row or
            /// column is filled only when the other end sits on the first index (1) or the last
            /// (m_maxRow or m_maxColumn), so only edges along the outer rows and columns can be
            /// completed here; for example start row 1 with end row -1 gives end row 1. A curve
            /// left with any unknown index is queued in m_unfinishedCurves for FinishEdges and -1
            /// is returned.
            /// </summary>
            public int AddEdge(Autodesk.Revit.DB.Curve curve)
            {
                int edgeIndex = -1;

                if (typeof(Autodesk.Revit.DB.Line).IsInstanceOfType(curve))
                {
                }
                else if (typeof(Autodesk.Revit.DB.Arc).IsInstanceOfType(curve))
                {
                    MessageBox.Show("Arc Edges not supported yet!");
                }
                else
                {
                    MessageBox.Show("Edges type is not supported!");
                }

                XYZ startPoint = curve.get_EndPoint(0);
                XYZ endPoint = curve.get_EndPoint(1);

                XYZ startUV = m_curtainPlane.GetUV(curve.get_EndPoint(0));
                int startNodeIndex = AddNode(startUV);
                ColumnRow start = m_mapPointToColumnRow[startNodeIndex];

                XYZ endUV = m_curtainPlane.GetUV(curve.get_EndPoint(1));
                int endNodeIndex = AddNode(endUV);
                ColumnRow end = m_mapPointToColumnRow[endNodeIndex];

                // Only the first and last rows are copied across; an interior row such as 3 is
                // not, so a curve between an interior node and an unplaced node stays unfinished.
                if (start.row == -1)
                {
                    if (end.row == 1)
                    {
                        start.row = 1;
                    }
                    else if (end.row == m_maxRow)
                    {
                        start.row = m_maxRow;
                    }
                }
                else if (end.row == -1)
                {
                    if (start.row == 1)
                    {
                        end.row = 1;
                    }
                    else if (start.row == m_maxRow)
                    {
                        end.row = m_maxRow;
                    }
                }

                if (start.column == -1)
                {
                    if (end.column == 1)
                    {
                        start.column = 1;
                    }
                    else if (end.column == m_maxColumn)
                    {
                        start.column = m_maxColumn;
                    }
                }
                else if (end.column == -1)
                {
                    if (start.column == 1)
                    {
                        end.column = 1;
                    }
                    else if (start.column == m_maxColumn)
                    {
                        end.column = m_maxColumn;
                    }
                }

                // When both positions are complete, the ends are ordered so a row edge runs from
                // the lower to the higher column and a column edge from the lower to the higher
                // row; for example start (4,1) and end (3,1) are swapped, and the edge is named
                // "B3,1" from the new start.
                if (start.column != -1 && start.row != -1 &&
                    end.column != -1 && end.row != -1)
                {
                    // we should always be able to find a row or column containing both nodes
                    bool rowSegment = false;
                    if (start.row == end.row)
                    {
                        rowSegment = true;
                        // check for correct ordering in row
                        if (start.column > end.column)
                        {
                            int temp = startNodeIndex;
                            startNodeIndex = endNodeIndex;
                            endNodeIndex = temp;
                        }
                    }
                    else if (start.column == end.column)
                    {
                        // check for correct ordering in column
                        if (start.row > end.row)
                        {
                            int temp = startNodeIndex;
                            startNodeIndex = endNodeIndex;
                            endNodeIndex = temp;
                        }
                    }
                    else
                    {
                        // If the two nodes share neither row nor column, only a message is shown,
                        // and the edge is still recorded with rowSegment false, giving it an "A"
                        // name.
                        MessageBox.Show("Error: neither row nor column");
                    }
                    string startEndKey = EdgeKey(startNodeIndex, endNodeIndex);
                    if (!m_edgeHash.TryGetValue(startEndKey, out edgeIndex))
                    {
                        RennoTix.DRAVATROEdge newEdge = new RennoTix.DRAVATROEdge();
                        edgeIndex = m_edges.Count;
                        m_edges.Add(newEdge);
                        newEdge.StartNodeId = NodeName(startNodeIndex);
                        newEdge.EndNodeId = NodeName(endNodeIndex);
                        // The start position is read again because the node indexes may have been
                        // swapped above.
                        start = m_mapPointToColumnRow[startNodeIndex];
                        newEdge.LocalId = EdgeName(rowSegment, start.column, start.row);
                        m_edgeHash.Add(startEndKey, edgeIndex);
                    }
                }
                else
                {
                    // The check keeps the same curve from being queued twice when it is added
                    // again before FinishEdges runs.
                    if (!m_unfinishedCurves.Contains(curve))
                    {
                        m_unfinishedCurves.Add(curve);
                    }
                }

                return edgeIndex;
            }

            /// <summary>
            /// Retries the queued curves once, after all grid lines and cells have been added,
            /// since edges added later may have filled positions at their ends. The queue is copied
            /// and cleared first because AddEdge queues again every curve that still fails, which
            /// would otherwise change the list being walked; afterwards m_unfinishedCurves holds
            /// only the curves that failed a second time.
            /// </summary>
            public void FinishEdges()
            {
                // Add edges that references at the end of row or column (not to interior (isolated) points)
                List<Autodesk.Revit.DB.Curve> unfinishedCopy = new List<Autodesk.Revit.DB.Curve>(m_unfinishedCurves);
                m_unfinishedCurves.Clear();
                foreach (Autodesk.Revit.DB.Curve curve in unfinishedCopy)
                {
                    AddEdge(curve);
                }
            }

            /// <summary>
            /// Finds the edge by the same direction-free key used when adding. The list slot is set
            /// to null rather than removed so that the indexes stored in m_edgeHash stay valid; the
            /// key is kept, so adding the same node pair again returns the old index and does not
            /// recreate the edge.
            /// </summary>
            public void RemoveEdge(Autodesk.Revit.DB.Curve curve)
            {
                XYZ startUV = m_curtainPlane.GetUV(curve.get_EndPoint(0));
                // AddCoordinate is used as a lookup here: a point already in the hash returns its
                // existing index.
                int startNodeIndex = m_nodesHash.AddCoordinate(startUV);

                XYZ endUV = m_curtainPlane.GetUV(curve.get_EndPoint(1));
                int endNodeIndex = m_nodesHash.AddCoordinate(endUV);

                string startEndKey = EdgeKey(startNodeIndex, endNodeIndex);
                int edgeIndex = -1;
                if (m_edgeHash.TryGetValue(startEndKey, out edgeIndex))
                {
                    m_edges[edgeIndex] = null;
                }
            }

            /// <summary>
            /// Returns new copies of the remaining non-null edges in the order they were added.
            /// CalculateBoundary swaps ends and removes items from the list it gets, so handing out
            /// copies keeps m_edges unchanged; only the two node ids and LocalId are copied, not
            /// Bulge.
            /// </summary>
            public List<RennoTix.DRAVATROEdge> ResultEdges()
            {
                List<RennoTix.DRAVATROEdge> results = new List<RennoTix.DRAVATROEdge>();
                foreach (RennoTix.DRAVATROEdge edge in m_edges)
                {
                    if (edge != null)
                    {
                        RennoTix.DRAVATROEdge newEdge = new RennoTix.DRAVATROEdge();
                        newEdge.StartNodeId = edge.StartNodeId;
                        newEdge.EndNodeId = edge.EndNodeId;
                        newEdge.LocalId = edge.LocalId;
                        results.Add(newEdge);
                    }
                }
                return results;
            }

            /// <summary>
            /// "A" marks a column edge and "B" a row edge, for example a row edge at column 2, row
            /// 5 gives "B2,5".
            /// </summary>
            public static string EdgeName(bool isRowEdge, int columnIndex, int rowIndex)
            {
                string type = "A";
                if (isRowEdge) type = "B";

                return type + columnIndex + "," + rowIndex;
            }

            /// <summary>
            /// The smaller index always comes first, so (7,3) and (3,7) both give "3#7".
            /// </summary>
            protected string EdgeKey(int startIndex, int endIndex)
            {
                string key = "";
                if (startIndex < endIndex)
                {
                    key = string.Format("{0}#{1}", startIndex.ToString(), endIndex.ToString());
                }
                else
                {
                    key = string.Format("{0}#{1}", endIndex.ToString(), startIndex.ToString());
                }
                return key;
            }

            /// <summary>
            /// Position in this list is the edge index returned by AddEdge; RemoveEdge turns
            /// entries into null.
            /// </summary>
            private List<RennoTix.DRAVATROEdge> m_edges = new List<RennoTix.DRAVATROEdge>();
            /// <summary>
            /// Direction-free node pair key to index in m_edges.
            /// </summary>
            private Dictionary<string, int> m_edgeHash = new Dictionary<string, int>();

            /// <summary>
            /// Shared with ConvertCurtainGrid, which reads the coordinates back by node index.
            /// </summary>
            private Coordinate2DHash m_nodesHash;
            /// <summary>
            /// Converts the 3D curve end points into the UV coordinates used as node keys.
            /// </summary>
            private LANRORIX.RevitTools.Plane m_curtainPlane;

            private Dictionary<string, int> m_mapColumnRowToPoint = new Dictionary<string, int>();
            /// <summary>
            /// Node index to grid position; each node added through this class has an entry.
            /// </summary>
            private Dictionary<int, ColumnRow> m_mapPointToColumnRow = new Dictionary<int, ColumnRow>();

            /// <summary>
            /// Far boundary row and column used by AddEdge(Curve); see the constructor.
            /// </summary>
            private int m_maxRow;
            private int m_maxColumn;

            /// <summary>
            /// Cell-loop curves from AddEdge(Curve) whose ends could not yet be fully placed.
            /// </summary>
            private List<Autodesk.Revit.DB.Curve> m_unfinishedCurves = new List<Autodesk.Revit.DB.Curve>();
        };

        /// <summary>
        /// Strips each listed character, that is , ; : &lt; &gt; = @ / ? * \ . | [ ] + ^, so "Wall
        /// 1.2/3" becomes "Wall 123".
        /// </summary>
        public static string RemoveDRAVATROIllegalCharacters(string str)
        {
            return System.Text.RegularExpressions.Regex.Replace(str, @"[,;:<>=@/\?\*\\\.\|\[\]\+\^]", "", System.Text.RegularExpressions.RegexOptions.Compiled);
        }

        /// <summary>
        /// One foot is exactly 304.8 mm; Revit's internal length unit is the foot.
        /// </summary>
        private const double m_feetToMM = 304.8;

        /// <summary>
        /// Returns Failed only when the transaction cannot start or an exception is thrown; a
        /// cancelled pick, an invalid selection, a grid that yields no construction or a file that
        /// was not written all still return Succeeded. The dialog is hidden while picking so the
        /// user can select in the model view.
        /// </summary>
        public Autodesk.Revit.UI.Result ExportConstructionLayout(Autodesk.Revit.UI.UIDocument doc, 
                string projectId, string constructionId, string series, FormExport dlg)
        {
            Autodesk.Revit.UI.Result result = Autodesk.Revit.UI.Result.Failed;

            Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc.Document);
            // The transaction gives the subtransactions in ConvertCurtainGrid an open transaction
            // to run in, which Revit requires; it is rolled back at the end, so the document is
            // left unchanged.
            if (t.Start("ImportDravatroModel") == TransactionStatus.Started)
            {
                // catch all exceptions and roll back the transaction
                try
                {
                    Autodesk.Revit.DB.Element selectedElement = null;

                    // Read before GetSelectedObject, which can insert the picked element into the
                    // selection; when the selection started empty, it is cleared afterwards so the
                    // picked element does not stay selected.
                    bool selectionWasEmpty = doc.Selection.Elements.IsEmpty;
                    dlg.Hide();
                    result = GetSelectedObject(doc, ref selectedElement);
                    dlg.Show();

                    if (result == Autodesk.Revit.UI.Result.Succeeded)
                    {
                        CurtainGrid grid = null;
                        bool flip = false;
                        XYZ normal = new XYZ();
                        // For a curtain system only the first grid is used, which is enough
                        // because GetSelectedObject accepts only systems with exactly one grid;
                        // normal stays the zero vector and flip stays false, which leaves the axes
                        // in ConvertCurtainGrid unswapped.
                        if (selectedElement is CurtainSystem)
                        {
                            CurtainSystem system = selectedElement as CurtainSystem;
                            CurtainGridSetIterator csIter = system.CurtainGrids.ForwardIterator();
                            csIter.Reset();
                            csIter.MoveNext();
                            grid = csIter.Current as CurtainGrid;
                        }
                        else if (selectedElement is Wall)
                        {
                            Wall wall = selectedElement as Wall;
                            grid = wall.CurtainGrid;
                            normal = wall.Orientation;
                            flip = wall.Flipped;
                        }

                        // currently it is placed in RH manner with single component external offset factored into the placement
                        Transform transform = new Transform(Transform.Identity);
                        // transform is filled with the placement axes by reference but is not used
                        // again here.
                        RennoTix.DRAVATROConstruction construction = ConvertCurtainGrid(grid, ref transform, doc.Document, flip, normal);
                        if (construction != null)
                        {
                            construction.ConstructionType = "CurtainWall";
                            construction.PanelOperationType = "";
                            construction.ExternalId = selectedElement.UniqueId;
                            // The element's unique id is stored so
                            // ReadRevitPlaceholderIdFromRegistry can return it later.
                            ExportUtils.WriteRevitPlaceholderIdToRegistry(selectedElement.UniqueId);
                            construction.LocalId = constructionId;
                            construction.Series = series;

                            RennoTix.DRAVATROProject project = new RennoTix.DRAVATROProject();
                            project.LocalId = projectId;
                            project.Name = doc.Document.PathName;
                            project.AddConstruction(construction);

                            // The result of writing the file is not checked; the command result
                            // below is set regardless.
                            ExportUtils.WriteProjectToFile(project);
                        }
                    }
                    if(selectionWasEmpty)
                    {
                        doc.Selection.Elements.Clear();
                    }
                    result = Autodesk.Revit.UI.Result.Succeeded;

                }
                catch (System.Exception ex)
                {
                    DRAVATRORevitApp.Show(ex);
                    result = Autodesk.Revit.UI.Result.Failed;
                }

                // the transaction doesn't have any geometry created, so we can just roll back rather than commit here
                t.RollBack();
            }
            else 
            {
                System.Windows.Forms.MessageBox.Show("Could not start transaction!");
            }

            return result;
        }

        /// <summary>
        /// Runs the same conversion as the export but returns only the placement. The work happens
        /// in a subtransaction that is rolled back, so the caller must already have a transaction
        /// open. Any exception is swallowed and null is returned, which includes the case where
        /// ConvertCurtainGrid returns null and reading its Placement throws.
        /// </summary>
        public RennoTix.Placement3d GetConstructionPlacement(Document doc, Autodesk.Revit.DB.Element curtainGridElement)
        {
            RennoTix.Placement3d result = null;

            Autodesk.Revit.DB.SubTransaction t = new Autodesk.Revit.DB.SubTransaction(doc);
            if (t.Start() == TransactionStatus.Started)
            {

                try
                {
                    CurtainGrid grid = null;
                    bool flip = false;
                    Autodesk.Revit.DB.XYZ normal = new Autodesk.Revit.DB.XYZ();

                    if (curtainGridElement is CurtainSystem)
                    {
                        CurtainSystem system = curtainGridElement as CurtainSystem;
                        CurtainGridSetIterator csIter = system.CurtainGrids.ForwardIterator();
                        csIter.Reset();
                        csIter.MoveNext();
                        grid = csIter.Current as CurtainGrid;
                    }
                    else if (curtainGridElement is Wall)
                    {
                        Wall wall = curtainGridElement as Wall;
                        flip = wall.Flipped;
                        grid = wall.CurtainGrid;
                        normal = wall.Orientation;
                    }

                    // currently it is placed in RH manner with single component external offset factored into the placement
                    Autodesk.Revit.DB.Transform transform = new Autodesk.Revit.DB.Transform(Autodesk.Revit.DB.Transform.Identity);
                    RennoTix.DRAVATROConstruction construction = ConvertCurtainGrid(grid, ref transform, doc, flip, normal);
                    result = construction.Placement;
                }

                catch (System.Exception)
                {
                }
                t.RollBack();
            }

            return result;
        }


        /// <summary>
        /// The default target is "&lt;LocalId&gt;.xml" in an Export folder next to the assembly
        /// that holds Importer, so LocalId "P1" gives "...\Export\P1.xml". If LocalId is empty or
        /// that file already exists, a save dialog asks for the path and a cancel returns false;
        /// otherwise the file is written without asking.
        /// </summary>
        public static bool WriteProjectToFile(RennoTix.DRAVATROProject project)
        {
            // write the construction layout to xml bytes
            string exportFolder = Path.Combine(Path.GetDirectoryName(typeof(Importer).Assembly.Location), @"Export");

            string fileName = null;
            {
                if (!string.IsNullOrEmpty(project.LocalId))
                {
                    string name = project.LocalId + ".xml";
                    fileName = Path.Combine(exportFolder, name);
                }
            }

            bool result = false;
            if (string.IsNullOrEmpty(fileName) || File.Exists(fileName))
            {
                // Show the Dialog
                System.Windows.Forms.SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
                fileDialog.FilterIndex = 1;
                fileDialog.InitialDirectory = exportFolder;
                fileDialog.RestoreDirectory = true;

                if (!string.IsNullOrEmpty(fileName))
                {
                    // Prefills the dialog with the existing file so the user can confirm
                    // overwriting it or pick another name.
                    fileDialog.FileName = fileName;
                }
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    result = RennoTix.WcfSerializationHelpers.WriteProjectToFile(project, fileDialog.FileName);
                }

            }
            else
            {
                result = RennoTix.WcfSerializationHelpers.WriteProjectToFile(project, fileName);
            }

            return result;
        }

        /// <summary>
        /// With an empty selection the user is asked to pick one element; pressing ESC makes
        /// PickObject throw, which is caught and leaves the selection empty, so Failed is returned.
        /// Only curtain systems and walls that have a curtain grid count. Exactly one such element
        /// is needed, and a system must hold exactly one grid; the ambiguous cases show a message,
        /// while a system with no grid or no valid element fails without one.
        /// </summary>
        protected Result GetSelectedObject(UIDocument document, ref Element selectedElement)
        {
            Result result = Result.Failed;
            ElementSet selection = document.Selection.Elements;

            if (selection.IsEmpty)
            {
                try
                {
                    Reference reference = document.Selection.PickObject(ObjectType.Element, "Select one curtain grid element or press ESC to cancel");
                    if (reference != null)
                    {
                        // The picked element goes into the selection set so the check below treats
                        // it the same way as an element that was selected beforehand.
                        selection.Insert(reference.Element);
                    }
                }
                catch (System.Exception)
                {
                }
            }

            if (!selection.IsEmpty)
            {
                // check selection for curtain walls, curtain grids, and curtain systems
                List<Element> validSelected = new List<Element>();

                foreach (Element element in selection)
                {
                    if (element is CurtainSystem)
                    {
                        validSelected.Add(element);
                    }
                    else if (element is Wall)
                    {
                        Wall wall = element as Wall;
                        if (wall.CurtainGrid != null)
                        {
                            validSelected.Add(element);
                        }
                    }
                }

                if (validSelected.Count > 1)
                {
                    System.Windows.Forms.MessageBox.Show("Selection is ambiguous: More than one Curtain Grid element selected");

                }
                else if (validSelected.Count == 1)
                {
                    Element element = validSelected[0];

                    if (element is CurtainSystem)
                    {
                        CurtainSystem system = element as CurtainSystem;
                        int numberCurtainGrids = system.CurtainGrids.Size;
                        if (numberCurtainGrids > 1)
                        {
                            System.Windows.Forms.MessageBox.Show("Selection is ambiguous: More than one Curtain Grid in System found");
                        }
                        else if (numberCurtainGrids == 1)
                        {
                            selectedElement = system;
                            result = Result.Succeeded;
                        }
                    }
                    else
                    {
                        selectedElement = element;
                        result = Result.Succeeded;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Returns null when GetCurtainGridExtents fails, that is when no plane is found or the
        /// cell loops lie in more than one plane. The order matters: skipped segments are re-added
        /// inside a subtransaction so their curves take part in edge collection, and the rollback
        /// restores them as skipped, so the later reads of SkippedSegmentCurves see the original
        /// skipped segments. Skipped edges are removed before nodes and edges go into the
        /// construction, and grid-line edges are removed only afterwards, leaving the outline edges
        /// for CalculateBoundary.
        /// </summary>
        protected RennoTix.DRAVATROConstruction ConvertCurtainGrid(CurtainGrid curtainGrid, ref Transform transform,
                                                                         Document doc, bool flip, XYZ normal)
        {
            RennoTix.DRAVATROConstruction construction = null;

            // init each with default values, just in case we don't get something valid from the grid
            LANRORIX.RevitTools.Plane curtainPlane = null;
            XYZ uvMin = null;
            XYZ uvMax = null;
            // The same hash goes into EdgeHash, so the loop below can read each coordinate back
            // with the node index EdgeHash used for it.
            LANRORIX.RevitTools.Coordinate2DHash nodesHash = new LANRORIX.RevitTools.Coordinate2DHash(3);
            EdgeHash edgeHash = null;

            SubTransaction t = new SubTransaction(doc);
            t.Start();

            // must occur in our own subtransaction ... this is just modifying the doc
            RemoveInhibitions(curtainGrid);

            if (GetCurtainGridExtents(curtainGrid, ref curtainPlane, ref uvMin, ref uvMax))
            {
                construction = new RennoTix.DRAVATROConstruction();
                // maxColumn is NumVLines + 2 and maxRow is NumULines + 2, the last node index
                // along a full line of segments.
                edgeHash = new EdgeHash(nodesHash, curtainPlane, curtainGrid.NumVLines + 2, curtainGrid.NumULines + 2);

                try
                {
                    CurtainCellSet cells = curtainGrid.Cells;
                    // Any exception while collecting edges is ignored, and the construction is
                    // built from whatever was gathered before it.
                    AddEdges(curtainGrid, edgeHash, curtainPlane);
                }
                catch (System.Exception)
                {
                }
            }

            // Undoes the segments that RemoveInhibitions added, returning the grid lines to their
            // skipped state.
            t.RollBack();

            if (construction != null)
            {
                // we have to remove inhibited edges because orphaned points end up on 
                // inhibited edges which block them from being added when the inhibited edge is removed from the grid
                RemoveInhibitedEdges(curtainGrid.UGridLines, edgeHash);
                RemoveInhibitedEdges(curtainGrid.VGridLines, edgeHash);

                List<RennoTix.DRAVATROEdge> allEdges = edgeHash.ResultEdges();
                for (int edgeCounter = 0; edgeCounter < allEdges.Count; edgeCounter++)
                {
                    construction.AddEdge(allEdges[edgeCounter]);
                }

                // Keyed by node name for CalculateBoundary; Dictionary.Add throws if two nodes end
                // up with the same name, and nothing here catches that.
                Dictionary<string, XYZ> coordinates = new Dictionary<string, XYZ>();
                for (int counter = 0; counter < nodesHash.CoordinateCount(); counter++)
                {
                    XYZ coordinate = nodesHash.getCoordinateAt(counter);
                    string columnRowStr = edgeHash.NodeName(counter);
                    AddNode(construction, coordinate, counter, columnRowStr);
                    coordinates.Add(columnRowStr, coordinate);
                }

                // remove inner edges after translation
                try
                {
                    // The construction already holds all edges added above; these removals change
                    // only the EdgeHash list, taking out every edge lying on a U or V grid line so
                    // the edges left for the boundary are those not on any grid line.
                    RemoveInnerEdges(curtainGrid.UGridLines, edgeHash);
                    RemoveInnerEdges(curtainGrid.VGridLines, edgeHash);
                }
                catch (System.Exception)
                {
                }

                // calc boundary
                List<RennoTix.DRAVATROEdge> boundaryEdges = edgeHash.ResultEdges();
                construction.Boundary = CalculateBoundary(boundaryEdges, coordinates);
                XYZ xVec = curtainPlane.XVec;
                XYZ yVec = curtainPlane.YVec;
                // uvMin is zero after GetCurtainGridExtents, so translation is the plane origin at
                // the lower UV corner. xVec points from that corner towards (max U, min V), and
                // zVec towards (min U, max V), so the grid's V direction becomes the placement's Z
                // axis.
                XYZ translation = curtainPlane.Evaluate(new XYZ(uvMin.X, uvMin.Y, 0));
                XYZ xPoint = curtainPlane.Evaluate(new XYZ(uvMax.X, uvMin.Y, 0));
                xVec = GeomUtils.GetNormalizedVector(xPoint - translation);
                XYZ yPoint = curtainPlane.Evaluate(new XYZ(uvMin.X, uvMax.Y, 0));
                XYZ zVec = GeomUtils.GetNormalizedVector(yPoint - translation);

                // determine the handedness of the panes
                // This is done by cross producting our derived z vector with the derived x vector
                // The Z vector is corrected for being flipped, and debug output verified that
                // we never had a RH from Revit, so if the cross product with flip considered
                // is negative, then the Vectors have given us a RH transform, and we need to flip
                // one of the coordinate axes so that the resulting transform is LH
                //
                // Swapping the x-vector is easiest and matches what the DS client expects
                if ((zVec.CrossProduct(xVec).DotProduct(normal) < 0) != flip)
                {
                    // The swapped frame starts at the (max U, min V) corner, points X back towards
                    // the lower U corner and keeps Z along V from the new origin, which reverses
                    // the handedness of the frame.
                    translation = curtainPlane.Evaluate(new XYZ(uvMax.X, uvMin.Y, 0));
                    xPoint = curtainPlane.Evaluate(new XYZ(uvMin.X, uvMin.Y, 0));
                    xVec = GeomUtils.GetNormalizedVector(xPoint - translation);
                    yPoint = curtainPlane.Evaluate(new XYZ(uvMax.X, uvMax.Y, 0));
                    zVec = GeomUtils.GetNormalizedVector(yPoint - translation);
                }

                transform.Origin = translation;
                transform.BasisZ = zVec;
                transform.BasisX = xVec;
                // Y is derived as Z cross X so the three axes form one consistent frame.
                transform.BasisY = zVec.CrossProduct(xVec);

                // Only the origin is scaled to millimetres; the axis vectors are unit directions
                // and are copied as they are.
                RennoTix.Point3d origin = new RennoTix.Point3d(translation.X * m_feetToMM, translation.Y * m_feetToMM, translation.Z * m_feetToMM);
                RennoTix.Vector3d xAxis = new RennoTix.Vector3d(transform.BasisX.X, transform.BasisX.Y, transform.BasisX.Z);
                RennoTix.Vector3d yAxis = new RennoTix.Vector3d(transform.BasisY.X, transform.BasisY.Y, transform.BasisY.Z);
                RennoTix.Vector3d zAxis = new RennoTix.Vector3d(transform.BasisZ.X, transform.BasisZ.Y, transform.BasisZ.Z);
                construction.Placement = new RennoTix.Placement3d(origin, xAxis, yAxis, zAxis);
            }

            return construction;
        }

        /// <summary>
        /// U lines first, then V lines; both only re-add segments inside the caller's
        /// subtransaction.
        /// </summary>
        protected void RemoveInhibitions(Autodesk.Revit.DB.CurtainGrid grid)
        {
            RemoveInhibitions(grid.UGridLines);
            RemoveInhibitions(grid.VGridLines);
        }

        /// <summary>
        /// Each entry in SkippedSegmentCurves is matched to a segment in AllSegmentCurves by
        /// comparing start points only, and the matching segment is re-added with AddSegment so it
        /// is collected like any other segment.
        /// </summary>
        protected void RemoveInhibitions(Autodesk.Revit.DB.ElementSet gridLines)
        {
            // we can only find the curve of a grid line by checking all along the line
            // so we have to first remove the skipped grid lines in order to mark the appropriate
            // curve to be skipped
            foreach (Object gridLine in gridLines)
            {
                Autodesk.Revit.DB.CurtainGridLine curtainGridLine = (Autodesk.Revit.DB.CurtainGridLine)gridLine;
                
                CurveArray allCurves = curtainGridLine.AllSegmentCurves;
                foreach (Autodesk.Revit.DB.Curve curve in allCurves)
                {
                    Autodesk.Revit.DB.XYZ curveOrigin = curve.get_EndPoint(0);

                    // required because the Skipped Segment curves are not guaranteed to be the same object as the all curves
                    // so we have to compare end points to find our matching curve
                    // this is okay, because we have already established that the line is the same for these curves
                    // we only need to find an exact duplicate curve to test for the skipping of that curve
                    foreach (Autodesk.Revit.DB.Curve skippedCurve in curtainGridLine.SkippedSegmentCurves)
                    {
                        if (skippedCurve.get_EndPoint(0).IsAlmostEqualTo(curveOrigin))
                        {
                            curtainGridLine.AddSegment(curve);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A grid with no grid lines is handled from its cell loops alone, with fixed corner
        /// positions. Otherwise U-line segments are numbered as columns and V-line segments as
        /// rows, then the cell loops add the outline curves and FinishEdges retries the curves that
        /// could not be placed.
        /// </summary>
        protected void AddEdges(Autodesk.Revit.DB.CurtainGrid grid, EdgeHash edgeHash, LANRORIX.RevitTools.Plane curtainPlane)
        {
            // This uses the Grid's edges -- if no grid is present for a cell, no edge points are feasible
            if (grid.UGridLines.Size == 0 && grid.VGridLines.Size == 0)
            {
                foreach (Autodesk.Revit.DB.CurtainCell cell in grid.Cells)
                {
                    CurveArrArray curveLoops = null;
                    try
                    {
                        // Reading CurveLoops can throw for some cells, and that ends the whole
                        // cell loop.
                        curveLoops = cell.CurveLoops;
                    }
                    catch (System.Exception)
                    {
                        // ignore exceptions, which come from corrupt curtain grid cells that arise
                        // from starting the Revit Plugin when no elements are selected
                        break;
                    }

                    // Each loop must hold at least four curves. The start points of the first four
                    // get the corner positions (1,1), (2,1), (2,2) and (1,2), matching maxColumn
                    // and maxRow of 2 for a grid with no lines, so every loop curve between these
                    // corners is complete when AddEdge(Curve) sees it.
                    foreach (Autodesk.Revit.DB.CurveArray curveLoop in curveLoops)
                    {
                        List<Autodesk.Revit.DB.Curve> curves = new List<Autodesk.Revit.DB.Curve>();
                        foreach (Autodesk.Revit.DB.Curve curve in curveLoop)
                        {
                            curves.Add(curve);
                        }

                        edgeHash.AddNode(curtainPlane.GetUV(curves[0].get_EndPoint(0)), 1, 1);
                        edgeHash.AddNode(curtainPlane.GetUV(curves[1].get_EndPoint(0)), 2, 1);
                        edgeHash.AddNode(curtainPlane.GetUV(curves[2].get_EndPoint(0)), 2, 2);
                        edgeHash.AddNode(curtainPlane.GetUV(curves[3].get_EndPoint(0)), 1, 2);

                        foreach (Autodesk.Revit.DB.Curve curve in curveLoop)
                        {
                            edgeHash.AddEdge(curve);
                        }
                    }
                }
                return;
            }

            // walk the curtain grid lines U and V
            if (grid.UGridLines.Size > 0 || grid.VGridLines.Size > 0)
            {
                // The index restarts at 0 for each line, so the first segment of every line is
                // index 1 and its nodes get indexes 1 and 2.
                int columnIndex = 0;
                foreach (Autodesk.Revit.DB.CurtainGridLine gridLine in grid.UGridLines)
                {
                    columnIndex = 0;
                    foreach (Autodesk.Revit.DB.Curve curve in gridLine.AllSegmentCurves)
                    {
                        columnIndex++;
                        edgeHash.AddEdge(true, curve, columnIndex);
                    }
                }

                // V-line segments set rows; their nodes at intersections already carry the column
                // set by the U pass, which lets those V edges complete.
                int rowIndex = 0;
                foreach (Autodesk.Revit.DB.CurtainGridLine gridLine in grid.VGridLines)
                {
                    rowIndex = 0;
                    foreach (Autodesk.Revit.DB.Curve curve in gridLine.AllSegmentCurves)
                    {
                        rowIndex++;
                        edgeHash.AddEdge(false, curve, rowIndex);
                    }
                }

                // include all curves of curve loops, because Revit specification indicates that
                // it is possible that boundary walls exist between any gridlines [including boundary gridlines]
                // they are not ordered and are independent
                columnIndex = 0;
                foreach (Autodesk.Revit.DB.CurtainGridLine gridLine in grid.UGridLines)
                {
                    columnIndex = 0;
                    foreach (Autodesk.Revit.DB.Curve curve in gridLine.AllSegmentCurves)
                    {
                        columnIndex++;
                        edgeHash.AddEdge(true, curve, columnIndex);
                    }
                }

                rowIndex = 0;
                foreach (Autodesk.Revit.DB.CurtainGridLine gridLine in grid.VGridLines)
                {
                    rowIndex = 0;
                    foreach (Autodesk.Revit.DB.Curve curve in gridLine.AllSegmentCurves)
                    {
                        rowIndex++;
                        edgeHash.AddEdge(false, curve, rowIndex);
                    }
                }

                // The cell loops bring in the outline curves, which are not on any grid line;
                // those whose ends are not yet placed are queued by AddEdge(Curve) and retried by
                // FinishEdges.
                foreach (Autodesk.Revit.DB.CurtainCell cell in grid.Cells)
                {
                    CurveArrArray curveLoops = null;
                    try
                    {
                        curveLoops = cell.CurveLoops;
                    }
                    catch (System.Exception)
                    {
                        // ignore exceptions, which come from corrupt curtain grid cells that arise
                        // from starting the Revit Plugin when no elements are selected
                        break;
                    }

                    foreach (Autodesk.Revit.DB.CurveArray curveLoop in curveLoops)
                    {
                        foreach (Autodesk.Revit.DB.Curve curve in curveLoop)
                        {
                            edgeHash.AddEdge(curve);
                        }
                    }
                }

                edgeHash.FinishEdges();
            }
        }

        /// <summary>
        /// Every segment of every given line is removed, whether or not an edge was recorded for
        /// it.
        /// </summary>
        protected void RemoveInnerEdges(Autodesk.Revit.DB.ElementSet gridLines, EdgeHash edgeHash)
        {
            foreach (Autodesk.Revit.DB.CurtainGridLine gridLine in gridLines)
            {
                Autodesk.Revit.DB.CurveArray allCurves = gridLine.AllSegmentCurves;
                foreach (Autodesk.Revit.DB.Curve curve in allCurves)
                {
                    edgeHash.RemoveEdge(curve);
                }
            }
        }

        /// <summary>
        /// Called after the rollback in ConvertCurtainGrid, so SkippedSegmentCurves again lists the
        /// segments that were skipped in the model.
        /// </summary>
        protected void RemoveInhibitedEdges(Autodesk.Revit.DB.ElementSet gridLines, EdgeHash edgeHash)
        {
            foreach (Autodesk.Revit.DB.CurtainGridLine gridLine in gridLines)
            {
                Autodesk.Revit.DB.CurveArray inhibitedCurves = gridLine.SkippedSegmentCurves;
                foreach (Autodesk.Revit.DB.Curve curve in inhibitedCurves)
                {
                    edgeHash.RemoveEdge(curve);
                }
            }
        }

        /// <summary>
        /// Chains edges into one loop. The first edge is taken, and each step searches the
        /// remaining edges from the back for one touching the current end node; an edge touching it
        /// with its end node is reversed and its Bulge negated, for example "2,2"-&gt;"2,1" after
        /// "1,1"-&gt;"2,1" becomes "2,1"-&gt;"2,2". The walk stops when the chain returns to the
        /// first node or no edge fits. The list passed in is emptied of the used edges and must not
        /// be empty, because edges[0] is read first.
        /// </summary>
        protected RennoTix.Polyline3d CalculateBoundary(List<RennoTix.DRAVATROEdge> edges, Dictionary<string, XYZ> coordinates)
        {
            List<RennoTix.DRAVATROEdge> newEdges = new List<RennoTix.DRAVATROEdge>();

            RennoTix.DRAVATROEdge edge = edges[0];
            edges.Remove(edge);
            newEdges.Add(edge);
            string startCornerRef =  edge.StartNodeId;
            string endCornerRef = edge.EndNodeId;
            int edgesCount = edges.Count;

            // The condition compares the chain's first node with its current end node, so the loop
            // ends once the chain closes.
            while (startCornerRef != endCornerRef)
            {
                bool found = false;
                for (int i = edgesCount - 1; i >= 0; i--)
                {
                    RennoTix.DRAVATROEdge nextEdge = edges[i];
                    if (nextEdge.StartNodeId == endCornerRef)
                    {
                        endCornerRef = nextEdge.EndNodeId;
                        newEdges.Add(nextEdge);
                        edges.Remove(nextEdge);
                        edgesCount = edges.Count;
                        found = true;
                        break;
                    }
                    else if (nextEdge.EndNodeId == endCornerRef)
                    {
                        endCornerRef = nextEdge.StartNodeId;
                        string temp = nextEdge.StartNodeId;

                        nextEdge.StartNodeId = nextEdge.EndNodeId;
                        nextEdge.EndNodeId = temp;
                        nextEdge.Bulge = -nextEdge.Bulge;
                        newEdges.Add(nextEdge);
                        edges.Remove(nextEdge);
                        edgesCount = edges.Count;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    break;
                }
            }

            RennoTix.Polyline3d result = new RennoTix.Polyline3d();
            // Each edge contributes only its start node as the segment's point, together with its
            // bulge.
            foreach (RennoTix.DRAVATROEdge newEdge in newEdges)
            {
                XYZ xyzCoord = coordinates[newEdge.StartNodeId];
                RennoTix.Point3d coordinate = new RennoTix.Point3d();
                coordinate.X = xyzCoord.X * m_feetToMM;
                // Plane U becomes X and plane V becomes Z, with Y fixed at zero, all in
                // millimetres.
                coordinate.Y = 0 * m_feetToMM; // Revit model is in x-z plane
                coordinate.Z = xyzCoord.Y * m_feetToMM;
                RennoTix.Segment3d segment = new RennoTix.Segment3d(coordinate, newEdge.Bulge);
                result.AddSegment(segment);
            }
            return result;
        }

        /// <summary>
        /// Uses the same mapping as CalculateBoundary: plane U goes to X, plane V to Z and Y is 0,
        /// in millimetres, with the node's "column,row" name as its LocalId.
        /// </summary>
        protected void AddNode(RennoTix.DRAVATROConstruction construction, XYZ coordinate, int nodeIndex, string localId)
        {
            RennoTix.DRAVATRONode node = new RennoTix.DRAVATRONode();
            node.LocalId = localId;
            node.Position = new RennoTix.Point3d();
            node.Position.X = coordinate.X * m_feetToMM;
            node.Position.Y = 0 * m_feetToMM; // Revit model is in x-z plane
            node.Position.Z = coordinate.Y * m_feetToMM;
            construction.AddNode(node);
        }

        /// <summary>
        /// The first planar cell loop sets curtainPlane; a later loop that is not coplanar with it,
        /// or a loop with no plane, makes the method return false. All loop points are converted to
        /// UV and added to one box. On success the plane is rebuilt with its origin at the box's
        /// lower corner, so minPoint becomes zero and maxPoint the extent; for example a UV box
        /// from (2,1) to (10,5) gives maxPoint (8,4). On failure minPoint and maxPoint are not set.
        /// </summary>
        protected bool GetCurtainGridExtents(CurtainGrid curtainGrid, ref LANRORIX.RevitTools.Plane curtainPlane, ref XYZ minPoint, ref XYZ maxPoint)
        {
            bool result = false;
            curtainPlane = null;

            bool hasMultipleCurtainPlanes = false;

            BoundingBox3D boundingBox = new BoundingBox3D();

            if (curtainGrid != null)
            {
                CurtainCellSet cells = curtainGrid.Cells;
                if (cells != null)
                {
                    foreach (Object obj in cells)
                    {
                        CurtainCell curtainCell = obj as CurtainCell;

                        if (curtainCell != null)
                        {
                            // Exceptions are caught per cell, so a cell whose loops cannot be read
                            // is skipped and the other cells are still measured.
                            try
                            {
                                CurveArrArray curveLoops = curtainCell.CurveLoops;
                                if (curveLoops != null)
                                {
                                    foreach (CurveArray c in curveLoops)
                                    {
                                        LANRORIX.RevitTools.Plane plane = null;
                                        if (GeomUtils.GetPlane(c, ref plane))
                                        {
                                            if (curtainPlane == null)
                                            {
                                                curtainPlane = plane;
                                            }
                                            else if (!curtainPlane.IsCoplanar(plane))
                                            {
                                                hasMultipleCurtainPlanes = true;
                                            }
                                        }
                                        else
                                        {
                                            hasMultipleCurtainPlanes = true;
                                        }

                                        // this will work by projecting all points to the plane
                                        // it is possible that the grid has bad data, because that does nothing to ensure
                                        // that the points actually lie within the plane
                                        if (curtainPlane != null)
                                        {
                                            IList<XYZ> points = curtainPlane.GetUV(GeomUtils.GetTesselatedPoints(c, GeomUtils.TesselationMode.NO_TESSELATION));
                                            boundingBox.Add(points);
                                        }
                                    }
                                }
                            }
                            catch (System.Exception)
                            {
                                // here to handle exceptions that occur from non-loop like Panel curtain cells, which throw exceptions
                                // when you try to retrieve their curve loops
                            }
                        }
                    }
                }

                // Do nothing with the bounding box off of the xy-plane
                if (!hasMultipleCurtainPlanes && (curtainPlane != null))
                {
                    XYZ translation = curtainPlane.Evaluate(boundingBox.Min);
                    maxPoint = boundingBox.Max - boundingBox.Min;
                    minPoint = Autodesk.Revit.DB.XYZ.Zero;

                    result = true;

                    curtainPlane = new LANRORIX.RevitTools.Plane(curtainPlane.XVec, curtainPlane.YVec, translation);
                }
            }
            return result;
        }

        /// <summary>
        /// Write Revit Placeholder Id to Registry
        /// </summary>
        /// <param name="filename">Unique id of the exported Revit element</param>
        public static void WriteRevitPlaceholderIdToRegistry(string filename)
        {
            // Writes PlaceholderId under Software\DRAVATRO\DRAVATRORevit in HKEY_CURRENT_USER,
            // creating the two lower keys if they are missing; if Software cannot be opened,
            // nothing is written. Exceptions from the registry calls are not caught here.
            Microsoft.Win32.RegistryKey mRootKey = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey mSoftwareKey = mRootKey.OpenSubKey("Software", true);
            //First get the header key for DRAVATRO
            if (mSoftwareKey != null)
            {
                Microsoft.Win32.RegistryKey mDravatroKey = mSoftwareKey.OpenSubKey("DRAVATRO", true);
                if (mDravatroKey == null)
                    mDravatroKey = mSoftwareKey.CreateSubKey("DRAVATRO");

                Microsoft.Win32.RegistryKey mGarden3dKey = mDravatroKey.OpenSubKey("DRAVATRORevit", true);
                if (mGarden3dKey == null)
                    mGarden3dKey = mDravatroKey.CreateSubKey("DRAVATRORevit");
                mGarden3dKey.SetValue("PlaceholderId", filename);
                mGarden3dKey.Close();
                mDravatroKey.Close();
                mSoftwareKey.Close();
            }
            mRootKey.Close();
        }

        /// <summary>
        /// Read Revit Placeholder Id from Registry
        /// </summary>
        public static string ReadRevitPlaceholderIdFromRegistry()
        {
            string strOut = "";
            try
            {
                Microsoft.Win32.RegistryKey mRootKey = Microsoft.Win32.Registry.CurrentUser;
                Microsoft.Win32.RegistryKey mSoftwareKey = mRootKey.OpenSubKey("Software", true);
                //First get the header key for DRAVATRO
                if (mSoftwareKey != null)
                {
                    Microsoft.Win32.RegistryKey mDravatroKey = mSoftwareKey.OpenSubKey("DRAVATRO", true);
                    if (mDravatroKey == null)
                        mDravatroKey = mSoftwareKey.CreateSubKey("DRAVATRO");
                    Microsoft.Win32.RegistryKey mGarden3dKey = mDravatroKey.OpenSubKey("DRAVATRORevit", true);
                    if (mGarden3dKey == null)
                        mGarden3dKey = mDravatroKey.CreateSubKey("DRAVATRORevit");
                    strOut = mGarden3dKey.GetValue("PlaceholderId").ToString();
                    mGarden3dKey.Close();
                    mDravatroKey.Close();
                    mSoftwareKey.Close();
                }
                mRootKey.Close();
            }
            catch (System.Exception)
            {

            }
            return strOut;
        }
    }
}
