/*
 * Hosts the 3D wireframe editor as a user control. The Phase property drives the editing mode:
 * each change first undoes the old phase's buttons, panels and tool, records it in previousPhase,
 * then sets up the new phase's tool, tab and side panel before a repaint. UserTool switches the
 * single active tool in the 3D panel's tool list, and most phases install the shared selectTool
 * after setting its own Phase. ShowGroup walks the group tree from the wireframe root and marks
 * scene edges, infills and nodes as background or foreground. InvertSelectedFacesNormals flips the
 * selected faces, then runs a fixed sequence: invalidate, rebuild the model, refresh dimensions,
 * the scene and the infill symbols, reselect and report errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Kernel.dotnet.SceneGraph;
using Label = System.Windows.Forms.Label;
using Kernel.dotnet;

using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using FwkEditor3D;

using Welnevan.Wireframe;

using Welnevan.Math.LinearAlgebra;
using FwkEditor3D.VisualObjects;
using FwkEditor3D.Tools.Modeler;
using FwkEditor3D.Tools;
using Kernel.dotnet.Framework;
using System.Threading;
using FwkEditor3D.Forms;
using EvnoroComponents;
using System.Runtime.InteropServices;




using Welnevan.AppFwExt.ProjectFramework;



namespace FwkEditor3D
{
    public partial class MainForm : UserControl
    {

        public Welnevan.Math.LinearAlgebra.Vect3 polyInsertNormal;
        public List<Welnevan.Math.LinearAlgebra.Vect3> polyInsert = null;

        public event TakeSnapEventHandler SaveView;

        /// <summary>
        /// These three side forms start as null. OnSelectionGroupChanged pushes type lists into all
        /// three. The Edge, ColinearEdge and Infill phases make TPFormEdge or TPFormInfill the
        /// selected tab of tc_main, so these fields must be assigned before either path runs.
        /// </summary>
        public FwkEditor3D.Forms.EdgesForm TPFormEdge = null;
        public FwkEditor3D.Forms.NodesForm TPFormNode = null;
        public FwkEditor3D.Forms.InfillsForm TPFormInfill = null;
        /// <summary>
        /// Read-only accessors let other classes reach the designer-created infill-equal context
        /// menu and its items while the fields stay private.
        /// </summary>
        public ContextMenuStrip InfillContextMenuStrip
        {
            get { return InfillEqualMenuStrip; }
        }
        public ToolStripMenuItem GlazingDimensionWidthMenuItem
        {
            get { return glDimWidthToolStripMenuItem; }
        }
        public ToolStripMenuItem GlazingDimensionHeightMenuItem
        {
            get { return glDimHeightToolStripMenuItem; }
        }
        /// <summary>
        /// Starts as null and becomes the selected tab of tc_main when the FaceDivision phase is
        /// entered.
        /// </summary>
        private Panel TPFormFaceDivision = null;
        private VerandaBlocksExpandablePanel verandaBlocksExpandablePanel = null;
        private PergolaBlockPanel pergolaBlockPanel = null;
        /// <summary>
        /// The wireframe dimension accessors return the eqDim menu items, while the glazing
        /// accessors above return the glDim items.
        /// </summary>
        public ToolStripMenuItem WireframeDimensionHeightMenuItem
        {
            get { return eqDimHeightToolStripMenuItem; }
        }
        public ToolStripMenuItem WireframeDimensionWidthMenuItem
        {
            get { return eqDimWidthToolStripMenuItem; }
        }
        public ToolStripMenuItem SashDimensionToolStripMenuItem
        {
            get { return sashDimensionToolStripMenuItem; }
        }
        private DebugVariablesTypeReference debugVariablesTypeReference = null;

        /// <summary>
        /// Backing field for UserTool; holds the one tool that this control has added to
        /// panel_3D1.Tools.
        /// </summary>
        private Presentation.Winforms.GraphicPanel.Tool userTool;
        public SelectTool selectTool;
        public CoveringPlaneSelectionTool coveringPlaneSelectionTool;
        private CrossSectionTool crosssectionTool;
        private SingleSegmentTool singleSegmentTool;
        public bool DrawEndEdgeNumbers;
        /// <summary>
        /// Current editing mode. The Phase setter updates it only after the old mode's leave steps
        /// have run.
        /// </summary>
        private UIPhase phase;
        /// <summary>
        /// Holds the mode that was active before the latest change, so MainForm_ExitExecutedMode
        /// can return to it.
        /// </summary>
        private UIPhase previousPhase;
        private Kernel.dotnet.SceneGraph.Camera mCamera;
        private Kernel.dotnet.SceneGraph.GraphElement EdgeIDs;
        private Kernel.dotnet.SceneGraph.GraphElement NodeIDs;
        private Kernel.dotnet.SceneGraph.GraphElement InfillIDs;
        public HydroWireframeFace CurrentFace;
        private bool DetailedDrawing;
        private bool OpeningDimensionPanel;
        private Presentation.Winforms.GraphicPanel.Tool beforeCrossSection;
        private IEnumerable<ProjectElement> previouslySelectedElements;
        private Presentation.Winforms.GraphicPanel.Tool slopeTool;
        private bool click;
        public Presentation.Winforms.Framework.Tools.HydroExtendedDivisionManager _dManager;
        public Presentation.Winforms.Framework.Tools.HydroExtendedDivisionEditorDialog DivisionEditorDialog;

        private IContainer components;
        private DevComponents.DotNetBar.DockContainerItem dockContainerItem1;
        private DevComponents.DotNetBar.DockContainerItem dockContainerItem3;
        private DevComponents.DotNetBar.DockContainerItem dockContainerItem2;
        private DevComponents.DotNetBar.DockContainerItem dockContainerItem4;
        private DevComponents.DotNetBar.DockContainerItem dockContainerItem6;
        private ImageList il_groups;
        private DevComponents.DotNetBar.DockContainerItem dockContainerItem5;
        private DevComponents.DotNetBar.DockSite dockSite2;
        private DevComponents.DotNetBar.DockSite dockSite1;
        private DevComponents.DotNetBar.DockSite dockSite3;
        private DevComponents.DotNetBar.DockSite dockSite4;
        private DevComponents.DotNetBar.DockSite dockSite5;
        private DevComponents.DotNetBar.DockSite dockSite6;
        private DevComponents.DotNetBar.DockSite dockSite7;
        private DevComponents.DotNetBar.DockSite dockSite8;
        private DevComponents.DotNetBar.ButtonItem buttonTest5DefineCuttingEdges;
        private DevComponents.DotNetBar.ButtonItem buttonTest5DefineTeeButtedEdges;
        private DevComponents.DotNetBar.ButtonItem buttonTest5Run;
        private ImageList il_scripts;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxItem3;
        private ImageList il_nodeNumber;
        private PictureBox pictureViewPerspective;
        private PictureBox pictureViewSide;
        private PictureBox pictureViewFront;
        private PictureBox pictureViewTop;
        private PictureBox picturePerspective;
        private PictureBox pictureWorkPlane;
        private Label lb_BlockDimensionType;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem newEdgeTypeToolStripMenuItem;
        private Panel p_view;
        private Panel panelXNA;
        private TV_SceneGraphPartList tv_SceneGraph;
        private SplitContainer splitContainer3;
        private TabControl tc_debug;
        private TabPage tcp_variables;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private TabPage tp_errors;
        private Presentation.Winforms.ErrorPanel p_errors;
        private NumericUpDown nud_strapn;
        private Label l_strapn;
        private DevComponents.DotNetBar.ButtonItem buttonItemMenuFile;
        private DevComponents.DotNetBar.ButtonItem buttonMenuSave;
        private DevComponents.DotNetBar.ButtonItem buttonMenuExit;
        private DevComponents.DotNetBar.ButtonItem buttonItemMenuEdit;
        private DevComponents.DotNetBar.ButtonItem buttonItemMenuOption;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxItemDisplayFBlines;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxItemDisplayNormalFaces;
        private DevComponents.DotNetBar.ButtonItem buttonItemInvertNormals;
        private DevComponents.DotNetBar.ButtonItem bt_openedgecolorpalette;
        private DevComponents.DotNetBar.ButtonItem buttonItem5;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxEdgeColor;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxItem1;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxItem2;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxNodeColor;
        private DevComponents.DotNetBar.CheckBoxItem cb_ShowFacesAlignement;
        private DevComponents.DotNetBar.CheckBoxItem cb_ShowCutPlanes;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxColorForLeftPosition;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxColorForRightPosition;
        private DevComponents.DotNetBar.ButtonItem buttonOpenEdgeColorPalette;
        private DevComponents.DotNetBar.ButtonItem buttonItemSave2File;
        private DevComponents.DotNetBar.ButtonItem buttonItemSave2Amadeus;
        private DevComponents.DotNetBar.ButtonItem buttonItemLoadFromFile;
        private DevComponents.DotNetBar.ButtonItem buttonItemLoadFromAmadeus;
        private DevComponents.DotNetBar.ButtonItem bt_renumberNode;
        private DevComponents.DotNetBar.ButtonItem bt_import;
        private DevComponents.DotNetBar.ButtonItem buttonItemMenuHelp;
        private DevComponents.DotNetBar.ButtonItem buttonMenuAbout;
        private Panel panel1;
        private Panel panel2;
        private RadioButton cbtnLassoSelectionCoveringFace;
        private RadioButton cbtnLassoSelectionFace;
        private RadioButton cbtnLassoSelectionNode;
        private RadioButton cbtnLassoSelectionGroup;
        private Panel panel4;
        private Button buttonXF40;
        private Button buttonXFaceDivision;
        private Presentation.Winforms.UserControls.TabControler tc_main;
        private RadioButton cbtnLassoSelectionPergolaBlocks;
        private System.Windows.Forms.Timer horibleTimerByFred;
        private Panel panel7;
        private Label lb_execution;
        private Panel p_faceDivision;
        private Label lb_faceDivision;
        private Panel p_SelectionMode;
        private Label lb_selectionMode;
        private ToolTip tt_main;
        private VelranexMenuStripButton edgeMenuButton;
        private ContextMenuStrip edgeMenuStrip;
        private ToolStripMenuItem edgeNormalModeMenuItem;
        private ToolStripMenuItem edgeColinearModeMenuItem;
        private Button buttonXCurtainWall;
        private CheckBox cb_Normal;
        private Panel p_geometryTools;
        private Label labelGeomTools;
        private Panel panel8;
        private Button bt_AddVerticalSegment;
        private Button bt_AddHorizontalSegment;
        public Button bt_CreateGrid;
        private Button bt_mullion;
        private Button bt_transom;
        private Button bt_classAnalysis;
        private Button bt_reset_numbering;
        private CheckBox cb_displayInfillID;
        private CheckBox cb_display_EdgeID;
        private CheckBox cb_display_InfillComposition;
        private CheckBox cb_display_InfillThickness;
        private CheckBox cb_display_EdgeOrientation;
        public Button bt_back;
        private Button bt_CreateSash;
        private Panel panel5;
        private Label labelDisplay;
        private Panel panel6;
        private VelranexMenuStripButton bt_dimensions;
        private ContextMenuStrip ms_dimension;
        private ToolStripMenuItem tsmi_displayDimension;
        private ToolStripMenuItem tsmi_globalDim;
        private ToolStripMenuItem tsmi_calcDim;
        private OnScreenViewInfo onScreenViewInfo;
        private OnScreenEdgeInfo onScreenEdgeInfo;
        private OnScreenNodeInfo onScreenNodeInfo;
        private OnScreenInfillInfo onScreenInfillInfo;
        private CheckBox cb_display_EndEdgeNumbers;
        private CheckBox cb_BlockDimensionCotationType;
        private PictureBox cb_LockCamera;
        private Button buttonExecuteAndList;
        private Button bt_backToEditMode;
        private Button buttonXF40HD;
        private Panel pCrossSection;
        private Label lCrossSection;
        private Panel pCrossSectionButtons;
        private Button btnCrossSectionStop;
        private Button btnCrossSectionComplete;
        private Button btnCrossSectionPartial;
        private Button bt_FoldEdge;
        private CheckBox cb_Node_Coord;
        private Panel panel10;
        private Panel p_expandedPosition;
        private Button bt_expand;
        private Button bt_collapse;
        private Panel p_collapsedPosition;
        private FwkEditor3D.Forms.Position p_position;
        private ContextMenuStrip InfillEqualMenuStrip;
        private VelranexMenuStripButton bt_InfillEqual;
        private ToolStripMenuItem eqDimHeightToolStripMenuItem;
        private ToolStripMenuItem eqDimWidthToolStripMenuItem;
        private ToolStripMenuItem glDimHeightToolStripMenuItem;
        private ToolStripMenuItem glDimWidthToolStripMenuItem;
        private Button btn_saveView;
        private SplitContainer splitContainer4;
        public Presentation.Winforms.GraphicPanel.Panel_3D panel_3D1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem sashDimensionToolStripMenuItem;
        private Button bt_Slope;
        private PictureBox cb_CameraMode;
        private ToolStripMenuItem tsmi_fromOutsideSashDim;
        private ToolStripMenuItem edgeIDsToolStripMenuItem;
        private ToolStripMenuItem nodeIDsToolStripMenuItem;
        private ToolStripMenuItem infillIDsToolStripMenuItem;
        private Button buttonTrims;
        private Button buttonNodesAlignement;
        private ContextMenuStrip nodesMenuStrip;
        private ToolStripMenuItem nodesAlignementMenuItem;
        private Button btStructureXplorer;

        #region gestion tool


        /// <summary>
        /// Setting a different tool detaches the old one, removes it from the panel's tool list and
        /// repaints before the new tool is added. Setting null only removes the current tool.
        /// </summary>
        public Presentation.Winforms.GraphicPanel.Tool UserTool
        {
            set
            {
                // Setting the tool that is already active does nothing. For example, going from
                // Edge to Node assigns selectTool again, so selectTool is not detached and only
                // its Phase changes.
                if (userTool != value)
                {
                    if (userTool != null)
                    {
                        // Detach runs before removal so the outgoing tool can release its state
                        // while it is still in the panel.
                        userTool.Detach();
                        panel_3D1.Tools.Remove(userTool);
                        // The repaint clears whatever the removed tool had drawn; it happens only
                        // when a tool was actually removed.
                        panel_3D1.Invalidate();
                    }
                    if (value != null)
                        panel_3D1.Tools.Add(value);
                    // The field is updated last, so the getter returns the new tool only after it
                    // is in panel_3D1.Tools.
                    userTool = value;
                }
            }
            get { return userTool; }
        }

        #endregion gestion tool

        #region gestion selection

        /// <summary>
        /// Two switches: the first undoes the state of the phase being left, the second sets up the
        /// phase being entered. Common steps then run for every real change.
        /// </summary>
        public UIPhase Phase
        {
            set
            {
                // Assigning the current phase again is ignored, so no leave or enter steps run
                // twice and no repaint happens.
                if (value != phase)
                {
                    switch (phase)
                    {
                        case UIPhase.VerandaBlock:
                            cbtnLassoSelectionGroup.Checked = false;
                            leavePanelBlock();
                            break;
                        case UIPhase.PergolaBlock:
                            cbtnLassoSelectionPergolaBlocks.Checked = false;
                            leavePanelBlock();
                            break;
                        case UIPhase.CurtainWall:
                            leavePanelCurtainWall();
                            break;
                        case UIPhase.Tool:
                            // Clearing UserTool detaches and removes the custom tool before
                            // leaveTool runs.
                            UserTool = null;
                            leaveTool();
                            break;
                        case UIPhase.FaceDivision:
                            // Leaving face division deselects every covering plane, unchecks its
                            // radio button and hides its panel before leavePanelDivision.
                            coveringPlaneSelectionTool.DeselectAll();
                            cbtnLassoSelectionCoveringFace.Checked = false;
                            p_faceDivision.Visible = false;
                            leavePanelDivision();
                            break;
                        case UIPhase.Edge:
                            edgeNormalModeMenuItem.Checked = false;
                            bt_FoldEdge.Enabled = false;
                            break;
                        case UIPhase.ColinearEdge:
                            edgeColinearModeMenuItem.Checked = false;
                            bt_FoldEdge.Enabled = false;
                            break;
                        case UIPhase.Node:
                            cbtnLassoSelectionNode.Checked = false;
                            // Turns off node drawing, which the Node case below turned on.
                            Scene.DisplayNodes = false;
                            break;
                        case UIPhase.Infill:
                            cbtnLassoSelectionFace.Checked = false;
                            break;
                        // Leaving Executed restores the edit objects, hides the cross-section
                        // tools that entering Executed showed, and shows panel7 again.
                        case UIPhase.Executed:
                            DisplayEditObjects();
                            hideCrossSectionTools();
                            panel7.Visible = true;
                            break;
                        case UIPhase.SlopeTool:
                            leaveSlopeTool();
                            break;
                    }

                    // previousPhase is written on every change. For example, going from Edge to
                    // Executed stores Edge. MainForm_ExitExecutedMode then sets Phase back to
                    // Edge, which runs Executed's leave steps and stores Executed as the previous
                    // phase.
                    previousPhase = phase;
                    phase = value;

                    switch (phase)
                    {
                        // The veranda and pergola block phases share enterPanelBlock and
                        // blockEditTool. They differ only in which radio button is checked.
                        case UIPhase.VerandaBlock:
                            enterPanelBlock();
                            cbtnLassoSelectionGroup.Checked = true;
                            UserTool = blockEditTool;
                            break;
                        case UIPhase.PergolaBlock:
                            enterPanelBlock();
                            cbtnLassoSelectionPergolaBlocks.Checked = true;
                            UserTool = blockEditTool;
                            break;
                        case UIPhase.CurtainWall:
                            enterPanelCurtainWall();
                            break;
                        case UIPhase.Tool:
                            enterTool();
                            break;
                        case UIPhase.FaceDivision:

                            // All covering planes are invalidated and every group is forced to
                            // recompute its planes before the covering-plane tool is installed, so
                            // the planes it selects match the current wireframe.
                            Framework3D.structure.Wireframe.InvalidateAllCoveringPlanes();
                            List<CoveringPlane> sd = Framework3D.structure.Wireframe.AllCoveringPlanes.ToList<CoveringPlane>();

                            foreach (WireframeGroup group in Framework3D.structure.Wireframe.AllGroups)
                                group.ForceUpdateCoveringPlanes();

                            cbtnLassoSelectionCoveringFace.Checked = true;
                            UserTool = coveringPlaneSelectionTool;

                            tc_main.SelectedTab = TPFormFaceDivision;
                            enterPanelDivision();
                            break;
                        // The Edge and ColinearEdge phases match except for the chosen menu item
                        // and selectTool.Phase. The edge menu button takes the item's image and
                        // records it as its current item.
                        case UIPhase.Edge:
                            edgeMenuButton.Checked = true;
                            edgeNormalModeMenuItem.Checked = true;
                            edgeMenuButton.Image = edgeNormalModeMenuItem.Image;
                            edgeMenuButton.CurrentMenuItem = edgeNormalModeMenuItem;
                            selectTool.Phase = FwkEditor3D.Tools.Phase.Edge;
                            UserTool = selectTool;
                            tc_main.SelectedTab = TPFormEdge;
                            // Both edge modes call enterPanelResource with VisualEdge in the first
                            // type array, VisualFace in the second, and the Edge element type.
                            enterPanelResource(new Type[] { typeof(VisualEdge) }, new Type[] { typeof(VisualFace) }, ElementTypeEnum.Edge);
                            break;
                        case UIPhase.ColinearEdge:
                            edgeMenuButton.Checked = true;
                            edgeColinearModeMenuItem.Checked = true;
                            edgeMenuButton.Image = edgeColinearModeMenuItem.Image;
                            edgeMenuButton.CurrentMenuItem = edgeColinearModeMenuItem;
                            selectTool.Phase = FwkEditor3D.Tools.Phase.ColinearEdge;
                            UserTool = selectTool;
                            tc_main.SelectedTab = TPFormEdge;
                            enterPanelResource(new Type[] { typeof(VisualEdge) }, new Type[] { typeof(VisualFace) }, ElementTypeEnum.Edge);
                            break;
                        // Node mode shows the scene's nodes and calls enterPanelResource with
                        // VisualVertex and an empty second array. Unlike the Edge and Infill
                        // phases, it does not change the selected tab of tc_main.
                        case UIPhase.Node:
                            cbtnLassoSelectionNode.Checked = true;
                            Scene.DisplayNodes = true;
                            selectTool.Phase = FwkEditor3D.Tools.Phase.Node;
                            UserTool = selectTool;
                            enterPanelResource(new Type[] { typeof(VisualVertex) }, new Type[] { }, ElementTypeEnum.Vertex);
                            break;
                        // Infill mode installs selectTool in its Infill phase and selects the
                        // infill form's tab, without calling enterPanelResource.
                        case UIPhase.Infill:
                            cbtnLassoSelectionFace.Checked = true;
                            selectTool.Phase = FwkEditor3D.Tools.Phase.Infill;
                            UserTool = selectTool;
                            tc_main.SelectedTab = TPFormInfill;
                            break;
                        case UIPhase.Executed:
                            showCrossSectionTools();
                            break;
                        case UIPhase.SlopeTool:
                            enterSlopeTool();
                            break;
                    }

                    // Runs after both switches for every real change. For example, with a Pergola
                    // building in the Node phase the curtain-wall button is visible, while in
                    // FaceDivision it is hidden. Any building type other than Pergola or
                    // FrameGlazing hides it in every phase.
                    panel_3D1.Invalidate();
                    buttonXCurtainWall.Visible = (framework3D.BuildingType == BuildingTypeEnum.Pergola || framework3D.BuildingType == BuildingTypeEnum.FrameGlazing) && (phase == UIPhase.Edge || phase == UIPhase.ColinearEdge || phase == UIPhase.Node || phase == UIPhase.Infill);
                    UpdateStrap();
                }

            }
            get { return phase; }
        }
        #endregion gestion selection

        #region side interface functions


        /// <summary>
        /// Copies the selected face's infill type lists into the edge, node and infill forms. Both
        /// the selection and its InfillType must be non-null, and the forms must be assigned.
        /// </summary>
        private void OnSelectionGroupChanged(Framework3D.Geometry.HydroWireframeFace selection)
        {
            TPFormEdge.Push(selection.InfillType.EdgeTypes);
            TPFormNode.Push(selection.InfillType.NodeTypes);
            TPFormInfill.Push(selection.InfillType.InfillTypes);
        }
        #endregion side interface functions


        #region main interface functions

        /// <summary>
        /// The selected faces are read before the selection is cleared, and the same list is used
        /// to reselect them at the end. Every step that rebuilds geometry runs before the repaint
        /// and the error report.
        /// </summary>
        internal void InvertSelectedFacesNormals()
        {
            // get selected faces
            List<WireframeFace> faces = selectTool.SelectedFaces;

            // Clearing happens after the faces are read, so the faces are no longer selected while
            // their normals are inverted.
            ClearSelection();

            // invert their normals
            foreach (HydroWireframeFace face in faces)
            {
                // The face flips first, then its model object, geometry and scene element are
                // invalidated so all three are rebuilt from the new orientation.
                face.InvertNormal();
                face.InvalidateModelObject(false);
                face.InvalidateGeometry(false);
                face.InvalidateGraphElement();

                // Every edge of the face and both of its end vertices are invalidated as well. A
                // vertex reached through several edges is invalidated once per edge.
                foreach (HydroWireframeEdge edge in face.AllEdges)
                {
                    edge.InvalidateModelObject();
                    edge.InvalidateGeometry();
                    edge.InvalidateGraphElement();
                    edge.StartVertex.InvalidateModelObject();
                    edge.StartVertex.InvalidateGeometry();
                    edge.StartVertex.InvalidateGraphElement();
                    edge.EndVertex.InvalidateModelObject();
                    edge.EndVertex.InvalidateGeometry();
                    edge.EndVertex.InvalidateGraphElement();
                }


            }

            // The error collector is filled by the model rebuild but shown only at the end, so the
            // dimension, scene and selection refresh still run when errors occur.
            M_Error err = new M_Error();
            Framework3D.UpdateWireframeModelObject(err);

            // dimensions
            GridDimensionTool.InvalidateViews();
            GridDimensionTool.UpdateViews(true);

            // The scene update follows the model rebuild, so the scene draws the inverted faces.
            Scene.Update();

            // infills icon positions
            updateInfillSymbolDisplay();

            // restore selection
            SelectElements(new List<WireframeElement>(faces));

            panel_3D1.Invalidate();

            // Errors are shown after the repaint, so the view is already up to date when they are
            // reported.
            ShowErrors(err);
        }


        #endregion main interface functions


        #region online creation functions

        /// <summary>
        /// Goes back to the phase that was active before the last change, running the full Phase
        /// setter, including Executed's leave steps when leaving Executed.
        /// </summary>
        private void MainForm_ExitExecutedMode()
        {
            Phase = previousPhase;

        }


        /// <summary>
        /// Delegates to selectTool, so selectTool must exist before this is called.
        /// </summary>
        public void updateInfillSymbolDisplay()
        {
            selectTool.ShowInfillSymbol(true);
        }




        /// <summary>
        /// Wraps the single group in a list and walks the whole tree from the wireframe root.
        /// Elements outside that group become background unless visible is true.
        /// </summary>
        public void ShowGroup(WireframeGroup group, bool visible = false)
        {
            List<WireframeGroup> l = new List<WireframeGroup>();
            l.Add(group);
            ShowGroup(Framework3D.Wireframe.RootGroup, l, visible);
        }
        private void ShowGroups(IEnumerable<WireframeGroup> groups, bool visible = false)
        {
            ShowGroup(Framework3D.Wireframe.RootGroup, groups, visible);
        }
        /// <summary>
        /// The visible flag passes down the tree. Once a listed group is reached, it and everything
        /// below it are shown. For example, with groups = {G} and a root R holding G and H, R's and
        /// H's elements become background, while G's elements, subgroups and infill grids are
        /// shown. Passing visible as true shows the whole tree.
        /// </summary>
        private void ShowGroup(WireframeGroup root, IEnumerable<WireframeGroup> groups, bool visible = false)
        {
            if (!visible && groups.Contains(root))
            {
                visible = true;
            }
            ShowElements(root.Elements, visible);
            foreach (WireframeGroup group in root.SubGroups)
            {
                ShowGroup(group, groups, visible);
            }

            // The infill grid of each face found under this group is walked as a group too,
            // inheriting the current visibility.
            foreach (HydroWireframeFace face in root.AllFaces)
            {
                ShowGroup(face.InfillGrid, groups, visible);
            }
        }

        /// <summary>
        /// Dimension tool whose views InvertSelectedFacesNormals invalidates and updates after a
        /// rebuild; only this class can assign it.
        /// </summary>
        public DimensionEditTool GridDimensionTool { get; private set; }

        /// <summary>
        /// Background is the inverse of visible. Edges and faces also have their scene info labels
        /// shown or hidden. A face without a scene infill is skipped, vertices change only their
        /// scene node, and other element types are ignored.
        /// </summary>
        private void ShowElements(IEnumerable<WireframeElement> elements, bool visible)
        {
            foreach (WireframeElement element in elements)
            {
                if (element is HydroWireframeEdge)
                {
                    (element as HydroWireframeEdge).SceneEdge.IsBackground = !visible;
                    Scene.setEdgeInfoVisibility(element as HydroWireframeEdge, visible);
                }
                else if (element is HydroWireframeFace)
                {
                    if ((element as HydroWireframeFace).SceneInfill != null)
                    {
                        (element as HydroWireframeFace).SceneInfill.IsBackground = !visible;
                        Scene.setInfillInfoVisibility(element as HydroWireframeFace, visible);
                    }
                }
                else if (element is HydroWireframeVertex)
                {
                    (element as HydroWireframeVertex).SceneNode.IsBackground = !visible;
                }
            }
        }



        #endregion online creation functions





        public InfillEqualTool InfillEqTool { get; private set; }


        /// <summary>
        /// Scene used for node display, edge and infill info visibility, and updates after
        /// rebuilds; only this class can assign it.
        /// </summary>
        public FrameworkScene Scene { get; private set; }


        /// <summary>
        /// Win32 SendMessage import from user32, which sends a message to a window handle and
        /// returns once the window procedure has handled it.
        /// </summary>
        [DllImport("USER32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);


    }
}
