/*
 * Holds the main form's handlers for building a sash model from a dialog, toggling dimension
 * overlays, running cross sections, folding the structure about an edge, moving selected nodes
 * from the position panel and equalising infills. Most handlers follow the same sequence: change
 * the wireframe, re-run the edge, node and infill classification where types may change, rebuild
 * model values, invalidate and update the dimension views, update the scene and repaint the 3D
 * panel. The dimension menu and the dimension button share the GridDimensionTool show flags, and
 * the OpeningDimensionPanel flag keeps the menu from reacting to its own setup. The cross-section
 * handlers swap UserTool out and back around one subscription to CrossSectionEnd.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing;


using Kernel.dotnet.SceneGraph;
using Welnevan.MathF.LinearAlgebra;
using Kernel.dotnet;

using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;



using FwkEditor3D.Tools;
using FwkEditor3D.Forms;

using Welnevan.Math.LinearAlgebra;
using Framework3D;
using Framework3D.VirtualDatabase;
using Framework3D.Geometry;

using SceneGraph;
using System.Linq;


using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Presentation.Winforms;
using Presentation.Winforms.Translation;


using System.Data;


using LockDimensionInfo = Framework3D.VirtualDatabase.LockDimensionInfo;

namespace FwkEditor3D
{
    /// <summary>
    /// 3D module for H3D Manager.
    /// </summary>
    public partial class MainForm : UserControl
    {
        private void bt_CreateSash_Click(object sender, EventArgs e)
        {
            var dialog = new CreateSashForm();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var generator = new Framework3D.Tools.WireframeGenerator(framework3D.Wireframe, framework3D.Wireframe.ViewContext);
                // The generator is built on the current wireframe before it is cleared, so AddSash
                // writes into the emptied wireframe and its view context.
                framework3D.Wireframe.Clear();
                generator.AddSash(dialog.SashCount, dialog.SashWidth, dialog.SashHeight);
                // Classification runs on edges, nodes and faces first, and the types are then
                // applied from those classes; the final true argument is passed to each apply
                // call.
                EdgeClass.ModelAnalysis(Framework3D.Wireframe.RootEdges, Framework3D.BuildingType);
                NodeClass.ModelAnalysis(Framework3D.Wireframe.RootVerts, Framework3D.BuildingType);
                InfillClass.ModelAnalysis(Framework3D.Wireframe.RootFaces, Framework3D.BuildingType);
                Framework3D.ApplyEdgeTypeFromEdgeClass(Framework3D.Wireframe.RootEdges, Framework3D.EdgeTypes, true);
                Framework3D.ApplyNodeTypeFromNodeClass(Framework3D.Wireframe.RootVerts, Framework3D.NodeTypes, true);
                Framework3D.ApplyInfillTypeFromInfillClass(Framework3D.Wireframe.RootFaces, Framework3D.InfillTypes, true);
                // The edge contour is only set when exactly one covering face exists; with zero or
                // several, the previous contour setting is left as it is.
                if (framework3D.Wireframe.CoveringFaces.Count() == 1)
                {
                    GridDimensionTool.SetEdgeContour(framework3D.Wireframe.CoveringFaces.First());
                }


                GridDimensionTool.InvalidateDimensions();
                GridDimensionTool.InvalidateViews();

                // The error object collects problems from MakeValuesAll, but this handler does not
                // inspect it afterwards.
                M_Error error = new M_Error();
                Framework3D.MakeValuesAll(true, error);

                Framework3D.CheckIsUsed();
                TPFormEdge.InvalidateItems();
                TPFormNode.InvalidateItems();
                TPFormInfill.InvalidateItems();
                GridDimensionTool.UpdateViews(true);
                if (mCamera.Perspective)
                {
                    ChangeCameraPerspective();
                }
                // The camera is updated before Scene.Update, and Focus runs after it, so the focus
                // is computed against the updated scene root.
                UpdateCamera();
                Scene.Update();
                updateInfillSymbolDisplay();
                mCamera.Focus(Scene, Scene.Root);
                panel_3D1.Invalidate();
            }
        }


        private void btnExecuteAndList_Click(object sender, EventArgs e)
        {
            // ExecuteF40 runs first, and only while its button is shown; the external call then
            // receives this control's window handle.
            if (buttonXF40.Visible)
                ExecuteF40();
            global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.executeAndList(this.Handle);
        }

        private void gridDimensionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }


        private void ms_globalDim_CheckedChanged(object sender, EventArgs e)
        {
            if (!OpeningDimensionPanel)
            {
                // Each flag needs both conditions: the item must be visible for the current
                // building type (cached by the Opening handler) and it must be checked, so a
                // hidden item always turns its flag off.
                GridDimensionTool.ShowGlobalDimensions = tsmi_globalDimVisible && tsmi_globalDim.Checked;
                GridDimensionTool.ShowConstructionDimension = tsmi_calcDimVisible && tsmi_calcDim.Checked;
                GridDimensionTool.ShowCoveringFaceDimension = tsmi_gridDimensionVisible && tsmi_displayDimension.Checked;
                var showOverlapDim = tsmi_overlapDimVisible && tsmi_fromOutsideSashDim.Checked;
                // Only a change of the overlap setting invalidates the computed dimensions; the
                // other three toggles only need the views redrawn.
                if (showOverlapDim != GridDimensionTool.ShowOverlapDimensions)
                {
                    GridDimensionTool.ShowOverlapDimensions = showOverlapDim;
                    GridDimensionTool.InvalidateDimensions();
                }
                GridDimensionTool.InvalidateViews();
                GridDimensionTool.UpdateViews(true);
                panel_3D1.Invalidate();
            }
        }

        private void ms_dimension_Opening(object sender, CancelEventArgs e)
        {
            // Raised around the Checked assignments so ms_globalDim_CheckedChanged ignores them,
            // and lowered before the menu is checked and shown.
            OpeningDimensionPanel = true;
            tsmi_globalDim.Visible = tsmi_globalDimVisible = framework3D.BuildingType == BuildingTypeEnum.Window || framework3D.BuildingType == BuildingTypeEnum.Showcase || (framework3D.BuildingType == BuildingTypeEnum.Door
                 && framework3D.Wireframe.CoveringFaces.Count() > 1);
            tsmi_globalDim.Checked = GridDimensionTool.ShowGlobalDimensions;
            tsmi_calcDim.Visible = tsmi_calcDimVisible = framework3D.BuildingType == BuildingTypeEnum.Window || framework3D.BuildingType == BuildingTypeEnum.Showcase;
            tsmi_calcDim.Checked = GridDimensionTool.ShowConstructionDimension;
            tsmi_displayDimension.Visible = tsmi_gridDimensionVisible = framework3D.BuildingType == BuildingTypeEnum.Door || framework3D.BuildingType == BuildingTypeEnum.Slidings;
            tsmi_displayDimension.Checked = GridDimensionTool.ShowCoveringFaceDimension;
            tsmi_fromOutsideSashDim.Visible = tsmi_overlapDimVisible = framework3D.BuildingType == BuildingTypeEnum.Door || framework3D.BuildingType == BuildingTypeEnum.Slidings || framework3D.BuildingType == BuildingTypeEnum.Window;
            tsmi_fromOutsideSashDim.Checked = GridDimensionTool.ShowOverlapDimensions;
            OpeningDimensionPanel = false;
            CheckContextMenuStrip(this, ms_dimension, bt_dimensions);
        }

        private void bt_dimensions_Click(object sender, EventArgs e)
        {
            bool validated = false;
            bool gbValue = false;
            if (framework3D.BuildingType == BuildingTypeEnum.Window || framework3D.BuildingType == BuildingTypeEnum.Showcase
                || (framework3D.BuildingType == BuildingTypeEnum.Door && framework3D.Wireframe.CoveringFaces.Count() > 1))
            {
                gbValue = !GridDimensionTool.ShowGlobalDimensions;
                validated = true;
                GridDimensionTool.ShowGlobalDimensions = gbValue;
            }
            if (framework3D.BuildingType == BuildingTypeEnum.Window || framework3D.BuildingType == BuildingTypeEnum.Showcase)
            {
                if (!validated)
                {
                    gbValue = !GridDimensionTool.ShowConstructionDimension;
                    validated = true;
                }
                GridDimensionTool.ShowConstructionDimension = gbValue;
            }
            if (framework3D.BuildingType == BuildingTypeEnum.Door || framework3D.BuildingType == BuildingTypeEnum.Slidings)
            {
                if (!validated)
                {
                    gbValue = !GridDimensionTool.ShowCoveringFaceDimension;
                    validated = true;
                }
                GridDimensionTool.ShowCoveringFaceDimension = gbValue;
            }
            GridDimensionTool.InvalidateViews();
            GridDimensionTool.UpdateViews(true);
            panel_3D1.Invalidate();
        }


        private bool onCrossSectionEnd()
        {
            crosssectionTool.CrossSectionEnd -= onCrossSectionEnd;
            crosssectionTool.EndCrossSection();

            btnCrossSectionComplete.Enabled = true;
            btnCrossSectionPartial.Enabled = true;
            btnCrossSectionStop.Visible = false;
            // Restores whichever tool was active when launchCrossSection ran.
            UserTool = beforeCrossSection;
            // The bool return type matches the CrossSectionEnd delegate; the Stop button handler
            // ignores the result.
            return true;
        }

        private void launchCrossSection(bool complete)
        {
            btnCrossSectionComplete.Enabled = false;
            btnCrossSectionPartial.Enabled = false;
            btnCrossSectionStop.Visible = true;


            crosssectionTool.Partial = !complete;
            crosssectionTool.CrossSectionEnd += onCrossSectionEnd;
            // The previous tool must be saved before UserTool is switched, otherwise
            // onCrossSectionEnd would restore the cross-section tool itself.
            beforeCrossSection = UserTool;
            UserTool = crosssectionTool;
        }

        private void evCrossSectionPartial(Object sender, EventArgs e)
        {
            launchCrossSection(false);
        }

        private void evCrossSectionComplete(Object sender, EventArgs e)
        {
            launchCrossSection(true);
        }

        private void evCrossSectionStop(object sender, EventArgs e)
        {
            onCrossSectionEnd();
        }


        private bool SelectedEdgeCanFoldTheStructure(WireframeEdge edgeSelected)
        {
            var sash = edgeSelected.Group;
            if (sash is HydroWireframeSash)
                return false;

            // The chain is ordered: its first edge's start vertex and its last edge's end vertex
            // are treated as the chain's two ends.
            var listOfEdges = Utility.getColinearEdge(edgeSelected);
            var firstEdge = listOfEdges.First();
            var firstVertx = listOfEdges.First().StartVertex;

            var lastEdge = listOfEdges.Last();
            var lastVertx = listOfEdges.Last().EndVertex;

            if ((firstVertx.AllFaces.Count() >= 3 && listOfEdges.First().EndVertex.AllFaces.Count() >= 3) ||
                (lastVertx.AllFaces.Count() >= 3 && listOfEdges.Last().StartVertex.AllFaces.Count() >= 3))
                return false;

            foreach (var face in lastVertx.AllFaces)
            {
                if (!lastEdge.AllFaces.Contains(face))
                    return false;
            }

            foreach (var face in firstVertx.AllFaces)
            {
                if (!firstEdge.AllFaces.Contains(face))
                    return false;
            }

            bool hasEdgeWithTwoFaces = false;
            foreach (var edge in listOfEdges)
            {
                if (edge.FaceCount >= 2)
                {
                    hasEdgeWithTwoFaces = true;
                    break;
                }
            }
            if (!hasEdgeWithTwoFaces)
                return false;

            return true;
        }

        private void bt_FoldEdge_Click(object sender, EventArgs e)
        {
            var edgeSelected = selectTool.SelectedEdges;

            // The callback given to the dialog only repaints the 3D panel.
            var dialog = new EdgeFolder(Scene, edgeSelected.First(), this.Framework3D, () =>
            {
                panel_3D1.Invalidate();
            });
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // A face of the selected covering face is captured before rotating, so that
                // afterwards the selection can be set to whatever covering face that face belongs
                // to then.
                var wireF = GridDimensionTool.SelectedCoveringFace.Faces.First();

                // The rotation is bracketed by push/pop on the root group, so the vertex moves are
                // grouped as one operation; the pop is passed true.
                this.Framework3D.Wireframe.PushOperationGroup(this.Framework3D.Wireframe.RootGroup);
                Framework3D.Wireframe.MoveVerticesAsRotation(dialog.GetVertexToRotate(), dialog.GetRotations(), edgeSelected.First(), dialog.GetRotationAngle());
                Framework3D.Wireframe.PopOperationGroup(true);
                GridDimensionTool.SelectedCoveringFace = wireF.CoveringFace;
                selectTool.DeselectAll();

                // The affected vertices are those lying on the colinear chain around the fold
                // edge, and they are reclassified together with that chain.
                var vertList = Utility.getVertexContainedIntoEdgesList(Utility.getColinearEdge(edgeSelected.First()));

                /* Apply */
                OnToolApplyedEdgeFolder(vertList, Utility.getColinearEdge(edgeSelected.First()), edgeSelected.First(), dialog.GetRotationAngle());
                // After deselecting, the originally selected edges are selected again through
                // their scene elements, so the user keeps the fold edge highlighted.
                var newSelect = new List<Kernel.dotnet.SceneGraph.GraphElement>();
                foreach (var edge in edgeSelected)
                {
                    newSelect.Add(((HydroWireframeEdge)edge).SceneEdge);
                }
                selectTool.Select(newSelect);
            }


        }
        private void OnToolApplyedEdgeFolder(List<WireframeVertex> listVertex, List<WireframeEdge> listEdges, WireframeEdge edgeAxe, double angle)
        {
            GridDimensionTool.SelectedElement.Clear();
            GridDimensionTool.InvalidateDimensions();
            GridDimensionTool.InvalidateViews();

            // Types are nulled before ModelAnalysis, so the classes are derived from the new
            // geometry and the apply calls then assign fresh types instead of keeping the old
            // ones.
            listEdges.ForEach(edge => ((HydroWireframeEdge)edge).EdgeType = null);
            listVertex.ForEach(vertex => ((HydroWireframeVertex)vertex).NodeType = null);

            EdgeClass.ModelAnalysis(listEdges, BuildingType);
            NodeClass.ModelAnalysis(listVertex, BuildingType);

            Framework3D.ApplyEdgeTypeFromEdgeClass(listEdges, Framework3D.EdgeTypes, true);
            Framework3D.ApplyNodeTypeFromNodeClass(listVertex, framework3D.NodeTypes, true);

            M_Error error = new M_Error();
            Framework3D.UpdateWireframeModelObject(error);

            // Here the contour is reset whenever at least one covering face exists, always using
            // the first one.
            if (framework3D.Wireframe.CoveringFaces.Count >= 1)
                GridDimensionTool.SetEdgeContour(framework3D.Wireframe.CoveringFaces.First());
            GridDimensionTool.UpdateViews(true);

            TPFormEdge.InvalidateItems();
            TPFormNode.InvalidateItems();
            Scene.Update();
            updateInfillSymbolDisplay();
            panel_3D1.Invalidate();
        }


        private void cb_Node_Coord_CheckedChanged(object sender, EventArgs e)
        {
            Scene.DisplayNodeCoord = cb_Node_Coord.Checked;
            panel_3D1.Invalidate();
        }

        private void bt_expand_Click(object sender, EventArgs e)
        {
            p_collapsedPosition.Visible = false;
            p_expandedPosition.Visible = true;
        }

        private void bt_collapse_Click(object sender, EventArgs e)
        {
            p_collapsedPosition.Visible = true;
            p_expandedPosition.Visible = false;
        }

        private void UpdatePositionPanel()
        {
            var nodes = selectTool.SelectedNodes;

            if (nodes.Count > 0)
            {
                p_position.Origin = (Vect3F)nodes[0].Coords;
                p_position.X = p_position.Origin.x;
                p_position.Y = p_position.Origin.y;
                p_position.Z = p_position.Origin.z;
                // Editing is disabled only when a current face exists, its infill type is
                // frame-locked, and the node is a HydroWireframeVertex whose node type name is
                // "Corner". If any one of these fails, the panel stays enabled.
                p_position.Enabled = CurrentFace == null || !CurrentFace.InfillType.FrameLocked || !(nodes[0] is HydroWireframeVertex) || !(((HydroWireframeVertex)nodes[0]).NodeTypeName == "Corner");
            }
            else
            {
                // With nothing selected the panel shows a zero origin and is disabled, so Apply
                // cannot run without a node.
                p_position.Origin = default(Vect3F);
                p_position.X = 0.0;
                p_position.Y = 0.0;
                p_position.Z = 0.0;
                p_position.Enabled = false;
            }
        }

        private void p_position_Apply(object sender, EventArgs e)
        {
            var translation = (Vect3)p_position.Translation;
            // Translations of 0.001 or less in length are ignored entirely, so nothing is
            // invalidated or rebuilt.
            if (translation.Length > 0.001)
            {
                var modifiedDim = false;
                var coveringFacesModified = new HashSet<HydroWireframeCoveringFace>();

                var sashesModified = new HashSet<HydroWireframeSash>();
                // The affected structures depend on the dimension tool's operation group. For an
                // infill group, the sashes of the selected nodes are collected; for any other
                // group, every covering face touching a selected node is collected. The sets
                // remove duplicates.
                var isSashSelection = GridDimensionTool.OperationGroup is HydroWireframeInfillGroup;

                if (isSashSelection)
                {
                    foreach (var node in selectTool.SelectedNodes)
                    {
                        // Only the first face of each node is used to find its sash, and the node
                        // is expected to touch at least one face.
                        var sash = node.AllFaces.First().Group as HydroWireframeSash;
                        if (sash != null)
                            sashesModified.Add(sash);
                    }
                }
                else
                {
                    foreach (HydroWireframeVertex node in selectTool.SelectedNodes)
                    {
                        var faces = node.AllFaces.Cast<HydroWireframeFace>().ToList();
                        faces.ForEach(face => coveringFacesModified.Add(face.CoveringFace));
                    }
                }

                // The nodes are moved before the check below, because the lock dimension
                // comparison recomputes from the moved vertices.
                foreach (HydroWireframeVertex node in selectTool.SelectedNodes)
                {
                    node.HCoords += translation;
                }

                if (isSashSelection)
                {
                    foreach (var sash in sashesModified)
                    {
                        // Copies of the stored roots are moved into the sash's own coordinate
                        // system from its normal, recomputed from the sash vertices, moved back,
                        // and then compared with the stored roots. Any difference means the move
                        // would change a locked dimension.
                        var hLD = new LockDimensionInfo.LockDimensionRoot(sash.HorizontalRoot);
                        var vLD = new LockDimensionInfo.LockDimensionRoot(sash.VerticalRoot);
                        var m = sash.GetMatrixCoordinateSystemFromNormal();
                        var invM = m.Inverse;
                        hLD.HomogenTransform(m);
                        vLD.HomogenTransform(m);
                        hLD.update(sash.Verts.ToList(), true);
                        vLD.update(sash.Verts.ToList(), true);
                        hLD.HomogenTransform(invM);
                        vLD.HomogenTransform(invM);
                        if (!hLD.Equals(sash.HorizontalRoot) || !vLD.Equals(sash.VerticalRoot))
                        {
                            //Modified dimension
                            modifiedDim = true;
                            // One difference is enough to ask the user, so the scan stops at the
                            // first modified sash or covering face.
                            break;
                        }
                    }
                }
                else
                {
                    foreach (HydroWireframeCoveringFace coveringFace in coveringFacesModified)
                    {
                        // The same comparison for covering faces works on copies of both trees,
                        // recomputed directly from the face's vertices without a coordinate
                        // change.
                        var horizontalLD = new LockDimensionInfo.LockDimensionTree(coveringFace.HorizontalLockDimTree);
                        var verticalLD = new LockDimensionInfo.LockDimensionTree(coveringFace.VerticalLockDimTree);
                        horizontalLD.Root.update(coveringFace.Vertices.ToList(), true);
                        verticalLD.Root.update(coveringFace.Vertices.ToList(), true);
                        if (!horizontalLD.Root.Equals(coveringFace.HorizontalLockDimTree.Root) || !verticalLD.Root.Equals(coveringFace.VerticalLockDimTree.Root))
                        {
                            //Modified dimension
                            modifiedDim = true;
                            break;
                        }
                    }
                }

                if (modifiedDim)
                {
                    var translateEngine = new H_Translate("FRMW3D");
                    var message = translateEngine.TranslateMessage("FRMW3D", 408, "__Existing locked dimensions are going to be deleted. Do you want to continue ?");
                    var title = translateEngine.TranslateMessage("FRMW3D", 409, "__Node shifting");
                    var result = MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // Subtracting the same translation undoes the move exactly. Nothing has been
                    // invalidated yet at this point, so returning leaves the model as it was.
                    if (result != DialogResult.Yes)
                    {
                        //Restore the previous coordinates
                        foreach (HydroWireframeVertex node in selectTool.SelectedNodes)
                        {
                            node.HCoords -= translation;
                        }
                        return;
                    }
                }

                // Every edge at a moved node is invalidated together with both of its end
                // vertices, and so is every face around the node, so the neighbours' derived data
                // is recomputed as well.
                foreach (HydroWireframeVertex node in selectTool.SelectedNodes)
                {
                    foreach (HydroWireframeEdge edge in node.AllEdges)
                    {
                        edge.InvalidateModelObject();
                        edge.InvalidateGraphElement();
                        edge.StartVertex.InvalidateModelObject();
                        edge.StartVertex.InvalidateGeometry();
                        edge.StartVertex.InvalidateGraphElement();

                        edge.EndVertex.InvalidateModelObject();
                        edge.EndVertex.InvalidateGeometry();
                        edge.EndVertex.InvalidateGraphElement();
                    }

                    foreach (HydroWireframeFace face in node.AllFaces)
                    {
                        face.InvalidateGeometry(false);
                        face.InvalidateDerivedData();
                        face.InvalidateGraphElement();
                    }
                }

                // Lock dimension trees are rebuilt only for the structures collected earlier.
                // Covering faces are also marked as needing an update and are given the full
                // covering face list.
                if (isSashSelection)
                {
                    foreach (var sash in sashesModified)
                    {
                        sash.updateLockDimensionTree();
                    }
                }
                else
                {
                    foreach (HydroWireframeCoveringFace coveringFace in coveringFacesModified)
                    {
                        coveringFace.NeedsUpdate = true;
                        coveringFace.updateLockDimensionTree(framework3D.Wireframe.CoveringFaces);
                    }
                }

                M_Error error = new M_Error();
                Framework3D.UpdateWireframeModelObject(error);
                GridDimensionTool.InvalidateDimensions();
                GridDimensionTool.InvalidateViews();
                GridDimensionTool.UpdateViews(true);
                Scene.Update();
                updateInfillSymbolDisplay();

                panel_3D1.Invalidate();
                // Reloads the panel from the moved first node, so its origin matches the new
                // coordinates.
                UpdatePositionPanel();
            }
        }

        private void InfillEqualMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            InfillEqTool.FacesSelected = selectTool.SelectedFaces;
            InfillEqTool.CheckMenu();
            CheckContextMenuStrip(this, InfillEqualMenuStrip, bt_InfillEqual);

        }
        private void InfillEqualMenuStrip_Closing(object sender, System.ComponentModel.CancelEventArgs e) 
        {
            // Sets the fifth and sixth menu items visible whenever the menu closes.
            InfillEqualMenuStrip.Items[4].Visible = true;
            InfillEqualMenuStrip.Items[5].Visible = true;
        }
        
        private void nodesMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // The first item, node alignment, is enabled only when CanDisplayNodesAlignementMenu
            // allows it, and this is checked again each time the menu opens.
            nodesMenuStrip.Items[0].Enabled = CanDisplayNodesAlignementMenu();

            CheckContextMenuStrip(this, nodesMenuStrip, null);
        }

        private void nodesMenuStrip_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
           nodesMenuStrip.Hide();
        }

        private void nodesMenuStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the toolbar button both run the same alignment.
            doNodesAlignement();
        }
        private void bt_nodesAlignement_Click(object sender, EventArgs e)
        {
            doNodesAlignement();
        }

        private void eqDimHeightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Equalises wireframe heights using the current overlap-dimension setting. The button
            // image then switches to this item's image, so the button shows the last chosen mode.
            InfillEqTool.InfillEquallDo(InfillEqualMenu.Wireframe_Height, GridDimensionTool.ShowOverlapDimensions);
            bt_InfillEqual.Image = eqDimHeightToolStripMenuItem.Image;
        }


        private void eqDimWidthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as the height case, but for wireframe widths.
            InfillEqTool.InfillEquallDo(InfillEqualMenu.Wireframe_Width, GridDimensionTool.ShowOverlapDimensions);
            bt_InfillEqual.Image = eqDimWidthToolStripMenuItem.Image;
        }

        private void glDimHeightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same pattern for glazing heights, again passing the overlap-dimension setting.
            InfillEqTool.InfillEquallDo(InfillEqualMenu.Glazing_Height, GridDimensionTool.ShowOverlapDimensions);
            bt_InfillEqual.Image = glDimHeightToolStripMenuItem.Image;
        }
    }
}
