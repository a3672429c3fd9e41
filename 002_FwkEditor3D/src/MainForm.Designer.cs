using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.IO;
using RenviRen.Structure;
using Kernel.dotnet;
using DevComponents.DotNetBar;
using Presentation.Winforms.UserControls;
using Presentation.Winforms;
using Presentation.Winforms.Framework.Tools;
using Presentation.Winforms.GraphicPanel;
using System.Xml.Serialization;
using DevComponents.Editors.ComboItems;
using Presentation.Winforms.Framework;
using EvnoroComponents;

namespace FwkEditor3D
{
    public partial class MainForm : UserControl
    {
        /// <summary>
        /// Controls are built first, then layout is suspended on each container until the end, so
        /// docking is computed once. Docked children are laid out in reverse of their Controls.Add
        /// order, so the left-docked toolbar buttons are listed right to left. Reordering these
        /// adds moves the buttons on screen.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FwkEditor3D.MainForm));
            this.dockContainerItem2 = new DevComponents.DotNetBar.DockContainerItem();
            this.dockContainerItem3 = new DevComponents.DotNetBar.DockContainerItem();
            this.dockContainerItem6 = new DevComponents.DotNetBar.DockContainerItem();
            this.dockContainerItem1 = new DevComponents.DotNetBar.DockContainerItem();
            this.dockContainerItem4 = new DevComponents.DotNetBar.DockContainerItem();
            this.il_groups = new System.Windows.Forms.ImageList(this.components);
            this.dockContainerItem5 = new DevComponents.DotNetBar.DockContainerItem();
            this.dockSite8 = new DevComponents.DotNetBar.DockSite();
            this.dockSite5 = new DevComponents.DotNetBar.DockSite();
            this.dockSite6 = new DevComponents.DotNetBar.DockSite();
            this.dockSite7 = new DevComponents.DotNetBar.DockSite();
            this.buttonTest5DefineCuttingEdges = new DevComponents.DotNetBar.ButtonItem();
            this.buttonTest5DefineTeeButtedEdges = new DevComponents.DotNetBar.ButtonItem();
            this.buttonTest5Run = new DevComponents.DotNetBar.ButtonItem();
            this.dockSite2 = new DevComponents.DotNetBar.DockSite();
            this.dockSite1 = new DevComponents.DotNetBar.DockSite();
            this.dockSite4 = new DevComponents.DotNetBar.DockSite();
            this.dockSite3 = new DevComponents.DotNetBar.DockSite();
            this.il_scripts = new System.Windows.Forms.ImageList(this.components);
            this.checkBoxItem3 = new DevComponents.DotNetBar.CheckBoxItem();
            this.p_view = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panel_3D1 = new Presentation.Winforms.GraphicPanel.Panel_3D();
            this.cb_CameraMode = new System.Windows.Forms.PictureBox();
            this.cb_Node_Coord = new System.Windows.Forms.CheckBox();
            this.cb_LockCamera = new System.Windows.Forms.PictureBox();
            this.lb_BlockDimensionType = new System.Windows.Forms.Label();
            this.cb_BlockDimensionCotationType = new System.Windows.Forms.CheckBox();
            this.cb_display_EndEdgeNumbers = new System.Windows.Forms.CheckBox();
            this.onScreenNodeInfo = new FwkEditor3D.OnScreenNodeInfo();
            this.onScreenInfillInfo = new FwkEditor3D.OnScreenInfillInfo();
            this.onScreenEdgeInfo = new FwkEditor3D.OnScreenEdgeInfo();
            this.onScreenViewInfo = new FwkEditor3D.OnScreenViewInfo();
            this.picturePerspective = new System.Windows.Forms.PictureBox();
            this.pictureViewTop = new System.Windows.Forms.PictureBox();
            this.pictureViewFront = new System.Windows.Forms.PictureBox();
            this.pictureWorkPlane = new System.Windows.Forms.PictureBox();
            this.pictureViewSide = new System.Windows.Forms.PictureBox();
            this.pictureViewPerspective = new System.Windows.Forms.PictureBox();
            this.bt_back = new System.Windows.Forms.Button();
            this.cb_display_EdgeOrientation = new System.Windows.Forms.CheckBox();
            this.cb_display_EdgeID = new System.Windows.Forms.CheckBox();
            this.cb_display_InfillComposition = new System.Windows.Forms.CheckBox();
            this.cb_display_InfillThickness = new System.Windows.Forms.CheckBox();
            this.cb_displayInfillID = new System.Windows.Forms.CheckBox();
            this.bt_reset_numbering = new System.Windows.Forms.Button();
            this.bt_classAnalysis = new System.Windows.Forms.Button();
            this.cb_Normal = new System.Windows.Forms.CheckBox();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.panelXNA = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btStructureXplorer = new System.Windows.Forms.Button();
            this.pCrossSection = new System.Windows.Forms.Panel();
            this.lCrossSection = new System.Windows.Forms.Label();
            this.pCrossSectionButtons = new System.Windows.Forms.Panel();
            this.btnCrossSectionStop = new System.Windows.Forms.Button();
            this.btnCrossSectionComplete = new System.Windows.Forms.Button();
            this.btnCrossSectionPartial = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.labelDisplay = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btn_saveView = new System.Windows.Forms.Button();
            this.bt_dimensions = new EvnoroComponents.VelranexMenuStripButton(this.components);
            this.tsmi_globalDim = new System.Windows.Forms.ToolStripMenuItem();
            this.ms_dimension = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_displayDimension = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_calcDim = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_fromOutsideSashDim = new System.Windows.Forms.ToolStripMenuItem();
            this.edgeIDsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nodeIDsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infillIDsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel7 = new System.Windows.Forms.Panel();
            this.lb_execution = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.buttonExecuteAndList = new System.Windows.Forms.Button();
            this.bt_backToEditMode = new System.Windows.Forms.Button();
            this.buttonXF40HD = new System.Windows.Forms.Button();
            this.buttonXF40 = new System.Windows.Forms.Button();
            this.p_faceDivision = new System.Windows.Forms.Panel();
            this.lb_faceDivision = new System.Windows.Forms.Label();
            this.p_geometryTools = new System.Windows.Forms.Panel();
            this.labelGeomTools = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.buttonNodesAlignement = new System.Windows.Forms.Button();
            this.buttonTrims = new System.Windows.Forms.Button();
            this.buttonXFaceDivision = new System.Windows.Forms.Button();
            this.bt_InfillEqual = new EvnoroComponents.VelranexMenuStripButton(this.components);
            this.eqDimHeightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfillEqualMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.eqDimWidthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.glDimHeightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.glDimWidthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.sashDimensionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bt_Slope = new System.Windows.Forms.Button();
            this.buttonXCurtainWall = new System.Windows.Forms.Button();
            this.bt_FoldEdge = new System.Windows.Forms.Button();
            this.bt_AddVerticalSegment = new System.Windows.Forms.Button();
            this.bt_AddHorizontalSegment = new System.Windows.Forms.Button();
            this.bt_mullion = new System.Windows.Forms.Button();
            this.bt_transom = new System.Windows.Forms.Button();
            this.bt_CreateSash = new System.Windows.Forms.Button();
            this.bt_CreateGrid = new System.Windows.Forms.Button();
            this.p_SelectionMode = new System.Windows.Forms.Panel();
            this.lb_selectionMode = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbtnLassoSelectionCoveringFace = new System.Windows.Forms.RadioButton();
            this.cbtnLassoSelectionFace = new System.Windows.Forms.RadioButton();
            this.cbtnLassoSelectionNode = new System.Windows.Forms.RadioButton();
            this.edgeMenuButton = new EvnoroComponents.VelranexMenuStripButton(this.components);
            this.edgeColinearModeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.edgeMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.edgeNormalModeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cbtnLassoSelectionPergolaBlocks = new System.Windows.Forms.RadioButton();
            this.cbtnLassoSelectionGroup = new System.Windows.Forms.RadioButton();
            this.tc_debug = new System.Windows.Forms.TabControl();
            this.tp_errors = new System.Windows.Forms.TabPage();
            this.p_errors = new Presentation.Winforms.ErrorPanel();
            this.tcp_variables = new System.Windows.Forms.TabPage();
            this.il_nodeNumber = new System.Windows.Forms.ImageList(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.newEdgeTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tv_SceneGraph = new TV_SceneGraphPartList();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tc_main = new Presentation.Winforms.UserControls.TabControler();
            this.panel10 = new System.Windows.Forms.Panel();
            this.nud_strapn = new System.Windows.Forms.NumericUpDown();
            this.l_strapn = new System.Windows.Forms.Label();
            this.p_collapsedPosition = new System.Windows.Forms.Panel();
            this.bt_expand = new System.Windows.Forms.Button();
            this.p_expandedPosition = new System.Windows.Forms.Panel();
            this.bt_collapse = new System.Windows.Forms.Button();
            this.p_position = new FwkEditor3D.Forms.Position();
            this.buttonItemMenuFile = new DevComponents.DotNetBar.ButtonItem();
            this.buttonMenuSave = new DevComponents.DotNetBar.ButtonItem();
            this.buttonMenuExit = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMenuEdit = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMenuOption = new DevComponents.DotNetBar.ButtonItem();
            this.checkBoxItemDisplayFBlines = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkBoxItemDisplayNormalFaces = new DevComponents.DotNetBar.CheckBoxItem();
            this.buttonItemInvertNormals = new DevComponents.DotNetBar.ButtonItem();
            this.bt_openedgecolorpalette = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            this.checkBoxEdgeColor = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkBoxItem1 = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkBoxItem2 = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkBoxNodeColor = new DevComponents.DotNetBar.CheckBoxItem();
            this.cb_ShowFacesAlignement = new DevComponents.DotNetBar.CheckBoxItem();
            this.cb_ShowCutPlanes = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkBoxColorForLeftPosition = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkBoxColorForRightPosition = new DevComponents.DotNetBar.CheckBoxItem();
            this.buttonOpenEdgeColorPalette = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemSave2File = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemSave2Amadeus = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemLoadFromFile = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemLoadFromAmadeus = new DevComponents.DotNetBar.ButtonItem();
            this.bt_renumberNode = new DevComponents.DotNetBar.ButtonItem();
            this.bt_import = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMenuHelp = new DevComponents.DotNetBar.ButtonItem();
            this.buttonMenuAbout = new DevComponents.DotNetBar.ButtonItem();
            this.horibleTimerByFred = new System.Windows.Forms.Timer(this.components);
            this.tt_main = new System.Windows.Forms.ToolTip(this.components);
            this.nodesMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.nodesAlignementMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p_view.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.panel_3D1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cb_CameraMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cb_LockCamera)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picturePerspective)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureViewTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureViewFront)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureWorkPlane)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureViewSide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureViewPerspective)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pCrossSection.SuspendLayout();
            this.pCrossSectionButtons.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.ms_dimension.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel4.SuspendLayout();
            this.p_faceDivision.SuspendLayout();
            this.p_geometryTools.SuspendLayout();
            this.panel8.SuspendLayout();
            this.InfillEqualMenuStrip.SuspendLayout();
            this.p_SelectionMode.SuspendLayout();
            this.panel2.SuspendLayout();
            this.edgeMenuStrip.SuspendLayout();
            this.tc_debug.SuspendLayout();
            this.tp_errors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_strapn)).BeginInit();
            this.p_collapsedPosition.SuspendLayout();
            this.p_expandedPosition.SuspendLayout();
            this.nodesMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockContainerItem2
            // 
            this.dockContainerItem2.Name = "dockContainerItem2";
            this.dockContainerItem2.Text = "dockContainerItem2";
            // 
            // dockContainerItem3
            // 
            this.dockContainerItem3.Name = "dockContainerItem3";
            this.dockContainerItem3.Text = "dockContainerItem3";
            // 
            // dockContainerItem6
            // 
            this.dockContainerItem6.Name = "dockContainerItem6";
            this.dockContainerItem6.Text = "dockContainerItem6";
            // 
            // dockContainerItem1
            // 
            this.dockContainerItem1.Name = "dockContainerItem1";
            this.dockContainerItem1.Text = "dockContainerItem1";
            // 
            // dockContainerItem4
            // 
            this.dockContainerItem4.Name = "dockContainerItem4";
            this.dockContainerItem4.Text = "dockContainerItem4";
            // 
            // il_groups
            // 
            this.il_groups.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_groups.ImageStream")));
            this.il_groups.TransparentColor = System.Drawing.Color.Black;
            this.il_groups.Images.SetKeyName(0, "folderopen.ico");
            // 
            // dockContainerItem5
            // 
            this.dockContainerItem5.Name = "dockContainerItem5";
            // 
            // dockSite8
            // 
            this.dockSite8.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite8.Location = new System.Drawing.Point(0, 758);
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.Size = new System.Drawing.Size(1505, 0);
            this.dockSite8.TabIndex = 33;
            this.dockSite8.TabStop = false;
            // 
            // dockSite5
            // 
            this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite5.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite5.Location = new System.Drawing.Point(0, 0);
            this.dockSite5.Name = "dockSite5";
            this.dockSite5.Size = new System.Drawing.Size(0, 758);
            this.dockSite5.TabIndex = 30;
            this.dockSite5.TabStop = false;
            // 
            // dockSite6
            // 
            this.dockSite6.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite6.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite6.Location = new System.Drawing.Point(1505, 0);
            this.dockSite6.Name = "dockSite6";
            this.dockSite6.Size = new System.Drawing.Size(0, 758);
            this.dockSite6.TabIndex = 31;
            this.dockSite6.TabStop = false;
            // 
            // dockSite7
            // 
            this.dockSite7.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite7.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite7.Location = new System.Drawing.Point(0, 0);
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.Size = new System.Drawing.Size(1505, 0);
            this.dockSite7.TabIndex = 32;
            this.dockSite7.TabStop = false;
            // 
            // buttonTest5DefineCuttingEdges
            // 
            this.buttonTest5DefineCuttingEdges.Name = "buttonTest5DefineCuttingEdges";
            // 
            // buttonTest5DefineTeeButtedEdges
            // 
            this.buttonTest5DefineTeeButtedEdges.Name = "buttonTest5DefineTeeButtedEdges";
            // 
            // buttonTest5Run
            // 
            this.buttonTest5Run.Name = "buttonTest5Run";
            // 
            // dockSite2
            // 
            this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite2.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite2.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite2.Location = new System.Drawing.Point(1505, 0);
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.Size = new System.Drawing.Size(0, 758);
            this.dockSite2.TabIndex = 27;
            this.dockSite2.TabStop = false;
            // 
            // dockSite1
            // 
            this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite1.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite1.Location = new System.Drawing.Point(0, 0);
            this.dockSite1.Name = "dockSite1";
            this.dockSite1.Size = new System.Drawing.Size(0, 758);
            this.dockSite1.TabIndex = 26;
            this.dockSite1.TabStop = false;
            // 
            // dockSite4
            // 
            this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite4.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite4.Location = new System.Drawing.Point(0, 758);
            this.dockSite4.Name = "dockSite4";
            this.dockSite4.Size = new System.Drawing.Size(1505, 0);
            this.dockSite4.TabIndex = 29;
            this.dockSite4.TabStop = false;
            // 
            // dockSite3
            // 
            this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite3.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite3.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite3.Location = new System.Drawing.Point(0, 0);
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.Size = new System.Drawing.Size(1505, 0);
            this.dockSite3.TabIndex = 28;
            this.dockSite3.TabStop = false;
            // 
            // il_scripts
            // 
            this.il_scripts.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.il_scripts.ImageSize = new System.Drawing.Size(64, 64);
            this.il_scripts.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // checkBoxItem3
            // 
            this.checkBoxItem3.Name = "checkBoxItem3";
            this.checkBoxItem3.Text = "checkBoxItem3";
            // 
            // p_view
            // 
            this.p_view.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.p_view.BackColor = System.Drawing.Color.Transparent;
            this.p_view.Controls.Add(this.splitContainer3);
            this.p_view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_view.Location = new System.Drawing.Point(0, 0);
            this.p_view.Name = "p_view";
            this.p_view.Size = new System.Drawing.Size(1078, 758);
            this.p_view.TabIndex = 1;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.panel_3D1);
            this.splitContainer3.Panel1.Controls.Add(this.splitContainer4);
            this.splitContainer3.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.tc_debug);
            this.splitContainer3.Size = new System.Drawing.Size(1078, 758);
            this.splitContainer3.SplitterDistance = 607;
            this.splitContainer3.TabIndex = 42;
            // 
            // panel_3D1
            // 
            this.panel_3D1.AntiAliasing = Presentation.Winforms.GraphicPanel.AALevel.None;
            this.panel_3D1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_3D1.BackColor = System.Drawing.Color.White;
            this.panel_3D1.Controls.Add(this.cb_CameraMode);
            this.panel_3D1.Controls.Add(this.cb_Node_Coord);
            this.panel_3D1.Controls.Add(this.cb_LockCamera);
            this.panel_3D1.Controls.Add(this.lb_BlockDimensionType);
            this.panel_3D1.Controls.Add(this.cb_BlockDimensionCotationType);
            this.panel_3D1.Controls.Add(this.cb_display_EndEdgeNumbers);
            this.panel_3D1.Controls.Add(this.onScreenNodeInfo);
            this.panel_3D1.Controls.Add(this.onScreenInfillInfo);
            this.panel_3D1.Controls.Add(this.onScreenEdgeInfo);
            this.panel_3D1.Controls.Add(this.onScreenViewInfo);
            this.panel_3D1.Controls.Add(this.picturePerspective);
            this.panel_3D1.Controls.Add(this.pictureViewTop);
            this.panel_3D1.Controls.Add(this.pictureViewFront);
            this.panel_3D1.Controls.Add(this.pictureWorkPlane);
            this.panel_3D1.Controls.Add(this.pictureViewSide);
            this.panel_3D1.Controls.Add(this.pictureViewPerspective);
            this.panel_3D1.Controls.Add(this.bt_back);
            this.panel_3D1.Controls.Add(this.cb_display_EdgeOrientation);
            this.panel_3D1.Controls.Add(this.cb_display_EdgeID);
            this.panel_3D1.Controls.Add(this.cb_display_InfillComposition);
            this.panel_3D1.Controls.Add(this.cb_display_InfillThickness);
            this.panel_3D1.Controls.Add(this.cb_displayInfillID);
            this.panel_3D1.Controls.Add(this.bt_reset_numbering);
            this.panel_3D1.Controls.Add(this.bt_classAnalysis);
            this.panel_3D1.Controls.Add(this.cb_Normal);
            this.panel_3D1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_3D1.GraphicsAPI = Presentation.Winforms.GraphicPanel.GraphicsAPI.DirectX11;
            this.panel_3D1.Location = new System.Drawing.Point(0, 60);
            this.panel_3D1.Name = "panel_3D1";
            this.panel_3D1.Size = new System.Drawing.Size(1078, 547);
            this.panel_3D1.TabIndex = 66;
            this.panel_3D1.Render += new Presentation.Winforms.GraphicPanel.RenderEventHandler(this.Panel_3D1_Render);
            this.panel_3D1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel_3D1_MouseClick);
            this.panel_3D1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_3D1_MouseDown);
            this.panel_3D1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel_3D1_MouseMove);
            this.panel_3D1.Resize += new System.EventHandler(this.panel_3D1_Resize);
            // 
            // cb_CameraMode
            // 
            this.cb_CameraMode.BackColor = System.Drawing.Color.White;
            this.cb_CameraMode.Image = global::FwkEditor3D.Properties.Resources.standardCamera;
            this.cb_CameraMode.Location = new System.Drawing.Point(3, 56);
            this.cb_CameraMode.Name = "cb_CameraMode";
            this.cb_CameraMode.Size = new System.Drawing.Size(24, 24);
            this.cb_CameraMode.TabIndex = 22;
            this.cb_CameraMode.TabStop = false;
            this.cb_CameraMode.Click += new System.EventHandler(this.cb_CameraMode_Click);
            // 
            // cb_Node_Coord
            // 
            this.cb_Node_Coord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_Node_Coord.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb_Node_Coord.BackColor = System.Drawing.Color.White;
            this.cb_Node_Coord.FlatAppearance.BorderSize = 0;
            this.cb_Node_Coord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_Node_Coord.Image = ((System.Drawing.Image)(resources.GetObject("cb_Node_Coord.Image")));
            this.cb_Node_Coord.Location = new System.Drawing.Point(1028, 522);
            this.cb_Node_Coord.Name = "cb_Node_Coord";
            this.cb_Node_Coord.Size = new System.Drawing.Size(20, 20);
            this.cb_Node_Coord.TabIndex = 21;
            this.cb_Node_Coord.UseVisualStyleBackColor = false;
            this.cb_Node_Coord.CheckedChanged += new System.EventHandler(this.cb_Node_Coord_CheckedChanged);
            // 
            // cb_LockCamera
            // 
            this.cb_LockCamera.BackColor = System.Drawing.Color.White;
            this.cb_LockCamera.Enabled = false;
            this.cb_LockCamera.Image = global::FwkEditor3D.Properties.Resources._3d_20;
            this.cb_LockCamera.Location = new System.Drawing.Point(29, 58);
            this.cb_LockCamera.Name = "cb_LockCamera";
            this.cb_LockCamera.Size = new System.Drawing.Size(20, 20);
            this.cb_LockCamera.TabIndex = 20;
            this.cb_LockCamera.TabStop = false;
            this.cb_LockCamera.Visible = false;
            this.cb_LockCamera.Click += new System.EventHandler(this.viewLockCamera_Click);
            // 
            // lb_BlockDimensionType
            // 
            this.lb_BlockDimensionType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lb_BlockDimensionType.AutoSize = true;
            this.lb_BlockDimensionType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(207)))), ((int)(((byte)(210)))));
            this.lb_BlockDimensionType.Location = new System.Drawing.Point(84, 526);
            this.lb_BlockDimensionType.Name = "lb_BlockDimensionType";
            this.lb_BlockDimensionType.Size = new System.Drawing.Size(105, 13);
            this.lb_BlockDimensionType.TabIndex = 2;
            this.lb_BlockDimensionType.Text = "BlockDimentionType";
            this.lb_BlockDimensionType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lb_BlockDimensionType.Visible = false;
            // 
            // cb_BlockDimensionCotationType
            // 
            this.cb_BlockDimensionCotationType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cb_BlockDimensionCotationType.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb_BlockDimensionCotationType.BackColor = System.Drawing.Color.LightGray;
            this.cb_BlockDimensionCotationType.Checked = true;
            this.cb_BlockDimensionCotationType.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_BlockDimensionCotationType.FlatAppearance.BorderSize = 0;
            this.cb_BlockDimensionCotationType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_BlockDimensionCotationType.Location = new System.Drawing.Point(58, 522);
            this.cb_BlockDimensionCotationType.Name = "cb_BlockDimensionCotationType";
            this.cb_BlockDimensionCotationType.Size = new System.Drawing.Size(20, 20);
            this.cb_BlockDimensionCotationType.TabIndex = 19;
            this.cb_BlockDimensionCotationType.UseVisualStyleBackColor = false;
            this.cb_BlockDimensionCotationType.Visible = false;
            this.cb_BlockDimensionCotationType.CheckedChanged += new System.EventHandler(this.BlockDimentionCotationType_CheckedChanged);
            // 
            // cb_display_EndEdgeNumbers
            // 
            this.cb_display_EndEdgeNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cb_display_EndEdgeNumbers.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb_display_EndEdgeNumbers.BackColor = System.Drawing.Color.White;
            this.cb_display_EndEdgeNumbers.FlatAppearance.BorderSize = 0;
            this.cb_display_EndEdgeNumbers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_display_EndEdgeNumbers.Image = global::FwkEditor3D.Properties.Resources.EndEdgeNumbers;
            this.cb_display_EndEdgeNumbers.Location = new System.Drawing.Point(58, 496);
            this.cb_display_EndEdgeNumbers.Name = "cb_display_EndEdgeNumbers";
            this.cb_display_EndEdgeNumbers.Size = new System.Drawing.Size(20, 20);
            this.cb_display_EndEdgeNumbers.TabIndex = 18;
            this.cb_display_EndEdgeNumbers.UseVisualStyleBackColor = false;
            this.cb_display_EndEdgeNumbers.Visible = false;
            this.cb_display_EndEdgeNumbers.CheckedChanged += new System.EventHandler(this.cb_display_EndEdgeNumbers_CheckedChanged);
            // 
            // onScreenNodeInfo
            // 
            this.onScreenNodeInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.onScreenNodeInfo.AutoSize = true;
            this.onScreenNodeInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.onScreenNodeInfo.BackColor = System.Drawing.Color.White;
            this.onScreenNodeInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.onScreenNodeInfo.Id = "__Id :";
            this.onScreenNodeInfo.Location = new System.Drawing.Point(1009, 3);
            this.onScreenNodeInfo.Name = "onScreenNodeInfo";
            this.onScreenNodeInfo.Node = "__Node :";
            this.onScreenNodeInfo.Size = new System.Drawing.Size(66, 50);
            this.onScreenNodeInfo.Subtype = "__Subtype :";
            this.onScreenNodeInfo.TabIndex = 17;
            this.onScreenNodeInfo.Visible = false;
            // 
            // onScreenInfillInfo
            // 
            this.onScreenInfillInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.onScreenInfillInfo.Angle = "__Angle :";
            this.onScreenInfillInfo.AutoSize = true;
            this.onScreenInfillInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.onScreenInfillInfo.BackColor = System.Drawing.Color.White;
            this.onScreenInfillInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.onScreenInfillInfo.Id = "__Id :";
            this.onScreenInfillInfo.Infill = "__Infill :";
            this.onScreenInfillInfo.Location = new System.Drawing.Point(1009, 3);
            this.onScreenInfillInfo.Name = "onScreenInfillInfo";
            this.onScreenInfillInfo.Size = new System.Drawing.Size(66, 66);
            this.onScreenInfillInfo.Subtype = "__Subtype :";
            this.onScreenInfillInfo.TabIndex = 16;
            this.onScreenInfillInfo.Visible = false;
            // 
            // onScreenEdgeInfo
            // 
            this.onScreenEdgeInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.onScreenEdgeInfo.AutoSize = true;
            this.onScreenEdgeInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.onScreenEdgeInfo.BackColor = System.Drawing.Color.White;
            this.onScreenEdgeInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.onScreenEdgeInfo.Edge = "__Edge :";
            this.onScreenEdgeInfo.Id = "__Id :";
            this.onScreenEdgeInfo.Location = new System.Drawing.Point(994, 3);
            this.onScreenEdgeInfo.MainProfile = "__Main profile :";
            this.onScreenEdgeInfo.Name = "onScreenEdgeInfo";
            this.onScreenEdgeInfo.Size = new System.Drawing.Size(81, 66);
            this.onScreenEdgeInfo.Subtype = "__Subtype :";
            this.onScreenEdgeInfo.TabIndex = 15;
            this.onScreenEdgeInfo.Visible = false;
            // 
            // onScreenViewInfo
            // 
            this.onScreenViewInfo.AutoSize = true;
            this.onScreenViewInfo.BackColor = System.Drawing.Color.White;
            this.onScreenViewInfo.Location = new System.Drawing.Point(53, 58);
            this.onScreenViewInfo.Name = "onScreenViewInfo";
            this.onScreenViewInfo.Size = new System.Drawing.Size(80, 16);
            this.onScreenViewInfo.TabIndex = 0;
            this.onScreenViewInfo.Visible = false;
            // 
            // picturePerspective
            // 
            this.picturePerspective.BackColor = System.Drawing.Color.White;
            this.picturePerspective.Image = ((System.Drawing.Image)(resources.GetObject("picturePerspective.Image")));
            this.picturePerspective.Location = new System.Drawing.Point(54, 30);
            this.picturePerspective.Name = "picturePerspective";
            this.picturePerspective.Size = new System.Drawing.Size(24, 24);
            this.picturePerspective.TabIndex = 14;
            this.picturePerspective.TabStop = false;
            this.picturePerspective.Tag = "";
            this.picturePerspective.Click += new System.EventHandler(this.Perspective_Click);
            // 
            // pictureViewTop
            // 
            this.pictureViewTop.BackColor = System.Drawing.Color.White;
            this.pictureViewTop.Image = global::FwkEditor3D.Properties.Resources.Orthogonal_Views_24_up;
            this.pictureViewTop.Location = new System.Drawing.Point(28, 30);
            this.pictureViewTop.Name = "pictureViewTop";
            this.pictureViewTop.Size = new System.Drawing.Size(24, 24);
            this.pictureViewTop.TabIndex = 13;
            this.pictureViewTop.TabStop = false;
            this.pictureViewTop.Tag = CameraDefaultView.Top;
            this.pictureViewTop.MouseClick += new System.Windows.Forms.MouseEventHandler(this.changeCameraView_Click);
            // 
            // pictureViewFront
            // 
            this.pictureViewFront.BackColor = System.Drawing.Color.White;
            this.pictureViewFront.Image = global::FwkEditor3D.Properties.Resources.Orthogonal_Views_24_front;
            this.pictureViewFront.Location = new System.Drawing.Point(3, 30);
            this.pictureViewFront.Name = "pictureViewFront";
            this.pictureViewFront.Size = new System.Drawing.Size(24, 24);
            this.pictureViewFront.TabIndex = 12;
            this.pictureViewFront.TabStop = false;
            this.pictureViewFront.Tag = CameraDefaultView.Front;
            this.pictureViewFront.MouseClick += new System.Windows.Forms.MouseEventHandler(this.changeCameraView_Click);
            // 
            // pictureWorkPlane
            // 
            this.pictureWorkPlane.BackColor = System.Drawing.Color.White;
            this.pictureWorkPlane.Image = global::FwkEditor3D.Properties.Resources.Grid_24;
            this.pictureWorkPlane.Location = new System.Drawing.Point(54, 3);
            this.pictureWorkPlane.Name = "pictureWorkPlane";
            this.pictureWorkPlane.Size = new System.Drawing.Size(24, 24);
            this.pictureWorkPlane.TabIndex = 11;
            this.pictureWorkPlane.TabStop = false;
            this.pictureWorkPlane.Tag = "";
            this.pictureWorkPlane.Click += new System.EventHandler(this.PictureWorkPlane_Click);
            // 
            // pictureViewSide
            // 
            this.pictureViewSide.BackColor = System.Drawing.Color.White;
            this.pictureViewSide.Image = global::FwkEditor3D.Properties.Resources.Orthogonal_Views_24_right;
            this.pictureViewSide.Location = new System.Drawing.Point(28, 3);
            this.pictureViewSide.Name = "pictureViewSide";
            this.pictureViewSide.Size = new System.Drawing.Size(24, 24);
            this.pictureViewSide.TabIndex = 10;
            this.pictureViewSide.TabStop = false;
            this.pictureViewSide.Tag = CameraDefaultView.Right;
            this.pictureViewSide.MouseClick += new System.Windows.Forms.MouseEventHandler(this.changeCameraView_Click);
            // 
            // pictureViewPerspective
            // 
            this.pictureViewPerspective.BackColor = System.Drawing.Color.White;
            this.pictureViewPerspective.Image = global::FwkEditor3D.Properties.Resources.Orthogonal_Views_24;
            this.pictureViewPerspective.Location = new System.Drawing.Point(3, 3);
            this.pictureViewPerspective.Name = "pictureViewPerspective";
            this.pictureViewPerspective.Size = new System.Drawing.Size(24, 24);
            this.pictureViewPerspective.TabIndex = 9;
            this.pictureViewPerspective.TabStop = false;
            this.pictureViewPerspective.Tag = CameraDefaultView.Perspective;
            this.pictureViewPerspective.MouseClick += new System.Windows.Forms.MouseEventHandler(this.changeCameraView_Click);
            // 
            // bt_back
            // 
            this.bt_back.BackColor = System.Drawing.Color.White;
            this.bt_back.FlatAppearance.BorderSize = 0;
            this.bt_back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_back.Image = ((System.Drawing.Image)(resources.GetObject("bt_back.Image")));
            this.bt_back.Location = new System.Drawing.Point(82, 3);
            this.bt_back.Name = "bt_back";
            this.bt_back.Size = new System.Drawing.Size(32, 32);
            this.bt_back.TabIndex = 8;
            this.bt_back.UseVisualStyleBackColor = false;
            this.bt_back.Visible = false;
            this.bt_back.Click += new System.EventHandler(this.bt_back_Click);
            // 
            // cb_display_EdgeOrientation
            // 
            this.cb_display_EdgeOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cb_display_EdgeOrientation.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb_display_EdgeOrientation.BackColor = System.Drawing.Color.White;
            this.cb_display_EdgeOrientation.FlatAppearance.BorderSize = 0;
            this.cb_display_EdgeOrientation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_display_EdgeOrientation.Image = ((System.Drawing.Image)(resources.GetObject("cb_display_EdgeOrientation.Image")));
            this.cb_display_EdgeOrientation.Location = new System.Drawing.Point(32, 496);
            this.cb_display_EdgeOrientation.Name = "cb_display_EdgeOrientation";
            this.cb_display_EdgeOrientation.Size = new System.Drawing.Size(20, 20);
            this.cb_display_EdgeOrientation.TabIndex = 7;
            this.cb_display_EdgeOrientation.UseVisualStyleBackColor = false;
            this.cb_display_EdgeOrientation.CheckedChanged += new System.EventHandler(this.cb_display_EdgeOrientation_CheckedChanged);
            // 
            // cb_display_EdgeID
            // 
            this.cb_display_EdgeID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cb_display_EdgeID.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb_display_EdgeID.BackColor = System.Drawing.Color.White;
            this.cb_display_EdgeID.FlatAppearance.BorderSize = 0;
            this.cb_display_EdgeID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_display_EdgeID.Image = ((System.Drawing.Image)(resources.GetObject("cb_display_EdgeID.Image")));
            this.cb_display_EdgeID.Location = new System.Drawing.Point(32, 522);
            this.cb_display_EdgeID.Name = "cb_display_EdgeID";
            this.cb_display_EdgeID.Size = new System.Drawing.Size(20, 20);
            this.cb_display_EdgeID.TabIndex = 6;
            this.cb_display_EdgeID.UseVisualStyleBackColor = false;
            this.cb_display_EdgeID.CheckedChanged += new System.EventHandler(this.cb_display_EdgeID_CheckedChanged);
            // 
            // cb_display_InfillComposition
            // 
            this.cb_display_InfillComposition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cb_display_InfillComposition.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb_display_InfillComposition.BackColor = System.Drawing.Color.White;
            this.cb_display_InfillComposition.FlatAppearance.BorderSize = 0;
            this.cb_display_InfillComposition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_display_InfillComposition.Image = ((System.Drawing.Image)(resources.GetObject("cb_display_InfillComposition.Image")));
            this.cb_display_InfillComposition.Location = new System.Drawing.Point(6, 470);
            this.cb_display_InfillComposition.Name = "cb_display_InfillComposition";
            this.cb_display_InfillComposition.Size = new System.Drawing.Size(20, 20);
            this.cb_display_InfillComposition.TabIndex = 5;
            this.cb_display_InfillComposition.UseVisualStyleBackColor = false;
            this.cb_display_InfillComposition.Visible = false;
            this.cb_display_InfillComposition.CheckedChanged += new System.EventHandler(this.cb_display_InfillComposition_CheckedChanged);
            // 
            // cb_display_InfillThickness
            // 
            this.cb_display_InfillThickness.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cb_display_InfillThickness.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb_display_InfillThickness.BackColor = System.Drawing.Color.White;
            this.cb_display_InfillThickness.FlatAppearance.BorderSize = 0;
            this.cb_display_InfillThickness.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_display_InfillThickness.Image = ((System.Drawing.Image)(resources.GetObject("cb_display_InfillThickness.Image")));
            this.cb_display_InfillThickness.Location = new System.Drawing.Point(6, 496);
            this.cb_display_InfillThickness.Name = "cb_display_InfillThickness";
            this.cb_display_InfillThickness.Size = new System.Drawing.Size(20, 20);
            this.cb_display_InfillThickness.TabIndex = 4;
            this.cb_display_InfillThickness.UseVisualStyleBackColor = false;
            this.cb_display_InfillThickness.CheckedChanged += new System.EventHandler(this.cb_display_InfillThickness_CheckedChanged);
            // 
            // cb_displayInfillID
            // 
            this.cb_displayInfillID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cb_displayInfillID.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb_displayInfillID.BackColor = System.Drawing.Color.White;
            this.cb_displayInfillID.FlatAppearance.BorderSize = 0;
            this.cb_displayInfillID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_displayInfillID.Image = ((System.Drawing.Image)(resources.GetObject("cb_displayInfillID.Image")));
            this.cb_displayInfillID.Location = new System.Drawing.Point(6, 522);
            this.cb_displayInfillID.Name = "cb_displayInfillID";
            this.cb_displayInfillID.Size = new System.Drawing.Size(20, 20);
            this.cb_displayInfillID.TabIndex = 3;
            this.cb_displayInfillID.UseVisualStyleBackColor = false;
            this.cb_displayInfillID.CheckedChanged += new System.EventHandler(this.cb_displayInfillID_CheckedChanged);
            // 
            // bt_reset_numbering
            // 
            this.bt_reset_numbering.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_reset_numbering.BackColor = System.Drawing.Color.White;
            this.bt_reset_numbering.FlatAppearance.BorderSize = 0;
            this.bt_reset_numbering.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_reset_numbering.Image = ((System.Drawing.Image)(resources.GetObject("bt_reset_numbering.Image")));
            this.bt_reset_numbering.Location = new System.Drawing.Point(1054, 470);
            this.bt_reset_numbering.Name = "bt_reset_numbering";
            this.bt_reset_numbering.Size = new System.Drawing.Size(20, 20);
            this.bt_reset_numbering.TabIndex = 2;
            this.bt_reset_numbering.UseVisualStyleBackColor = false;
            this.bt_reset_numbering.MouseClick += new System.Windows.Forms.MouseEventHandler(this.bt_reset_numbering_MouseClick);
            // 
            // bt_classAnalysis
            // 
            this.bt_classAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_classAnalysis.BackColor = System.Drawing.Color.White;
            this.bt_classAnalysis.FlatAppearance.BorderSize = 0;
            this.bt_classAnalysis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_classAnalysis.Image = ((System.Drawing.Image)(resources.GetObject("bt_classAnalysis.Image")));
            this.bt_classAnalysis.Location = new System.Drawing.Point(1054, 496);
            this.bt_classAnalysis.Name = "bt_classAnalysis";
            this.bt_classAnalysis.Size = new System.Drawing.Size(20, 20);
            this.bt_classAnalysis.TabIndex = 1;
            this.bt_classAnalysis.UseVisualStyleBackColor = false;
            this.bt_classAnalysis.Click += new System.EventHandler(this.bt_classAnalysis_Click);
            // 
            // cb_Normal
            // 
            this.cb_Normal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_Normal.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb_Normal.BackColor = System.Drawing.Color.White;
            this.cb_Normal.FlatAppearance.BorderSize = 0;
            this.cb_Normal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_Normal.Image = ((System.Drawing.Image)(resources.GetObject("cb_Normal.Image")));
            this.cb_Normal.Location = new System.Drawing.Point(1054, 522);
            this.cb_Normal.Name = "cb_Normal";
            this.cb_Normal.Size = new System.Drawing.Size(20, 20);
            this.cb_Normal.TabIndex = 0;
            this.cb_Normal.UseVisualStyleBackColor = false;
            this.cb_Normal.CheckedChanged += new System.EventHandler(this.cb_Normal_CheckedChanged);
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 60);
            this.splitContainer4.Name = "splitContainer4";
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.panelXNA);
            this.splitContainer4.Size = new System.Drawing.Size(1078, 547);
            this.splitContainer4.SplitterDistance = 548;
            this.splitContainer4.TabIndex = 66;
            // 
            // panelXNA
            // 
            this.panelXNA.AutoSize = true;
            this.panelXNA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelXNA.Location = new System.Drawing.Point(0, 0);
            this.panelXNA.Name = "panelXNA";
            this.panelXNA.Size = new System.Drawing.Size(548, 547);
            this.panelXNA.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btStructureXplorer);
            this.panel1.Controls.Add(this.pCrossSection);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel7);
            this.panel1.Controls.Add(this.p_faceDivision);
            this.panel1.Controls.Add(this.p_geometryTools);
            this.panel1.Controls.Add(this.p_SelectionMode);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1078, 60);
            this.panel1.TabIndex = 65;
            // 
            // btStructureXplorer
            // 
            this.btStructureXplorer.Dock = System.Windows.Forms.DockStyle.Left;
            this.btStructureXplorer.FlatAppearance.BorderSize = 0;
            this.btStructureXplorer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btStructureXplorer.Image = global::FwkEditor3D.Properties.Resources.icons8_informatics_32;
            this.btStructureXplorer.Location = new System.Drawing.Point(1010, 0);
            this.btStructureXplorer.Name = "btStructureXplorer";
            this.btStructureXplorer.Size = new System.Drawing.Size(32, 60);
            this.btStructureXplorer.TabIndex = 11;
            this.tt_main.SetToolTip(this.btStructureXplorer, "__Structure Explorer");
            this.btStructureXplorer.UseVisualStyleBackColor = true;
            this.btStructureXplorer.Visible = false;
            this.btStructureXplorer.Click += new System.EventHandler(this.btStructureXplorer_Click);
            // 
            // pCrossSection
            // 
            this.pCrossSection.AutoSize = true;
            this.pCrossSection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pCrossSection.Controls.Add(this.lCrossSection);
            this.pCrossSection.Controls.Add(this.pCrossSectionButtons);
            this.pCrossSection.Dock = System.Windows.Forms.DockStyle.Left;
            this.pCrossSection.Location = new System.Drawing.Point(902, 0);
            this.pCrossSection.MinimumSize = new System.Drawing.Size(0, 50);
            this.pCrossSection.Name = "pCrossSection";
            this.pCrossSection.Size = new System.Drawing.Size(108, 60);
            this.pCrossSection.TabIndex = 9;
            this.pCrossSection.Visible = false;
            // 
            // lCrossSection
            // 
            this.lCrossSection.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lCrossSection.Location = new System.Drawing.Point(0, 47);
            this.lCrossSection.Name = "lCrossSection";
            this.lCrossSection.Size = new System.Drawing.Size(108, 13);
            this.lCrossSection.TabIndex = 0;
            this.lCrossSection.Text = "__Cross Section";
            this.lCrossSection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pCrossSectionButtons
            // 
            this.pCrossSectionButtons.AutoSize = true;
            this.pCrossSectionButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pCrossSectionButtons.Controls.Add(this.btnCrossSectionStop);
            this.pCrossSectionButtons.Controls.Add(this.btnCrossSectionComplete);
            this.pCrossSectionButtons.Controls.Add(this.btnCrossSectionPartial);
            this.pCrossSectionButtons.Location = new System.Drawing.Point(3, 3);
            this.pCrossSectionButtons.MinimumSize = new System.Drawing.Size(0, 45);
            this.pCrossSectionButtons.Name = "pCrossSectionButtons";
            this.pCrossSectionButtons.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.pCrossSectionButtons.Size = new System.Drawing.Size(102, 45);
            this.pCrossSectionButtons.TabIndex = 2;
            // 
            // btnCrossSectionStop
            // 
            this.btnCrossSectionStop.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCrossSectionStop.FlatAppearance.BorderSize = 0;
            this.btnCrossSectionStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCrossSectionStop.Image = ((System.Drawing.Image)(resources.GetObject("btnCrossSectionStop.Image")));
            this.btnCrossSectionStop.Location = new System.Drawing.Point(67, 0);
            this.btnCrossSectionStop.Name = "btnCrossSectionStop";
            this.btnCrossSectionStop.Size = new System.Drawing.Size(32, 45);
            this.btnCrossSectionStop.TabIndex = 2;
            this.tt_main.SetToolTip(this.btnCrossSectionStop, "__Stop Cross Section");
            this.btnCrossSectionStop.UseVisualStyleBackColor = true;
            this.btnCrossSectionStop.Visible = false;
            this.btnCrossSectionStop.Click += new System.EventHandler(this.evCrossSectionStop);
            // 
            // btnCrossSectionComplete
            // 
            this.btnCrossSectionComplete.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCrossSectionComplete.FlatAppearance.BorderSize = 0;
            this.btnCrossSectionComplete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCrossSectionComplete.Image = ((System.Drawing.Image)(resources.GetObject("btnCrossSectionComplete.Image")));
            this.btnCrossSectionComplete.Location = new System.Drawing.Point(35, 0);
            this.btnCrossSectionComplete.Name = "btnCrossSectionComplete";
            this.btnCrossSectionComplete.Size = new System.Drawing.Size(32, 45);
            this.btnCrossSectionComplete.TabIndex = 9;
            this.tt_main.SetToolTip(this.btnCrossSectionComplete, "__Start Complete Cross Section");
            this.btnCrossSectionComplete.UseVisualStyleBackColor = true;
            this.btnCrossSectionComplete.Click += new System.EventHandler(this.evCrossSectionComplete);
            // 
            // btnCrossSectionPartial
            // 
            this.btnCrossSectionPartial.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCrossSectionPartial.FlatAppearance.BorderSize = 0;
            this.btnCrossSectionPartial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCrossSectionPartial.Image = ((System.Drawing.Image)(resources.GetObject("btnCrossSectionPartial.Image")));
            this.btnCrossSectionPartial.Location = new System.Drawing.Point(3, 0);
            this.btnCrossSectionPartial.Name = "btnCrossSectionPartial";
            this.btnCrossSectionPartial.Size = new System.Drawing.Size(32, 45);
            this.btnCrossSectionPartial.TabIndex = 0;
            this.tt_main.SetToolTip(this.btnCrossSectionPartial, "__Start Partial Cross Section");
            this.btnCrossSectionPartial.UseVisualStyleBackColor = true;
            this.btnCrossSectionPartial.Click += new System.EventHandler(this.evCrossSectionPartial);
            // 
            // panel5
            // 
            this.panel5.AutoSize = true;
            this.panel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel5.Controls.Add(this.labelDisplay);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(818, 0);
            this.panel5.MinimumSize = new System.Drawing.Size(0, 50);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(84, 60);
            this.panel5.TabIndex = 8;
            // 
            // labelDisplay
            // 
            this.labelDisplay.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelDisplay.Location = new System.Drawing.Point(0, 47);
            this.labelDisplay.Name = "labelDisplay";
            this.labelDisplay.Size = new System.Drawing.Size(84, 13);
            this.labelDisplay.TabIndex = 0;
            this.labelDisplay.Text = "__Display";
            this.labelDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel6
            // 
            this.panel6.AutoSize = true;
            this.panel6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel6.Controls.Add(this.btn_saveView);
            this.panel6.Controls.Add(this.bt_dimensions);
            this.panel6.Location = new System.Drawing.Point(3, 3);
            this.panel6.MinimumSize = new System.Drawing.Size(0, 45);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panel6.Size = new System.Drawing.Size(78, 45);
            this.panel6.TabIndex = 2;
            // 
            // btn_saveView
            // 
            this.btn_saveView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_saveView.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_saveView.FlatAppearance.BorderSize = 0;
            this.btn_saveView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_saveView.Image = ((System.Drawing.Image)(resources.GetObject("btn_saveView.Image")));
            this.btn_saveView.Location = new System.Drawing.Point(39, 0);
            this.btn_saveView.Name = "btn_saveView";
            this.btn_saveView.Size = new System.Drawing.Size(36, 45);
            this.btn_saveView.TabIndex = 3;
            this.tt_main.SetToolTip(this.btn_saveView, "__Start Partial Cross Section");
            this.btn_saveView.UseVisualStyleBackColor = true;
            this.btn_saveView.Click += new System.EventHandler(this.btnSaveView_Click);
            // 
            // bt_dimensions
            // 
            this.bt_dimensions.Appearance = System.Windows.Forms.Appearance.Button;
            this.bt_dimensions.ArrowAlignement = EvnoroComponents.VelranexMenuStripButton.ArrowPosition.Bottom;
            this.bt_dimensions.CurrentMenuItem = this.tsmi_globalDim;
            this.bt_dimensions.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_dimensions.ExecuteSelectedChildMethod = true;
            this.bt_dimensions.FixedImageSize = new System.Drawing.Size(30, 30);
            this.bt_dimensions.FlatAppearance.BorderSize = 0;
            this.bt_dimensions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_dimensions.ForceFirstItem = true;
            this.bt_dimensions.Image = ((System.Drawing.Image)(resources.GetObject("bt_dimensions.Image")));
            this.bt_dimensions.Location = new System.Drawing.Point(3, 0);
            this.bt_dimensions.MenuAreaWidth = 12;
            this.bt_dimensions.MenuStrip = this.ms_dimension;
            this.bt_dimensions.Name = "bt_dimensions";
            this.bt_dimensions.PerformCurrentMenuItemClick = false;
            this.bt_dimensions.Size = new System.Drawing.Size(36, 45);
            this.bt_dimensions.TabIndex = 2;
            this.tt_main.SetToolTip(this.bt_dimensions, "__Change dimensions");
            this.bt_dimensions.UseVisualStyleBackColor = false;
            this.bt_dimensions.Click += new System.EventHandler(this.bt_dimensions_Click);
            // 
            // tsmi_globalDim
            // 
            this.tsmi_globalDim.CheckOnClick = true;
            this.tsmi_globalDim.Name = "tsmi_globalDim";
            this.tsmi_globalDim.Size = new System.Drawing.Size(266, 22);
            this.tsmi_globalDim.Text = "__Global dimensions";
            this.tsmi_globalDim.CheckedChanged += new System.EventHandler(this.ms_globalDim_CheckedChanged);
            // 
            // ms_dimension
            // 
            this.ms_dimension.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_globalDim,
            this.tsmi_displayDimension,
            this.tsmi_calcDim,
            this.tsmi_fromOutsideSashDim,
            this.edgeIDsToolStripMenuItem,
            this.nodeIDsToolStripMenuItem,
            this.infillIDsToolStripMenuItem});
            this.ms_dimension.Name = "ms_dimension";
            this.ms_dimension.ShowCheckMargin = true;
            this.ms_dimension.Size = new System.Drawing.Size(267, 158);
            this.ms_dimension.Opening += new System.ComponentModel.CancelEventHandler(this.ms_dimension_Opening);
            // 
            // tsmi_displayDimension
            // 
            this.tsmi_displayDimension.CheckOnClick = true;
            this.tsmi_displayDimension.Name = "tsmi_displayDimension";
            this.tsmi_displayDimension.Size = new System.Drawing.Size(266, 22);
            this.tsmi_displayDimension.Text = "__Display dimensions";
            this.tsmi_displayDimension.CheckedChanged += new System.EventHandler(this.ms_globalDim_CheckedChanged);
            this.tsmi_displayDimension.Click += new System.EventHandler(this.gridDimensionsToolStripMenuItem_Click);
            // 
            // tsmi_calcDim
            // 
            this.tsmi_calcDim.CheckOnClick = true;
            this.tsmi_calcDim.Name = "tsmi_calcDim";
            this.tsmi_calcDim.Size = new System.Drawing.Size(266, 22);
            this.tsmi_calcDim.Text = "__Calculated dimensions";
            this.tsmi_calcDim.CheckedChanged += new System.EventHandler(this.ms_globalDim_CheckedChanged);
            // 
            // tsmi_fromOutsideSashDim
            // 
            this.tsmi_fromOutsideSashDim.CheckOnClick = true;
            this.tsmi_fromOutsideSashDim.Name = "tsmi_fromOutsideSashDim";
            this.tsmi_fromOutsideSashDim.Size = new System.Drawing.Size(266, 22);
            this.tsmi_fromOutsideSashDim.Text = "__From outside sash dimensions";
            this.tsmi_fromOutsideSashDim.CheckedChanged += new System.EventHandler(this.ms_globalDim_CheckedChanged);
            // 
            // edgeIDsToolStripMenuItem
            // 
            this.edgeIDsToolStripMenuItem.Name = "edgeIDsToolStripMenuItem";
            this.edgeIDsToolStripMenuItem.Size = new System.Drawing.Size(266, 22);
            this.edgeIDsToolStripMenuItem.Text = "__Edge IDs";
            this.edgeIDsToolStripMenuItem.Visible = false;
            this.edgeIDsToolStripMenuItem.Click += new System.EventHandler(this.edgeIDsToolStripMenuItem_Click);
            // 
            // nodeIDsToolStripMenuItem
            // 
            this.nodeIDsToolStripMenuItem.Name = "nodeIDsToolStripMenuItem";
            this.nodeIDsToolStripMenuItem.Size = new System.Drawing.Size(266, 22);
            this.nodeIDsToolStripMenuItem.Text = "__Node IDs";
            this.nodeIDsToolStripMenuItem.Visible = false;
            this.nodeIDsToolStripMenuItem.Click += new System.EventHandler(this.nodeIDsToolStripMenuItem_Click);
            // 
            // infillIDsToolStripMenuItem
            // 
            this.infillIDsToolStripMenuItem.Name = "infillIDsToolStripMenuItem";
            this.infillIDsToolStripMenuItem.Size = new System.Drawing.Size(266, 22);
            this.infillIDsToolStripMenuItem.Text = "__Infill IDs";
            this.infillIDsToolStripMenuItem.Visible = false;
            this.infillIDsToolStripMenuItem.Click += new System.EventHandler(this.infillIDsToolStripMenuItem_Click);
            // 
            // panel7
            // 
            this.panel7.AutoSize = true;
            this.panel7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel7.Controls.Add(this.lb_execution);
            this.panel7.Controls.Add(this.panel4);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel7.Location = new System.Drawing.Point(673, 0);
            this.panel7.MinimumSize = new System.Drawing.Size(0, 50);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(145, 60);
            this.panel7.TabIndex = 0;
            // 
            // lb_execution
            // 
            this.lb_execution.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lb_execution.Location = new System.Drawing.Point(0, 47);
            this.lb_execution.Name = "lb_execution";
            this.lb_execution.Size = new System.Drawing.Size(145, 13);
            this.lb_execution.TabIndex = 0;
            this.lb_execution.Text = "__Execution";
            this.lb_execution.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel4
            // 
            this.panel4.AutoSize = true;
            this.panel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel4.Controls.Add(this.buttonExecuteAndList);
            this.panel4.Controls.Add(this.bt_backToEditMode);
            this.panel4.Controls.Add(this.buttonXF40HD);
            this.panel4.Controls.Add(this.buttonXF40);
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.MinimumSize = new System.Drawing.Size(0, 45);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panel4.Size = new System.Drawing.Size(139, 45);
            this.panel4.TabIndex = 2;
            // 
            // buttonExecuteAndList
            // 
            this.buttonExecuteAndList.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonExecuteAndList.FlatAppearance.BorderSize = 0;
            this.buttonExecuteAndList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExecuteAndList.Image = ((System.Drawing.Image)(resources.GetObject("buttonExecuteAndList.Image")));
            this.buttonExecuteAndList.Location = new System.Drawing.Point(99, 0);
            this.buttonExecuteAndList.Name = "buttonExecuteAndList";
            this.buttonExecuteAndList.Size = new System.Drawing.Size(37, 45);
            this.buttonExecuteAndList.TabIndex = 8;
            this.tt_main.SetToolTip(this.buttonExecuteAndList, "__Execute & Chassis");
            this.buttonExecuteAndList.UseVisualStyleBackColor = true;
            this.buttonExecuteAndList.Click += new System.EventHandler(this.btnExecuteAndList_Click);
            // 
            // bt_backToEditMode
            // 
            this.bt_backToEditMode.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_backToEditMode.FlatAppearance.BorderSize = 0;
            this.bt_backToEditMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_backToEditMode.Image = ((System.Drawing.Image)(resources.GetObject("bt_backToEditMode.Image")));
            this.bt_backToEditMode.Location = new System.Drawing.Point(67, 0);
            this.bt_backToEditMode.Name = "bt_backToEditMode";
            this.bt_backToEditMode.Size = new System.Drawing.Size(32, 45);
            this.bt_backToEditMode.TabIndex = 2;
            this.tt_main.SetToolTip(this.bt_backToEditMode, "__Back to edit mode");
            this.bt_backToEditMode.UseVisualStyleBackColor = true;
            this.bt_backToEditMode.Visible = false;
            this.bt_backToEditMode.Click += new System.EventHandler(this.bt_backToEditMode_Click);
            // 
            // buttonXF40HD
            // 
            this.buttonXF40HD.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonXF40HD.FlatAppearance.BorderSize = 0;
            this.buttonXF40HD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonXF40HD.Image = global::FwkEditor3D.Properties.Resources.Next_HD_32;
            this.buttonXF40HD.Location = new System.Drawing.Point(35, 0);
            this.buttonXF40HD.Name = "buttonXF40HD";
            this.buttonXF40HD.Size = new System.Drawing.Size(32, 45);
            this.buttonXF40HD.TabIndex = 9;
            this.tt_main.SetToolTip(this.buttonXF40HD, "__Execute HD");
            this.buttonXF40HD.UseVisualStyleBackColor = true;
            this.buttonXF40HD.Click += new System.EventHandler(this.btnF40HD_Click);
            // 
            // buttonXF40
            // 
            this.buttonXF40.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonXF40.FlatAppearance.BorderSize = 0;
            this.buttonXF40.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonXF40.Image = ((System.Drawing.Image)(resources.GetObject("buttonXF40.Image")));
            this.buttonXF40.Location = new System.Drawing.Point(3, 0);
            this.buttonXF40.Name = "buttonXF40";
            this.buttonXF40.Size = new System.Drawing.Size(32, 45);
            this.buttonXF40.TabIndex = 0;
            this.tt_main.SetToolTip(this.buttonXF40, "__Execute");
            this.buttonXF40.UseVisualStyleBackColor = true;
            this.buttonXF40.Click += new System.EventHandler(this.btnF40_Click);
            // 
            // p_faceDivision
            // 
            this.p_faceDivision.AutoSize = true;
            this.p_faceDivision.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.p_faceDivision.Controls.Add(this.lb_faceDivision);
            this.p_faceDivision.Dock = System.Windows.Forms.DockStyle.Left;
            this.p_faceDivision.Location = new System.Drawing.Point(673, 0);
            this.p_faceDivision.MinimumSize = new System.Drawing.Size(0, 50);
            this.p_faceDivision.Name = "p_faceDivision";
            this.p_faceDivision.Size = new System.Drawing.Size(0, 60);
            this.p_faceDivision.TabIndex = 0;
            // 
            // lb_faceDivision
            // 
            this.lb_faceDivision.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lb_faceDivision.Location = new System.Drawing.Point(0, 47);
            this.lb_faceDivision.Name = "lb_faceDivision";
            this.lb_faceDivision.Size = new System.Drawing.Size(0, 13);
            this.lb_faceDivision.TabIndex = 2;
            this.lb_faceDivision.Text = "__Face division";
            this.lb_faceDivision.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // p_geometryTools
            // 
            this.p_geometryTools.AutoSize = true;
            this.p_geometryTools.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.p_geometryTools.Controls.Add(this.labelGeomTools);
            this.p_geometryTools.Controls.Add(this.panel8);
            this.p_geometryTools.Dock = System.Windows.Forms.DockStyle.Left;
            this.p_geometryTools.Location = new System.Drawing.Point(240, 0);
            this.p_geometryTools.MinimumSize = new System.Drawing.Size(0, 50);
            this.p_geometryTools.Name = "p_geometryTools";
            this.p_geometryTools.Size = new System.Drawing.Size(433, 60);
            this.p_geometryTools.TabIndex = 6;
            // 
            // labelGeomTools
            // 
            this.labelGeomTools.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelGeomTools.Location = new System.Drawing.Point(0, 47);
            this.labelGeomTools.Name = "labelGeomTools";
            this.labelGeomTools.Size = new System.Drawing.Size(433, 13);
            this.labelGeomTools.TabIndex = 2;
            this.labelGeomTools.Text = "__Geometry tools";
            this.labelGeomTools.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.buttonNodesAlignement);
            this.panel8.Controls.Add(this.buttonTrims);
            this.panel8.Controls.Add(this.buttonXFaceDivision);
            this.panel8.Controls.Add(this.bt_InfillEqual);
            this.panel8.Controls.Add(this.bt_Slope);
            this.panel8.Controls.Add(this.buttonXCurtainWall);
            this.panel8.Controls.Add(this.bt_FoldEdge);
            this.panel8.Controls.Add(this.bt_AddVerticalSegment);
            this.panel8.Controls.Add(this.bt_AddHorizontalSegment);
            this.panel8.Controls.Add(this.bt_mullion);
            this.panel8.Controls.Add(this.bt_transom);
            this.panel8.Controls.Add(this.bt_CreateSash);
            this.panel8.Controls.Add(this.bt_CreateGrid);
            this.panel8.Location = new System.Drawing.Point(3, 3);
            this.panel8.Name = "panel8";
            this.panel8.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panel8.Size = new System.Drawing.Size(427, 45);
            this.panel8.TabIndex = 1;
            // 
            // buttonNodesAlignement
            // 
            this.buttonNodesAlignement.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonNodesAlignement.Enabled = false;
            this.buttonNodesAlignement.FlatAppearance.BorderSize = 0;
            this.buttonNodesAlignement.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNodesAlignement.Image = global::FwkEditor3D.Properties.Resources.nodesAlignement_32;
            this.buttonNodesAlignement.Location = new System.Drawing.Point(391, 0);
            this.buttonNodesAlignement.Name = "buttonNodesAlignement";
            this.buttonNodesAlignement.Size = new System.Drawing.Size(32, 45);
            this.buttonNodesAlignement.TabIndex = 13;
            this.tt_main.SetToolTip(this.buttonNodesAlignement, "__Trims");
            this.buttonNodesAlignement.UseVisualStyleBackColor = true;
            this.buttonNodesAlignement.Click += new System.EventHandler(this.bt_nodesAlignement_Click);
            // 
            // buttonTrims
            // 
            this.buttonTrims.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonTrims.FlatAppearance.BorderSize = 0;
            this.buttonTrims.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTrims.Image = ((System.Drawing.Image)(resources.GetObject("buttonTrims.Image")));
            this.buttonTrims.Location = new System.Drawing.Point(359, 0);
            this.buttonTrims.Name = "buttonTrims";
            this.buttonTrims.Size = new System.Drawing.Size(32, 45);
            this.buttonTrims.TabIndex = 2;
            this.tt_main.SetToolTip(this.buttonTrims, "__Trims");
            this.buttonTrims.UseVisualStyleBackColor = true;
            this.buttonTrims.Click += new System.EventHandler(this.buttonTrims_Click);
            // 
            // buttonXFaceDivision
            // 
            this.buttonXFaceDivision.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonXFaceDivision.FlatAppearance.BorderSize = 0;
            this.buttonXFaceDivision.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonXFaceDivision.Image = ((System.Drawing.Image)(resources.GetObject("buttonXFaceDivision.Image")));
            this.buttonXFaceDivision.Location = new System.Drawing.Point(327, 0);
            this.buttonXFaceDivision.Name = "buttonXFaceDivision";
            this.buttonXFaceDivision.Size = new System.Drawing.Size(32, 45);
            this.buttonXFaceDivision.TabIndex = 0;
            this.tt_main.SetToolTip(this.buttonXFaceDivision, "__Face division");
            this.buttonXFaceDivision.UseVisualStyleBackColor = true;
            this.buttonXFaceDivision.Click += new System.EventHandler(this.buttonXFaceDivision_Click);
            // 
            // bt_InfillEqual
            // 
            this.bt_InfillEqual.Appearance = System.Windows.Forms.Appearance.Button;
            this.bt_InfillEqual.ArrowAlignement = EvnoroComponents.VelranexMenuStripButton.ArrowPosition.Bottom;
            this.bt_InfillEqual.AutoSize = true;
            this.bt_InfillEqual.CurrentMenuItem = this.eqDimHeightToolStripMenuItem;
            this.bt_InfillEqual.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_InfillEqual.Enabled = false;
            this.bt_InfillEqual.ExecuteSelectedChildMethod = true;
            this.bt_InfillEqual.FixedImageSize = new System.Drawing.Size(30, 30);
            this.bt_InfillEqual.FlatAppearance.BorderSize = 0;
            this.bt_InfillEqual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_InfillEqual.ForceFirstItem = true;
            this.bt_InfillEqual.Image = ((System.Drawing.Image)(resources.GetObject("bt_InfillEqual.Image")));
            this.bt_InfillEqual.Location = new System.Drawing.Point(291, 0);
            this.bt_InfillEqual.ManageCurrentSelection = true;
            this.bt_InfillEqual.MenuAreaWidth = 12;
            this.bt_InfillEqual.MenuStrip = this.InfillEqualMenuStrip;
            this.bt_InfillEqual.Name = "bt_InfillEqual";
            this.bt_InfillEqual.PerformCurrentMenuItemClick = false;
            this.bt_InfillEqual.Size = new System.Drawing.Size(36, 45);
            this.bt_InfillEqual.TabIndex = 12;
            this.tt_main.SetToolTip(this.bt_InfillEqual, "_Infill Equal");
            this.bt_InfillEqual.UseVisualStyleBackColor = false;
            // 
            // eqDimHeightToolStripMenuItem
            // 
            this.eqDimHeightToolStripMenuItem.Image = global::FwkEditor3D.Properties.Resources.WireframeHeightWindow_32;
            this.eqDimHeightToolStripMenuItem.Name = "eqDimHeightToolStripMenuItem";
            this.eqDimHeightToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.eqDimHeightToolStripMenuItem.Text = "_Equal Dimension Height";
            this.eqDimHeightToolStripMenuItem.Click += new System.EventHandler(this.eqDimHeightToolStripMenuItem_Click);
            this.eqDimHeightToolStripMenuItem.MouseLeave += new System.EventHandler(this.eqDimHeightToolStripMenuItem_MouseLeave);
            this.eqDimHeightToolStripMenuItem.MouseHover += new System.EventHandler(this.eqDimHeightToolStripMenuItem_MouseHover);
            // 
            // InfillEqualMenuStrip
            // 
            this.InfillEqualMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eqDimHeightToolStripMenuItem,
            this.eqDimWidthToolStripMenuItem,
            this.glDimHeightToolStripMenuItem,
            this.glDimWidthToolStripMenuItem,
            this.toolStripSeparator2,
            this.sashDimensionToolStripMenuItem});
            this.InfillEqualMenuStrip.Name = "InfillEqualMenuStrip";
            this.InfillEqualMenuStrip.Size = new System.Drawing.Size(218, 120);
            this.InfillEqualMenuStrip.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.InfillEqualMenuStrip_Closing);
            this.InfillEqualMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.InfillEqualMenuStrip_Opening);
            // 
            // eqDimWidthToolStripMenuItem
            // 
            this.eqDimWidthToolStripMenuItem.Image = global::FwkEditor3D.Properties.Resources.WireframeWidthWindow_32;
            this.eqDimWidthToolStripMenuItem.Name = "eqDimWidthToolStripMenuItem";
            this.eqDimWidthToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.eqDimWidthToolStripMenuItem.Text = "_Equal Dimension Width";
            this.eqDimWidthToolStripMenuItem.Click += new System.EventHandler(this.eqDimWidthToolStripMenuItem_Click);
            this.eqDimWidthToolStripMenuItem.MouseLeave += new System.EventHandler(this.eqDimWidthToolStripMenuItem_MouseLeave);
            this.eqDimWidthToolStripMenuItem.MouseHover += new System.EventHandler(this.eqDimWidthToolStripMenuItem_MouseHover);
            // 
            // glDimHeightToolStripMenuItem
            // 
            this.glDimHeightToolStripMenuItem.Image = global::FwkEditor3D.Properties.Resources.GlazingHeightWindow_32;
            this.glDimHeightToolStripMenuItem.Name = "glDimHeightToolStripMenuItem";
            this.glDimHeightToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.glDimHeightToolStripMenuItem.Text = "_Glazing Dimension Height";
            this.glDimHeightToolStripMenuItem.Click += new System.EventHandler(this.glDimHeightToolStripMenuItem_Click);
            this.glDimHeightToolStripMenuItem.MouseLeave += new System.EventHandler(this.glDimHeightToolStripMenuItem_MouseLeave);
            this.glDimHeightToolStripMenuItem.MouseHover += new System.EventHandler(this.glDimHeightToolStripMenuItem_MouseHover);
            // 
            // glDimWidthToolStripMenuItem
            // 
            this.glDimWidthToolStripMenuItem.Image = global::FwkEditor3D.Properties.Resources.GlazingWidthWindow_32;
            this.glDimWidthToolStripMenuItem.Name = "glDimWidthToolStripMenuItem";
            this.glDimWidthToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.glDimWidthToolStripMenuItem.Text = "_Glazing Dimension Width";
            this.glDimWidthToolStripMenuItem.Click += new System.EventHandler(this.glDimWidthToolStripMenuItem_Click);
            this.glDimWidthToolStripMenuItem.MouseLeave += new System.EventHandler(this.glDimWidthToolStripMenuItem_MouseLeave);
            this.glDimWidthToolStripMenuItem.MouseHover += new System.EventHandler(this.glDimWidthToolStripMenuItem_MouseHover);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(214, 6);
            // 
            // sashDimensionToolStripMenuItem
            // 
            this.sashDimensionToolStripMenuItem.Image = global::FwkEditor3D.Properties.Resources.SashResize_32;
            this.sashDimensionToolStripMenuItem.Name = "sashDimensionToolStripMenuItem";
            this.sashDimensionToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.sashDimensionToolStripMenuItem.Text = "_Sash Dimension";
            this.sashDimensionToolStripMenuItem.Click += new System.EventHandler(this.sashDimensionToolStripMenuItem_Click);
            // 
            // bt_Slope
            // 
            this.bt_Slope.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_Slope.Enabled = false;
            this.bt_Slope.FlatAppearance.BorderSize = 0;
            this.bt_Slope.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Slope.Image = global::FwkEditor3D.Properties.Resources.bt_slope;
            this.bt_Slope.Location = new System.Drawing.Point(259, 0);
            this.bt_Slope.Name = "bt_Slope";
            this.bt_Slope.Size = new System.Drawing.Size(32, 45);
            this.bt_Slope.TabIndex = 11;
            this.tt_main.SetToolTip(this.bt_Slope, "__Slope tool");
            this.bt_Slope.UseVisualStyleBackColor = true;
            this.bt_Slope.Click += new System.EventHandler(this.bt_Slope_Click);
            // 
            // buttonXCurtainWall
            // 
            this.buttonXCurtainWall.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonXCurtainWall.FlatAppearance.BorderSize = 0;
            this.buttonXCurtainWall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonXCurtainWall.Image = ((System.Drawing.Image)(resources.GetObject("buttonXCurtainWall.Image")));
            this.buttonXCurtainWall.Location = new System.Drawing.Point(227, 0);
            this.buttonXCurtainWall.Name = "buttonXCurtainWall";
            this.buttonXCurtainWall.Size = new System.Drawing.Size(32, 45);
            this.buttonXCurtainWall.TabIndex = 5;
            this.tt_main.SetToolTip(this.buttonXCurtainWall, "__Import curtain wall");
            this.buttonXCurtainWall.UseVisualStyleBackColor = true;
            this.buttonXCurtainWall.Click += new System.EventHandler(this.buttonXCurtainWall_Click);
            // 
            // bt_FoldEdge
            // 
            this.bt_FoldEdge.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_FoldEdge.Enabled = false;
            this.bt_FoldEdge.FlatAppearance.BorderSize = 0;
            this.bt_FoldEdge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_FoldEdge.Image = global::FwkEditor3D.Properties.Resources.icons8_rotate_right_32;
            this.bt_FoldEdge.Location = new System.Drawing.Point(195, 0);
            this.bt_FoldEdge.Name = "bt_FoldEdge";
            this.bt_FoldEdge.Size = new System.Drawing.Size(32, 45);
            this.bt_FoldEdge.TabIndex = 10;
            this.tt_main.SetToolTip(this.bt_FoldEdge, "__Edge fold");
            this.bt_FoldEdge.UseVisualStyleBackColor = true;
            this.bt_FoldEdge.Click += new System.EventHandler(this.bt_FoldEdge_Click);
            // 
            // bt_AddVerticalSegment
            // 
            this.bt_AddVerticalSegment.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_AddVerticalSegment.FlatAppearance.BorderSize = 0;
            this.bt_AddVerticalSegment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_AddVerticalSegment.Image = ((System.Drawing.Image)(resources.GetObject("bt_AddVerticalSegment.Image")));
            this.bt_AddVerticalSegment.Location = new System.Drawing.Point(163, 0);
            this.bt_AddVerticalSegment.Name = "bt_AddVerticalSegment";
            this.bt_AddVerticalSegment.Size = new System.Drawing.Size(32, 45);
            this.bt_AddVerticalSegment.TabIndex = 6;
            this.tt_main.SetToolTip(this.bt_AddVerticalSegment, "__Create grid");
            this.bt_AddVerticalSegment.UseVisualStyleBackColor = true;
            this.bt_AddVerticalSegment.Click += new System.EventHandler(this.bt_AddVerticalSegment_Click);
            // 
            // bt_AddHorizontalSegment
            // 
            this.bt_AddHorizontalSegment.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_AddHorizontalSegment.FlatAppearance.BorderSize = 0;
            this.bt_AddHorizontalSegment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_AddHorizontalSegment.Image = ((System.Drawing.Image)(resources.GetObject("bt_AddHorizontalSegment.Image")));
            this.bt_AddHorizontalSegment.Location = new System.Drawing.Point(131, 0);
            this.bt_AddHorizontalSegment.Name = "bt_AddHorizontalSegment";
            this.bt_AddHorizontalSegment.Size = new System.Drawing.Size(32, 45);
            this.bt_AddHorizontalSegment.TabIndex = 5;
            this.tt_main.SetToolTip(this.bt_AddHorizontalSegment, "__Create grid");
            this.bt_AddHorizontalSegment.UseVisualStyleBackColor = true;
            this.bt_AddHorizontalSegment.Click += new System.EventHandler(this.bt_AddHorizontalSegment_Click);
            // 
            // bt_mullion
            // 
            this.bt_mullion.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_mullion.FlatAppearance.BorderSize = 0;
            this.bt_mullion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_mullion.Image = ((System.Drawing.Image)(resources.GetObject("bt_mullion.Image")));
            this.bt_mullion.Location = new System.Drawing.Point(99, 0);
            this.bt_mullion.Name = "bt_mullion";
            this.bt_mullion.Size = new System.Drawing.Size(32, 45);
            this.bt_mullion.TabIndex = 8;
            this.tt_main.SetToolTip(this.bt_mullion, "__Add mullion");
            this.bt_mullion.UseVisualStyleBackColor = true;
            this.bt_mullion.Click += new System.EventHandler(this.bt_mullion_Click);
            // 
            // bt_transom
            // 
            this.bt_transom.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_transom.FlatAppearance.BorderSize = 0;
            this.bt_transom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_transom.Image = ((System.Drawing.Image)(resources.GetObject("bt_transom.Image")));
            this.bt_transom.Location = new System.Drawing.Point(67, 0);
            this.bt_transom.Name = "bt_transom";
            this.bt_transom.Size = new System.Drawing.Size(32, 45);
            this.bt_transom.TabIndex = 7;
            this.tt_main.SetToolTip(this.bt_transom, "__Add transom");
            this.bt_transom.UseVisualStyleBackColor = true;
            this.bt_transom.Click += new System.EventHandler(this.bt_transom_Click);
            // 
            // bt_CreateSash
            // 
            this.bt_CreateSash.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_CreateSash.FlatAppearance.BorderSize = 0;
            this.bt_CreateSash.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_CreateSash.Image = ((System.Drawing.Image)(resources.GetObject("bt_CreateSash.Image")));
            this.bt_CreateSash.Location = new System.Drawing.Point(35, 0);
            this.bt_CreateSash.Name = "bt_CreateSash";
            this.bt_CreateSash.Size = new System.Drawing.Size(32, 45);
            this.bt_CreateSash.TabIndex = 9;
            this.tt_main.SetToolTip(this.bt_CreateSash, "__Create sash");
            this.bt_CreateSash.UseVisualStyleBackColor = true;
            this.bt_CreateSash.Click += new System.EventHandler(this.bt_CreateSash_Click);
            // 
            // bt_CreateGrid
            // 
            this.bt_CreateGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_CreateGrid.FlatAppearance.BorderSize = 0;
            this.bt_CreateGrid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_CreateGrid.Image = ((System.Drawing.Image)(resources.GetObject("bt_CreateGrid.Image")));
            this.bt_CreateGrid.Location = new System.Drawing.Point(3, 0);
            this.bt_CreateGrid.Name = "bt_CreateGrid";
            this.bt_CreateGrid.Size = new System.Drawing.Size(32, 45);
            this.bt_CreateGrid.TabIndex = 4;
            this.tt_main.SetToolTip(this.bt_CreateGrid, "__Create grid");
            this.bt_CreateGrid.UseVisualStyleBackColor = true;
            this.bt_CreateGrid.Click += new System.EventHandler(this.bt_createGrid_Click);
            // 
            // p_SelectionMode
            // 
            this.p_SelectionMode.AutoSize = true;
            this.p_SelectionMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.p_SelectionMode.Controls.Add(this.lb_selectionMode);
            this.p_SelectionMode.Controls.Add(this.panel2);
            this.p_SelectionMode.Dock = System.Windows.Forms.DockStyle.Left;
            this.p_SelectionMode.Location = new System.Drawing.Point(0, 0);
            this.p_SelectionMode.MinimumSize = new System.Drawing.Size(0, 50);
            this.p_SelectionMode.Name = "p_SelectionMode";
            this.p_SelectionMode.Size = new System.Drawing.Size(240, 60);
            this.p_SelectionMode.TabIndex = 0;
            // 
            // lb_selectionMode
            // 
            this.lb_selectionMode.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lb_selectionMode.Location = new System.Drawing.Point(0, 47);
            this.lb_selectionMode.Name = "lb_selectionMode";
            this.lb_selectionMode.Size = new System.Drawing.Size(240, 13);
            this.lb_selectionMode.TabIndex = 0;
            this.lb_selectionMode.Text = "__Selection mode";
            this.lb_selectionMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.cbtnLassoSelectionCoveringFace);
            this.panel2.Controls.Add(this.cbtnLassoSelectionFace);
            this.panel2.Controls.Add(this.cbtnLassoSelectionNode);
            this.panel2.Controls.Add(this.edgeMenuButton);
            this.panel2.Controls.Add(this.cbtnLassoSelectionPergolaBlocks);
            this.panel2.Controls.Add(this.cbtnLassoSelectionGroup);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.MinimumSize = new System.Drawing.Size(0, 32);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panel2.Size = new System.Drawing.Size(234, 45);
            this.panel2.TabIndex = 0;
            // 
            // cbtnLassoSelectionCoveringFace
            // 
            this.cbtnLassoSelectionCoveringFace.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbtnLassoSelectionCoveringFace.AutoSize = true;
            this.cbtnLassoSelectionCoveringFace.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbtnLassoSelectionCoveringFace.FlatAppearance.BorderSize = 0;
            this.cbtnLassoSelectionCoveringFace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbtnLassoSelectionCoveringFace.Image = ((System.Drawing.Image)(resources.GetObject("cbtnLassoSelectionCoveringFace.Image")));
            this.cbtnLassoSelectionCoveringFace.Location = new System.Drawing.Point(187, 0);
            this.cbtnLassoSelectionCoveringFace.Name = "cbtnLassoSelectionCoveringFace";
            this.cbtnLassoSelectionCoveringFace.Size = new System.Drawing.Size(38, 45);
            this.cbtnLassoSelectionCoveringFace.TabIndex = 4;
            this.tt_main.SetToolTip(this.cbtnLassoSelectionCoveringFace, "__Edit facade");
            this.cbtnLassoSelectionCoveringFace.UseVisualStyleBackColor = true;
            this.cbtnLassoSelectionCoveringFace.CheckedChanged += new System.EventHandler(this.cbtnLassoSelectionCoveringFace_CheckedChanged);
            // 
            // cbtnLassoSelectionFace
            // 
            this.cbtnLassoSelectionFace.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbtnLassoSelectionFace.AutoSize = true;
            this.cbtnLassoSelectionFace.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbtnLassoSelectionFace.FlatAppearance.BorderSize = 0;
            this.cbtnLassoSelectionFace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbtnLassoSelectionFace.Image = ((System.Drawing.Image)(resources.GetObject("cbtnLassoSelectionFace.Image")));
            this.cbtnLassoSelectionFace.Location = new System.Drawing.Point(151, 0);
            this.cbtnLassoSelectionFace.Name = "cbtnLassoSelectionFace";
            this.cbtnLassoSelectionFace.Size = new System.Drawing.Size(36, 45);
            this.cbtnLassoSelectionFace.TabIndex = 3;
            this.tt_main.SetToolTip(this.cbtnLassoSelectionFace, "__Edit Infills");
            this.cbtnLassoSelectionFace.UseVisualStyleBackColor = true;
            this.cbtnLassoSelectionFace.CheckedChanged += new System.EventHandler(this.cbtnLassoSelectionFace_CheckedChanged);
            // 
            // cbtnLassoSelectionNode
            // 
            this.cbtnLassoSelectionNode.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbtnLassoSelectionNode.AutoSize = true;
            this.cbtnLassoSelectionNode.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbtnLassoSelectionNode.FlatAppearance.BorderSize = 0;
            this.cbtnLassoSelectionNode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbtnLassoSelectionNode.Image = ((System.Drawing.Image)(resources.GetObject("cbtnLassoSelectionNode.Image")));
            this.cbtnLassoSelectionNode.Location = new System.Drawing.Point(115, 0);
            this.cbtnLassoSelectionNode.Name = "cbtnLassoSelectionNode";
            this.cbtnLassoSelectionNode.Size = new System.Drawing.Size(36, 45);
            this.cbtnLassoSelectionNode.TabIndex = 2;
            this.tt_main.SetToolTip(this.cbtnLassoSelectionNode, "__Edit nodes");
            this.cbtnLassoSelectionNode.UseVisualStyleBackColor = true;
            this.cbtnLassoSelectionNode.CheckedChanged += new System.EventHandler(this.cbtnLassoSelectionNode_CheckedChanged);
            // 
            // edgeMenuButton
            // 
            this.edgeMenuButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.edgeMenuButton.ArrowAlignement = EvnoroComponents.VelranexMenuStripButton.ArrowPosition.Bottom;
            this.edgeMenuButton.BackColor = System.Drawing.Color.Transparent;
            this.edgeMenuButton.CurrentMenuItem = this.edgeColinearModeMenuItem;
            this.edgeMenuButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.edgeMenuButton.ExecuteSelectedChildMethod = true;
            this.edgeMenuButton.FixedImageSize = new System.Drawing.Size(30, 30);
            this.edgeMenuButton.FlatAppearance.BorderSize = 0;
            this.edgeMenuButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.edgeMenuButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.edgeMenuButton.ForceFirstItem = true;
            this.edgeMenuButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edgeMenuButton.Image = ((System.Drawing.Image)(resources.GetObject("edgeMenuButton.Image")));
            this.edgeMenuButton.Location = new System.Drawing.Point(79, 0);
            this.edgeMenuButton.ManageCurrentSelection = true;
            this.edgeMenuButton.MenuAreaWidth = 12;
            this.edgeMenuButton.MenuStrip = this.edgeMenuStrip;
            this.edgeMenuButton.Name = "edgeMenuButton";
            this.edgeMenuButton.Size = new System.Drawing.Size(36, 45);
            this.edgeMenuButton.TabIndex = 58;
            this.tt_main.SetToolTip(this.edgeMenuButton, "__Edit edges");
            this.edgeMenuButton.UseVisualStyleBackColor = false;
            // 
            // edgeColinearModeMenuItem
            // 
            this.edgeColinearModeMenuItem.Image = global::FwkEditor3D.Properties.Resources.EdgesColinearSelection_30;
            this.edgeColinearModeMenuItem.Name = "edgeColinearModeMenuItem";
            this.edgeColinearModeMenuItem.Size = new System.Drawing.Size(183, 22);
            this.edgeColinearModeMenuItem.Text = "__Edit colinear edges";
            this.edgeColinearModeMenuItem.Click += new System.EventHandler(this.OnEdgeColinearModeClick);
            // 
            // edgeMenuStrip
            // 
            this.edgeMenuStrip.BackColor = System.Drawing.SystemColors.Control;
            this.edgeMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.edgeColinearModeMenuItem,
            this.edgeNormalModeMenuItem});
            this.edgeMenuStrip.Name = "renderingMenuStrip";
            this.edgeMenuStrip.Size = new System.Drawing.Size(184, 48);
            this.edgeMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.editEdges_menu_Open);
            // 
            // edgeNormalModeMenuItem
            // 
            this.edgeNormalModeMenuItem.Image = global::FwkEditor3D.Properties.Resources.EdgesSelection_30;
            this.edgeNormalModeMenuItem.Name = "edgeNormalModeMenuItem";
            this.edgeNormalModeMenuItem.Size = new System.Drawing.Size(183, 22);
            this.edgeNormalModeMenuItem.Text = "__Edit edges";
            this.edgeNormalModeMenuItem.Click += new System.EventHandler(this.OnEdgeNormalModeClick);
            // 
            // cbtnLassoSelectionPergolaBlocks
            // 
            this.cbtnLassoSelectionPergolaBlocks.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbtnLassoSelectionPergolaBlocks.AutoSize = true;
            this.cbtnLassoSelectionPergolaBlocks.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbtnLassoSelectionPergolaBlocks.FlatAppearance.BorderSize = 0;
            this.cbtnLassoSelectionPergolaBlocks.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbtnLassoSelectionPergolaBlocks.Image = ((System.Drawing.Image)(resources.GetObject("cbtnLassoSelectionPergolaBlocks.Image")));
            this.cbtnLassoSelectionPergolaBlocks.Location = new System.Drawing.Point(41, 0);
            this.cbtnLassoSelectionPergolaBlocks.Name = "cbtnLassoSelectionPergolaBlocks";
            this.cbtnLassoSelectionPergolaBlocks.Size = new System.Drawing.Size(38, 45);
            this.cbtnLassoSelectionPergolaBlocks.TabIndex = 3;
            this.tt_main.SetToolTip(this.cbtnLassoSelectionPergolaBlocks, "__Edit pergola blocks");
            this.cbtnLassoSelectionPergolaBlocks.UseVisualStyleBackColor = true;
            this.cbtnLassoSelectionPergolaBlocks.CheckedChanged += new System.EventHandler(this.cbtnLassoSelectionPergolaBlocks_CheckedChanged);
            // 
            // cbtnLassoSelectionGroup
            // 
            this.cbtnLassoSelectionGroup.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbtnLassoSelectionGroup.AutoSize = true;
            this.cbtnLassoSelectionGroup.Checked = true;
            this.cbtnLassoSelectionGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbtnLassoSelectionGroup.FlatAppearance.BorderSize = 0;
            this.cbtnLassoSelectionGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbtnLassoSelectionGroup.Image = ((System.Drawing.Image)(resources.GetObject("cbtnLassoSelectionGroup.Image")));
            this.cbtnLassoSelectionGroup.Location = new System.Drawing.Point(3, 0);
            this.cbtnLassoSelectionGroup.Name = "cbtnLassoSelectionGroup";
            this.cbtnLassoSelectionGroup.Size = new System.Drawing.Size(38, 45);
            this.cbtnLassoSelectionGroup.TabIndex = 0;
            this.cbtnLassoSelectionGroup.TabStop = true;
            this.tt_main.SetToolTip(this.cbtnLassoSelectionGroup, "__Edit Veranda blocks");
            this.cbtnLassoSelectionGroup.UseVisualStyleBackColor = true;
            this.cbtnLassoSelectionGroup.CheckedChanged += new System.EventHandler(this.cbtnLassoSelectionGroup_CheckedChanged);
            // 
            // tc_debug
            // 
            this.tc_debug.Controls.Add(this.tp_errors);
            this.tc_debug.Controls.Add(this.tcp_variables);
            this.tc_debug.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tc_debug.Location = new System.Drawing.Point(0, 0);
            this.tc_debug.Name = "tc_debug";
            this.tc_debug.SelectedIndex = 0;
            this.tc_debug.Size = new System.Drawing.Size(1078, 147);
            this.tc_debug.TabIndex = 1;
            // 
            // tp_errors
            // 
            this.tp_errors.Controls.Add(this.p_errors);
            this.tp_errors.Location = new System.Drawing.Point(4, 22);
            this.tp_errors.Name = "tp_errors";
            this.tp_errors.Padding = new System.Windows.Forms.Padding(3);
            this.tp_errors.Size = new System.Drawing.Size(1070, 121);
            this.tp_errors.TabIndex = 1;
            this.tp_errors.Text = "_Errors";
            this.tp_errors.UseVisualStyleBackColor = true;
            // 
            // p_errors
            // 
            this.p_errors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.p_errors.HideClose = true;
            this.p_errors.Location = new System.Drawing.Point(2, 3);
            this.p_errors.Name = "p_errors";
            this.p_errors.ShowFilterList = true;
            this.p_errors.Size = new System.Drawing.Size(1065, 111);
            this.p_errors.TabIndex = 0;
            this.p_errors.OnErrorSelected += new System.EventHandler<Presentation.Winforms.ErrorSelectedEventArgs>(this.p_errors_OnErrorSelected);
            // 
            // tcp_variables
            // 
            this.tcp_variables.Location = new System.Drawing.Point(4, 22);
            this.tcp_variables.Name = "tcp_variables";
            this.tcp_variables.Padding = new System.Windows.Forms.Padding(3);
            this.tcp_variables.Size = new System.Drawing.Size(1070, 121);
            this.tcp_variables.TabIndex = 0;
            this.tcp_variables.Text = "_Variables";
            this.tcp_variables.UseVisualStyleBackColor = true;
            // 
            // il_nodeNumber
            // 
            this.il_nodeNumber.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_nodeNumber.ImageStream")));
            this.il_nodeNumber.TransparentColor = System.Drawing.Color.Transparent;
            this.il_nodeNumber.Images.SetKeyName(0, "1.jpg");
            this.il_nodeNumber.Images.SetKeyName(1, "2.jpg");
            this.il_nodeNumber.Images.SetKeyName(2, "3.jpg");
            this.il_nodeNumber.Images.SetKeyName(3, "4.jpg");
            this.il_nodeNumber.Images.SetKeyName(4, "5.jpg");
            this.il_nodeNumber.Images.SetKeyName(5, "6.jpg");
            this.il_nodeNumber.Images.SetKeyName(6, "7.jpg");
            this.il_nodeNumber.Images.SetKeyName(7, "8.jpg");
            this.il_nodeNumber.Images.SetKeyName(8, "1o.jpg");
            this.il_nodeNumber.Images.SetKeyName(9, "2o.jpg");
            this.il_nodeNumber.Images.SetKeyName(10, "3o.jpg");
            this.il_nodeNumber.Images.SetKeyName(11, "4o.jpg");
            this.il_nodeNumber.Images.SetKeyName(12, "5o.jpg");
            this.il_nodeNumber.Images.SetKeyName(13, "6o.jpg");
            this.il_nodeNumber.Images.SetKeyName(14, "7o.jpg");
            this.il_nodeNumber.Images.SetKeyName(15, "8o.jpg");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(159, 6);
            // 
            // newEdgeTypeToolStripMenuItem
            // 
            this.newEdgeTypeToolStripMenuItem.Name = "newEdgeTypeToolStripMenuItem";
            this.newEdgeTypeToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.newEdgeTypeToolStripMenuItem.Text = "New edge type...";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.p_view);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tv_SceneGraph);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(1078, 758);
            this.splitContainer1.SplitterDistance = 440;
            this.splitContainer1.TabIndex = 40;
            // 
            // tv_SceneGraph
            // 
            this.tv_SceneGraph.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tv_SceneGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv_SceneGraph.Location = new System.Drawing.Point(0, 0);
            this.tv_SceneGraph.Name = "tv_SceneGraph";
            this.tv_SceneGraph.Root = null;
            this.tv_SceneGraph.Size = new System.Drawing.Size(96, 100);
            this.tv_SceneGraph.TabIndex = 0;
            this.tv_SceneGraph.Wireframe = null;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel1.Controls.Add(this.tc_main);
            this.splitContainer2.Panel1.Controls.Add(this.panel10);
            this.splitContainer2.Panel1.Controls.Add(this.p_collapsedPosition);
            this.splitContainer2.Panel1.Controls.Add(this.p_expandedPosition);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer2.Size = new System.Drawing.Size(1505, 758);
            this.splitContainer2.SplitterDistance = 423;
            this.splitContainer2.TabIndex = 41;
            // 
            // tc_main
            // 
            this.tc_main.AutoSize = true;
            this.tc_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tc_main.Location = new System.Drawing.Point(0, 0);
            this.tc_main.Name = "tc_main";
            this.tc_main.SelectedIndex = 0;
            this.tc_main.SelectedTab = null;
            this.tc_main.Size = new System.Drawing.Size(423, 588);
            this.tc_main.TabIndex = 42;
            // 
            // panel10
            // 
            this.panel10.AutoSize = true;
            this.panel10.Controls.Add(this.nud_strapn);
            this.panel10.Controls.Add(this.l_strapn);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel10.Location = new System.Drawing.Point(0, 588);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(423, 26);
            this.panel10.TabIndex = 44;
            // 
            // nud_strapn
            // 
            this.nud_strapn.Location = new System.Drawing.Point(226, 3);
            this.nud_strapn.Name = "nud_strapn";
            this.nud_strapn.Size = new System.Drawing.Size(120, 20);
            this.nud_strapn.TabIndex = 41;
            this.nud_strapn.ValueChanged += new System.EventHandler(this.nud_strapn_ValueChanged);
            // 
            // l_strapn
            // 
            this.l_strapn.Location = new System.Drawing.Point(3, 5);
            this.l_strapn.Name = "l_strapn";
            this.l_strapn.Size = new System.Drawing.Size(217, 18);
            this.l_strapn.TabIndex = 40;
            this.l_strapn.Text = "__Strap count:";
            // 
            // p_collapsedPosition
            // 
            this.p_collapsedPosition.AutoSize = true;
            this.p_collapsedPosition.BackColor = System.Drawing.Color.White;
            this.p_collapsedPosition.Controls.Add(this.bt_expand);
            this.p_collapsedPosition.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_collapsedPosition.Location = new System.Drawing.Point(0, 614);
            this.p_collapsedPosition.Name = "p_collapsedPosition";
            this.p_collapsedPosition.Size = new System.Drawing.Size(423, 22);
            this.p_collapsedPosition.TabIndex = 45;
            this.p_collapsedPosition.Visible = false;
            // 
            // bt_expand
            // 
            this.bt_expand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_expand.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bt_expand.FlatAppearance.BorderSize = 0;
            this.bt_expand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_expand.Image = global::FwkEditor3D.Properties.Resources.icons8_collapse_arrow_16;
            this.bt_expand.Location = new System.Drawing.Point(404, 3);
            this.bt_expand.Name = "bt_expand";
            this.bt_expand.Size = new System.Drawing.Size(16, 16);
            this.bt_expand.TabIndex = 1;
            this.bt_expand.UseVisualStyleBackColor = true;
            this.bt_expand.Click += new System.EventHandler(this.bt_expand_Click);
            // 
            // p_expandedPosition
            // 
            this.p_expandedPosition.BackColor = System.Drawing.Color.White;
            this.p_expandedPosition.Controls.Add(this.bt_collapse);
            this.p_expandedPosition.Controls.Add(this.p_position);
            this.p_expandedPosition.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_expandedPosition.Location = new System.Drawing.Point(0, 636);
            this.p_expandedPosition.Name = "p_expandedPosition";
            this.p_expandedPosition.Size = new System.Drawing.Size(423, 122);
            this.p_expandedPosition.TabIndex = 43;
            // 
            // bt_collapse
            // 
            this.bt_collapse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_collapse.BackColor = System.Drawing.Color.White;
            this.bt_collapse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bt_collapse.FlatAppearance.BorderSize = 0;
            this.bt_collapse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_collapse.Image = global::FwkEditor3D.Properties.Resources.icons8_expand_arrow_16;
            this.bt_collapse.Location = new System.Drawing.Point(404, 3);
            this.bt_collapse.Name = "bt_collapse";
            this.bt_collapse.Size = new System.Drawing.Size(16, 16);
            this.bt_collapse.TabIndex = 2;
            this.bt_collapse.UseVisualStyleBackColor = false;
            this.bt_collapse.Click += new System.EventHandler(this.bt_collapse_Click);
            // 
            // p_position
            // 
            this.p_position.AutoSize = true;
            this.p_position.BackColor = System.Drawing.Color.White;
            this.p_position.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_position.Enabled = false;
            this.p_position.Location = new System.Drawing.Point(0, 0);
            this.p_position.Name = "p_position";
            this.p_position.Origin = ((Welnevan.MathF.LinearAlgebra.Vect3F)(resources.GetObject("p_position.Origin")));
            this.p_position.Size = new System.Drawing.Size(423, 122);
            this.p_position.TabIndex = 3;
            this.p_position.X = 0D;
            this.p_position.Y = 0D;
            this.p_position.Z = 0D;
            this.p_position.Apply += new System.EventHandler(this.p_position_Apply);
            // 
            // buttonItemMenuFile
            // 
            this.buttonItemMenuFile.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMenuFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemMenuFile.HotFontBold = true;
            this.buttonItemMenuFile.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemMenuFile.Name = "buttonItemMenuFile";
            this.buttonItemMenuFile.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonMenuSave,
            this.buttonMenuExit});
            this.buttonItemMenuFile.Text = "File";
            // 
            // buttonMenuSave
            // 
            this.buttonMenuSave.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonMenuSave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonMenuSave.HotFontBold = true;
            this.buttonMenuSave.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonMenuSave.Name = "buttonMenuSave";
            this.buttonMenuSave.Text = "Save";
            // 
            // buttonMenuExit
            // 
            this.buttonMenuExit.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonMenuExit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonMenuExit.HotFontBold = true;
            this.buttonMenuExit.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonMenuExit.Name = "buttonMenuExit";
            this.buttonMenuExit.Text = "Exit";
            // 
            // buttonItemMenuEdit
            // 
            this.buttonItemMenuEdit.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMenuEdit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemMenuEdit.HotFontBold = true;
            this.buttonItemMenuEdit.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemMenuEdit.Name = "buttonItemMenuEdit";
            this.buttonItemMenuEdit.Text = "Edit";
            // 
            // buttonItemMenuOption
            // 
            this.buttonItemMenuOption.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMenuOption.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemMenuOption.HotFontBold = true;
            this.buttonItemMenuOption.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemMenuOption.Name = "buttonItemMenuOption";
            this.buttonItemMenuOption.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.checkBoxItemDisplayFBlines,
            this.checkBoxItemDisplayNormalFaces,
            this.buttonItemInvertNormals});
            this.buttonItemMenuOption.Text = "Options";
            // 
            // checkBoxItemDisplayFBlines
            // 
            this.checkBoxItemDisplayFBlines.Checked = true;
            this.checkBoxItemDisplayFBlines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxItemDisplayFBlines.Name = "checkBoxItemDisplayFBlines";
            this.checkBoxItemDisplayFBlines.Text = "Display Feedback Lines";
            this.checkBoxItemDisplayFBlines.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.checkBoxItemDisplayFBlines_CheckedChanged);
            // 
            // checkBoxItemDisplayNormalFaces
            // 
            this.checkBoxItemDisplayNormalFaces.Name = "checkBoxItemDisplayNormalFaces";
            this.checkBoxItemDisplayNormalFaces.Text = "Display Normal Faces";
            this.checkBoxItemDisplayNormalFaces.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.checkBoxItemDisplayNormalFaces_CheckedChanged);
            // 
            // buttonItemInvertNormals
            // 
            this.buttonItemInvertNormals.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemInvertNormals.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemInvertNormals.HotFontBold = true;
            this.buttonItemInvertNormals.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemInvertNormals.Name = "buttonItemInvertNormals";
            this.buttonItemInvertNormals.Text = "Invert Normals";
            this.buttonItemInvertNormals.Click += new System.EventHandler(this.buttonItemInvertNormals_Click);
            // 
            // bt_openedgecolorpalette
            // 
            this.bt_openedgecolorpalette.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.bt_openedgecolorpalette.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_openedgecolorpalette.HotFontBold = true;
            this.bt_openedgecolorpalette.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_openedgecolorpalette.Name = "bt_openedgecolorpalette";
            this.bt_openedgecolorpalette.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem5,
            this.buttonOpenEdgeColorPalette,
            this.buttonItemSave2File,
            this.buttonItemSave2Amadeus,
            this.buttonItemLoadFromFile,
            this.buttonItemLoadFromAmadeus,
            this.bt_renumberNode,
            this.bt_import});
            this.bt_openedgecolorpalette.Text = "Debug";
            // 
            // buttonItem5
            // 
            this.buttonItem5.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItem5.HotFontBold = true;
            this.buttonItem5.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.checkBoxEdgeColor,
            this.checkBoxNodeColor,
            this.cb_ShowFacesAlignement,
            this.cb_ShowCutPlanes,
            this.checkBoxColorForLeftPosition,
            this.checkBoxColorForRightPosition});
            this.buttonItem5.Text = "Modeling";
            // 
            // checkBoxEdgeColor
            // 
            this.checkBoxEdgeColor.Name = "checkBoxEdgeColor";
            this.checkBoxEdgeColor.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.checkBoxItem1,
            this.checkBoxItem2});
            this.checkBoxEdgeColor.Text = "Use different colors for edges";
            this.checkBoxEdgeColor.Click += new System.EventHandler(this.checkBoxEdgeColor_Click);
            // 
            // checkBoxItem1
            // 
            this.checkBoxItem1.Name = "checkBoxItem1";
            this.checkBoxItem1.Text = "Use different colors for edges";
            // 
            // checkBoxItem2
            // 
            this.checkBoxItem2.Name = "checkBoxItem2";
            this.checkBoxItem2.Text = "Use different colors for edges";
            // 
            // checkBoxNodeColor
            // 
            this.checkBoxNodeColor.Name = "checkBoxNodeColor";
            this.checkBoxNodeColor.Text = "Use different colors for nodes";
            this.checkBoxNodeColor.Click += new System.EventHandler(this.checkBoxNodeColor_Click);
            // 
            // cb_ShowFacesAlignement
            // 
            this.cb_ShowFacesAlignement.Name = "cb_ShowFacesAlignement";
            this.cb_ShowFacesAlignement.Text = "Show faces alignement";
            this.cb_ShowFacesAlignement.Click += new System.EventHandler(this.cb_ShowFacesAlignement_Click);
            // 
            // cb_ShowCutPlanes
            // 
            this.cb_ShowCutPlanes.Name = "cb_ShowCutPlanes";
            this.cb_ShowCutPlanes.Text = "Show cutplanes";
            this.cb_ShowCutPlanes.Click += new System.EventHandler(this.cb_ShowCutPlanes_Click);
            // 
            // checkBoxColorForLeftPosition
            // 
            this.checkBoxColorForLeftPosition.Name = "checkBoxColorForLeftPosition";
            this.checkBoxColorForLeftPosition.Text = "Use different colors for edges left positions";
            this.checkBoxColorForLeftPosition.Click += new System.EventHandler(this.checkBoxColorForLeftPosition_Click);
            // 
            // checkBoxColorForRightPosition
            // 
            this.checkBoxColorForRightPosition.Name = "checkBoxColorForRightPosition";
            this.checkBoxColorForRightPosition.Text = "Use different colors for edges right positions";
            this.checkBoxColorForRightPosition.Click += new System.EventHandler(this.checkBoxColorForRightPosition_Click);
            // 
            // buttonOpenEdgeColorPalette
            // 
            this.buttonOpenEdgeColorPalette.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonOpenEdgeColorPalette.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonOpenEdgeColorPalette.HotFontBold = true;
            this.buttonOpenEdgeColorPalette.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonOpenEdgeColorPalette.Name = "buttonOpenEdgeColorPalette";
            this.buttonOpenEdgeColorPalette.Text = "Open EdgeColor palette";
            this.buttonOpenEdgeColorPalette.Click += new System.EventHandler(this.buttonOpenEdgeColorPalette_Click);
            // 
            // buttonItemSave2File
            // 
            this.buttonItemSave2File.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemSave2File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemSave2File.HotFontBold = true;
            this.buttonItemSave2File.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemSave2File.Name = "buttonItemSave2File";
            this.buttonItemSave2File.Text = "Save to File";
            this.buttonItemSave2File.Click += new System.EventHandler(this.buttonItemSave2File_Click);
            // 
            // buttonItemSave2Amadeus
            // 
            this.buttonItemSave2Amadeus.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemSave2Amadeus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemSave2Amadeus.HotFontBold = true;
            this.buttonItemSave2Amadeus.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemSave2Amadeus.Name = "buttonItemSave2Amadeus";
            this.buttonItemSave2Amadeus.Text = "Save to Amadeus";
            this.buttonItemSave2Amadeus.Click += new System.EventHandler(this.buttonItemSave2Amadeus_Click);
            // 
            // buttonItemLoadFromFile
            // 
            this.buttonItemLoadFromFile.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemLoadFromFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemLoadFromFile.HotFontBold = true;
            this.buttonItemLoadFromFile.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemLoadFromFile.Name = "buttonItemLoadFromFile";
            this.buttonItemLoadFromFile.Text = "Load from File";
            this.buttonItemLoadFromFile.Click += new System.EventHandler(this.buttonItemLoadFromFile_Click);
            // 
            // buttonItemLoadFromAmadeus
            // 
            this.buttonItemLoadFromAmadeus.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemLoadFromAmadeus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemLoadFromAmadeus.HotFontBold = true;
            this.buttonItemLoadFromAmadeus.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemLoadFromAmadeus.Name = "buttonItemLoadFromAmadeus";
            this.buttonItemLoadFromAmadeus.Text = "Load from Amadeus";
            this.buttonItemLoadFromAmadeus.Click += new System.EventHandler(this.buttonItemLoadFromAmadeus_Click);
            // 
            // bt_renumberNode
            // 
            this.bt_renumberNode.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.bt_renumberNode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_renumberNode.HotFontBold = true;
            this.bt_renumberNode.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_renumberNode.Name = "bt_renumberNode";
            this.bt_renumberNode.Text = "Renumber nodes";
            this.bt_renumberNode.Click += new System.EventHandler(this.bt_renumberNode_Click);
            // 
            // bt_import
            // 
            this.bt_import.Name = "bt_import";
            this.bt_import.Text = "Import";
            this.bt_import.Click += new System.EventHandler(this.bt_import_Click);
            // 
            // buttonItemMenuHelp
            // 
            this.buttonItemMenuHelp.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMenuHelp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemMenuHelp.HotFontBold = true;
            this.buttonItemMenuHelp.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonItemMenuHelp.Name = "buttonItemMenuHelp";
            this.buttonItemMenuHelp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonMenuAbout});
            this.buttonItemMenuHelp.Text = "?";
            // 
            // buttonMenuAbout
            // 
            this.buttonMenuAbout.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonMenuAbout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonMenuAbout.HotFontBold = true;
            this.buttonMenuAbout.HotForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonMenuAbout.Name = "buttonMenuAbout";
            this.buttonMenuAbout.Text = "About";
            // 
            // horibleTimerByFred
            // 
            this.horibleTimerByFred.Interval = 10;
            this.horibleTimerByFred.Tick += new System.EventHandler(this.horibleTimerByFred_Tick);
            // 
            // nodesMenuStrip
            // 
            this.nodesMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nodesAlignementMenuItem});
            this.nodesMenuStrip.Name = "nodesMenuStrip";
            this.nodesMenuStrip.Size = new System.Drawing.Size(182, 26);
            this.nodesMenuStrip.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.nodesMenuStrip_Closing);
            this.nodesMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.nodesMenuStrip_Opening);
            // 
            // nodesAlignementMenuItem
            // 
            this.nodesAlignementMenuItem.Image = global::FwkEditor3D.Properties.Resources.nodesAlignement_32;
            this.nodesAlignementMenuItem.Name = "nodesAlignementMenuItem";
            this.nodesAlignementMenuItem.Size = new System.Drawing.Size(181, 22);
            this.nodesAlignementMenuItem.Text = "__Nodes alignement";
            this.nodesAlignementMenuItem.Click += new System.EventHandler(this.nodesMenuStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite1);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSite4);
            this.Controls.Add(this.dockSite5);
            this.Controls.Add(this.dockSite6);
            this.Controls.Add(this.dockSite7);
            this.Controls.Add(this.dockSite8);
            this.Controls.Add(this.splitContainer2);
            this.Name = "MainForm";
            this.Size = new System.Drawing.Size(1505, 758);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.p_view.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.panel_3D1.ResumeLayout(false);
            this.panel_3D1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cb_CameraMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cb_LockCamera)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picturePerspective)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureViewTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureViewFront)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureWorkPlane)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureViewSide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureViewPerspective)).EndInit();
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pCrossSection.ResumeLayout(false);
            this.pCrossSection.PerformLayout();
            this.pCrossSectionButtons.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.ms_dimension.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.p_faceDivision.ResumeLayout(false);
            this.p_geometryTools.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.InfillEqualMenuStrip.ResumeLayout(false);
            this.p_SelectionMode.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.edgeMenuStrip.ResumeLayout(false);
            this.tc_debug.ResumeLayout(false);
            this.tp_errors.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nud_strapn)).EndInit();
            this.p_collapsedPosition.ResumeLayout(false);
            this.p_expandedPosition.ResumeLayout(false);
            this.p_expandedPosition.PerformLayout();
            this.nodesMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
