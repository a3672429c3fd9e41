namespace HDialogs
{
    partial class GraphicsForm : HDrawingGeneratorContainer.IHN_DrawingGeneratorView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevComponents.DotNetBar.Rendering.SuperTabColorTable superTabColorTable1 = new DevComponents.DotNetBar.Rendering.SuperTabColorTable();
            DevComponents.DotNetBar.Rendering.SuperTabLinearGradientColorTable superTabLinearGradientColorTable1 = new DevComponents.DotNetBar.Rendering.SuperTabLinearGradientColorTable();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphicsForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tbLeft = new System.Windows.Forms.TabControl();
            this.tpProperties = new System.Windows.Forms.TabPage();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.selectedTypes = new System.Windows.Forms.ComboBox();
            this.tpDataTypes = new System.Windows.Forms.TabPage();
            this.DrawingTypePicker = new Dlg_WU_DrawingTypePicker();
            this.tpPages = new System.Windows.Forms.TabPage();
            this.tlPagesMain = new System.Windows.Forms.TableLayoutPanel();
            this.atPages = new DevComponents.AdvTree.AdvTree();
            this.atPagesContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMnAtPagesCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMnAtPagesPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMnAtPagesDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMnAtPagesCut = new System.Windows.Forms.ToolStripMenuItem();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.bNewPage = new EvnoroComponents.VelranexButton();
            this.lPages = new System.Windows.Forms.Label();
            this.tpAdditional = new System.Windows.Forms.TabPage();
            this.dlg_WU_AdditionalArticlesPicker1 = new HDialogs.CommonControls.Dlg_WU_AdditionalArticlesPicker();
            this.hGraphicsViewerControl = new HGraphicsViewer.HGraphicsViewerControl();
            this.mainTabStrip = new HDialogs.CommonControls.DraggableTabControl();
            this.superTabItem1 = new DevComponents.DotNetBar.SuperTabItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tssXCoord = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssYCoord = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.topRibbon = new DevComponents.DotNetBar.RibbonPanel();
            this.rbZoom = new DevComponents.DotNetBar.RibbonBar();
            this.biZoomAll = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.biZoomIn = new DevComponents.DotNetBar.ButtonItem();
            this.biZoomOut = new DevComponents.DotNetBar.ButtonItem();
            this.biRenderMode = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer12 = new DevComponents.DotNetBar.ItemContainer();
            this.biZoomWindow = new DevComponents.DotNetBar.ButtonItem();
            this.biCoordinateSystem = new DevComponents.DotNetBar.ButtonItem();
            this.rbDraw = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer6 = new DevComponents.DotNetBar.ItemContainer();
            this.biDrawLine = new DevComponents.DotNetBar.ButtonItem();
            this.biDrawRectangle = new DevComponents.DotNetBar.ButtonItem();
            this.biDrawCircle = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.biDrawPolyline = new DevComponents.DotNetBar.ButtonItem();
            this.biHatchMode = new HDialogs.Hatch.HatchButton();
            this.biFillet = new HDialogs.CommonControls.FilletButton();
            this.rbModes = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer9 = new DevComponents.DotNetBar.ItemContainer();
            this.biSnapMode = new DevComponents.DotNetBar.ButtonItem();
            this.biLinearDistance = new DevComponents.DotNetBar.ButtonItem();
            this.biSnapTools = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertSnapHorizontal = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertSnapVertical = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertPoint = new DevComponents.DotNetBar.ButtonItem();
            this.biRemoveSnap = new DevComponents.DotNetBar.ButtonItem();
            this.biContructionLines = new DevComponents.DotNetBar.ButtonItem();
            this.biShowLines = new DevComponents.DotNetBar.ButtonItem();
            this.biShowPoints = new DevComponents.DotNetBar.ButtonItem();
            this.biSelectionMode = new DevComponents.DotNetBar.ButtonItem();
            this.icMode2 = new DevComponents.DotNetBar.ItemContainer();
            this.biLayer = new Layer.LayerButton();
            this.biAluminiumSheet = new HDialogs.AluminiumSheet.AluminiumSheetButton();
            this.rbOutput = new DevComponents.DotNetBar.RibbonBar();
            this.biPrint = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.biDwgParamters = new DevComponents.DotNetBar.ButtonItem();
            this.biExportDwg = new DevComponents.DotNetBar.ButtonItem();
            this.biExportDxf = new DevComponents.DotNetBar.ButtonItem();
            this.rbInsert = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer7 = new DevComponents.DotNetBar.ItemContainer();
            this.biInsertCS = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertView = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertPL = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer8 = new DevComponents.DotNetBar.ItemContainer();
            this.biInsertImage = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertDxf = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertText = new DevComponents.DotNetBar.ButtonItem();
            this.rbActions = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer13 = new DevComponents.DotNetBar.ItemContainer();
            this.biUndo = new DevComponents.DotNetBar.ButtonItem();
            this.biRedo = new DevComponents.DotNetBar.ButtonItem();
            this.biRemove = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer10 = new DevComponents.DotNetBar.ItemContainer();
            this.biCopy = new DevComponents.DotNetBar.ButtonItem();
            this.biPaste = new DevComponents.DotNetBar.ButtonItem();
            this.biCut = new DevComponents.DotNetBar.ButtonItem();
            this.customValidator1 = new DevComponents.DotNetBar.Validator.CustomValidator();
            this.horibleTimerBySolrenia = new System.Windows.Forms.Timer(this.components);
            this.contextMnAtPagesInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tbLeft.SuspendLayout();
            this.tpProperties.SuspendLayout();
            this.tpDataTypes.SuspendLayout();
            this.tpPages.SuspendLayout();
            this.tlPagesMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.atPages)).BeginInit();
            this.atPagesContextMenu.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.tpAdditional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabStrip)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.panel2.SuspendLayout();
            this.topRibbon.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 123);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1776, 609);
            this.panel1.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tbLeft);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.hGraphicsViewerControl);
            this.splitContainer1.Panel2.Controls.Add(this.mainTabStrip);
            this.splitContainer1.Size = new System.Drawing.Size(1776, 609);
            this.splitContainer1.SplitterDistance = 360;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 0;
            // 
            // tbLeft
            // 
            this.tbLeft.Controls.Add(this.tpProperties);
            this.tbLeft.Controls.Add(this.tpDataTypes);
            this.tbLeft.Controls.Add(this.tpPages);
            this.tbLeft.Controls.Add(this.tpAdditional);
            this.tbLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbLeft.Location = new System.Drawing.Point(0, 0);
            this.tbLeft.Margin = new System.Windows.Forms.Padding(4);
            this.tbLeft.Multiline = true;
            this.tbLeft.Name = "tbLeft";
            this.tbLeft.SelectedIndex = 0;
            this.tbLeft.Size = new System.Drawing.Size(505, 609);
            this.tbLeft.TabIndex = 4;
            this.tbLeft.SelectedIndexChanged += new System.EventHandler(this.tbLeft_SelectedIndexChanged);
            // 
            // tpProperties
            // 
            this.tpProperties.Controls.Add(this.
            propertyGrid);
            this.tpProperties.Controls.Add(this.selectedTypes);
            this.tpProperties.Location = new System.Drawing.Point(4, 25);
            this.tpProperties.Margin = new System.Windows.Forms.Padding(4);
            this.tpProperties.Name = "tpProperties";
            this.tpProperties.Padding = new System.Windows.Forms.Padding(4);
            this.tpProperties.Size = new System.Drawing.Size(497, 580);
            this.tpProperties.TabIndex = 0;
            this.tpProperties.Text = "Properties";
            this.tpProperties.UseVisualStyleBackColor = true;
            // 
            // propertyGrid
            // 
            typeof(System.Windows.Forms.PropertyGrid).GetProperty("CanShowVisualStyleGlyphs")?.SetValue(this.propertyGrid, false); // Mono's PropertyGrid lacks it
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new System.Drawing.Point(4, 28);
            this.propertyGrid.Margin = new System.Windows.Forms.Padding(4);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(489, 548);
            this.propertyGrid.TabIndex = 3;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            this.propertyGrid.Resize += new System.EventHandler(this.propertyGrid1_Resize);
            // 
            // selectedTypes
            // 
            this.selectedTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.selectedTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectedTypes.FormattingEnabled = true;
            this.selectedTypes.Location = new System.Drawing.Point(4, 4);
            this.selectedTypes.Margin = new System.Windows.Forms.Padding(4, 4, 4, 7);
            this.selectedTypes.Name = "selectedTypes";
            this.selectedTypes.Size = new System.Drawing.Size(489, 24);
            this.selectedTypes.TabIndex = 4;
            this.selectedTypes.SelectedIndexChanged += new System.EventHandler(this.selectedTypes_SelectedIndexChanged);
            // 
            // tpDataTypes
            // 
            this.tpDataTypes.Controls.Add(this.DrawingTypePicker);
            this.tpDataTypes.Location = new System.Drawing.Point(4, 25);
            this.tpDataTypes.Margin = new System.Windows.Forms.Padding(4);
            this.tpDataTypes.Name = "tpDataTypes";
            this.tpDataTypes.Padding = new System.Windows.Forms.Padding(4);
            this.tpDataTypes.Size = new System.Drawing.Size(497, 580);
            this.tpDataTypes.TabIndex = 1;
            this.tpDataTypes.Text = "Data types";
            this.tpDataTypes.UseVisualStyleBackColor = true;
            // 
            // DrawingTypePicker
            // 
            this.DrawingTypePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DrawingTypePicker.Location = new System.Drawing.Point(4, 4);
            this.DrawingTypePicker.Margin = new System.Windows.Forms.Padding(5);
            this.DrawingTypePicker.Name = "DrawingTypePicker";
            this.DrawingTypePicker.Size = new System.Drawing.Size(489, 572);
            this.DrawingTypePicker.TabIndex = 0;
            // 
            // tpPages
            // 
            this.tpPages.Controls.Add(this.tlPagesMain);
            this.tpPages.Location = new System.Drawing.Point(4, 25);
            this.tpPages.Margin = new System.Windows.Forms.Padding(4);
            this.tpPages.Name = "tpPages";
            this.tpPages.Padding = new System.Windows.Forms.Padding(4);
            this.tpPages.Size = new System.Drawing.Size(497, 580);
            this.tpPages.TabIndex = 2;
            this.tpPages.Text = "Pages";
            this.tpPages.UseVisualStyleBackColor = true;
            // 
            // tlPagesMain
            // 
            this.tlPagesMain.AutoSize = true;
            this.tlPagesMain.ColumnCount = 1;
            this.tlPagesMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlPagesMain.Controls.Add(this.atPages, 0, 1);
            this.tlPagesMain.Controls.Add(this.flowLayoutPanel2, 0, 3);
            this.tlPagesMain.Controls.Add(this.lPages, 0, 0);
            this.tlPagesMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlPagesMain.Location = new System.Drawing.Point(4, 4);
            this.tlPagesMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlPagesMain.Name = "tlPagesMain";
            this.tlPagesMain.RowCount = 4;
            this.tlPagesMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPagesMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 54.54546F));
            this.tlPagesMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPagesMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45.45454F));
            this.tlPagesMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlPagesMain.Size = new System.Drawing.Size(489, 572);
            this.tlPagesMain.TabIndex = 2;
            // 
            // atPages
            // 
            this.atPages.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.atPages.AllowUserToReorderColumns = true;
            this.atPages.BackColor = System.Drawing.SystemColors.Window;
            this.atPages.BackgroundStyle.Class = "TreeBorderKey";
            this.atPages.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.atPages.CellEdit = true;
            this.atPages.ContextMenuStrip = this.atPagesContextMenu;
            this.atPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.atPages.DragDropNodeCopyEnabled = false;
            this.atPages.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.atPages.Location = new System.Drawing.Point(4, 35);
            this.atPages.Margin = new System.Windows.Forms.Padding(4);
            this.atPages.MultiSelect = true;
            this.atPages.Name = "atPages";
            this.atPages.NodesConnector = this.nodeConnector1;
            this.atPages.NodeStyle = this.elementStyle1;
            this.atPages.PathSeparator = ";";
            this.atPages.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.HighlightCells;
            this.atPages.Size = new System.Drawing.Size(481, 287);
            this.atPages.Styles.Add(this.elementStyle1);
            this.atPages.TabIndex = 9;
            this.atPages.AfterCellEdit += new DevComponents.AdvTree.CellEditEventHandler(this.atPages_AfterCellEdit);
            this.atPages.BeforeNodeDrop += new DevComponents.AdvTree.TreeDragDropEventHandler(this.atPages_BeforeNodeDrop);
            this.atPages.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.atPages_NodeClick);
            this.atPages.NodeDoubleClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.atPages_NodeDoubleClick);
            this.atPages.Click += new System.EventHandler(this.atPages_Click);
            this.atPages.DragDrop += new System.Windows.Forms.DragEventHandler(this.atPages_DragDrop);
            this.atPages.KeyDown += new System.Windows.Forms.KeyEventHandler(this.atPages_KeyDown);
            // 
            // atPagesContextMenu
            // 
            this.atPagesContextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.atPagesContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMnAtPagesCopy,
            this.contextMnAtPagesPaste,
            this.contextMnAtPagesDelete,
            this.contextMnAtPagesCut,
            this.contextMnAtPagesInsert});
            this.atPagesContextMenu.Name = "ContextMenu";
            this.atPagesContextMenu.Size = new System.Drawing.Size(180, 162);
            this.atPagesContextMenu.Opened += new System.EventHandler(this.atPagesContextMenu_Opened);
            // 
            // contextMnAtPagesCopy
            // 
            this.contextMnAtPagesCopy.Image = global::HDialogs.Properties.Resources.Copy_16;
            this.contextMnAtPagesCopy.Name = "contextMnAtPagesCopy";
            this.contextMnAtPagesCopy.Size = new System.Drawing.Size(179, 26);
            this.contextMnAtPagesCopy.Text = "Copy";
            this.contextMnAtPagesCopy.Click += new System.EventHandler(this.contextMnAtPagesCopy_Click);
            // 
            // contextMnAtPagesPaste
            // 
            this.contextMnAtPagesPaste.Image = global::HDialogs.Properties.Resources.Paste_16;
            this.contextMnAtPagesPaste.Name = "contextMnAtPagesPaste";
            this.contextMnAtPagesPaste.Size = new System.Drawing.Size(179, 26);
            this.contextMnAtPagesPaste.Text = "Paste";
            this.contextMnAtPagesPaste.Click += new System.EventHandler(this.contextMnAtPagesPaste_Click);
            // 
            // contextMnAtPagesDelete
            // 
            this.contextMnAtPagesDelete.Image = global::HDialogs.Properties.Resources.Delete;
            this.contextMnAtPagesDelete.Name = "contextMnAtPagesDelete";
            this.contextMnAtPagesDelete.Size = new System.Drawing.Size(179, 26);
            this.contextMnAtPagesDelete.Text = "Delete";
            this.contextMnAtPagesDelete.Click += new System.EventHandler(this.contextMnAtPagesDelete_Click);
            // 
            // contextMnAtPagesCut
            // 
            this.contextMnAtPagesCut.Image = global::HDialogs.Properties.Resources.Cut_16;
            this.contextMnAtPagesCut.Name = "contextMnAtPagesCut";
            this.contextMnAtPagesCut.Size = new System.Drawing.Size(179, 26);
            this.contextMnAtPagesCut.Text = "Cut";
            this.contextMnAtPagesCut.Click += new System.EventHandler(this.contextMnAtPagesCut_Click);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.Add(this.bNewPage);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(4, 330);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(4);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(115, 33);
            this.flowLayoutPanel2.TabIndex = 6;
            // 
            // bNewPage
            // 
            this.bNewPage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bNewPage.AutoSize = true;
            this.bNewPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.bNewPage.BackColor = System.Drawing.Color.Transparent;
            this.bNewPage.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.bNewPage.Location = new System.Drawing.Point(4, 4);
            this.bNewPage.Margin = new System.Windows.Forms.Padding(4);
            this.bNewPage.MinimumSize = new System.Drawing.Size(0, 25);
            this.bNewPage.Name = "bNewPage";
            this.bNewPage.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bNewPage.Size = new System.Drawing.Size(107, 25);
            this.bNewPage.TabIndex = 5;
            this.bNewPage.Text = " __Add new page";
            this.bNewPage.Click += new System.EventHandler(this.bNewPage_Click);
            // 
            // lPages
            // 
            this.lPages.AutoSize = true;
            this.lPages.Cursor = System.Windows.Forms.Cursors.Default;
            this.lPages.Location = new System.Drawing.Point(8, 7);
            this.lPages.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.lPages.Name = "lPages";
            this.lPages.Size = new System.Drawing.Size(64, 17);
            this.lPages.TabIndex = 10;
            this.lPages.Text = "__Pages";
            // 
            // tpAdditional
            // 
            this.tpAdditional.Controls.Add(this.dlg_WU_AdditionalArticlesPicker1);
            this.tpAdditional.Location = new System.Drawing.Point(4, 25);
            this.tpAdditional.Margin = new System.Windows.Forms.Padding(4);
            this.tpAdditional.Name = "tpAdditional";
            this.tpAdditional.Padding = new System.Windows.Forms.Padding(4);
            this.tpAdditional.Size = new System.Drawing.Size(497, 580);
            this.tpAdditional.TabIndex = 3;
            this.tpAdditional.Text = "Additional Articles";
            this.tpAdditional.UseVisualStyleBackColor = true;
            // 
            // dlg_WU_AdditionalArticlesPicker1
            // 
            this.dlg_WU_AdditionalArticlesPicker1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dlg_WU_AdditionalArticlesPicker1.Location = new System.Drawing.Point(4, 4);
            this.dlg_WU_AdditionalArticlesPicker1.Margin = new System.Windows.Forms.Padding(5);
            this.dlg_WU_AdditionalArticlesPicker1.Name = "dlg_WU_AdditionalArticlesPicker1";
            this.dlg_WU_AdditionalArticlesPicker1.Size = new System.Drawing.Size(489, 572);
            this.dlg_WU_AdditionalArticlesPicker1.TabIndex = 0;
            // 
            // hGraphicsViewerControl
            // 
            this.hGraphicsViewerControl.BackColor = System.Drawing.Color.Gray;
            this.hGraphicsViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hGraphicsViewerControl.FocusOnMouseMove = true;
            this.hGraphicsViewerControl.Location = new System.Drawing.Point(0, 30);
            this.hGraphicsViewerControl.Margin = new System.Windows.Forms.Padding(5);
            this.hGraphicsViewerControl.Name = "hGraphicsViewerControl";
            this.hGraphicsViewerControl.Size = new System.Drawing.Size(1266, 579);
            this.hGraphicsViewerControl.TabIndex = 1;
            this.hGraphicsViewerControl.Leave += new System.EventHandler(this.hGraphicsViewerControl_Leave);
            // 
            // mainTabStrip
            // 
            this.mainTabStrip.AllowDrop = true;
            this.mainTabStrip.AutoSelectAttachedControl = false;
            this.mainTabStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.mainTabStrip.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.mainTabStrip.CloseButtonOnTabsVisible = true;
            this.mainTabStrip.ContainerControlProcessDialogKey = true;
            this.mainTabStrip.ControlBox.CloseBox.Name = "";
            this.mainTabStrip.ControlBox.MenuBox.Name = "";
            this.mainTabStrip.ControlBox.Name = "";
            this.mainTabStrip.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mainTabStrip.ControlBox.MenuBox,
            this.mainTabStrip.ControlBox.CloseBox});
            this.mainTabStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainTabStrip.ForeColor = System.Drawing.Color.Black;
            this.mainTabStrip.Location = new System.Drawing.Point(0, 0);
            this.mainTabStrip.Margin = new System.Windows.Forms.Padding(4);
            this.mainTabStrip.Name = "mainTabStrip";
            this.mainTabStrip.ReorderTabsEnabled = true;
            this.mainTabStrip.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.mainTabStrip.SelectedTabIndex = 0;
            this.mainTabStrip.Size = new System.Drawing.Size(1266, 30);
            this.mainTabStrip.TabCloseButtonHot = null;
            this.mainTabStrip.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mainTabStrip.TabIndex = 0;
            this.mainTabStrip.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabItem1});
            superTabLinearGradientColorTable1.Colors = new System.Drawing.Color[] {
        System.Drawing.SystemColors.Control};
            superTabColorTable1.Background = superTabLinearGradientColorTable1;
            this.mainTabStrip.TabStripColor = superTabColorTable1;
            this.mainTabStrip.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.WinMetro;
            this.mainTabStrip.Text = "mainTabStrip";
            this.mainTabStrip.TabItemOpen += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripTabItemOpenEventArgs>(this.mainTabStrip_TabItemOpen);
            this.mainTabStrip.TabItemClose += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripTabItemCloseEventArgs>(this.mainTabStrip_TabItemClose);
            this.mainTabStrip.TabRemoved += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripTabRemovedEventArgs>(this.mainTabStrip_TabRemoved);
            this.mainTabStrip.SelectedTabChanged += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(this.mainTabStrip_SelectedTabChanged);
            this.mainTabStrip.DragOver += new System.Windows.Forms.DragEventHandler(this.mainTabStrip_DragOver);
            // 
            // superTabItem1
            // 
            this.superTabItem1.GlobalItem = false;
            this.superTabItem1.Name = "superTabItem1";
            this.superTabItem1.Text = "superTabItem1";
            this.superTabItem1.DoubleClick += new System.EventHandler(this.superTabItem1_DoubleClick);
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssXCoord,
            this.tssYCoord,
            this.tsslMessage});
            this.statusStrip.Location = new System.Drawing.Point(0, 732);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 25, 0);
            this.statusStrip.Size = new System.Drawing.Size(1776, 25);
            this.statusStrip.TabIndex = 4;
            this.statusStrip.Text = "statusStrip";
            // 
            // tssXCoord
            // 
            this.tssXCoord.Name = "tssXCoord";
            this.tssXCoord.Size = new System.Drawing.Size(34, 20);
            this.tssXCoord.Text = "x=0";
            // 
            // tssYCoord
            // 
            this.tssYCoord.Name = "tssYCoord";
            this.tssYCoord.Size = new System.Drawing.Size(34, 20);
            this.tssYCoord.Text = "y=0";
            // 
            // tsslMessage
            // 
            this.tsslMessage.AutoSize = false;
            this.tsslMessage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.tsslMessage.Name = "tsslMessage";
            this.tsslMessage.Size = new System.Drawing.Size(800, 20);
            this.tsslMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.topRibbon);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1776, 123);
            this.panel2.TabIndex = 0;
            // 
            // topRibbon
            // 
            this.topRibbon.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.topRibbon.Controls.Add(this.rbZoom);
            this.topRibbon.Controls.Add(this.rbDraw);
            this.topRibbon.Controls.Add(this.rbModes);
            this.topRibbon.Controls.Add(this.rbOutput);
            this.topRibbon.Controls.Add(this.rbInsert);
            this.topRibbon.Controls.Add(this.rbActions);
            this.topRibbon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topRibbon.Location = new System.Drawing.Point(0, 0);
            this.topRibbon.Margin = new System.Windows.Forms.Padding(4);
            this.topRibbon.Name = "topRibbon";
            this.topRibbon.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.topRibbon.Size = new System.Drawing.Size(1776, 123);
            this.topRibbon.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.topRibbon.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.topRibbon.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.topRibbon.TabIndex = 7;
            // 
            // rbZoom
            // 
            this.rbZoom.AutoOverflowEnabled = true;
            this.rbZoom.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbZoom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbZoom.ContainerControlProcessDialogKey = true;
            this.rbZoom.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbZoom.DragDropSupport = true;
            this.rbZoom.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biZoomAll,
            this.itemContainer2,
            this.itemContainer12});
            this.rbZoom.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbZoom.Location = new System.Drawing.Point(1383, 0);
            this.rbZoom.Margin = new System.Windows.Forms.Padding(4);
            this.rbZoom.Name = "rbZoom";
            this.rbZoom.Size = new System.Drawing.Size(393, 119);
            this.rbZoom.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbZoom.TabIndex = 5;
            this.rbZoom.Text = "__Zoom";
            this.rbZoom.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbZoom.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbZoom.PopupOpen += new System.EventHandler(this.rbZoom_PopupOpen);
            // 
            // biZoomAll
            // 
            this.biZoomAll.Image = ((System.Drawing.Image)(resources.GetObject("biZoomAll.Image")));
            this.biZoomAll.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biZoomAll.Name = "biZoomAll";
            this.biZoomAll.SubItemsExpandWidth = 14;
            this.biZoomAll.Text = "_Zoom all";
            this.biZoomAll.Click += new System.EventHandler(this.biZoomAll_Click);
            // 
            // itemContainer2
            // 
            this.itemContainer2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer2.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer5,
            this.biRenderMode});
            this.itemContainer2.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer5
            // 
            this.itemContainer5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biZoomIn,
            this.biZoomOut});
            this.itemContainer5.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biZoomIn
            // 
            this.biZoomIn.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("biZoomIn.Image")));
            this.biZoomIn.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biZoomIn.Name = "biZoomIn";
            this.biZoomIn.Click += new System.EventHandler(this.biZoomIn_Click);
            // 
            // biZoomOut
            // 
            this.biZoomOut.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("biZoomOut.Image")));
            this.biZoomOut.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biZoomOut.Name = "biZoomOut";
            this.biZoomOut.Text = "     ";
            this.biZoomOut.Click += new System.EventHandler(this.biZoomOut_Click);
            // 
            // biRenderMode
            // 
            this.biRenderMode.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biRenderMode.Image = global::HDialogs.Properties.Resources.Border_Color_16;
            this.biRenderMode.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biRenderMode.Name = "biRenderMode";
            this.biRenderMode.Text = "__3d render mode";
            this.biRenderMode.Click += new System.EventHandler(this.biRenderMode_Click);
            // 
            // itemContainer12
            // 
            this.itemContainer12.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer12.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer12.Name = "itemContainer12";
            this.itemContainer12.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biZoomWindow,
            this.biCoordinateSystem});
            this.itemContainer12.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biZoomWindow
            // 
            this.biZoomWindow.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biZoomWindow.Image = ((System.Drawing.Image)(resources.GetObject("biZoomWindow.Image")));
            this.biZoomWindow.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biZoomWindow.Name = "biZoomWindow";
            this.biZoomWindow.Text = "__Zoom window";
            this.biZoomWindow.Click += new System.EventHandler(this.biZoomWindow_Click);
            // 
            // biCoordinateSystem
            // 
            this.biCoordinateSystem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biCoordinateSystem.Image = global::HDialogs.Properties.Resources.Coordinate_system_16;
            this.biCoordinateSystem.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biCoordinateSystem.Name = "biCoordinateSystem";
            this.biCoordinateSystem.Text = "__Show Coord System";
            this.biCoordinateSystem.Click += new System.EventHandler(this.biCoordinateSystem_Click);
            // 
            // rbDraw
            // 
            this.rbDraw.AutoOverflowEnabled = true;
            this.rbDraw.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbDraw.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbDraw.ContainerControlProcessDialogKey = true;
            this.rbDraw.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbDraw.DragDropSupport = true;
            this.rbDraw.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer6,
            this.itemContainer3});
            this.rbDraw.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbDraw.Location = new System.Drawing.Point(1099, 0);
            this.rbDraw.Margin = new System.Windows.Forms.Padding(4);
            this.rbDraw.Name = "rbDraw";
            this.rbDraw.Size = new System.Drawing.Size(284, 119);
            this.rbDraw.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbDraw.TabIndex = 7;
            this.rbDraw.Text = "__Drawing";
            this.rbDraw.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbDraw.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbDraw.PopupOpen += new System.EventHandler(this.rbDraw_PopupOpen);
            // 
            // itemContainer6
            // 
            this.itemContainer6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer6.ItemSpacing = 0;
            this.itemContainer6.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer6.Name = "itemContainer6";
            this.itemContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biDrawLine,
            this.biDrawRectangle,
            this.biDrawCircle});
            this.itemContainer6.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biDrawLine
            // 
            this.biDrawLine.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biDrawLine.Image = global::HDialogs.Properties.Resources.Line_16;
            this.biDrawLine.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biDrawLine.Name = "biDrawLine";
            this.biDrawLine.SubItemsExpandWidth = 14;
            this.biDrawLine.Text = "__Draw line";
            this.biDrawLine.Click += new System.EventHandler(this.biDrawLine_Click);
            // 
            // biDrawRectangle
            // 
            this.biDrawRectangle.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biDrawRectangle.Image = global::HDialogs.Properties.Resources.Rectangle_16;
            this.biDrawRectangle.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biDrawRectangle.Name = "biDrawRectangle";
            this.biDrawRectangle.SubItemsExpandWidth = 14;
            this.biDrawRectangle.Text = "__Draw rectangle";
            this.biDrawRectangle.Click += new System.EventHandler(this.biDrawRectangle_Click);
            // 
            // biDrawCircle
            // 
            this.biDrawCircle.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biDrawCircle.Image = global::HDialogs.Properties.Resources.Circle;
            this.biDrawCircle.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biDrawCircle.Name = "biDrawCircle";
            this.biDrawCircle.Text = "__Draw circle";
            this.biDrawCircle.Click += new System.EventHandler(this.biDrawCircle_Click);
            // 
            // itemContainer3
            // 
            this.itemContainer3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biDrawPolyline,
            this.biHatchMode,
            this.biFillet});
            this.itemContainer3.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biDrawPolyline
            // 
            this.biDrawPolyline.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biDrawPolyline.Image = global::HDialogs.Properties.Resources.Polyline_16;
            this.biDrawPolyline.Name = "biDrawPolyline";
            this.biDrawPolyline.Text = "__Draw Polyline";
            this.biDrawPolyline.Click += new System.EventHandler(this.biDrawPolyline_Click);
            // 
            // biHatchMode
            // 
            this.biHatchMode.AutoExpandOnClick = true;
            this.biHatchMode.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biHatchMode.Image = global::HDialogs.Properties.Resources.icons8_wood_16_2_;
            this.biHatchMode.Name = "biHatchMode";
            this.biHatchMode.Text = "_Hatching";
            this.biHatchMode.OnPatternButtonClick += new System.EventHandler(this.biHatchMode_OnPatternButtonClick);
            this.biHatchMode.OnLoadHatchButtonClick += new System.EventHandler(this.biHatchMode_OnLoadHatchButtonClick);
            this.biHatchMode.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biHatchMode_PopupOpen);
            this.biHatchMode.PopupClose += new System.EventHandler(this.biHatchMode_PopupClose);
            // 
            // biFillet
            // 
            this.biFillet.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biFillet.Image = global::HDialogs.Properties.Resources.icons8_quickdraw_16;
            this.biFillet.Name = "biFillet";
            this.biFillet.Text = "_Fillet";
            this.biFillet.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biFillet_PopupOpen);
            this.biFillet.PopupClose += new System.EventHandler(this.biFillet_PopupClose);
            this.biFillet.Click += new System.EventHandler(this.biFillet_Click);
            // 
            // rbModes
            // 
            this.rbModes.AutoOverflowEnabled = true;
            this.rbModes.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbModes.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbModes.ContainerControlProcessDialogKey = true;
            this.rbModes.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbModes.DragDropSupport = true;
            this.rbModes.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer9,
            this.biSelectionMode,
            this.icMode2});
            this.rbModes.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbModes.Location = new System.Drawing.Point(706, 0);
            this.rbModes.Margin = new System.Windows.Forms.Padding(4);
            this.rbModes.Name = "rbModes";
            this.rbModes.Size = new System.Drawing.Size(393, 119);
            this.rbModes.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbModes.TabIndex = 6;
            this.rbModes.Text = "__Modes";
            this.rbModes.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbModes.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbModes.PopupOpen += new System.EventHandler(this.rbModes_PopupOpen);
            // 
            // itemContainer9
            // 
            this.itemContainer9.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer9.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer9.Name = "itemContainer9";
            this.itemContainer9.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biSnapMode,
            this.biLinearDistance,
            this.biSnapTools});
            this.itemContainer9.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biSnapMode
            // 
            this.biSnapMode.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biSnapMode.Image = global::HDialogs.Properties.Resources.SnapMode;
            this.biSnapMode.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biSnapMode.Name = "biSnapMode";
            this.biSnapMode.SubItemsExpandWidth = 14;
            this.biSnapMode.Text = "__Snap mode";
            this.biSnapMode.Click += new System.EventHandler(this.biSnapMode_Click);
            // 
            // biLinearDistance
            // 
            this.biLinearDistance.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biLinearDistance.Image = global::HDialogs.Properties.Resources.Length_16;
            this.biLinearDistance.Name = "biLinearDistance";
            this.biLinearDistance.Text = "__Normal";
            this.biLinearDistance.Click += new System.EventHandler(this.linearToolStripMenuItem_Click);
            // 
            // biSnapTools
            // 
            this.biSnapTools.AutoExpandOnClick = true;
            this.biSnapTools.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biSnapTools.Image = global::HDialogs.Properties.Resources.SnapTools_16;
            this.biSnapTools.Name = "biSnapTools";
            this.biSnapTools.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biInsertSnapHorizontal,
            this.biInsertSnapVertical,
            this.biInsertPoint,
            this.biRemoveSnap,
            this.biContructionLines,
            this.biShowLines,
            this.biShowPoints});
            this.biSnapTools.SubItemsExpandWidth = 14;
            this.biSnapTools.Text = "__Snap tools";
            this.biSnapTools.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biSnapTools_PopupOpen);
            // 
            // biInsertSnapHorizontal
            // 
            this.biInsertSnapHorizontal.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertSnapHorizontal.Image = global::HDialogs.Properties.Resources.AddHLines;
            this.biInsertSnapHorizontal.Name = "biInsertSnapHorizontal";
            this.biInsertSnapHorizontal.Text = "__Insert horizontal";
            this.biInsertSnapHorizontal.Click += new System.EventHandler(this.biSnapHLines_Click);
            // 
            // biInsertSnapVertical
            // 
            this.biInsertSnapVertical.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertSnapVertical.Image = global::HDialogs.Properties.Resources.AddVLines;
            this.biInsertSnapVertical.Name = "biInsertSnapVertical";
            this.biInsertSnapVertical.Text = "__Insert vertical";
            this.biInsertSnapVertical.Click += new System.EventHandler(this.biSnapVLines_Click);
            // 
            // biInsertPoint
            // 
            this.biInsertPoint.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertPoint.Image = global::HDialogs.Properties.Resources.AddPoints;
            this.biInsertPoint.Name = "biInsertPoint";
            this.biInsertPoint.Text = "__Insert point";
            this.biInsertPoint.Click += new System.EventHandler(this.biSnapPoints_Click);
            // 
            // biRemoveSnap
            // 
            this.biRemoveSnap.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biRemoveSnap.Image = global::HDialogs.Properties.Resources.RemoveSnap;
            this.biRemoveSnap.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biRemoveSnap.Name = "biRemoveSnap";
            this.biRemoveSnap.Text = "__Remove";
            this.biRemoveSnap.Click += new System.EventHandler(this.biSnapRemove_Click);
            // 
            // biContructionLines
            // 
            this.biContructionLines.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biContructionLines.Image = global::HDialogs.Properties.Resources.AddConstructionLines;
            this.biContructionLines.Name = "biContructionLines";
            this.biContructionLines.Text = "__Construction lines";
            this.biContructionLines.Click += new System.EventHandler(this.biConstrLines_Click);
            // 
            // biShowLines
            // 
            this.biShowLines.AutoCheckOnClick = true;
            this.biShowLines.Name = "biShowLines";
            this.biShowLines.Text = "__Lines";
            this.biShowLines.Tooltip = "Show lines";
            this.biShowLines.CheckedChanged += new System.EventHandler(this.biShowLines_CheckedChanged);
            // 
            // biShowPoints
            // 
            this.biShowPoints.AutoCheckOnClick = true;
            this.biShowPoints.Name = "biShowPoints";
            this.biShowPoints.Text = "__Points";
            this.biShowPoints.Tooltip = "Show _points";
            this.biShowPoints.CheckedChanged += new System.EventHandler(this.biShowPoints_CheckedChanged);
            // 
            // biSelectionMode
            // 
            this.biSelectionMode.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biSelectionMode.Checked = true;
            this.biSelectionMode.Image = ((System.Drawing.Image)(resources.GetObject("biSelectionMode.Image")));
            this.biSelectionMode.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biSelectionMode.Name = "biSelectionMode";
            this.biSelectionMode.SubItemsExpandWidth = 14;
            this.biSelectionMode.Text = "Selection Mode";
            this.biSelectionMode.Click += new System.EventHandler(this.biSelectionMode_Click);
            // 
            // icMode2
            // 
            this.icMode2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.icMode2.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.icMode2.MinimumSize = new System.Drawing.Size(120, 0);
            this.icMode2.Name = "icMode2";
            this.icMode2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biLayer,
            this.biAluminiumSheet});
            this.icMode2.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biLayer
            // 
            this.biLayer.AutoCollapseOnClick = false;
            this.biLayer.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biLayer.Image = global::HDialogs.Properties.Resources.Layers;
            this.biLayer.Name = "biLayer";
            this.biLayer.Text = "Layers";
            this.biLayer.ChangLayerColor += new System.Action<Layer.HN_Layer>(this.BiLayer_ChangLayerColor);
            this.biLayer.LayerChange += new System.Action<Layer.HN_Layer>(this.biLayer_LayerChange);
            this.biLayer.LayerAdded += new System.EventHandler(this.biLayer_LayerAdded);
            this.biLayer.LayerRemove += new System.EventHandler(this.biLayer_LayerRemove);
            this.biLayer.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biLayer_PopupOpen);
            this.biLayer.PopupClose += new System.EventHandler(this.biLayer_PopupClose);
            this.biLayer.TextChanged += new System.EventHandler(this.biLayer_TextChanged);
            // 
            // biAluminiumSheet
            // 
            this.biAluminiumSheet.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biAluminiumSheet.Image = global::HDialogs.Properties.Resources.icons8_sheets_16;
            this.biAluminiumSheet.Name = "biAluminiumSheet";
            this.biAluminiumSheet.Text = "_Aluminium Sheet";
            this.biAluminiumSheet.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biAluminiumSheet_PopupOpen);
            this.biAluminiumSheet.PopupClose += new System.EventHandler(this.biAluminiumSheet_PopupClose);
            this.biAluminiumSheet.Click += new System.EventHandler(this.biAluminiumSheet_Click);
            // 
            // rbOutput
            // 
            this.rbOutput.AutoOverflowEnabled = true;
            this.rbOutput.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbOutput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbOutput.ContainerControlProcessDialogKey = true;
            this.rbOutput.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbOutput.DragDropSupport = true;
            this.rbOutput.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biPrint,
            this.itemContainer1});
            this.rbOutput.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbOutput.Location = new System.Drawing.Point(489, 0);
            this.rbOutput.Margin = new System.Windows.Forms.Padding(4);
            this.rbOutput.Name = "rbOutput";
            this.rbOutput.Size = new System.Drawing.Size(217, 119);
            this.rbOutput.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbOutput.TabIndex = 3;
            this.rbOutput.Text = "__Output";
            this.rbOutput.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbOutput.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biPrint
            // 
            this.biPrint.Image = ((System.Drawing.Image)(resources.GetObject("biPrint.Image")));
            this.biPrint.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biPrint.Name = "biPrint";
            this.biPrint.SubItemsExpandWidth = 14;
            this.biPrint.Text = "__Print";
            this.biPrint.Tooltip = "Print";
            this.biPrint.Click += new System.EventHandler(this.biPrint_Click);
            // 
            // itemContainer1
            // 
            this.itemContainer1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biDwgParamters,
            this.biExportDwg,
            this.biExportDxf});
            this.itemContainer1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biDwgParamters
            // 
            this.biDwgParamters.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biDwgParamters.Image = global::HDialogs.Properties.Resources.Settings_16;
            this.biDwgParamters.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biDwgParamters.Name = "biDwgParamters";
            this.biDwgParamters.Text = "__Dwg parameters";
            this.biDwgParamters.Tooltip = "DWG parameters";
            this.biDwgParamters.Click += new System.EventHandler(this.biDWGParameters_Click);
            // 
            // biExportDwg
            // 
            this.biExportDwg.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biExportDwg.Image = global::HDialogs.Properties.Resources.ExportDwg;
            this.biExportDwg.Name = "biExportDwg";
            this.biExportDwg.Text = "__Export Dwg";
            this.biExportDwg.Tooltip = "Export DWG";
            this.biExportDwg.Click += new System.EventHandler(this.biExportDWG_Click);
            // 
            // biExportDxf
            // 
            this.biExportDxf.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biExportDxf.Image = global::HDialogs.Properties.Resources.ExportDxf;
            this.biExportDxf.Name = "biExportDxf";
            this.biExportDxf.Text = "__Export Dxf";
            this.biExportDxf.Tooltip = "Export DXF";
            this.biExportDxf.Click += new System.EventHandler(this.biExportDXF_Click);
            // 
            // rbInsert
            // 
            this.rbInsert.AutoOverflowEnabled = true;
            this.rbInsert.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbInsert.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbInsert.ContainerControlProcessDialogKey = true;
            this.rbInsert.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbInsert.DragDropSupport = true;
            this.rbInsert.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer7,
            this.itemContainer8});
            this.rbInsert.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbInsert.Location = new System.Drawing.Point(201, 0);
            this.rbInsert.Margin = new System.Windows.Forms.Padding(4);
            this.rbInsert.Name = "rbInsert";
            this.rbInsert.Size = new System.Drawing.Size(288, 119);
            this.rbInsert.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbInsert.TabIndex = 2;
            this.rbInsert.Text = "__Insert";
            this.rbInsert.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbInsert.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer7
            // 
            this.itemContainer7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer7.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer7.Name = "itemContainer7";
            this.itemContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biInsertCS,
            this.biInsertView,
            this.biInsertPL});
            this.itemContainer7.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biInsertCS
            // 
            this.biInsertCS.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertCS.Image = global::HDialogs.Properties.Resources.Insert_cs;
            this.biInsertCS.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biInsertCS.Name = "biInsertCS";
            this.biInsertCS.Text = "__Insert crosssection";
            this.biInsertCS.Tooltip = "Define cross section";
            this.biInsertCS.Click += new System.EventHandler(this.biInsertCS_Click);
            // 
            // biInsertView
            // 
            this.biInsertView.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertView.Image = global::HDialogs.Properties.Resources.Insert_view;
            this.biInsertView.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biInsertView.Name = "biInsertView";
            this.biInsertView.Text = "__Insert view";
            this.biInsertView.Tooltip = "Define view";
            this.biInsertView.Click += new System.EventHandler(this.biInsertView_Click);
            // 
            // biInsertPL
            // 
            this.biInsertPL.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertPL.Image = global::HDialogs.Properties.Resources.Insert_pl;
            this.biInsertPL.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biInsertPL.Name = "biInsertPL";
            this.biInsertPL.Text = "__Insert parts list";
            this.biInsertPL.Tooltip = "Parts list editor";
            this.biInsertPL.Click += new System.EventHandler(this.biInsertPL_Click);
            // 
            // itemContainer8
            // 
            this.itemContainer8.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer8.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer8.Name = "itemContainer8";
            this.itemContainer8.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biInsertImage,
            this.biInsertDxf,
            this.biInsertText});
            this.itemContainer8.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biInsertImage
            // 
            this.biInsertImage.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertImage.Image = global::HDialogs.Properties.Resources.Insert_image;
            this.biInsertImage.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biInsertImage.Name = "biInsertImage";
            this.biInsertImage.SubItemsExpandWidth = 14;
            this.biInsertImage.Text = "__Insert image";
            this.biInsertImage.Click += new System.EventHandler(this.biInsertImage_Click);
            // 
            // biInsertDxf
            // 
            this.biInsertDxf.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertDxf.Image = global::HDialogs.Properties.Resources.Insert_DXF;
            this.biInsertDxf.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biInsertDxf.Name = "biInsertDxf";
            this.biInsertDxf.SubItemsExpandWidth = 14;
            this.biInsertDxf.Text = "__Insert dxf";
            this.biInsertDxf.Tooltip = "Insert DxF";
            this.biInsertDxf.Click += new System.EventHandler(this.biInsertDxF_Click);
            // 
            // biInsertText
            // 
            this.biInsertText.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertText.Image = global::HDialogs.Properties.Resources.Insert_text;
            this.biInsertText.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biInsertText.Name = "biInsertText";
            this.biInsertText.Text = "__Insert text";
            this.biInsertText.Tooltip = "Insert text";
            this.biInsertText.Click += new System.EventHandler(this.biInsertText_Click);
            // 
            // rbActions
            // 
            this.rbActions.AutoOverflowEnabled = true;
            this.rbActions.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbActions.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbActions.ContainerControlProcessDialogKey = true;
            this.rbActions.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbActions.DragDropSupport = true;
            this.rbActions.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer13,
            this.itemContainer10});
            this.rbActions.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbActions.Location = new System.Drawing.Point(4, 0);
            this.rbActions.Margin = new System.Windows.Forms.Padding(4);
            this.rbActions.Name = "rbActions";
            this.rbActions.Size = new System.Drawing.Size(197, 119);
            this.rbActions.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.rbActions.TabIndex = 0;
            this.rbActions.Text = "__Actions";
            this.rbActions.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbActions.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer13
            // 
            this.itemContainer13.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer13.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer13.Name = "itemContainer13";
            this.itemContainer13.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biUndo,
            this.biRedo,
            this.biRemove});
            this.itemContainer13.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biUndo
            // 
            this.biUndo.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biUndo.Image = global::HDialogs.Properties.Resources.Undo_16;
            this.biUndo.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biUndo.Name = "biUndo";
            this.biUndo.SubItemsExpandWidth = 14;
            this.biUndo.Text = "__Undo";
            this.biUndo.Click += new System.EventHandler(this.biUndo_Click);
            // 
            // biRedo
            // 
            this.biRedo.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biRedo.Image = global::HDialogs.Properties.Resources.Redo_16;
            this.biRedo.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biRedo.Name = "biRedo";
            this.biRedo.SubItemsExpandWidth = 14;
            this.biRedo.Text = "__Redo";
            this.biRedo.Click += new System.EventHandler(this.biRedo_Click);
            // 
            // biRemove
            // 
            this.biRemove.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biRemove.Image = ((System.Drawing.Image)(resources.GetObject("biRemove.Image")));
            this.biRemove.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biRemove.Name = "biRemove";
            this.biRemove.SubItemsExpandWidth = 14;
            this.biRemove.Text = "__Remove";
            this.biRemove.Click += new System.EventHandler(this.biRemove_Click);
            // 
            // itemContainer10
            // 
            this.itemContainer10.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer10.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer10.Name = "itemContainer10";
            this.itemContainer10.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biCopy,
            this.biPaste,
            this.biCut});
            this.itemContainer10.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biCopy
            // 
            this.biCopy.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biCopy.Image = global::HDialogs.Properties.Resources.Copy_16;
            this.biCopy.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biCopy.Name = "biCopy";
            this.biCopy.SubItemsExpandWidth = 14;
            this.biCopy.Text = "Copy";
            this.biCopy.Click += new System.EventHandler(this.biCopy_Click);
            // 
            // biPaste
            // 
            this.biPaste.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biPaste.Image = global::HDialogs.Properties.Resources.Paste_16;
            this.biPaste.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biPaste.Name = "biPaste";
            this.biPaste.SubItemsExpandWidth = 14;
            this.biPaste.Text = "Paste";
            this.biPaste.Click += new System.EventHandler(this.biPaste_Click);
            // 
            // biCut
            // 
            this.biCut.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biCut.Image = global::HDialogs.Properties.Resources.Cut_16;
            this.biCut.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biCut.Name = "biCut";
            this.biCut.SubItemsExpandWidth = 14;
            this.biCut.Text = "Cut";
            this.biCut.Click += new System.EventHandler(this.biCut_Click);
            // 
            // customValidator1
            // 
            this.customValidator1.ErrorMessage = "Your error message here.";
            this.customValidator1.HighlightColor = DevComponents.DotNetBar.Validator.eHighlightColor.Red;
            // 
            // horibleTimerBySolrenia
            // 
            this.horibleTimerBySolrenia.Interval = 10;
            this.horibleTimerBySolrenia.Tick += new System.EventHandler(this.horibleTimerBySolrenia_Tick);
            // 
            // contextMnAtPagesInsert
            // 
            this.contextMnAtPagesInsert.Image = global::HDialogs.Properties.Resources.AddTab;
            this.contextMnAtPagesInsert.Name = "contextMnAtPagesInsert";
            this.contextMnAtPagesInsert.Size = new System.Drawing.Size(179, 26);
            this.contextMnAtPagesInsert.Text = "Insert";
            this.contextMnAtPagesInsert.Click += new System.EventHandler(this.contextMnAtPagesInsert_Click);
            // 
            // GraphicsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.statusStrip);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "GraphicsForm";
            this.Size = new System.Drawing.Size(1776, 757);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tbLeft.ResumeLayout(false);
            this.tpProperties.ResumeLayout(false);
            this.tpDataTypes.ResumeLayout(false);
            this.tpPages.ResumeLayout(false);
            this.tpPages.PerformLayout();
            this.tlPagesMain.ResumeLayout(false);
            this.tlPagesMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.atPages)).EndInit();
            this.atPagesContextMenu.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.tpAdditional.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainTabStrip)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.topRibbon.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
