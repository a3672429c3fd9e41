/*
 * Handles three jobs for the main editor control: aligning a selected chain of nodes, putting back
 * standard wireframe resources after a face division, and several toolbar and menu handlers. For
 * alignment, the selection must have at least three nodes, pass a coplanarity test in selection
 * order, and form one open chain with no branches. The chain is sorted by growing it outward from
 * a seed node in both directions. Each interior node is then moved to a position computed from the
 * two end nodes, and the touched edges, vertices and faces are invalidated before the model and
 * views are rebuilt. The restore path swaps resources first, then reruns type classification,
 * invalidates the block-chain geometry, and rebuilds in that order.
 */
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using Framework3D.AmadeusInterface;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FwkEditor3D.FaceDivision;
using Kernel.dotnet;
using Kernel.dotnet.SceneGraph;
using FwkEditor3D.Forms.Utilities;

namespace FwkEditor3D
{
    public partial class MainForm : UserControl
    {

        #region Function File (*_MANAGE.CLASSE.cs)
        /// <summary>
        /// Converts every element still holding a face-division resource back to the hydro resource
        /// of the same kind, then reruns typing and rebuilds the model and the display.
        /// </summary>
        public void restoreModelResourcesFromFaceDivision()
        {
            Framework3D.Wireframe.PopOperationGroup(true);
            ((HydroWireframeModel)this.Framework3D.structure.Wireframe).RebuildCoveringFaces();
            // Only elements whose valid resource is a face-division resource are touched. Each one
            // gets a new hydro resource that copies just the name and the listed fields, and is
            // marked INVALID so the later model update rebuilds it.
            foreach (HydroWireframeEdge item in Framework3D.structure.Wireframe.AllEdges)
            {
                FaceDivisionEdgeResource txr = item.ValidResource as FaceDivisionEdgeResource;
                if (txr != null)
                {
                    HydroWireframeEdgeResource txrOut = new HydroWireframeEdgeResource(null);
                    txrOut.Name = txr.Name;
                    txrOut.Mirrored = txr.Mirrored;
                    txrOut.InputAngle = txr.InputAngle;
                    txrOut.InputAngleR = txr.InputAngleR;
                    txrOut.InputAngleL = txr.InputAngleL;
                    item.ResourceCollection.SetValidResource(txrOut, null);
                    item.ModelStatus = ModelExecutionStatusEnum.INVALID;
                }
            }
            foreach (HydroWireframeFace item in Framework3D.structure.Wireframe.AllFaces)
            {
                FaceDivisionFaceResource txr = item.ValidResource as FaceDivisionFaceResource;
                if (txr != null)
                {
                    HydroWireframeFaceResource txrOut = new HydroWireframeFaceResource(null);
                    txrOut.Name = txr.Name;
                    txrOut.Alignement = txr.Alignement;
                    item.ResourceCollection.SetValidResource(txrOut, null);
                    item.ModelStatus = ModelExecutionStatusEnum.INVALID;
                }
            }
            foreach (HydroWireframeVertex item in Framework3D.structure.Wireframe.Verts)
            {
                FaceDivisionVertexResource txr = item.ValidResource as FaceDivisionVertexResource;
                if (txr != null)
                {
                    HydroWireframeVertexResource txrOut = new HydroWireframeVertexResource(null);
                    txrOut.Name = txr.Name;
                    item.ResourceCollection.SetValidResource(txrOut, null);
                    item.ModelStatus = ModelExecutionStatusEnum.INVALID;
                }
            }
            // Validation and type linking run after all resources are swapped, and the Apply*
            // calls come after the three ModelAnalysis calls, so types are derived from the
            // restored resources.
            ResourceValidator.Validate(this.Framework3D.Wireframe);
            this.Framework3D.Wireframe.LinkElementType(this.Framework3D.EdgeTypes, this.Framework3D.NodeTypes, this.Framework3D.InfillTypes, true);
            global::Framework3D.Geometry.EdgeClass.ModelAnalysis(Framework3D.Wireframe.AllEdges, framework3D.BuildingType);
            global::Framework3D.Geometry.NodeClass.ModelAnalysis(Framework3D.Wireframe.Verts, framework3D.BuildingType);
            global::Framework3D.Geometry.InfillClass.ModelAnalysis(Framework3D.Wireframe.Faces, framework3D.BuildingType);
            this.Framework3D.ApplyEdgeTypeFromEdgeClass(this.Framework3D.Wireframe.RootEdges, framework3D.EdgeTypes, true);
            this.Framework3D.ApplyNodeTypeFromNodeClass(this.Framework3D.Wireframe.RootVerts, framework3D.NodeTypes, true);
            this.Framework3D.ApplyInfillTypeFromInfillClass(this.Framework3D.Wireframe.RootFaces, framework3D.InfillTypes, true);
            // Collects errors from UpdateWireframeModelObject further down. It is not read
            // afterwards.
            M_Error err = new M_Error();
            foreach (BuildingBlockChain chain in framework3D.Structure.Blocks.Chains)
            {
                WireframeGroup wg = chain.WireframeObject;
                // The loop iterates over a copy of the group's collection rather than the
                // collection itself while its elements are invalidated.
                foreach (HydroWireframeVertex item in new List<WireframeVertex>(wg.Verts))
                {
                    item.InvalidateModelObject();
                    item.InvalidateGeometry();
                }
                foreach (HydroWireframeEdge item in new List<WireframeEdge>(wg.AllEdges))
                {
                    item.InvalidateModelObject();
                }
                foreach (HydroWireframeFace item in new List<WireframeFace>(wg.AllFaces))
                {
                    item.InvalidateModelObject(false);
                    item.InvalidateGeometry(false);
                }
            }
            // Edge references are refreshed before the model objects are rebuilt, and the scene is
            // updated before the 3D panel is repainted.
            framework3D.UpdateEdgeReference();
            this.Framework3D.UpdateWireframeModelObject(err);
            Scene.Update();
            updateInfillSymbolDisplay();
            panel_3D1.Invalidate();
        }
        #endregion

