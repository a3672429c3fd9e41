/*
 * Event handlers for the editor control. Selection callbacks from the 3D view move the UI phase
 * between edge, infill and node editing, pass the first selected element to the matching tab form,
 * and enable or disable tool buttons from the current selection. Menu handlers flip face normals,
 * refresh node geometry and import an XML model into the wireframe. Translate relabels the
 * controls between a Begin and an End call. CommandStack_AfterExecution runs after commands
 * execute: it re-analyses element classes, updates block shapes, invalidates geometry created by
 * blocks, rebuilds the model and views, and then queues parameter re-injection for pergola blocks
 * through BeginInvoke.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Rendering;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using DevComponents.DotNetBar.SuperGrid.Style.Accessories;
using Framework3D;
using Framework3D.Geometry;
using Framework3D.Geometry.Blocks;
using Framework3D.VirtualDatabase;
using GlmSharp;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Commands;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;
using Kernel.dotnet;
using Presentation.Winforms;
using Presentation.Winforms.Translation;
using SharpDX.Direct3D11;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using TelterelWireframeEdge = Framework3D.Geometry.HydroWireframeEdge;
using TelterelWireframeFace = Framework3D.Geometry.HydroWireframeFace;
using TelterelWireframeVertex = Framework3D.Geometry.HydroWireframeVertex;

namespace FwkEditor3D
{
    public partial class MainForm : UserControl
    {
        #region Events

        /// <summary>
        /// Callback event on selected an element
        /// </summary>
        private void OnElementsSelected(List<ProjectElement> pElements)
        {
            // Only the first element of the list is read, so an empty list throws
            // ArgumentOutOfRangeException here. From an edge phase, selecting a face switches to
            // Infill. From Infill, selecting an edge switches back to Edge. Node and other phases
            // are left as they are.
            switch (Phase)
            {
                case UIPhase.Edge:
                case UIPhase.ColinearEdge:
                    if (pElements[0] is WireframeFace)
                    {
                        Phase = UIPhase.Infill;
                    }
                    break;
                case UIPhase.Infill:
                    if (pElements[0] is WireframeEdge)
                    {
                        Phase = UIPhase.Edge;
                    }
                    break;
            }

            // Routing tests the aliased Hydro types rather than the WireframeEdge and
            // WireframeFace types used in the switch above. An element only reaches a tab form if
            // it matches one of the aliases.
            if (pElements[0] is TelterelWireframeEdge)
            {
                TPFormEdge.ElementSelected(pElements[0] as TelterelWireframeEdge);
                // If neither edge mode item is checked, this falls into the handler's branch that
                // sets Phase to Edge and selects the edge tab without changing the check marks.
                if(!(edgeNormalModeMenuItem.Checked || edgeColinearModeMenuItem.Checked))
                    OnEdgeNormalModeClick(this, new EventArgs());
            }
            else if (pElements[0] is TelterelWireframeFace)
            {
                TPFormInfill.ElementSelected(pElements[0] as TelterelWireframeFace);
                // A face selection can change whether the infill-equal tool applies, so its button
                // state is refreshed before face lasso mode is forced on.
                UpdateButtonInfillEqualTool();
                if (!cbtnLassoSelectionFace.Checked)
                {
                    cbtnLassoSelectionFace.Checked = true;
                }
            }
            else if (pElements[0] is TelterelWireframeVertex)
            {
                TPFormNode.ElementSelected(pElements[0] as TelterelWireframeVertex);
            }
            // Runs for every selection, whichever type branch was taken.
            UpdatePositionPanel();
        }

        /// <summary>
        /// Callback event on deselected an element
        /// </summary>
        private void OnElementsDeselected(List<ProjectElement> pElements)
        {
            // Deselection is routed by the current Phase, not by the element's type. If the
            // element doesn't match the phase, the `as` cast yields null and the form receives
            // null. Phases not listed here only refresh the position panel.
            switch (Phase)
            {
                case UIPhase.Edge:
                case UIPhase.ColinearEdge:
                    TPFormEdge.ElementDeselected(pElements[0] as TelterelWireframeEdge);
                    break;
                case UIPhase.Node:
                    TPFormNode.ElementDeselected(pElements[0] as TelterelWireframeVertex);
                    break;
                case UIPhase.Infill:
                    TPFormInfill.ElementDeselected(pElements[0] as TelterelWireframeFace);
                    break;
            }

            UpdatePositionPanel();
        }



        /// <summary>
        /// Callback event on selection is changed (multiple selection)
        /// </summary>
        private void OnSelectionChanged(List<ProjectElement> elements)
        {

            // The slope and fold checks read the select tool's edge list, not the elements
            // argument. The two lists can differ when non-edge elements are also selected.
            List<WireframeEdge> selectedEdges = selectTool.SelectedEdges;
            if (selectedEdges.Count > 0)
            {
                // The slope tool needs every selected edge to be colinear with the first one, and
                // the first one to be a contour edge. For example, two colinear contour edges
                // enable it, but the same pair listed with a non-contour edge first disables it.
                bt_Slope.Enabled = selectedEdges.areAllColinearToEdge(selectedEdges[0]) && selectedEdges[0].IsContour;
            }
            else
            {
                bt_Slope.Enabled = false;
            }

            GridDimensionTool.OnSelectionChanged(elements);
            UpdateButtonInfillEqualTool();
            UpdateButtonNodesAlignementTool();

            //FoldEdge
            if (selectedEdges.Count > 0)
            {
                // Find returns null only when no element is something other than a WireframeEdge.
                // Any selected face or vertex therefore disables folding.
                bool enabled = elements.Find(elem => !(elem is WireframeEdge)) == null;

                //Check colinear
                if (enabled)
                {
                    enabled = selectedEdges.areAllColinearToEdge(selectedEdges[0]);
                    if (enabled)
                    {
                        // The loop stops at the first edge that can fold the structure. Folding is
                        // enabled if any one edge qualifies, not all of them. For edges A (cannot
                        // fold) and B (can fold), the result is true.
                        foreach (WireframeEdge edge in selectedEdges)
                        {
                            enabled = SelectedEdgeCanFoldTheStructure(edge);
                            if (enabled)
                                break;
                        }
                    }
                }
                bt_FoldEdge.Enabled = enabled;
            }
            else
            {
                bt_FoldEdge.Enabled = false;
            }

            // These restrictions apply only when the current face's infill type is frame-locked.
            // Otherwise this method leaves the tab form buttons in their previous state.
            if(CurrentFace != null && CurrentFace.InfillType != null && CurrentFace.InfillType.FrameLocked)
            {
                if(Phase == UIPhase.Edge || Phase == UIPhase.ColinearEdge)
                {
                    // A single contour edge anywhere in the selection disables the apply-all and
                    // reverse buttons.
                    bool contourEdgeSelected = false;
                    foreach (ProjectElement projEl in elements)
                    {
                        if(projEl is WireframeEdge && ((WireframeEdge)projEl).IsContour)
                        {
                            contourEdgeSelected = true;
                            break;
                        }
                    }
                    TPFormEdge.setAllButtonApply(!contourEdgeSelected);
                    TPFormEdge.ReverseButtonEnabled = !contourEdgeSelected;
                    TPFormEdge.UpdateDeleteButton(elements);
                }
                else if(Phase == UIPhase.Node)
                {
                    bool cornerNodeSelected = false;
                    foreach (ProjectElement projEl in elements)
                    {
                        // The corner test is an exact, case-sensitive string comparison on
                        // NodeTypeName.
                        if (projEl is TelterelWireframeVertex && ((TelterelWireframeVertex)projEl).NodeTypeName == "Corner")
                        {
                            cornerNodeSelected = true;
                            break;
                        }
                    }
                    TPFormNode.setAllButtonApply(!cornerNodeSelected);
                    TPFormNode.UpdateDeleteButton(elements);
                }
            }

            //Face division
            buttonXFaceDivision.Enabled = coveringPlaneSelectionTool.SelectedCoveringPlane.Count > 0;
        }




        #endregion Events



        #region Menu Events

        /// <summary>
        /// Every face's normal is flipped first, then the model objects are rebuilt once. Errors
        /// from the rebuild are collected and shown only after the grid views, the scene and the 3D
        /// panel have been refreshed.
        /// </summary>
        private void buttonItemInvertNormals_Click(object sender, EventArgs e)
        {
            foreach (TelterelWireframeFace face in Framework3D.Wireframe.AllFaces)
            {
                face.InvertNormal();
            }
            M_Error error = new M_Error();
            Framework3D.UpdateWireframeModelObject(error);
            GridDimensionTool.InvalidateViews();
            GridDimensionTool.UpdateViews();
            Scene.Update();
            panel_3D1.Invalidate();
            ShowErrors(error);
        }

        /// <summary>
        /// Nothing is renumbered directly here. Each vertex's geometry is invalidated, so the next
        /// Scene.Update rebuilds it, and the panel is then redrawn.
        /// </summary>
        private void bt_renumberNode_Click(object sender, EventArgs e)
        {
            foreach (TelterelWireframeVertex vertex in framework3D.Wireframe.Verts)
            {
                vertex.InvalidateGeometry();
            }
            Scene.Update();
            panel_3D1.Invalidate();
        }
        #endregion Menu Events

        #region Translate Events
        /// <summary>
        /// All lookups sit between Begin and End on the same H_Translate instance.
        /// TranslateComponent takes a control and a numeric key. TranslateMessage takes the
        /// "FRMW3D" section, a key and a literal default text.
        /// </summary>
        private void Translate(H_Translate aTranslation)
        {
            aTranslation.Begin();

            buttonItemMenuFile.Text = aTranslation.TranslateComponent(buttonItemMenuFile, 8);
            buttonItemMenuEdit.Text = aTranslation.TranslateComponent(buttonItemMenuEdit, 9);
            buttonItemMenuOption.Text = aTranslation.TranslateComponent(buttonItemMenuOption, 10);
            bt_openedgecolorpalette.Text = aTranslation.TranslateComponent(bt_openedgecolorpalette, 11);
            buttonItemMenuHelp.Text = aTranslation.TranslateComponent(buttonItemMenuHelp, 57);
            
            buttonMenuSave.Text = aTranslation.TranslateComponent(buttonMenuSave, 12);
            buttonMenuExit.Text = aTranslation.TranslateComponent(buttonMenuExit, 13);

            buttonItemInvertNormals.Text = aTranslation.TranslateComponent(buttonItemInvertNormals, 14);
            buttonItem5.Text = aTranslation.TranslateComponent(buttonItem5, 15);
            buttonOpenEdgeColorPalette.Text = aTranslation.TranslateComponent(buttonOpenEdgeColorPalette, 16);
            
            buttonItemSave2File.Text = aTranslation.TranslateComponent(buttonItemSave2File, 17);
            buttonItemSave2Amadeus.Text = aTranslation.TranslateComponent(buttonItemSave2Amadeus, 18);
            buttonItemLoadFromFile.Text = aTranslation.TranslateComponent(buttonItemLoadFromFile, 19);
            buttonItemLoadFromAmadeus.Text = aTranslation.TranslateComponent(buttonItemLoadFromAmadeus, 20);
            bt_renumberNode.Text = aTranslation.TranslateComponent(bt_renumberNode, 21);
            buttonMenuAbout.Text = aTranslation.TranslateComponent(buttonMenuAbout, 22);


            checkBoxEdgeColor.Text = aTranslation.TranslateComponent(checkBoxEdgeColor, 31);
            checkBoxNodeColor.Text = aTranslation.TranslateComponent(checkBoxNodeColor, 32);
            checkBoxItemDisplayFBlines.Text = aTranslation.TranslateComponent(checkBoxItemDisplayFBlines, 33);
            checkBoxItemDisplayNormalFaces.Text = aTranslation.TranslateComponent(checkBoxItemDisplayNormalFaces, 34);

            //Geometry
            l_strapn.Text = aTranslation.TranslateComponent(l_strapn, 87);

            lb_selectionMode.Text = aTranslation.TranslateComponent(lb_selectionMode, 223);
            lb_faceDivision.Text = aTranslation.TranslateComponent(lb_faceDivision, 224);
            lb_execution.Text = aTranslation.TranslateComponent(lb_execution, 225);

            tsmi_globalDim.Text = aTranslation.TranslateComponent(tsmi_globalDim, 349);
            tsmi_displayDimension.Text = aTranslation.TranslateComponent(tsmi_displayDimension, 270);
            tsmi_fromOutsideSashDim.Text = aTranslation.TranslateComponent(tsmi_fromOutsideSashDim, 271);

            // Key 219 also labels the edgeMenuButton tooltip below, so both show the same text.
            edgeNormalModeMenuItem.Text = aTranslation.TranslateComponent(edgeNormalModeMenuItem, 219);
            edgeColinearModeMenuItem.Text= aTranslation.TranslateComponent(edgeColinearModeMenuItem, 234);

            labelGeomTools.Text = aTranslation.TranslateComponent(labelGeomTools, 322);
            labelDisplay.Text = aTranslation.TranslateComponent(labelDisplay, 323);
            edgeIDsToolStripMenuItem.Text = aTranslation.TranslateComponent(edgeIDsToolStripMenuItem, 363);
            nodeIDsToolStripMenuItem.Text = aTranslation.TranslateComponent(nodeIDsToolStripMenuItem, 364);
            infillIDsToolStripMenuItem.Text = aTranslation.TranslateComponent(infillIDsToolStripMenuItem, 365);

            //Right Panel
            tt_main.SetToolTip(this.buttonTrims, aTranslation.TranslateMessage("FRMW3D", 366, "__Trims"));
            tt_main.SetToolTip(this.buttonXF40HD, aTranslation.TranslateMessage("FRMW3D", 212, "__Execute HD"));
            tt_main.SetToolTip(this.buttonXF40, aTranslation.TranslateMessage("FRMW3D", 213, "__Execute"));
            tt_main.SetToolTip(this.buttonExecuteAndList, aTranslation.TranslateMessage("FRMW3D", 344, "__Execute then display Parts List"));
            tt_main.SetToolTip(this.buttonXCurtainWall, aTranslation.TranslateMessage("FRMW3D", 214, "__Import curtain wall"));
            tt_main.SetToolTip(this.buttonXFaceDivision, aTranslation.TranslateMessage("FRMW3D", 215, "__Face division"));

            tt_main.SetToolTip(this.cbtnLassoSelectionCoveringFace, aTranslation.TranslateMessage("FRMW3D", 216, "__Edit facade"));
            tt_main.SetToolTip(this.cbtnLassoSelectionFace, aTranslation.TranslateMessage("FRMW3D", 217, "__Edit Infills"));
            tt_main.SetToolTip(this.cbtnLassoSelectionNode, aTranslation.TranslateMessage("FRMW3D", 218, "__Edit nodes"));
            tt_main.SetToolTip(this.cbtnLassoSelectionPergolaBlocks, aTranslation.TranslateMessage("FRMW3D", 220, "__Edit pergola blocks"));
            tt_main.SetToolTip(this.cbtnLassoSelectionGroup, aTranslation.TranslateMessage("FRMW3D", 221, "__Edit Veranda blocks"));

            // Shares key 219 with the edge normal mode menu item.
            tt_main.SetToolTip(this.edgeMenuButton, aTranslation.TranslateMessage("FRMW3D", 219, "__Edit edges"));

            tt_main.SetToolTip(this.bt_backToEditMode, aTranslation.TranslateMessage("FRMW3D", 226, "__Back to edit mode"));
            tt_main.SetToolTip(this.btn_saveView, aTranslation.TranslateMessage("FRMW3D", 301, "__Save local camera"));
            tt_main.SetToolTip(this.bt_CreateGrid, aTranslation.TranslateMessage("FRMW3D", 338, "__Create Grid"));
            tt_main.SetToolTip(this.bt_CreateSash, aTranslation.TranslateMessage("FRMW3D", 339, "__Create Sash"));
            tt_main.SetToolTip(this.bt_transom, aTranslation.TranslateMessage("FRMW3D", 340, "__Add Transom"));
            tt_main.SetToolTip(this.bt_mullion, aTranslation.TranslateMessage("FRMW3D", 341, "__Add Mullion"));
            tt_main.SetToolTip(this.bt_AddHorizontalSegment, aTranslation.TranslateMessage("FRMW3D", 342, "__Add Horizontal Muntin"));
            tt_main.SetToolTip(this.bt_AddVerticalSegment, aTranslation.TranslateMessage("FRMW3D", 343, "__Add Vertical Muntin"));
            tt_main.SetToolTip(this.bt_dimensions, aTranslation.TranslateMessage("FRMW3D", 347, "__Dimension parameters"));
            tt_main.SetToolTip(this.cb_display_EdgeOrientation, aTranslation.TranslateMessage("FRMW3D", 83, "__Display edges orientation"));
            tt_main.SetToolTip(this.cb_displayInfillID, aTranslation.TranslateMessage("FRMW3D", 235, "__Display infills ID"));
            tt_main.SetToolTip(this.cb_display_InfillComposition, aTranslation.TranslateMessage("FRMW3D", 236, "__Display infills composition"));
            tt_main.SetToolTip(this.cb_display_InfillThickness, aTranslation.TranslateMessage("FRMW3D", 237, "__Display infills thickness"));
            tt_main.SetToolTip(this.cb_display_EdgeID, aTranslation.TranslateMessage("FRMW3D", 238, "__Display edges ID"));

            //3DView
            tt_main.SetToolTip(this.pictureViewPerspective, aTranslation.TranslateMessage("FRMW3D", 377, "__Diagonal view"));
            tt_main.SetToolTip(this.pictureViewSide, aTranslation.TranslateMessage("FRMW3D", 378, "__Side view "));
            tt_main.SetToolTip(this.pictureViewFront, aTranslation.TranslateMessage("FRMW3D", 379, "__Front/Back view"));
            tt_main.SetToolTip(this.pictureViewTop, aTranslation.TranslateMessage("FRMW3D", 380, "__Top/Down view"));
            tt_main.SetToolTip(this.pictureWorkPlane, aTranslation.TranslateMessage("FRMW3D", 381, "__Display grid"));
            tt_main.SetToolTip(this.picturePerspective, aTranslation.TranslateMessage("FRMW3D", 382, "__Change Perspective"));
            tt_main.SetToolTip(this.cb_CameraMode, aTranslation.TranslateMessage("FRMW3D", 383, "__Switch up/down and forward/backward camera movements"));
            tt_main.SetToolTip(this.bt_reset_numbering, aTranslation.TranslateMessage("FRMW3D", 384, "__Reset node numbering"));
            tt_main.SetToolTip(this.bt_classAnalysis, aTranslation.TranslateMessage("FRMW3D", 385, "__Class analysis"));
            tt_main.SetToolTip(this.cb_Node_Coord, aTranslation.TranslateMessage("FRMW3D", 386, "__Display node coordinates"));
            tt_main.SetToolTip(this.cb_Normal, aTranslation.TranslateMessage("FRMW3D", 387, "__Display face normals"));

            // The on-screen info panels translate themselves from the same instance, passed by
            // ref. The view panel also receives BuildingType.
            onScreenEdgeInfo.InitializeLanguage(ref aTranslation);
            onScreenNodeInfo.InitializeLanguage(ref aTranslation);
            onScreenInfillInfo.InitializeLanguage(ref aTranslation);
            onScreenViewInfo.InitializeLanguage(ref aTranslation, BuildingType);

            //Cross Section
            lCrossSection.Text = aTranslation.TranslateMessage("FRMW3D", 228, lCrossSection.Text);
            // lCrossSection, just above, passes its own current text as the default instead of a
            // literal.
            tt_main.SetToolTip(this.btnCrossSectionPartial, aTranslation.TranslateMessage("FRMW3D", 229, "__Start Partial Cross Section"));
            tt_main.SetToolTip(this.btnCrossSectionComplete, aTranslation.TranslateMessage("FRMW3D", 230, "__Start Complete Cross Section"));
            tt_main.SetToolTip(this.btnCrossSectionStop, aTranslation.TranslateMessage("FRMW3D", 247, "__Stop Cross Section"));
            tt_main.SetToolTip(this.bt_FoldEdge, aTranslation.TranslateMessage("FRMW3D", 248, "__Fold edge"));
            tt_main.SetToolTip(this.bt_Slope, aTranslation.TranslateMessage("FRMW3D", 350, "__Incline tool"));
            tt_main.SetToolTip(this.bt_InfillEqual, aTranslation.TranslateMessage("FRMW3D", 330, "__Infill equal tool"));

            eqDimHeightToolStripMenuItem.Text = aTranslation.TranslateMessage("FRMW3D", 333, "__Equalize Infill Height");
            eqDimWidthToolStripMenuItem.Text = aTranslation.TranslateMessage("FRMW3D", 334, "__Equalize Infill Width");
            glDimHeightToolStripMenuItem.Text = aTranslation.TranslateMessage("FRMW3D", 335, "__Equalize Glazing Height");
            glDimWidthToolStripMenuItem.Text = aTranslation.TranslateMessage("FRMW3D", 336, "__Equalize Glazing Width");
            sashDimensionToolStripMenuItem.Text = aTranslation.TranslateMessage("FRMW3D", 337, "__Sash Dimensions");

            //Node Alignment
            tt_main.SetToolTip(this.buttonNodesAlignement, aTranslation.TranslateMessage("FRMW3D", 373, "__Nodes alignement"));
            // Uses the same key 373 as the tooltip above, so the menu item and the tooltip read
            // alike.
            nodesAlignementMenuItem.Text = aTranslation.TranslateMessage("FRMW3D", 373, "__Nodes alignement");

            #region PositionPanel
            // The position panel translates its own controls from the same instance.
            p_position.Translate(aTranslation);
            #endregion

            #region DebugTab
            // The tabs are addressed by index, so this relies on the debug tab control having the
            // Errors and Variables pages in that order.
            tc_debug.TabPages[0].Text = aTranslation.TranslateMessage("FRMW3D", 354, "__Errors");
            tc_debug.TabPages[1].Text = aTranslation.TranslateMessage("FRMW3D", 355, "__Variables");
            #endregion

            aTranslation.End();
        }
        #endregion

        #region Import XML
        /// <summary>
        /// Import model from XML file
        /// </summary>
        private void bt_import_Click(object sender, EventArgs e)
        {

            // If the dialog is cancelled, the method returns before anything in the model is
            // touched.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            XmlDocument doc = new XmlDocument();
            // With a null resolver, XmlDocument does not fetch external DTDs or entities while
            // loading the file.
            doc.XmlResolver = null;
            try
            {
                // If loading fails, a message is shown and the method returns with the current
                // wireframe unchanged.
                doc.Load(ofd.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            // The current wireframe is cleared once the file has loaded. If importing throws,
            // the model is left empty.
            framework3D.Wireframe.Clear();
            try
            {
                // Import exceptions are shown but not rethrown. ResetModel below runs in every
                // case, on whatever the wireframe holds afterwards.
                framework3D.ImportFromVeranda2(doc);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            ResetModel(framework3D.Wireframe);
        }
        #endregion

        #region Edges
       
        /// <summary>
        /// There are three outcomes. A click flagged by the menu button's clikedOnMenuItem sets the
        /// Edge phase and shows the edge tab. When neither mode item is checked, the result is the
        /// same. Otherwise both check marks are flipped. For example, with normal checked and
        /// colinear unchecked, a plain click leaves colinear checked and Phase set to ColinearEdge.
        /// </summary>
        private void OnEdgeNormalModeClick(object sender, EventArgs e)
        {
            if(edgeMenuButton.clikedOnMenuItem)
            {
                Phase = UIPhase.Edge;
                tc_main.SelectedTab = TPFormEdge;
            }
            else if (!edgeNormalModeMenuItem.Checked && !edgeColinearModeMenuItem.Checked)
            {
                Phase = UIPhase.Edge;
                tc_main.SelectedTab = TPFormEdge;
            }
            else
                AlternateEdgeModeMenuItem();
           
        }

        /// <summary>
        /// Mirrors OnEdgeNormalModeClick but targets ColinearEdge. Reaching the last branch still
        /// just flips both items, so a click can also land in normal mode.
        /// </summary>
        private void OnEdgeColinearModeClick(object sender, EventArgs e)
        {
            if (edgeMenuButton.clikedOnMenuItem)
            {
                Phase = UIPhase.ColinearEdge;
                tc_main.SelectedTab = TPFormEdge;
            }
            else if (!edgeNormalModeMenuItem.Checked && !edgeColinearModeMenuItem.Checked)
            {
                Phase = UIPhase.ColinearEdge;
                tc_main.SelectedTab = TPFormEdge;
            }
            else
                AlternateEdgeModeMenuItem();
        }

        /// <summary>
        /// Both items are inverted independently, and Phase then follows the normal item's new
        /// state: checked gives Edge, unchecked gives ColinearEdge.
        /// </summary>
        private void AlternateEdgeModeMenuItem()
        {
            edgeNormalModeMenuItem.Checked = !edgeNormalModeMenuItem.Checked;
            edgeColinearModeMenuItem.Checked = !edgeColinearModeMenuItem.Checked;

            if (edgeNormalModeMenuItem.Checked)
                Phase = UIPhase.Edge;
            else
                Phase = UIPhase.ColinearEdge;
        }
        #endregion Edges

        /// <summary>
        /// Runs when the edge context menu is opening. It passes the strip and its button to
        /// CheckContextMenuStrip, and the cancel arguments are not used.
        /// </summary>
        private void editEdges_menu_Open(object sender, CancelEventArgs e)
        {
            CheckContextMenuStrip(this, edgeMenuStrip, edgeMenuButton);
        }


        #region BuildingBlocks
        private void OnBuildingBlockAdded(BuildingBlock block)
        {
        }
        
        private void OnBuildingBlockChainRemoved(BuildingBlockChain chain, BuildingBlockWireframeModel model)
        {
        }

        /// <summary>
        /// Block selection and deselection are forwarded unchanged to the veranda blocks panel.
        /// </summary>
        private void OnBuildingBlockSelected(BuildingBlock block)
        {
            verandaBlocksExpandablePanel.BuildingBlockSelected(block);
        }

        private void OnBuildingBlockDeselected(BuildingBlock block)
        {
            verandaBlocksExpandablePanel.BuildingBlockDeselected(block);
        }
        #endregion

        /// <summary>
        /// The steps run in a fixed order. The operation group is popped, classes are analysed, and
        /// only then are types applied from those classes. Block shapes are updated, and block-made
        /// geometry is invalidated before the model rebuild. Views and the scene refresh after the
        /// rebuild. Height re-injection is queued last.
        /// </summary>
        public void CommandStack_AfterExecution(CommandStack commandStack, CommandStack.StateChangeTrigger trigger, Command[] commands)
        {

            Framework3D.Wireframe.PopOperationGroup();
            // Edge orientation is checked only for Wall buildings.
            if (Framework3D.BuildingType == BuildingTypeEnum.Wall)
            {
                EdgeOrientation.Check(Framework3D.Wireframe);
            }

            // Class analysis runs on the root edges, vertices and faces. The Apply calls below
            // read those classes, so the two must stay in this order.
            EdgeClass.ModelAnalysis(Framework3D.Wireframe.RootEdges, Framework3D.BuildingType);
            NodeClass.ModelAnalysis(Framework3D.Wireframe.RootVerts, Framework3D.BuildingType);
            InfillClass.ModelAnalysis(Framework3D.Wireframe.RootFaces, Framework3D.BuildingType);            
            Framework3D.ApplyEdgeTypeFromEdgeClass(Framework3D.Wireframe.RootEdges, framework3D.EdgeTypes);
            Framework3D.ApplyNodeTypeFromNodeClass(Framework3D.Wireframe.RootVerts, framework3D.NodeTypes);
            Framework3D.ApplyInfillTypeFromInfillClass(Framework3D.Wireframe.RootFaces, framework3D.InfillTypes);
            Framework3D.InitBlocksDimensions();

            // Each entry holds a block and two parameter-and-value pairs to re-inject once the
            // current update has finished.
            List<Tuple<BuildingBlock, Tuple<ObjectParameter, double, ObjectParameter, double>>> paramsToReadjust = new List<Tuple<BuildingBlock, Tuple<ObjectParameter, double, ObjectParameter, double>>>();
            foreach(BuildingBlockChain chain in Framework3D.Structure.Blocks.Chains)
            {
                //Particularity of pergola blocks, they can have undock/redock operations after shape update
                //We need to reinject section parameters at the end of the update
                SlopeShape shpBegin = chain.GetReferenceShape();
                // The reference shape is read before and after UpdateShapeReference.
                // GetParameterToReinject compares the two and returns null when there is nothing
                // to re-inject.
                BlockUpdater.UpdateShapeReference(chain);
                SlopeShape shpEnd = chain.GetReferenceShape();

                var sectionParamsBefore = shpBegin.GetParameterToReinject(shpEnd);
                if (sectionParamsBefore != null)
                {
                    // The block comes from the updated shape, and the `as` cast stores null if it
                    // is not a BuildingBlock.
                    paramsToReadjust.Add(new Tuple<BuildingBlock, Tuple<ObjectParameter, double, ObjectParameter, double>>(shpEnd.Block as BuildingBlock, sectionParamsBefore));
                }
            }

            //Update pipeline before wireframe model and geometry
            framework3D.Wireframe.RestoreFacesChildrenGroups();

            M_Error error = new M_Error();
            foreach (BuildingBlockChain chain in Framework3D.Structure.Blocks.Chains)
            {
                //Invalidate WireframeObjects (edges/node created by Blocks)
                WireframeGroup groupFromChain = chain.WireframeObject;
                // Each loop walks a copy of the group's collection rather than the live one. The
                // typed foreach variable means any element that isn't of the aliased type throws
                // InvalidCastException.
                foreach (TelterelWireframeVertex vertex in new List<WireframeVertex>(groupFromChain.Verts))
                {
                    vertex.InvalidateModelObject();
                    vertex.InvalidateGeometry();
                }

                foreach (TelterelWireframeEdge edge in new List<WireframeEdge>(groupFromChain.AllEdges))
                {
                    edge.InvalidateModelObject();
                }

                foreach (TelterelWireframeFace face in new List<WireframeFace>(groupFromChain.AllFaces))
                {
                    face.InvalidateModelObject(false);
                    face.InvalidateGeometry(false);
                }
            }

            M_Error error2 = new M_Error();
            // Collects errors from the full model rebuild. These are the errors shown below, after
            // the views have been updated.
            Framework3D.UpdateWireframeModelObject(error2);

            // Dimensions and views are invalidated, and the tab form items cleared, before
            // UpdateViews rebuilds the grid views.
            GridDimensionTool.InvalidateDimensions();
            GridDimensionTool.InvalidateViews();
            UpdateDimensionsMode();
            TPFormEdge.InvalidateItems();
            TPFormNode.InvalidateItems();
            TPFormInfill.InvalidateItems();
            GridDimensionTool.UpdateViews();

            ShowErrors(error2);
            // Veranda models draw infill info at size 3, and every other building type at size 1.
            if (Framework3D.BuildingType == BuildingTypeEnum.Veranda)
                Scene.InfillInfoSize = 3f;
            else
                Scene.InfillInfoSize = 1f;
            // Blocks are invalidated before Scene.Update so that the update rebuilds them, and the
            // panel is then redrawn.
            Scene.Scene_Updater.InvalidateBlocks();
            Scene.Update();
            panel_3D1.Invalidate();
            UpdateStrap();

            // Each saved tuple is split into two UpdateHeights calls. For (p1, 2.5, p2, 3.0), one
            // call gets (p1, 2.5) and the other (p2, 3.0). BeginInvoke posts both to the control's
            // message queue, so they run after this handler returns.
            foreach(Tuple<BuildingBlock, Tuple<ObjectParameter, double, ObjectParameter, double>> bParam in paramsToReadjust)
            {
                BeginInvoke(new UpdateHeightsDelegate(UpdateHeights), new object[] { new Tuple<BuildingBlock, Tuple<ObjectParameter, double>>(bParam.Item1, new Tuple<ObjectParameter, double>(bParam.Item2.Item1, bParam.Item2.Item2))});
                BeginInvoke(new UpdateHeightsDelegate(UpdateHeights), new object[] { new Tuple<BuildingBlock, Tuple<ObjectParameter, double>>(bParam.Item1, new Tuple<ObjectParameter, double>(bParam.Item2.Item3, bParam.Item2.Item4)) });
            }

        }

        /// <summary>
        /// The delegate matches UpdateHeights so that it can be passed to BeginInvoke with a single
        /// tuple argument.
        /// </summary>
        public delegate void UpdateHeightsDelegate(Tuple<BuildingBlock, Tuple<ObjectParameter, double>> parameter);

        public void UpdateHeights(Tuple<BuildingBlock, Tuple<ObjectParameter, double>> parameter)
        {
        }
    }
}
