/*
 * Removes selected edges from a static frame model and works out per-beam dimension directions for
 * panels. Edges reach the pending list in two ways: through the Delete key on the selection tool,
 * after a check that no node would keep exactly one edge, or at once on selection while
 * auto-delete is on. ApplyChanges then takes them off their parent beams, drops supports on
 * three-edge nodes for rectangular shapes, commits the framework and raises OnApplyChangesRemoved.
 * The select tool, measurement tool and controller are set through setters and must be set before
 * deleting.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Presentation.StaticConstruction.Controller;
using Presentation.StaticConstruction.View3d.Tool;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tech2d.WireframeModel;
using Renviren.WireframeModel;
using GlmSharp;
namespace Presentation.StaticConstruction.View3d
{
    /// <summary>
    /// After Dispose, the select tool is released and Delete, ApplyChanges and AutoDelete do
    /// nothing.
    /// </summary>
    public class EdgeEditManager : IDisposable
    {
        private EdgeSelectTool _edgeSelectTool;
        private EdgeMeasurementTool _edgeMeasurementTool;
        private StaticConstructionMainController _controller;
        /// <summary>
        /// Edges queued for removal; filled by Delete or the auto-delete handler and emptied by
        /// every ApplyChanges call that gets past its guard.
        /// </summary>
        private List<StaticEdge> _deletedEdges;
        private bool _autoDeleteEnabled;
        private bool _disposed;
        /// <summary>
        /// Set while ApplyChanges runs, so a nested call, for example from an OnApplyChangesRemoved
        /// subscriber, returns at once instead of walking the list being processed.
        /// </summary>
        private bool _applyingChanges;
        /// <summary>
        /// Raised after the framework commit and distance update, and only when edges were removed
        /// and a controller is set.
        /// </summary>
        public event EdgesRemoved OnApplyChangesRemoved;

        public EdgeEditManager()
        {
            _deletedEdges = new List<StaticEdge>();
        }

        public void SetEdgeSelectTool(EdgeSelectTool edgeSelectTool)
        {
            // Returning on the same tool keeps the key handler from being subscribed twice.
            if (_edgeSelectTool == edgeSelectTool)
                return;
            // Unhooks the previous tool; the new one must be non-null because it is subscribed
            // without a check.
            if(_edgeSelectTool != null)
                _edgeSelectTool.OnEdgeKeyUp -= _edgeSelectTool_OnEdgeKeyUp;
            _edgeSelectTool = edgeSelectTool;
            _edgeSelectTool.OnEdgeKeyUp += _edgeSelectTool_OnEdgeKeyUp;
        }

        public void SetEdgeMeasurementTool(EdgeMeasurementTool edgeMeasurementTool)
        {
            _edgeMeasurementTool = edgeMeasurementTool;
        }

        public void SetMainController(StaticConstructionMainController controller)
        {
            _controller = controller;
        }

        public void Dispose()
        {
            // Runs before the tool is cleared, because AutoDelete needs _edgeSelectTool to
            // unsubscribe; it returns early when auto-delete was never on.
            AutoDelete(false);
            if (_edgeSelectTool != null)
                _edgeSelectTool.OnEdgeKeyUp -= _edgeSelectTool_OnEdgeKeyUp;
            _edgeSelectTool = null;
            _disposed = true;
        }

        public void ApplyChanges(Static3DFramework framework)
        {
            if (_disposed || _applyingChanges)
                return;
            _applyingChanges = true;
            // Support removal applies only to rectangular shapes and needs a controller to read
            // the shape from.
            bool deleteSupports = _controller != null && _controller.Model.ShapeModel.ShapeType == ShapeType.Rectangle;
            foreach (StaticEdge edge in _deletedEdges)
            {
                if (deleteSupports)
                {
                    // Both end nodes are checked before the edge is taken off its beam.
                    RemoveSupport(edge.BeginNode);
                    RemoveSupport(edge.EndNode);
                }
                StaticBeam beam = edge.GetParent();
                // Reads, edits and writes the list back through the setter, so the beam gets the
                // change whether or not the getter hands out its own list.
                List<StaticEdge> edges = beam.Edges;
                edges.Remove(edge);
                beam.Edges = edges;
            }
            if(_controller != null && _deletedEdges.Count > 0)
            {
                _controller.Model.Framework.CommitChanges();
                _controller.StaticConstructionGeometryController.UpdateModelDistances();
                OnApplyChangesRemoved?.Invoke();
            }
            // Clearing happens even without a controller, so queued edges are never processed
            // twice.
            _deletedEdges.Clear();
            _applyingChanges = false;
        }

        public void Delete()
        {
            if(_disposed)
                return;
            // If any selected deletable edge would leave a node with one remaining edge, nothing
            // is deleted and the blocking edges are selected instead.
            if (!ValidateEdgesToDelete())
                return;
            bool deletions = false;
            foreach(StaticSelectableEdge edge in _edgeSelectTool.SelectedEdges)
            {
                // Edges whose parent beam is not deletable stay selected and visible.
                if (edge.StaticEdge.GetParent().IsDeletable)
                {
                    deletions = true;
                    edge.RenviRenWireframeEdge.SetVisibility(false);
                    edge.IsSelected = false;
                    _deletedEdges.Add(edge.StaticEdge);
                }
            }
            // _edgeMeasurementTool must be set whenever a controller is, as it is used without a
            // null check.
            if (deletions && _controller != null)
            {
                ApplyChanges(_controller.Model.Framework);
                // Order: apply the model change, end a pending measurement edit, redraw, then
                // refresh dimensions against the updated view.
                _edgeMeasurementTool.MeasurementTbEditEnd(false);
                _controller.UpdateView();
                _edgeMeasurementTool.RefreshDimensions(true);
            }
            // Runs even when nothing was deleted.
            _edgeSelectTool.CommitChanges();

        }

        /// <summary>
        /// Detaches every support of a node with exactly three connected edges; nodes with any
        /// other count keep theirs.
        /// </summary>
        private void RemoveSupport(StaticNode node)
        {
            if (node.ConnectedEdges.Count == 3)
            {
                // Iterates a copy, so the loop is unaffected if detaching changes
                // ConnectedSupports.
                foreach (StaticSupport support in new List<StaticSupport>(node.ConnectedSupports))
                {
                    support.DetachFromModel(_controller.Model.Framework);
                }
            }
        }

        /// <summary>
        /// Returns true when deletion may go ahead. Example: node N has edges e1, e2, e3 and e1, e2
        /// are selected; only e3 would remain, so e3 is selected and false returned. Selecting all
        /// three leaves zero, which passes.
        /// </summary>
        private bool ValidateEdgesToDelete()
        {
            // Uses the same IsDeletable filter as Delete, so both judge the same edges.
            List<StaticEdge> edges = _edgeSelectTool
                .SelectedEdges
                .ToList()
                .ConvertAll(x => x.StaticEdge)
                .Where(x => x.GetParent().IsDeletable)
                .ToList();
            var nodesOfDeletedEdges = new List<StaticNode>();
            foreach(StaticEdge edge in edges)
            {
                // Each end node is collected once, even when several selected edges share it.
                if (!nodesOfDeletedEdges.Contains(edge.BeginNode))
                    nodesOfDeletedEdges.Add(edge.BeginNode);
                if (!nodesOfDeletedEdges.Contains(edge.EndNode))
                    nodesOfDeletedEdges.Add(edge.EndNode);
            }
            var invalidEdges = new List<StaticEdge>();
            foreach(StaticNode node in nodesOfDeletedEdges)
            {
                var nonRemovedEdges = new List<StaticEdge>();
                foreach (StaticEdge edge in node.ConnectedEdges)
                {
                    if (!edges.Contains(edge))
                    {
                        nonRemovedEdges.Add(edge);
                    }
                }
                // Zero or two or more remaining edges pass; only exactly one is rejected.
                if (nonRemovedEdges.Count == 1)
                {
                    invalidEdges.AddRange(nonRemovedEdges);
                }
            }
            if(invalidEdges.Count > 0)
            {
                _edgeSelectTool.SelectEdges(invalidEdges);
                return false;
            }
            return true;
        }


        /// <summary>
        /// While on, each edge selected through _edgeSelectTool is removed at once; the select tool
        /// must be set before switching on.
        /// </summary>
        public void AutoDelete(bool state)
        {
            // Skipping an unchanged state keeps the handler from being added twice or removed when
            // never added.
            if (_autoDeleteEnabled == state || _disposed)
                return;
            _autoDeleteEnabled = state;
            if(state)
                _edgeSelectTool.OnEdgeSelected += AutoDelete_OnEdgeSelected;
            else
                _edgeSelectTool.OnEdgeSelected -= AutoDelete_OnEdgeSelected;
            
        }

        /// <summary>
        /// Removes the single selected edge right away, without the validation and IsDeletable
        /// filter that Delete applies.
        /// </summary>
        private void AutoDelete_OnEdgeSelected(StaticSelectableEdge edge)
        {
            edge.RenviRenWireframeEdge.SetVisibility(false);
            edge.IsSelected = false;
            _deletedEdges.Add(edge.StaticEdge);
            // Without a controller the edge is hidden and queued but stays in the model until the
            // next ApplyChanges.
            if(_controller != null)
            {
                ApplyChanges(_controller.Model.Framework);
                _controller.UpdateView();
            }
        }

        private void _edgeSelectTool_OnEdgeKeyUp(KeyEventArgs e)
        {
            // Key deletion works only in the Geometry wizard step, or always when no controller is
            // set.
            if (_controller != null && _controller._currentStep != StaticConstructionWizardStep.Geometry)
                return;
            switch (e.KeyCode)
            {
                case Keys.Delete:
                     Delete();
                    break;
            }
        }

        /// <summary>
        /// Returns one entry per beam on a corner-to-corner panel line that no other panel shares:
        /// the direction found at the line's corners, the beam, and a top flag. Empty when the
        /// framework has no panels or no beams.
        /// </summary>
        public List<Tuple<Vect3, StaticBeam, bool>> GetDimensionsInfo(Static3DFramework framework, ShapeType shape)
        {
            List<Tuple<Vect3, StaticBeam, bool>> result = new List<Tuple<Vect3, StaticBeam, bool>>();
            if (framework.Panels.Count == 0 || framework.Beams.Count == 0)
                return result;
            
            // One list per panel, in framework.Panels order, so index i here matches
            // framework.Panels[i] further down.
            List<List<Tuple<StaticNode, StaticNode, List<StaticBeam>>>> AllBeams = new List<List<Tuple<StaticNode, StaticNode, List<StaticBeam>>>>();
            foreach (StaticPanel panel in framework.Panels)
            {
                List<Tuple<StaticNode, StaticNode, List<StaticBeam>>> panelBeams = new List<Tuple<StaticNode, StaticNode, List<StaticBeam>>>();
                // Tries every unordered corner pair; corners A B C D give six pairs, of which only
                // those joined by beams are kept.
                for (int i = 0; i < panel.Corners.Count; i++)
                {
                    for (int j = i + 1; j < panel.Corners.Count; j++)
                    {
                        StaticNode n1 = panel.Corners[i];
                        StaticNode n2 = panel.Corners[j];
                        List<StaticBeam> beams = ShapeGeometryHelper.GetBeamsInLine(n1, n2);
                        if (beams.Count > 0)
                        {
                            panelBeams.Add(new Tuple<StaticNode, StaticNode, List<StaticBeam>>(n1, n2, beams));
                        }
                    }
                }
                AllBeams.Add(panelBeams);
            }
            //Remove doble beams (only on different panels)
            for (int index1 = 0; index1 < AllBeams.Count; index1++)
            {
                for (int subIndex1 = 0; subIndex1 < AllBeams[index1].Count; subIndex1++)
                {
                    bool removed = false;
                    // Only later panels are compared, so an entry is never matched within its own
                    // panel.
                    for (int index2 = index1 + 1; index2 < AllBeams.Count && !removed; index2++)
                    {
                        for (int subIndex2 = 0; subIndex2 < AllBeams[index2].Count; subIndex2++)
                        {
                            var tuple1 = AllBeams[index1][subIndex1];
                            var tuple2 = AllBeams[index2][subIndex2];
                            // Ends match in either order, so (A,B) in one panel matches (B,A) in
                            // another.
                            if (tuple1.Item1 == tuple2.Item1 || tuple1.Item1 == tuple2.Item2)
                            {
                                if (tuple1.Item2 == tuple2.Item1 || tuple1.Item2 == tuple2.Item2)
                                {
                                    // Both copies of a shared line go, so a line between two
                                    // panels gets no dimension; the decrements keep the loops from
                                    // skipping the entry that moves into the freed index.
                                    AllBeams[index1].RemoveAt(subIndex1);
                                    subIndex1--;
                                    AllBeams[index2].RemoveAt(subIndex2);
                                    subIndex2--;
                                    // Ends the search for this entry; the outer loop then revisits
                                    // subIndex1, which now holds the next entry.
                                    removed = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            //Get Direction of each remaining corner
            for (int index = 0; index < AllBeams.Count; index++)
            {
                int panelID = framework.Panels[index].ID;
                for (int subIndex = 0; subIndex < AllBeams[index].Count; subIndex++)
                {
                    var tuple = AllBeams[index][subIndex];
                    // Unit vector along the line, pointing from Item2 to Item1.
                    Vect3 panelDirection = Vect3.Normalize(tuple.Item1.GetPosition() - tuple.Item2.GetPosition());
                    List<Vect3> nonPanelBeamDirections = new List<Vect3>();
                    foreach(StaticBeam beam in tuple.Item1.ConnectedBeams)
                    {
                        // Only beams of this panel or with PanelID -1 count.
                        if(beam.PanelID == panelID || beam.PanelID == -1)
                        {
                            StaticNode endNode;
                            StaticNode otherNode;
                            // endNode is always the corner, so direction points from the far node
                            // toward the corner: corner (0,0,0) and other node (0,0,2) give
                            // (0,0,-1).
                            if (beam.BeginNode == tuple.Item1)
                            {
                                endNode = beam.BeginNode;
                                otherNode = beam.EndNode;
                            }
                            else
                            {
                                endNode = beam.EndNode;
                                otherNode = beam.BeginNode;
                            }
                            Vect3 direction = Vect3.Normalize(endNode.GetPosition() - otherNode.GetPosition());
                            Vect3 check1 = panelDirection - direction;
                            Vect3 check2 = panelDirection + direction;
                            // Beams nearly parallel or antiparallel to the panel line are skipped;
                            // for unit vectors a difference under 0.1 means an angle under about
                            // 5.7 degrees.
                            if (check1.Length < 0.1)
                                continue;
                            else if (check2.Length < 0.1)
                                continue;
                            nonPanelBeamDirections.Add(direction);
                        }
                    }
                    // Same collection for the second corner, so directions from both ends share
                    // one list.
                    foreach (StaticBeam beam in tuple.Item2.ConnectedBeams)
                    {
                        if (beam.PanelID == panelID || beam.PanelID == -1)
                        {
                            StaticNode endNode;
                            StaticNode otherNode;
                            if (beam.BeginNode == tuple.Item2)
                            {
                                endNode = beam.BeginNode;
                                otherNode = beam.EndNode;
                            }
                            else
                            {
                                endNode = beam.EndNode;
                                otherNode = beam.BeginNode;
                            }
                            Vect3 direction = Vect3.Normalize(endNode.GetPosition() - otherNode.GetPosition());
                            Vect3 check1 = panelDirection - direction;
                            Vect3 check2 = panelDirection + direction;
                            if (check1.Length < 0.1)
                                continue;
                            else if (check2.Length < 0.1)
                                continue;
                            nonPanelBeamDirections.Add(direction);
                        }
                    }
                    // Stays Zero when no two collected directions agree, and that Zero is passed
                    // into the result.
                    Vect3 directionByCorner = Vect3.Zero;
                    for (int i = 0; i < nonPanelBeamDirections.Count; i++)
                    {
                        for (int j = i + 1; j < nonPanelBeamDirections.Count; j++)
                        {
                            // Takes the first direction found twice within 0.1, such as beams at
                            // both corners running the same way.
                            if ((nonPanelBeamDirections[i] - nonPanelBeamDirections[j]).Length < 0.1)
                            {
                                directionByCorner = nonPanelBeamDirections[i];
                                // Leaves only the inner loop; the check below stops the outer one.
                                break;
                            }
                        }
                        if (directionByCorner != Vect3.Zero)
                            break;
                    }
                    foreach (StaticBeam beam in tuple.Item3)
                    {
                        bool isTop = false;
                        // Computed only for panel ID 1 on pentagon or hexagon shapes: true when
                        // both beam ends share x within 0.00001.
                        if(panelID == 1 && (shape == ShapeType.Pentagon || shape == ShapeType.Hexagon))
                            isTop = Math.Abs(beam.BeginNode.x - beam.EndNode.x) < 0.00001;
                        result.Add(new Tuple<Vect3, StaticBeam, bool>(directionByCorner, beam, isTop));
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Maps each corner's incoming direction to the side starting at that corner, walking the
        /// corners as a ring. Needs at least two corners; Dictionary.Add throws if two sides give
        /// the same direction.
        /// </summary>
        public Dictionary<Vect3, Tuple<Vect3, Vect3>> GetPanelCornersByDirection(StaticPanel panel)
        {
            var result = new Dictionary<Vect3, Tuple<Vect3, Vect3>>();
            List<StaticNode> newPanelCorners = new List<StaticNode>(panel.Corners);
            // Appending the first two corners closes the ring: A B C D becomes A B C D A B and the
            // loop yields four entries.
            newPanelCorners.Add(newPanelCorners[0]);
            newPanelCorners.Add(newPanelCorners[1]);
            for(int i = 2; i < newPanelCorners.Count; i++)
            {
                // For i = 2 this is the unit vector from B back to A, keyed to side B to C.
                Vect3 direction = Vect3.Normalize(newPanelCorners[i - 2].GetPosition() - newPanelCorners[i - 1].GetPosition());
                result.Add(direction, new Tuple<Vect3, Vect3>(newPanelCorners[i - 1].GetPosition(), newPanelCorners[i].GetPosition()));
            }
            return result;
        }
        /// <summary>
        /// True when each component differs by less than 0.00001 either way.
        /// </summary>
        private bool ApproximatelyEquals(vec3 v1, vec3 v2)
        {
            double x = v1.x - v2.x;
            double y = v1.y - v2.y;
            double z = v1.z - v2.z;
            return x < 0.00001 && x > -0.00001 && y < 0.00001 && y > -0.00001 && z < 0.00001 && z > -0.00001;
        }
        /// <summary>
        /// Compares the per-axis ratios of p1-p2 to p3-p2 and accepts when the x, y and z ratios
        /// agree within 0.00001.
        /// </summary>
        private bool ArePointsInLine(vec3 p1, vec3 p2, vec3 p3)
        {
            //Ist Punkt P2 auf der Strecke von P1 nach P3
            double ratioX = (p1.x - p2.x) / (p3.x - p2.x);
            double ratioY = (p1.y - p2.y) / (p3.y - p2.y);
            double ratioZ = (p1.z - p2.z) / (p3.z - p2.z);

            double t1 = ratioX - ratioY;
            double t2 = ratioY - ratioZ;

            return t1 > -0.00001 && t1 < 0.00001 && t2 > -0.00001 && t2 < 0.00001;
        }
        /// <summary>
        /// The three segment lengths sum to the direct distance p1-p4 only when the points lie in
        /// that order on one straight segment: (0,0,0), (1,0,0), (2,0,0), (3,0,0) give 1+1+1-3 = 0.
        /// </summary>
        private bool ArePointsInLine(vec3 p1, vec3 p2, vec3 p3, vec3 p4)
        {
            //Ist Punkt P2 auf der Strecke von P1 nach P4 wenn P3 auch dort drauf liegt
            double t1 = (p1 - p2).Length;
            double t2 = (p2 - p3).Length;
            double t3 = (p3 - p4).Length;
            double t4 = (p1 - p4).Length;
            double t5 = t1 + t2 + t3 - t4;
            return t5 < 0.00001 && t5 > -0.00001;
        }
        /// <summary>
        /// Signature of OnApplyChangesRemoved, raised without arguments.
        /// </summary>
        public delegate void EdgesRemoved();
    }

}