        #region Function Event (*_EVENT.CLASSE.cs)

        /// <summary>
        /// The face-division button is hidden for NavalArchitect buildings and otherwise enabled
        /// only when at least one plane is selected. The panel needs both conditions to show.
        /// </summary>
        private void HandleCoveringPlaneSelectionChanged(int selectionCount)
        {   // Manage
            buttonXFaceDivision.Enabled = selectionCount > 0;
            buttonXFaceDivision.Visible = framework3D.BuildingType != BuildingTypeEnum.NavalArchitect;
            p_faceDivision.Visible = selectionCount > 0 && framework3D.BuildingType != BuildingTypeEnum.NavalArchitect;
        }

        private void edgeIDsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The check mark is flipped even when the overlay does not exist, so the menu state is
            // kept for when it is created.
            edgeIDsToolStripMenuItem.Checked = !(edgeIDsToolStripMenuItem.Checked);

            if(EdgeIDs != null)
            {
                EdgeIDs.Visible = edgeIDsToolStripMenuItem.Checked;
                panel_3D1.Invalidate();
            }
        }

        private void nodeIDsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            nodeIDsToolStripMenuItem.Checked = !(nodeIDsToolStripMenuItem.Checked);

            if (NodeIDs != null)
            {
                NodeIDs.Visible = nodeIDsToolStripMenuItem.Checked;
                panel_3D1.Invalidate();
            }
        }

        private void infillIDsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            infillIDsToolStripMenuItem.Checked = !(infillIDsToolStripMenuItem.Checked);

            if (InfillIDs != null)
            {
                InfillIDs.Visible = infillIDsToolStripMenuItem.Checked;
                panel_3D1.Invalidate();
            }
        }

        private void buttonTrims_Click(object sender, EventArgs e)
        {
            // Opens the viewer through the shared static interface instance, passing this editor's
            // framework.
            global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.OpenTrimsViewer(this.Framework3D);
        }

        /// <summary>
        /// Grows result from one end (left means index 0, otherwise the last index) along edges to
        /// nodes in listNodes, then recurses from the new end. For example, with the chain A-B-C-D
        /// and result [B,C], the left pass inserts A, then stops at A, which has only one listed
        /// neighbour. The right pass then adds D.
        /// </summary>
        private bool sortListNodes(List<WireframeVertex> result, List<WireframeVertex> listNodes, bool left)
        {
            WireframeVertex firstOrLast = left ? result[0] :result[result.Count - 1];

            int countNodesConnected = 0;      
            bool addedNode = false;

            foreach (HydroWireframeEdge e in firstOrLast.AllEdges)
            {
                WireframeVertex next = firstOrLast.Equals(e.EndVertex) ? e.StartVertex : e.EndVertex;
                if (listNodes.Contains(next))
                {
                    if (!result.Contains(next))
                    {
                        if (left)
                        {
                            result.Insert(0, next);
                        }
                        else
                        {
                            result.Add(next);
                        }
                        countNodesConnected++;
                        addedNode = true;
                    }
                    else
                    {
                        countNodesConnected++;
                    }
                    
                }
            }

            // More than two listed neighbours means a branch, so the chain is rejected. Fewer than
            // two means the end of the chain is reached. Exactly two is the normal interior case.
            if (countNodesConnected > 2)
                return false;
            else if (countNodesConnected < 2)
                return true;
            else
            {
                // If exactly two neighbours were counted but none was new, both were already in
                // result, so growth stops without error.
                return addedNode ? sortListNodes(result, listNodes, left) : true;
            }


        }

        /// <summary>
        /// Returns true when any edge of node1 has node2 as its start or end vertex.
        /// </summary>
        private bool isNodesAreConnected(WireframeVertex node1, WireframeVertex node2)
        {
            bool connected = false;

            foreach (HydroWireframeEdge edge in node1.AllEdges)
            {
                connected = connected || node2.Equals(edge.StartVertex) || node2.Equals(edge.EndVertex);
            }

            return connected;
        }

        /// <summary>
        /// Returns the first listed neighbour found through node's edges, in edge order. If no edge
        /// reaches another listed node, it returns node itself.
        /// </summary>
        private WireframeVertex getNextNode(WireframeVertex node, List<WireframeVertex> listNodes)
        {
            foreach (HydroWireframeEdge e in node.AllEdges)
            {
                if (listNodes.Contains(e.StartVertex) && !node.Equals(e.StartVertex))
                {
                    return e.StartVertex;
                }
                else if (listNodes.Contains(e.EndVertex) && !node.Equals(e.EndVertex))
                {
                    return e.EndVertex;
                }
            }

            return node; //else
        }

        /// <summary>
        /// Among neighbours of node that are outside listNodes, picks the one whose offset from
        /// node has the largest sine of angle to the line through the chain ends, that is, the most
        /// nearly perpendicular. It returns node itself when there is no such neighbour.
        /// </summary>
        private WireframeVertex getProjectionDirection(WireframeVertex node, List<WireframeVertex> listNodes)
        {
            //get the next nodes
            WireframeVertex first = listNodes[0];
            WireframeVertex last = listNodes[listNodes.Count - 1];

            List<WireframeVertex> listNodesPossible = new List<WireframeVertex>();

            foreach (HydroWireframeEdge e in node.AllEdges)
            {
                if (!listNodes.Contains(e.StartVertex) && !node.Equals(e.StartVertex))
                {
                    listNodesPossible.Add(e.StartVertex);
                }

                if (!listNodes.Contains(e.EndVertex) && !node.Equals(e.EndVertex))
                {
                    listNodesPossible.Add(e.EndVertex);
                }
            }

            //get the one with the largest angle
            WireframeVertex result = node;
            double angleMax = -1000000;
            double angle = 0;

            // The reference line runs from the first chain node to the last. Only the two ends are
            // used, and the alignment never moves them.
            Vect3 dir = listNodes[0].Coords - listNodes[listNodes.Count - 1].Coords;
            foreach (WireframeVertex adjNode in listNodesPossible)
            {
                Vect3 vectToAdjNode = node.Coords - adjNode.Coords;

                // Acos of the normalised dot product gives an angle between 0 and π. Its sine
                // peaks at π/2, so 30° and 150° score equally at 0.5.
                angle = Math.Acos(Vect3.Dot(dir, vectToAdjNode) / (Math.Sqrt(dir.x * dir.x + dir.y * dir.y + dir.z * dir.z) * Math.Sqrt(vectToAdjNode.x * vectToAdjNode.x + vectToAdjNode.y * vectToAdjNode.y + vectToAdjNode.z * vectToAdjNode.z)));
                if (Math.Sin(angle) > Math.Sin(angleMax))
                {
                    angleMax = angle;
                    result = adjNode;
                }
            }

            return result;
        }

        /// <summary>
        /// Walks consecutive triples in list order. Each non-degenerate triple gives a unit normal,
        /// and all of these must be parallel to the first one. Nearly collinear triples are
        /// skipped, and three nodes or fewer always pass.
        /// </summary>
        private bool isNodesAreCoplanair(List<WireframeVertex> nodesList)
        {
            if (nodesList.Count <= 3)
                return true;

            Vect3 normalVect = Vect3.Zero;
            Vect3 v1 = Vect3.Zero;
            Vect3 v2 = Vect3.Zero;
            Vect3 crossVect = Vect3.Zero;

            // For example, (0,0,0),(1,0,0),(1,1,0) gives the cross product (0,0,-1). The next
            // triple, (1,0,0),(1,1,0),(1,1,1), gives (-1,0,0), which is not parallel, so the
            // function returns false.
            for (int i = 1; i < nodesList.Count - 1; i++)
            {
                v1 = nodesList[i - 1].Coords - nodesList[i].Coords;
                v2 = nodesList[i + 1].Coords - nodesList[i].Coords;
                crossVect = v1.Cross(v2);
                if (!crossVect.ApproximateEquals(Vect3.Zero))
                {
                    crossVect.Normalize();

                    if (normalVect.ApproximateEquals(Vect3.Zero))
                    {
                        normalVect = crossVect;
                    }
                    else if (!normalVect.IsParallelTo(crossVect))
                    {
                        return false;
                    }
                }               
            }

            return true;
        }

        /// <summary>
        /// Re-evaluates the whole alignment test on the current selection each time it is called.
        /// The sorted list is discarded.
        /// </summary>
        public void UpdateButtonNodesAlignementTool()
        {
            List<WireframeVertex> list = new List<WireframeVertex>();
            buttonNodesAlignement.Enabled = isNodesAlignementPossible(this.selectTool.SelectedNodes, ref list);

        }

        /// <summary>
        /// Runs the same test as the button, for deciding whether to offer the menu entry.
        /// </summary>
        public bool CanDisplayNodesAlignementMenu()
        {
            List<WireframeVertex> list = new List<WireframeVertex>();
            return isNodesAlignementPossible(this.selectTool.SelectedNodes, ref list);
        }

        /// <summary>
        /// The checks run on the current selection. nodesList is only used for the final count.
        /// sortedList is appended to, so callers must pass an empty list. On success it holds the
        /// chain in order from one end to the other. On failure it may be partly filled.
        /// </summary>
        public bool isNodesAlignementPossible(List<WireframeVertex> nodesList, ref List<WireframeVertex> sortedList)
        {
            if (this.selectTool.SelectedNodes.Count < 3)
                return false;

            if (!isNodesAreCoplanair(this.selectTool.SelectedNodes))
                return false;

            //Sort node in the list
            WireframeVertex n1 = getNextNode(this.selectTool.SelectedNodes[0], this.selectTool.SelectedNodes);
            sortedList.Add(this.selectTool.SelectedNodes[0]);
            sortedList.Add(n1);

            // The seed pair is [first selected node, one neighbour]. The left pass extends past
            // the seed and the right pass extends past the neighbour.
            if (!sortListNodes(sortedList, this.selectTool.SelectedNodes, true)) //left
                return false;

            if (!sortListNodes(sortedList, this.selectTool.SelectedNodes, false)) //right
                return false;

            // Joined ends would make a closed loop, and a sorted list shorter than the selection
            // means some selected nodes are not on the chain. Both cases are rejected.
            if (isNodesAreConnected(sortedList[0], sortedList[sortedList.Count - 1]))
                return false;

            //Test is sorting is full
            if (sortedList.Count != nodesList.Count)
                return false;

            WireframeVertex first = sortedList[0];
            WireframeVertex last = sortedList[sortedList.Count - 1];

            // Each interior node's target position is computed exactly as doNodesAlignement
            // computes it. The test fails if any target cannot be computed.
            foreach (HydroWireframeVertex v in sortedList)
            {
                List<WireframeVertex> checkList = new List<WireframeVertex>(sortedList);
                if (v != first && v != last)
                {
                    Vect3 newPos = new Vect3(0, 0, 0);

                    Vect3 project = getProjectionDirection(v, sortedList).Coords;// Getting the projection coplanair direction 
                    if (!v.getAlignementPosition((HydroWireframeVertex)first, (HydroWireframeVertex)last, project, ref newPos))
                        return false;

                    // The node is compared only with the other chain nodes at their current
                    // coordinates, using exact equality, so a near miss does not count as a clash.
                    checkList.Remove(v); //esclud the node

                    //Check if a node already exist on a this new position
                    foreach (HydroWireframeVertex node in checkList)
                    {
                        if (node.Coords.EqualsExactly(newPos))
                            return false;
                    }
                }
            }

            return true;

        }

        /// <summary>
        /// Moves the interior nodes of a valid selection and rebuilds everything that depends on
        /// their positions. An invalid selection does nothing.
        /// </summary>
        private void doNodesAlignement()
        {
            List<WireframeVertex> sortedList = new List<WireframeVertex>();

            if (isNodesAlignementPossible(this.selectTool.SelectedNodes, ref sortedList))
            {
                WireframeVertex first = sortedList[0];
                WireframeVertex last = sortedList[sortedList.Count - 1];

                //Set the position
                foreach (HydroWireframeVertex v in sortedList)
                {
                    if (v != first && v != last)
                    {
                        //Calcul of the new position
                        Vect3 newPos = new Vect3(0,0,0);

                        Vect3 project = getProjectionDirection(v, sortedList).Coords;// Getting the projection coplanair direction 
                        // The return value is not checked here because isNodesAlignementPossible
                        // already required it to succeed. Moving earlier nodes does not change
                        // later targets, because only the fixed ends, v itself and neighbours
                        // outside the chain are read.
                        v.getAlignementPosition((HydroWireframeVertex)first, (HydroWireframeVertex)last, project, ref newPos);

                        //Translation of the node                  
                        v.setCoords(newPos);
                    }

                    // Every chain node, ends included, invalidates its edges, both endpoints of
                    // each edge, and its faces. This way a moved node's neighbours and shared
                    // faces are rebuilt too.
                    foreach (HydroWireframeEdge e in v.AllEdges)
                    {
                        e.InvalidateModelObject();
                        e.InvalidateGraphElement();

                        e.StartVertex.InvalidateModelObject();
                        e.StartVertex.InvalidateGeometry();
                        e.StartVertex.InvalidateGraphElement();

                        e.EndVertex.InvalidateModelObject();
                        e.EndVertex.InvalidateGeometry();
                        e.EndVertex.InvalidateGraphElement();
                    }

                    foreach (HydroWireframeFace f in v.AllFaces)
                    {
                        f.InvalidateGeometry(false);
                        f.InvalidateDerivedData();
                        f.InvalidateGraphElement();
                    }
                }

                // Errors from the model update are collected here but not inspected.
                M_Error err = new M_Error();

                this.Framework3D.UpdateWireframeModelObject(err);

                //Update the views
                GridDimensionTool.InvalidateDimensions();
                // Dimensions are invalidated before the views are invalidated and redrawn. After
                // that the scene, infill symbols, 3D panel and position panel are refreshed.
                GridDimensionTool.InvalidateViews();
                GridDimensionTool.UpdateViews();

                Scene.Update();
                updateInfillSymbolDisplay();
                panel_3D1.Invalidate();

                UpdatePositionPanel();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // XOR flips this bit of the extended window style: it is cleared if the base class
                // set it, and set otherwise.
                cp.ExStyle = (cp.ExStyle ^ 0x00010000);
                return cp;
            }
        }

        /// <summary>
        /// Each click opens a new, modeless explorer on the current structure, with this control
        /// passed as its owner.
        /// </summary>
        private void btStructureXplorer_Click(object sender, EventArgs e)
        {
            // Create and show
            FwkEditor3D.Forms.Utilities.StructureExplorer structureExplorer = new FwkEditor3D.Forms.Utilities.StructureExplorer(framework3D.structure, this);
            structureExplorer.Show();
        }
        #endregion

        /// <summary> 
        /// Libérer toutes les ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only on an explicit Dispose, not during
            // finalisation.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
