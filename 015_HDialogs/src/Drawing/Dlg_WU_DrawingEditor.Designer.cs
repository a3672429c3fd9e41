namespace HDialogs.Drawing
{
    partial class Dlg_WU_DrawingEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WU_DrawingEditor));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tpProperties = new System.Windows.Forms.TabPage();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.selectedTypes = new System.Windows.Forms.ComboBox();
            this.tpDataTypes = new System.Windows.Forms.TabPage();
            this.drawingTypePicker = new Dlg_WU_DrawingTypePicker();
            this.gvGraphics = new HGraphicsViewer.HGraphicsViewerControl();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tssXCoord = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssYCoord = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.Menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.drawingRibbonControl = new DevComponents.DotNetBar.RibbonControl();
            this.ribbonPanel2 = new DevComponents.DotNetBar.RibbonPanel();
            this.rbZoom = new DevComponents.DotNetBar.RibbonBar();
            this.biZoomAll = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.biZoomIn = new DevComponents.DotNetBar.ButtonItem();
            this.biZoomOut = new DevComponents.DotNetBar.ButtonItem();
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
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer7 = new DevComponents.DotNetBar.ItemContainer();
            this.biSnapMode = new DevComponents.DotNetBar.ButtonItem();
            this.normalToolStripMenuItem = new DevComponents.DotNetBar.ButtonItem();
            this.biSnapTools = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertSnapHorizontal = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertSnapVertical = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertPoint = new DevComponents.DotNetBar.ButtonItem();
            this.biRemoveSnap = new DevComponents.DotNetBar.ButtonItem();
            this.biContructionLines = new DevComponents.DotNetBar.ButtonItem();
            this.biShowLines = new DevComponents.DotNetBar.ButtonItem();
            this.biShowPoints = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer9 = new DevComponents.DotNetBar.ItemContainer();
            this.biSelectionMode = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
            this.biLayer = new Layer.LayerButton();
            this.biAluminiumSheet = new HDialogs.AluminiumSheet.AluminiumSheetButton();
            this.rbOutput = new DevComponents.DotNetBar.RibbonBar();
            this.biPrint = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.biDwgParamters = new DevComponents.DotNetBar.ButtonItem();
            this.biExportDwg = new DevComponents.DotNetBar.ButtonItem();
            this.biExportDxf = new DevComponents.DotNetBar.ButtonItem();
            this.rbInsert = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer10 = new DevComponents.DotNetBar.ItemContainer();
            this.biInsertImage = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertDxf = new DevComponents.DotNetBar.ButtonItem();
            this.biInsertText = new DevComponents.DotNetBar.ButtonItem();
            this.rbActions = new DevComponents.DotNetBar.RibbonBar();
            this.biUndo = new DevComponents.DotNetBar.ButtonItem();
            this.biRedo = new DevComponents.DotNetBar.ButtonItem();
            this.biRemove = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer8 = new DevComponents.DotNetBar.ItemContainer();
            this.biCopy = new DevComponents.DotNetBar.ButtonItem();
            this.biPaste = new DevComponents.DotNetBar.ButtonItem();
            this.biCut = new DevComponents.DotNetBar.ButtonItem();
            this.rtiDrawing = new DevComponents.DotNetBar.RibbonTabItem();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.qatCustomizeItem1 = new DevComponents.DotNetBar.QatCustomizeItem();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tpProperties.SuspendLayout();
            this.tpDataTypes.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.drawingRibbonControl.SuspendLayout();
            this.ribbonPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 118);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tabControl2);
            this.splitContainer1.Panel2.Controls.Add(this.gvGraphics);
            this.splitContainer1.Size = new System.Drawing.Size(1350, 475);
            this.splitContainer1.SplitterDistance = 210;
            this.splitContainer1.TabIndex = 2;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tpProperties);
            this.tabControl2.Controls.Add(this.tpDataTypes);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Multiline = true;
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(210, 475);
            this.tabControl2.TabIndex = 5;
            this.tabControl2.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl2_Selecting);
            // 
            // tpProperties
            // 
            this.tpProperties.Controls.Add(this.propertyGrid);
            this.tpProperties.Controls.Add(this.selectedTypes);
            this.tpProperties.Location = new System.Drawing.Point(4, 22);
            this.tpProperties.Name = "tpProperties";
            this.tpProperties.Padding = new System.Windows.Forms.Padding(3);
            this.tpProperties.Size = new System.Drawing.Size(202, 449);
            this.tpProperties.TabIndex = 0;
            this.tpProperties.Text = "Properties";
            this.tpProperties.UseVisualStyleBackColor = true;
            // 
            // propertyGrid
            // 
            typeof(System.Windows.Forms.PropertyGrid).GetProperty("CanShowVisualStyleGlyphs")?.SetValue(this.propertyGrid, false); // Mono's PropertyGrid lacks it
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new System.Drawing.Point(3, 24);
            this.propertyGrid.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(196, 422);
            this.propertyGrid.TabIndex = 3;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            this.propertyGrid.Resize += new System.EventHandler(this.propertyGrid_Resize);
            // 
            // selectedTypes
            // 
            this.selectedTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.selectedTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectedTypes.FormattingEnabled = true;
            this.selectedTypes.Location = new System.Drawing.Point(3, 3);
            this.selectedTypes.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.selectedTypes.Name = "selectedTypes";
            this.selectedTypes.Size = new System.Drawing.Size(196, 21);
            this.selectedTypes.TabIndex = 4;
            this.selectedTypes.SelectedIndexChanged += new System.EventHandler(this.selectedTypes_SelectedIndexChanged);
            // 
            // tpDataTypes
            // 
            this.tpDataTypes.Controls.Add(this.drawingTypePicker);
            this.tpDataTypes.Location = new System.Drawing.Point(4, 22);
            this.tpDataTypes.Name = "tpDataTypes";
            this.tpDataTypes.Padding = new System.Windows.Forms.Padding(3);
            this.tpDataTypes.Size = new System.Drawing.Size(202, 449);
            this.tpDataTypes.TabIndex = 1;
            this.tpDataTypes.Text = "Data types";
            this.tpDataTypes.UseVisualStyleBackColor = true;
            // 
            // drawingTypePicker
            // 
            this.drawingTypePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.drawingTypePicker.Location = new System.Drawing.Point(3, 3);
            this.drawingTypePicker.Margin = new System.Windows.Forms.Padding(4);
            this.drawingTypePicker.Name = "drawingTypePicker";
            this.drawingTypePicker.Size = new System.Drawing.Size(196, 443);
            this.drawingTypePicker.TabIndex = 0;
            // 
            // gvGraphics
            // 
            this.gvGraphics.AllowDrop = true;
            this.gvGraphics.BackColor = System.Drawing.Color.Gray;
            this.gvGraphics.Cursor = System.Windows.Forms.Cursors.Default;
            this.gvGraphics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvGraphics.FocusOnMouseMove = true;
            this.gvGraphics.Location = new System.Drawing.Point(0, 0);
            this.gvGraphics.Margin = new System.Windows.Forms.Padding(4);
            this.gvGraphics.Name = "gvGraphics";
            this.gvGraphics.Size = new System.Drawing.Size(1136, 475);
            this.gvGraphics.TabIndex = 0;
            this.gvGraphics.DragDrop += new System.Windows.Forms.DragEventHandler(this.gvGraphics_DragDrop);
            this.gvGraphics.DragEnter += new System.Windows.Forms.DragEventHandler(this.gvGraphics_DragEnter);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssXCoord,
            this.tssYCoord,
            this.tsslMessage});
            this.statusStrip1.Location = new System.Drawing.Point(0, 593);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1350, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tssXCoord
            // 
            this.tssXCoord.Name = "tssXCoord";
            this.tssXCoord.Size = new System.Drawing.Size(26, 17);
            this.tssXCoord.Text = "x=0";
            // 
            // tssYCoord
            // 
            this.tssYCoord.Name = "tssYCoord";
            this.tssYCoord.Size = new System.Drawing.Size(27, 17);
            this.tssYCoord.Text = "y=0";
            // 
            // tsslMessage
            // 
            this.tsslMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.tsslMessage.Name = "tsslMessage";
            this.tsslMessage.Size = new System.Drawing.Size(0, 17);
            // 
            // Menu
            // 
            this.Menu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.Menu.Name = "Menu";
            this.Menu.Size = new System.Drawing.Size(61, 4);
            this.Menu.Opening += new System.ComponentModel.CancelEventHandler(this.Menu_Opening);
            // 
            // drawingRibbonControl
            // 
            this.drawingRibbonControl.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.drawingRibbonControl.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.drawingRibbonControl.Controls.Add(this.ribbonPanel2);
            this.drawingRibbonControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.drawingRibbonControl.ForeColor = System.Drawing.Color.Black;
            this.drawingRibbonControl.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rtiDrawing});
            this.drawingRibbonControl.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
            this.drawingRibbonControl.Location = new System.Drawing.Point(0, 0);
            this.drawingRibbonControl.Name = "drawingRibbonControl";
            this.drawingRibbonControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.drawingRibbonControl.Size = new System.Drawing.Size(1350, 118);
            this.drawingRibbonControl.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.drawingRibbonControl.SystemText.MaximizeRibbonText = "&Maximize the Ribbon";
            this.drawingRibbonControl.SystemText.MinimizeRibbonText = "Mi&nimize the Ribbon";
            this.drawingRibbonControl.SystemText.QatAddItemText = "&Add to Quick Access Toolbar";
            this.drawingRibbonControl.SystemText.QatCustomizeMenuLabel = "<b>Customize Quick Access Toolbar</b>";
            this.drawingRibbonControl.SystemText.QatCustomizeText = "&Customize Quick Access Toolbar...";
            this.drawingRibbonControl.SystemText.QatDialogAddButton = "&Add >>";
            this.drawingRibbonControl.SystemText.QatDialogCancelButton = "Cancel";
            this.drawingRibbonControl.SystemText.QatDialogCaption = "Customize Quick Access Toolbar";
            this.drawingRibbonControl.SystemText.QatDialogCategoriesLabel = "&Choose commands from:";
            this.drawingRibbonControl.SystemText.QatDialogOkButton = "OK";
            this.drawingRibbonControl.SystemText.QatDialogPlacementCheckbox = "&Place Quick Access Toolbar below the Ribbon";
            this.drawingRibbonControl.SystemText.QatDialogRemoveButton = "&Remove";
            this.drawingRibbonControl.SystemText.QatPlaceAboveRibbonText = "&Place Quick Access Toolbar above the Ribbon";
            this.drawingRibbonControl.SystemText.QatPlaceBelowRibbonText = "&Place Quick Access Toolbar below the Ribbon";
            this.drawingRibbonControl.SystemText.QatRemoveItemText = "&Remove from Quick Access Toolbar";
            this.drawingRibbonControl.TabGroupHeight = 14;
            this.drawingRibbonControl.TabIndex = 6;
            this.drawingRibbonControl.Visible = false;
            // 
            // ribbonPanel2
            // 
            this.ribbonPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonPanel2.Controls.Add(this.rbZoom);
            this.ribbonPanel2.Controls.Add(this.rbDraw);
            this.ribbonPanel2.Controls.Add(this.rbModes);
            this.ribbonPanel2.Controls.Add(this.rbOutput);
            this.ribbonPanel2.Controls.Add(this.rbInsert);
            this.ribbonPanel2.Controls.Add(this.rbActions);
            this.ribbonPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel2.Location = new System.Drawing.Point(0, 26);
            this.ribbonPanel2.Name = "ribbonPanel2";
            this.ribbonPanel2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanel2.Size = new System.Drawing.Size(1350, 89);
            this.ribbonPanel2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.TabIndex = 2;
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
            this.rbZoom.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbZoom.Location = new System.Drawing.Point(945, 0);
            this.rbZoom.Name = "rbZoom";
            this.rbZoom.Size = new System.Drawing.Size(260, 86);
            this.rbZoom.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbZoom.TabIndex = 5;
            this.rbZoom.Text = "__Zoom";
            this.rbZoom.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbZoom.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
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
            this.biZoomIn,
            this.biZoomOut});
            this.itemContainer2.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biZoomIn
            // 
            this.biZoomIn.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("biZoomIn.Image")));
            this.biZoomIn.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biZoomIn.Name = "biZoomIn";
            this.biZoomIn.Text = "__ZoomIn";
            this.biZoomIn.Click += new System.EventHandler(this.biZoomIn_Click);
            // 
            // biZoomOut
            // 
            this.biZoomOut.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("biZoomOut.Image")));
            this.biZoomOut.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biZoomOut.Name = "biZoomOut";
            this.biZoomOut.Text = "__Zoom out";
            this.biZoomOut.Click += new System.EventHandler(this.biZoomOut_Click);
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
            this.biZoomWindow.Text = "Zoom window";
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
            this.rbDraw.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbDraw.Location = new System.Drawing.Point(740, 0);
            this.rbDraw.Name = "rbDraw";
            this.rbDraw.Size = new System.Drawing.Size(205, 86);
            this.rbDraw.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbDraw.TabIndex = 7;
            this.rbDraw.Text = "__Drawing";
            this.rbDraw.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbDraw.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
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
            this.itemContainer5,
            this.itemContainer9,
            this.itemContainer4});
            this.rbModes.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbModes.Location = new System.Drawing.Point(477, 0);
            this.rbModes.Name = "rbModes";
            this.rbModes.Size = new System.Drawing.Size(263, 86);
            this.rbModes.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbModes.TabIndex = 6;
            this.rbModes.Text = "__Modes";
            this.rbModes.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbModes.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer5
            // 
            this.itemContainer5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer5.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer7,
            this.normalToolStripMenuItem,
            this.biSnapTools});
            this.itemContainer5.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer7
            // 
            this.itemContainer7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer7.Name = "itemContainer7";
            this.itemContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biSnapMode});
            this.itemContainer7.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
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
            // normalToolStripMenuItem
            // 
            this.normalToolStripMenuItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.normalToolStripMenuItem.Image = global::HDialogs.Properties.Resources.Length_16;
            this.normalToolStripMenuItem.Name = "normalToolStripMenuItem";
            this.normalToolStripMenuItem.Text = "__Normal";
            this.normalToolStripMenuItem.Click += new System.EventHandler(this.normalToolStripMenuItem_Click);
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
            this.biSnapTools.Text = "__Snap Tools";
            this.biSnapTools.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biSnapTools_PopupOpen);
            // 
            // biInsertSnapHorizontal
            // 
            this.biInsertSnapHorizontal.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertSnapHorizontal.Image = global::HDialogs.Properties.Resources.AddHLines;
            this.biInsertSnapHorizontal.Name = "biInsertSnapHorizontal";
            this.biInsertSnapHorizontal.Text = "__Insert horizontal";
            this.biInsertSnapHorizontal.Click += new System.EventHandler(this.biInsertSnapHorizontal_Click);
            // 
            // biInsertSnapVertical
            // 
            this.biInsertSnapVertical.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertSnapVertical.Image = global::HDialogs.Properties.Resources.AddVLines;
            this.biInsertSnapVertical.Name = "biInsertSnapVertical";
            this.biInsertSnapVertical.Text = "__Insert vertical";
            this.biInsertSnapVertical.Click += new System.EventHandler(this.biInsertSnapVertical_Click);
            // 
            // biInsertPoint
            // 
            this.biInsertPoint.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertPoint.Image = global::HDialogs.Properties.Resources.AddPoints;
            this.biInsertPoint.Name = "biInsertPoint";
            this.biInsertPoint.Text = "__Insert point";
            this.biInsertPoint.Click += new System.EventHandler(this.biInsertPoint_Click);
            // 
            // biRemoveSnap
            // 
            this.biRemoveSnap.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biRemoveSnap.Image = global::HDialogs.Properties.Resources.RemoveSnap;
            this.biRemoveSnap.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biRemoveSnap.Name = "biRemoveSnap";
            this.biRemoveSnap.Text = "__Remove";
            this.biRemoveSnap.Click += new System.EventHandler(this.biRemoveSnap_Click);
            // 
            // biContructionLines
            // 
            this.biContructionLines.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biContructionLines.Image = global::HDialogs.Properties.Resources.AddConstructionLines;
            this.biContructionLines.Name = "biContructionLines";
            this.biContructionLines.Text = "__Construction lines";
            this.biContructionLines.Click += new System.EventHandler(this.biContructionLines_Click);
            // 
            // biShowLines
            // 
            this.biShowLines.AutoCheckOnClick = true;
            this.biShowLines.Name = "biShowLines";
            this.biShowLines.Text = "Lines";
            this.biShowLines.Tooltip = "Show lines";
            this.biShowLines.CheckedChanged += new System.EventHandler(this.biShowLines_CheckedChanged);
            // 
            // biShowPoints
            // 
            this.biShowPoints.AutoCheckOnClick = true;
            this.biShowPoints.Name = "biShowPoints";
            this.biShowPoints.Text = "Points";
            this.biShowPoints.Tooltip = "Show points";
            this.biShowPoints.CheckedChanged += new System.EventHandler(this.biShowPoints_CheckedChanged);
            // 
            // itemContainer9
            // 
            this.itemContainer9.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer9.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer9.Name = "itemContainer9";
            this.itemContainer9.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biSelectionMode});
            this.itemContainer9.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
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
            // itemContainer4
            // 
            this.itemContainer4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer4.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer4.MinimumSize = new System.Drawing.Size(120, 0);
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biLayer,
            this.biAluminiumSheet});
            this.itemContainer4.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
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
            this.rbOutput.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbOutput.Location = new System.Drawing.Point(314, 0);
            this.rbOutput.Name = "rbOutput";
            this.rbOutput.Size = new System.Drawing.Size(163, 86);
            this.rbOutput.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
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
            this.biDwgParamters.Image = ((System.Drawing.Image)(resources.GetObject("biDwgParamters.Image")));
            this.biDwgParamters.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biDwgParamters.Name = "biDwgParamters";
            this.biDwgParamters.Text = "__Dwg parameters";
            this.biDwgParamters.Tooltip = "DWG parameters";
            this.biDwgParamters.Click += new System.EventHandler(this.biDwgParamters_Click);
            // 
            // biExportDwg
            // 
            this.biExportDwg.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biExportDwg.Image = global::HDialogs.Properties.Resources.ExportDwg;
            this.biExportDwg.Name = "biExportDwg";
            this.biExportDwg.Text = "__Export Dwg";
            this.biExportDwg.Tooltip = "Export DWG";
            this.biExportDwg.Click += new System.EventHandler(this.biExportDwg_Click);
            // 
            // biExportDxf
            // 
            this.biExportDxf.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biExportDxf.Image = global::HDialogs.Properties.Resources.ExportDxf;
            this.biExportDxf.Name = "biExportDxf";
            this.biExportDxf.Text = "__Export Dxf";
            this.biExportDxf.Tooltip = "Export DXF";
            this.biExportDxf.Click += new System.EventHandler(this.biExportDxf_Click);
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
            this.itemContainer10});
            this.rbInsert.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbInsert.Location = new System.Drawing.Point(196, 0);
            this.rbInsert.Name = "rbInsert";
            this.rbInsert.Size = new System.Drawing.Size(118, 86);
            this.rbInsert.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbInsert.TabIndex = 2;
            this.rbInsert.Text = "__Insert";
            this.rbInsert.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbInsert.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer10
            // 
            this.itemContainer10.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer10.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer10.Name = "itemContainer10";
            this.itemContainer10.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biInsertImage,
            this.biInsertDxf,
            this.biInsertText});
            this.itemContainer10.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biInsertImage
            // 
            this.biInsertImage.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertImage.Image = global::HDialogs.Properties.Resources.Insert_image;
            this.biInsertImage.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biInsertImage.Name = "biInsertImage";
            this.biInsertImage.SubItemsExpandWidth = 14;
            this.biInsertImage.Text = "__Insert image";
            this.biInsertImage.Tooltip = "Insert image";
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
            this.biInsertDxf.Click += new System.EventHandler(this.biInsertDxf_Click);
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
            this.biUndo,
            this.biRedo,
            this.biRemove,
            this.itemContainer8});
            this.rbActions.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbActions.Location = new System.Drawing.Point(3, 0);
            this.rbActions.Name = "rbActions";
            this.rbActions.Size = new System.Drawing.Size(193, 86);
            this.rbActions.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbActions.TabIndex = 0;
            this.rbActions.Text = "__Actions";
            this.rbActions.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbActions.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biUndo
            // 
            this.biUndo.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biUndo.Image = ((System.Drawing.Image)(resources.GetObject("biUndo.Image")));
            this.biUndo.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biUndo.Name = "biUndo";
            this.biUndo.SubItemsExpandWidth = 14;
            this.biUndo.Text = "__Undo";
            this.biUndo.Click += new System.EventHandler(this.biUndo_Click);
            // 
            // biRedo
            // 
            this.biRedo.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biRedo.Image = ((System.Drawing.Image)(resources.GetObject("biRedo.Image")));
            this.biRedo.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biRedo.Name = "biRedo";
            this.biRedo.SubItemsExpandWidth = 14;
            this.biRedo.Text = "__Redo";
            this.biRedo.Click += new System.EventHandler(this.biRedo_Click);
            // 
            // biRemove
            // 
            this.biRemove.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biRemove.Image = ((System.Drawing.Image)(resources.GetObject("biRemove.Image")));
            this.biRemove.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biRemove.Name = "biRemove";
            this.biRemove.SubItemsExpandWidth = 14;
            this.biRemove.Text = "__Remove";
            this.biRemove.Click += new System.EventHandler(this.biRemove_Click);
            // 
            // itemContainer8
            // 
            this.itemContainer8.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer8.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer8.Name = "itemContainer8";
            this.itemContainer8.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biCopy,
            this.biPaste,
            this.biCut});
            this.itemContainer8.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // biCopy
            // 
            this.biCopy.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biCopy.Image = ((System.Drawing.Image)(resources.GetObject("biCopy.Image")));
            this.biCopy.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biCopy.Name = "biCopy";
            this.biCopy.SubItemsExpandWidth = 14;
            this.biCopy.Text = "Copy";
            this.biCopy.Click += new System.EventHandler(this.biCopy_Click);
            // 
            // biPaste
            // 
            this.biPaste.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biPaste.Image = ((System.Drawing.Image)(resources.GetObject("biPaste.Image")));
            this.biPaste.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biPaste.Name = "biPaste";
            this.biPaste.SubItemsExpandWidth = 14;
            this.biPaste.Text = "Paste";
            this.biPaste.Click += new System.EventHandler(this.biPaste_Click);
            // 
            // biCut
            // 
            this.biCut.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biCut.Image = ((System.Drawing.Image)(resources.GetObject("biCut.Image")));
            this.biCut.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.biCut.Name = "biCut";
            this.biCut.SubItemsExpandWidth = 14;
            this.biCut.Text = "Cut";
            this.biCut.Click += new System.EventHandler(this.biCut_Click);
            // 
            // rtiDrawing
            // 
            this.rtiDrawing.Checked = true;
            this.rtiDrawing.Name = "rtiDrawing";
            this.rtiDrawing.Panel = this.ribbonPanel2;
            this.rtiDrawing.Text = "__Drawing";
            // 
            // buttonItem1
            // 
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.Text = "buttonItem1";
            // 
            // qatCustomizeItem1
            // 
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // Dlg_WU_DrawingEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.drawingRibbonControl);
            this.Controls.Add(this.statusStrip1);
            this.Name = "Dlg_WU_DrawingEditor";
            this.Size = new System.Drawing.Size(1350, 615);
            this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.Dlg_WU_DrawingEditor_ControlRemoved);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tpProperties.ResumeLayout(false);
            this.tpDataTypes.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.drawingRibbonControl.ResumeLayout(false);
            this.drawingRibbonControl.PerformLayout();
            this.ribbonPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private HGraphicsViewer.HGraphicsViewerControl gvGraphics;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tssXCoord;
        private System.Windows.Forms.ToolStripStatusLabel tssYCoord;
        private System.Windows.Forms.ContextMenuStrip Menu;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tpProperties;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.TabPage tpDataTypes;
        private Dlg_WU_DrawingTypePicker drawingTypePicker;
        private DevComponents.DotNetBar.RibbonControl drawingRibbonControl;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanel2;
        private DevComponents.DotNetBar.RibbonTabItem rtiDrawing;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.QatCustomizeItem qatCustomizeItem1;
        private DevComponents.DotNetBar.RibbonBar rbActions;
        private DevComponents.DotNetBar.RibbonBar rbInsert;
        private DevComponents.DotNetBar.RibbonBar rbOutput;
        private DevComponents.DotNetBar.ButtonItem biPrint;
        private DevComponents.DotNetBar.ItemContainer itemContainer1;
        private DevComponents.DotNetBar.ButtonItem biDwgParamters;
        private DevComponents.DotNetBar.ButtonItem biExportDwg;
        private DevComponents.DotNetBar.ButtonItem biExportDxf;
        private DevComponents.DotNetBar.RibbonBar rbZoom;
        private DevComponents.DotNetBar.ButtonItem biZoomAll;
        private DevComponents.DotNetBar.ItemContainer itemContainer2;
        private DevComponents.DotNetBar.ButtonItem biZoomIn;
        private DevComponents.DotNetBar.ButtonItem biZoomOut;
        private DevComponents.DotNetBar.ButtonItem biInsertSnapHorizontal;
        private DevComponents.DotNetBar.ButtonItem biInsertSnapVertical;
        private DevComponents.DotNetBar.ButtonItem biInsertPoint;
        private DevComponents.DotNetBar.ButtonItem biRemoveSnap;
        private DevComponents.DotNetBar.ButtonItem biContructionLines;
        private DevComponents.DotNetBar.RibbonBar rbModes;
        private DevComponents.DotNetBar.ItemContainer itemContainer5;
        private DevComponents.DotNetBar.RibbonBar rbDraw;
        private DevComponents.DotNetBar.ItemContainer itemContainer6;
        private DevComponents.DotNetBar.ButtonItem biDrawLine;
        private DevComponents.DotNetBar.ButtonItem biDrawRectangle;
        private DevComponents.DotNetBar.ButtonItem biDrawCircle;
        private System.Windows.Forms.ToolStripStatusLabel tsslMessage;
        private DevComponents.DotNetBar.ItemContainer itemContainer7;
        private DevComponents.DotNetBar.ButtonItem biSelectionMode;
        private DevComponents.DotNetBar.ButtonItem biCopy;
        private DevComponents.DotNetBar.ButtonItem biPaste;
        private DevComponents.DotNetBar.ButtonItem biCut;
        private DevComponents.DotNetBar.ButtonItem biUndo;
        private DevComponents.DotNetBar.ButtonItem biRedo;
        private DevComponents.DotNetBar.ButtonItem biRemove;
        private DevComponents.DotNetBar.ItemContainer itemContainer8;
        private DevComponents.DotNetBar.ButtonItem biShowLines;
        private DevComponents.DotNetBar.ButtonItem biShowPoints;
        private DevComponents.DotNetBar.ButtonItem biZoomWindow;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private DevComponents.DotNetBar.ItemContainer itemContainer10;
        private DevComponents.DotNetBar.ButtonItem biInsertImage;
        private DevComponents.DotNetBar.ButtonItem biInsertDxf;
        private DevComponents.DotNetBar.ButtonItem biInsertText;
        private DevComponents.DotNetBar.ButtonItem biSnapMode;
        private DevComponents.DotNetBar.ItemContainer itemContainer12;
        private DevComponents.DotNetBar.ButtonItem biCoordinateSystem;
        private DevComponents.DotNetBar.ButtonItem biSnapTools;
        private DevComponents.DotNetBar.ItemContainer itemContainer3;
        private DevComponents.DotNetBar.ButtonItem biDrawPolyline;
        private HDialogs.Hatch.HatchButton biHatchMode;
        private System.Windows.Forms.ComboBox selectedTypes;
        private HDialogs.CommonControls.FilletButton biFillet;
        private DevComponents.DotNetBar.ItemContainer itemContainer4;
        private Layer.LayerButton biLayer;
        private DevComponents.DotNetBar.ItemContainer itemContainer9;
        private DevComponents.DotNetBar.ButtonItem normalToolStripMenuItem;
        private HDialogs.AluminiumSheet.AluminiumSheetButton biAluminiumSheet;
    }
}
