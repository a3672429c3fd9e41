using System;
using System.Drawing;
using System.Windows.Forms;
using AdvPropertyGrid = DevComponents.DotNetBar.AdvPropertyGrid;

namespace Velranex
{
    partial class Dlg_WU_IPA
    {
        private System.ComponentModel.IContainer components;

        private TabControl tabControlMain;
        private TabPage tabPageArticleDefinition;
        private TabPage tabPagePlacement;
        private TabPage tabPageElements;
        private TabPage tabPageGeneral;

        // The definition: its elements on the left, its drawings on the right.
        private SplitContainer splitContainerDefinition;
        private TabControl tabControlDefinition;
        private TabPage tabPageDefinitionElementsPosition;
        private TabPage tabPageDefinitionElementsTreatments;
        private TabPage tabPageDefinitionElementsSubArticles;
        private TabPage tabPageDefinitionGeneralMechanicalProperties;
        private TabPage tabPageDefinitionGeneralProfileConfiguration;
        private TabPage tabPageDefinitionGeneralProfileReferencePoints;

        private TableLayoutPanel tableLayoutPanelVariables;
        private DataGridView dataGridViewDxfDefinitionVariables;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridView dataGridViewDefinitionVariables;
        private DataGridViewTextBoxColumn DefinitionVariableName;
        private DataGridViewTextBoxColumn DefinitionVariableExpr;
        private DataGridViewTextBoxColumn DefinitionVariableValue;
        private DataGridViewTextBoxColumn DefinitionVariableUses;
        private DataGridView dataGridViewDefinitionSystemVariables;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;

        private ToolStrip toolStripDefinitionTreatments;
        private ToolStripButton toolStripDefinitionTreatmentDrilling;
        private ToolStripButton toolStripDefinitionTreatmentSlottedHole;
        private ToolStripButton toolStripDefinitionTreatmentRectangularSlot;
        private ToolStripButton toolStripDefinitionTreatmentConnectionMark;
        private ToolStripButton toolStripDefinitionTreatmentCut;
        private ToolStripButton toolStripDefinitionTreatmentGroup;
        private ToolStripButton toolStripDefinitionTreatmentAction;
        private ToolStripButton toolStripDefinitionTreatmentDelete;
        private SplitContainer splitContainerTreatments;
        private DataGridView dataGridViewDefinitionTreatments;
        private DataGridViewTextBoxColumn DefinitionTreatmentType;
        private DataGridViewTextBoxColumn DefinitionTreatmentName;
        private DataGridViewTextBoxColumn DefinitionTreatmentDescription;
        private AdvPropertyGrid propertyGridTreatment;
        private FlowLayoutPanel flowLayoutPanelTreatments;
        private Button buttonShowAllTreatments;
        private Button buttonHideAllTreatments;

        private ToolStrip toolStripDefinitionSubArticles;
        private ToolStripButton toolStripDefinitionSubArticleAdd;
        private ToolStripButton toolStripDefinitionSubArticleDelete;
        private SplitContainer splitContainerSubArticles;
        private TreeView treeViewDefinitionSubArticles;
        private AdvPropertyGrid propertyGridSubarticle;
        private FlowLayoutPanel flowLayoutPanelSubArticles;
        private Button buttonShowAllSubArticles;
        private Button buttonHideAllSubArticles;

        private ToolStrip toolStripDefinitionMechanicalProperties;
        private ToolStripButton addDefinitionRotationalMovementProperty;
        private ToolStripButton deleteDefinitionMechanicalProperty;
        private SplitContainer splitContainerMechanicalProperties;
        private DataGridView dataGridViewDefinitionMechanicalProperties;
        private DataGridViewTextBoxColumn DefinitionMechanicalPropertyType;
        private DataGridViewTextBoxColumn DefinitionMechanicalPropertyDescription;
        private AdvPropertyGrid propertyGridMechanicalProperties;

        private TableLayoutPanel tableLayoutPanelProfileConfiguration;
        private Label labelSelectedProfileText;
        private Label labelSelectedProfile;
        private Label labelProfileId;
        private TextBox textBoxProfileId;
        private Label labelShowProfile;
        private CheckBox checkBoxShowProfile;
        private Label labelCrossSectionTurnAngle;
        private TextBox textBoxCrossSectionTurnAngle;
        private Label labelProfileConfMirror;
        private CheckBox checkBoxProfileConfMirror;
        private Label labelProfilePosition;
        private TextBox textBoxProfilePosition;
        private ListBox listBoxProfileReferencePoints;

        private ToolStrip toolStripDefDrawing;
        private ToolStripButton buttonDefinition3D_ZoomLimits;
        private ToolStripButton buttonDefinition3D_ZoomWindow;
        private ToolStripButton buttonDefinition3D_Hidden;
        private ToolStripButton buttonDefinition3D_CoordSystem;
        private ToolStripButton buttonDefinition3D_Rotate;
        private ToolStripButton buttonDefinition3D_Translate;
        private ToolStripButton buttonDefinition3D_ArrowsZoom;
        private ToolStripButton buttonDefinition3D_View_Outside;
        private ToolStripButton buttonDefinition3D_View_Inside;
        private ToolStripButton buttonDefinition3D_View_Top;
        private ToolStripButton buttonDefinition3D_View_Bottom;
        private ToolStripButton buttonDefinition3D_View_Front;
        private ToolStripButton buttonDefinition3D_View_Back;
        private ToolStripButton buttonDefinition3D_ShowOppositeProfile;
        private ToolStripButton toolStripButtonShowAllViews;
        private ToolStripDropDownButton toolStripDropDownButtonDefinitionArticleSide;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ImageList imageList1;
        private SplitContainer splitContainerDrawings;
        private Panel panelMainView;
        private Panel panelSecondaryView;
        private HN_Drawing3DView m_DefinitionProfileDrawing3D;
        private HN_Drawing3DView m_DefinitionProfileDrawing3DCoord;
        private HN_Drawing3DView m_DefinitionDxf;
        private FlowLayoutPanel flowLayoutPanelDrawing;
        private Button buttonSwitchView;
        private Button buttonLoadDxf;
        private Button buttonUpateAllDrawing;
        private Button button1;

        // The placement of the article on its profiles.
        private ToolStrip toolStripPlacement;
        private ToolStripButton buttonPlacement3D_ZoomLimits;
        private ToolStripButton buttonPlacement3D_ZoomWindow;
        private ToolStripButton buttonPlacement3D_Rotate;
        private ToolStripButton buttonPlacement3D_Translate;
        private ToolStripButton buttonPlacement3D_View_Outside;
        private ToolStripButton buttonPlacement3D_View_Inside;
        private ToolStripButton buttonPlacement3D_View_Top;
        private ToolStripButton buttonPlacement3D_View_Bottom;
        private ToolStripButton buttonPlacement3D_View_Front;
        private ToolStripButton buttonPlacement3D_View_Back;
        private ToolStripDropDownButton toolStripDropDownButtonPlacementProfile;
        private ToolStripMenuItem toolStripMenuItemSelectProfile;
        private ToolStripMenuItem toolStripMenuItemSelectOppositeProfile;
        private SplitContainer splitContainerHorizontal4;
        private TreeView treeViewLengthArticles;
        private HN_Drawing3DView m_PlacementProfileDrawing3D;
        private FlowLayoutPanel flowLayoutPanelPlacement;
        private ComboBox comboBoxPlacementSide;
        private Button buttonPlacementProfileRotation;
        private Button buttonPlacementOppositeProfileRotation;
        private Button buttonPlacementShowOppositeProfile;
        private Button buttonPlacementShowHideProfiles;
        private Button buttonPlacementArticleOK;
        private Button buttonPlacementArticleCancel;

        // All elements of the article.
        private SplitContainer splitContainerElements;
        private DataGridView dataGridViewPieceArticleElements;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private AdvPropertyGrid propertyGridPieceArticleElement;
        private FlowLayoutPanel flowLayoutPanelElements;
        private Button buttonShowAllElements;
        private Button buttonHideAllElements;
        private Label labelQuatity;
        private Button ButtonSelectAlternative;

        // The article's template and mirroring.
        private TableLayoutPanel tableLayoutPanelGeneral;
        private Label labelTemplate;
        private TextBox textBoxTemplate;
        private CheckBox checkBoxCanBeMirrored;
        private CheckBox checkBoxMirrorMainArticle;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static ToolStripButton ToolButton(string name, string text, EventHandler click)
        {
            ToolStripButton button = new ToolStripButton(text) { Name = name, DisplayStyle = ToolStripItemDisplayStyle.Text };
            if (click != null)
            {
                button.Click += click;
            }
            return button;
        }

        private static Button NewButton(string name, string text, EventHandler click)
        {
            Button button = new Button { Name = name, Text = text, AutoSize = true, UseVisualStyleBackColor = true };
            if (click != null)
            {
                button.Click += click;
            }
            return button;
        }

        private static Label NewLabel(string name, string text)
        {
            return new Label { Name = name, Text = text, AutoSize = true, Anchor = AnchorStyles.Left };
        }

        private static DataGridViewTextBoxColumn Column(string name, string header)
        {
            return new DataGridViewTextBoxColumn { Name = name, HeaderText = header, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
        }

        private static DataGridView Grid(string name, bool userAddsRows, params DataGridViewColumn[] columns)
        {
            DataGridView grid = new DataGridView
            {
                Name = name,
                Dock = DockStyle.Fill,
                AllowUserToAddRows = userAddsRows,
                AllowUserToDeleteRows = userAddsRows,
                RowHeadersVisible = false,
                BackgroundColor = SystemColors.Window,
            };
            grid.Columns.AddRange(columns);
            return grid;
        }

        private static AdvPropertyGrid PropertyGrid(string name)
        {
            return new AdvPropertyGrid { Name = name, Dock = DockStyle.Fill, ToolbarVisible = false };
        }

        private static SplitContainer Split(string name, Orientation orientation, Control first, Control second)
        {
            SplitContainer split = new SplitContainer { Name = name, Dock = DockStyle.Fill, Orientation = orientation };
            split.Panel1.Controls.Add(first);
            split.Panel2.Controls.Add(second);
            return split;
        }

        private static HN_Drawing3DView DrawingView(string name)
        {
            return new HN_Drawing3DView { Name = name, Dock = DockStyle.Fill };
        }

        private static TabPage Page(string name, string text, params Control[] controls)
        {
            TabPage page = new TabPage(text) { Name = name, UseVisualStyleBackColor = true };
            // Docked controls are laid out from the last added: the filling one comes first.
            page.Controls.AddRange(controls);
            return page;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WU_IPA));
            this.SuspendLayout();

            // Definition: the variables that position the elements.
            this.dataGridViewTextBoxColumn1 = Column("dataGridViewTextBoxColumn1", "__Name");
            this.dataGridViewTextBoxColumn2 = Column("dataGridViewTextBoxColumn2", "__Expression");
            this.dataGridViewTextBoxColumn3 = Column("dataGridViewTextBoxColumn3", "__Value");
            this.dataGridViewDxfDefinitionVariables = Grid("dataGridViewDxfDefinitionVariables", false, this.dataGridViewTextBoxColumn1, this.dataGridViewTextBoxColumn2, this.dataGridViewTextBoxColumn3);
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.DefinitionVariableName = Column("DefinitionVariableName", "__Name");
            this.DefinitionVariableExpr = Column("DefinitionVariableExpr", "__Expression");
            this.DefinitionVariableValue = Column("DefinitionVariableValue", "__Value");
            this.DefinitionVariableValue.ReadOnly = true;
            // How many elements use the variable: a variable in use cannot be deleted.
            this.DefinitionVariableUses = Column("DefinitionVariableUses", "__Uses");
            this.DefinitionVariableUses.ReadOnly = true;
            this.DefinitionVariableUses.Visible = false;
            this.dataGridViewDefinitionVariables = Grid("dataGridViewDefinitionVariables", true, this.DefinitionVariableName, this.DefinitionVariableExpr, this.DefinitionVariableValue, this.DefinitionVariableUses);
            this.dataGridViewDefinitionVariables.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewDefinitionVariables_CellValueChanged);
            this.dataGridViewDefinitionVariables.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.dataGridViewDefinitionVariables_UserDeletingRow);
            this.dataGridViewTextBoxColumn4 = Column("dataGridViewTextBoxColumn4", "__Name");
            this.dataGridViewTextBoxColumn5 = Column("dataGridViewTextBoxColumn5", "__Expression");
            this.dataGridViewTextBoxColumn6 = Column("dataGridViewTextBoxColumn6", "__Value");
            this.dataGridViewDefinitionSystemVariables = Grid("dataGridViewDefinitionSystemVariables", false, this.dataGridViewTextBoxColumn4, this.dataGridViewTextBoxColumn5, this.dataGridViewTextBoxColumn6);
            this.dataGridViewDefinitionSystemVariables.ReadOnly = true;
            this.tableLayoutPanelVariables = new TableLayoutPanel { Name = "tableLayoutPanelVariables", Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3 };
            for (int i = 0; i < 3; i++)
            {
                this.tableLayoutPanelVariables.RowStyles.Add(new RowStyle(SizeType.Percent, 33.3f));
            }
            this.tableLayoutPanelVariables.Controls.Add(this.dataGridViewDxfDefinitionVariables, 0, 0);
            this.tableLayoutPanelVariables.Controls.Add(this.dataGridViewDefinitionVariables, 0, 1);
            this.tableLayoutPanelVariables.Controls.Add(this.dataGridViewDefinitionSystemVariables, 0, 2);
            this.tabPageDefinitionElementsPosition = Page("tabPageDefinitionElementsPosition", "__Position", this.tableLayoutPanelVariables);

            // Definition: the treatments.
            this.toolStripDefinitionTreatmentDrilling = ToolButton("toolStripDefinitionTreatmentDrilling", "__Drilling", this.addDefinitionTreatmentDrilling_Click);
            this.toolStripDefinitionTreatmentSlottedHole = ToolButton("toolStripDefinitionTreatmentSlottedHole", "__Slotted hole", this.addDefinitionTreatmentSlottedHole_Click);
            this.toolStripDefinitionTreatmentRectangularSlot = ToolButton("toolStripDefinitionTreatmentRectangularSlot", "__Rectangular slot", this.addDefinitionTreatmentRectangularSlot_Click);
            this.toolStripDefinitionTreatmentConnectionMark = ToolButton("toolStripDefinitionTreatmentConnectionMark", "__Connection mark", this.addDefinitionTreatmentConnectionMark_Click);
            this.toolStripDefinitionTreatmentCut = ToolButton("toolStripDefinitionTreatmentCut", "__Cut", this.addDefinitonTreatmentCut_Click);
            this.toolStripDefinitionTreatmentGroup = ToolButton("toolStripDefinitionTreatmentGroup", "__Group", this.addDefinitionTreatmentGroup_Click);
            this.toolStripDefinitionTreatmentAction = ToolButton("toolStripDefinitionTreatmentAction", "__Action", this.addDefinitionTreatmentAction_Click);
            this.toolStripDefinitionTreatmentDelete = ToolButton("toolStripDefinitionTreatmentDelete", "__Delete", this.deleteDefinitionTreatment_Click);
            this.toolStripDefinitionTreatments = new ToolStrip { Name = "toolStripDefinitionTreatments", GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            this.toolStripDefinitionTreatments.Items.AddRange(new ToolStripItem[] { this.toolStripDefinitionTreatmentDrilling, this.toolStripDefinitionTreatmentSlottedHole, this.toolStripDefinitionTreatmentRectangularSlot, this.toolStripDefinitionTreatmentConnectionMark, this.toolStripDefinitionTreatmentCut, this.toolStripDefinitionTreatmentGroup, this.toolStripDefinitionTreatmentAction, new ToolStripSeparator(), this.toolStripDefinitionTreatmentDelete });
            this.DefinitionTreatmentType = Column("DefinitionTreatmentType", "__Type");
            this.DefinitionTreatmentType.ReadOnly = true;
            this.DefinitionTreatmentName = Column("DefinitionTreatmentName", "__Name");
            this.DefinitionTreatmentName.ReadOnly = true;
            this.DefinitionTreatmentDescription = Column("DefinitionTreatmentDescription", "__Description");
            this.DefinitionTreatmentDescription.ReadOnly = true;
            this.dataGridViewDefinitionTreatments = Grid("dataGridViewDefinitionTreatments", false, this.DefinitionTreatmentType, this.DefinitionTreatmentName, this.DefinitionTreatmentDescription);
            this.dataGridViewDefinitionTreatments.KeyDown += new KeyEventHandler(this.dataGridViewDefinitionTreatments_KeyDown);
            this.dataGridViewDefinitionTreatments.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.dataGridViewDefinitionTreatments_UserDeletingRow);
            this.dataGridViewDefinitionTreatments.CellStateChanged += new DataGridViewCellStateChangedEventHandler(this.dataGridViewDefinitionTreatments_CellStateChanged);
            this.propertyGridTreatment = PropertyGrid("propertyGridTreatment");
            this.splitContainerTreatments = Split("splitContainerTreatments", Orientation.Horizontal, this.dataGridViewDefinitionTreatments, this.propertyGridTreatment);
            this.buttonShowAllTreatments = NewButton("buttonShowAllTreatments", "__Show all", null);
            this.buttonHideAllTreatments = NewButton("buttonHideAllTreatments", "__Hide all", null);
            this.flowLayoutPanelTreatments = new FlowLayoutPanel { Name = "flowLayoutPanelTreatments", Dock = DockStyle.Bottom, AutoSize = true };
            this.flowLayoutPanelTreatments.Controls.AddRange(new Control[] { this.buttonShowAllTreatments, this.buttonHideAllTreatments });
            this.tabPageDefinitionElementsTreatments = Page("tabPageDefinitionElementsTreatments", "__Treatments", this.splitContainerTreatments, this.toolStripDefinitionTreatments, this.flowLayoutPanelTreatments);

            // Definition: the sub-articles placed on the article; a checked one is drawn.
            this.toolStripDefinitionSubArticleAdd = ToolButton("toolStripDefinitionSubArticleAdd", "__Add", this.toolStripDefinitionSubArticleAdd_Click);
            this.toolStripDefinitionSubArticleDelete = ToolButton("toolStripDefinitionSubArticleDelete", "__Delete", this.toolStripDefinitionSubArticleDelete_Click);
            this.toolStripDefinitionSubArticles = new ToolStrip { Name = "toolStripDefinitionSubArticles", GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            this.toolStripDefinitionSubArticles.Items.AddRange(new ToolStripItem[] { this.toolStripDefinitionSubArticleAdd, this.toolStripDefinitionSubArticleDelete });
            this.treeViewDefinitionSubArticles = new TreeView { Name = "treeViewDefinitionSubArticles", Dock = DockStyle.Fill, CheckBoxes = true, HideSelection = false };
            this.treeViewDefinitionSubArticles.AfterSelect += new TreeViewEventHandler(this.treeViewDefinitionSubArticles_AfterSelect);
            this.treeViewDefinitionSubArticles.AfterCheck += new TreeViewEventHandler(this.treeViewDefinitionSubArticles_AfterCheck);
            this.treeViewDefinitionSubArticles.KeyDown += new KeyEventHandler(this.treeViewDefinitionSubArticles_KeyDown);
            this.propertyGridSubarticle = PropertyGrid("propertyGridSubarticle");
            this.splitContainerSubArticles = Split("splitContainerSubArticles", Orientation.Horizontal, this.treeViewDefinitionSubArticles, this.propertyGridSubarticle);
            this.buttonShowAllSubArticles = NewButton("buttonShowAllSubArticles", "__Show all", null);
            this.buttonHideAllSubArticles = NewButton("buttonHideAllSubArticles", "__Hide all", null);
            this.flowLayoutPanelSubArticles = new FlowLayoutPanel { Name = "flowLayoutPanelSubArticles", Dock = DockStyle.Bottom, AutoSize = true };
            this.flowLayoutPanelSubArticles.Controls.AddRange(new Control[] { this.buttonShowAllSubArticles, this.buttonHideAllSubArticles });
            this.tabPageDefinitionElementsSubArticles = Page("tabPageDefinitionElementsSubArticles", "__Sub-articles", this.splitContainerSubArticles, this.toolStripDefinitionSubArticles, this.flowLayoutPanelSubArticles);

            // Definition: the mechanical properties (how the article moves).
            this.addDefinitionRotationalMovementProperty = ToolButton("addDefinitionRotationalMovementProperty", "__Rotation", this.addDefinitionRotationalMovementProperty_Click);
            this.deleteDefinitionMechanicalProperty = ToolButton("deleteDefinitionMechanicalProperty", "__Delete", this.deleteDefinitionMechanicalProperty_Click);
            this.toolStripDefinitionMechanicalProperties = new ToolStrip { Name = "toolStripDefinitionMechanicalProperties", GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            this.toolStripDefinitionMechanicalProperties.Items.AddRange(new ToolStripItem[] { this.addDefinitionRotationalMovementProperty, this.deleteDefinitionMechanicalProperty });
            this.DefinitionMechanicalPropertyType = Column("DefinitionMechanicalPropertyType", "__Type");
            this.DefinitionMechanicalPropertyType.ReadOnly = true;
            this.DefinitionMechanicalPropertyDescription = Column("DefinitionMechanicalPropertyDescription", "__Description");
            this.DefinitionMechanicalPropertyDescription.ReadOnly = true;
            this.dataGridViewDefinitionMechanicalProperties = Grid("dataGridViewDefinitionMechanicalProperties", false, this.DefinitionMechanicalPropertyType, this.DefinitionMechanicalPropertyDescription);
            this.dataGridViewDefinitionMechanicalProperties.KeyDown += new KeyEventHandler(this.dataGridViewDefinitionMechanicalProperties_KeyDown);
            this.dataGridViewDefinitionMechanicalProperties.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.dataGridViewDefinitionMechanicalProperties_UserDeletingRow);
            this.dataGridViewDefinitionMechanicalProperties.CellStateChanged += new DataGridViewCellStateChangedEventHandler(this.dataGridViewDefinitionMechanicalProperties_CellStateChanged);
            this.propertyGridMechanicalProperties = PropertyGrid("propertyGridMechanicalProperties");
            this.splitContainerMechanicalProperties = Split("splitContainerMechanicalProperties", Orientation.Horizontal, this.dataGridViewDefinitionMechanicalProperties, this.propertyGridMechanicalProperties);
            this.tabPageDefinitionGeneralMechanicalProperties = Page("tabPageDefinitionGeneralMechanicalProperties", "__Mechanical properties", this.splitContainerMechanicalProperties, this.toolStripDefinitionMechanicalProperties);

            // Definition: the configuration of the article's profile, and its reference points.
            this.labelSelectedProfileText = NewLabel("labelSelectedProfileText", "__Selected profile");
            this.labelSelectedProfile = NewLabel("labelSelectedProfile", "");
            this.labelProfileId = NewLabel("labelProfileId", "__Profile id");
            this.textBoxProfileId = new TextBox { Name = "textBoxProfileId", ReadOnly = true, Dock = DockStyle.Fill };
            this.labelShowProfile = NewLabel("labelShowProfile", "__Show profile");
            this.checkBoxShowProfile = new CheckBox { Name = "checkBoxShowProfile", AutoCheck = false };
            this.labelCrossSectionTurnAngle = NewLabel("labelCrossSectionTurnAngle", "__Cross-section turn angle");
            this.textBoxCrossSectionTurnAngle = new TextBox { Name = "textBoxCrossSectionTurnAngle", ReadOnly = true, Dock = DockStyle.Fill };
            this.labelProfileConfMirror = NewLabel("labelProfileConfMirror", "__Mirrored");
            this.checkBoxProfileConfMirror = new CheckBox { Name = "checkBoxProfileConfMirror", AutoCheck = false };
            this.labelProfilePosition = NewLabel("labelProfilePosition", "__Position");
            this.textBoxProfilePosition = new TextBox { Name = "textBoxProfilePosition", ReadOnly = true, Dock = DockStyle.Fill };
            this.tableLayoutPanelProfileConfiguration = new TableLayoutPanel { Name = "tableLayoutPanelProfileConfiguration", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            this.tableLayoutPanelProfileConfiguration.Controls.AddRange(new Control[] { this.labelSelectedProfileText, this.labelSelectedProfile, this.labelProfileId, this.textBoxProfileId, this.labelShowProfile, this.checkBoxShowProfile, this.labelCrossSectionTurnAngle, this.textBoxCrossSectionTurnAngle, this.labelProfileConfMirror, this.checkBoxProfileConfMirror, this.labelProfilePosition, this.textBoxProfilePosition });
            this.tabPageDefinitionGeneralProfileConfiguration = Page("tabPageDefinitionGeneralProfileConfiguration", "__Profile configuration", this.tableLayoutPanelProfileConfiguration);
            this.listBoxProfileReferencePoints = new ListBox { Name = "listBoxProfileReferencePoints", Dock = DockStyle.Fill, IntegralHeight = false };
            this.listBoxProfileReferencePoints.SelectedIndexChanged += new EventHandler(this.listBoxProfileReferencePoints_SelectedIndexChanged);
            this.listBoxProfileReferencePoints.DoubleClick += new EventHandler(this.listBoxProfileReferencePoints_DoubleClick);
            this.tabPageDefinitionGeneralProfileReferencePoints = Page("tabPageDefinitionGeneralProfileReferencePoints", "__Reference points", this.listBoxProfileReferencePoints);

            this.tabControlDefinition = new TabControl { Name = "tabControlDefinition", Dock = DockStyle.Fill };
            this.tabControlDefinition.TabPages.AddRange(new TabPage[] { this.tabPageDefinitionElementsPosition, this.tabPageDefinitionElementsTreatments, this.tabPageDefinitionElementsSubArticles, this.tabPageDefinitionGeneralMechanicalProperties, this.tabPageDefinitionGeneralProfileConfiguration, this.tabPageDefinitionGeneralProfileReferencePoints });

            // Definition: the drawings of the article, the sides it may be seen from.
            this.toolStripMenuItem1 = new ToolStripMenuItem("__Side 1") { Name = "toolStripMenuItem1", Image = (Image)resources.GetObject("toolStripMenuItem1.Image") };
            this.toolStripMenuItem2 = new ToolStripMenuItem("__Side 2") { Name = "toolStripMenuItem2", Image = (Image)resources.GetObject("toolStripMenuItem2.Image") };
            this.toolStripMenuItem3 = new ToolStripMenuItem("__Side 3") { Name = "toolStripMenuItem3", Image = (Image)resources.GetObject("toolStripMenuItem3.Image") };
            this.toolStripMenuItem4 = new ToolStripMenuItem("__Side 4") { Name = "toolStripMenuItem4", Image = (Image)resources.GetObject("toolStripMenuItem4.Image") };
            this.toolStripMenuItem5 = new ToolStripMenuItem("__Side 5") { Name = "toolStripMenuItem5", Image = (Image)resources.GetObject("toolStripMenuItem5.Image") };
            this.toolStripMenuItem6 = new ToolStripMenuItem("__Side 6") { Name = "toolStripMenuItem6", Image = (Image)resources.GetObject("toolStripMenuItem6.Image") };
            this.toolStripMenuItem1.Click += new EventHandler(this.toolStripMenuItem1_Click);
            this.toolStripMenuItem2.Click += new EventHandler(this.toolStripMenuItem2_Click);
            this.toolStripMenuItem3.Click += new EventHandler(this.toolStripMenuItem3_Click);
            this.toolStripMenuItem4.Click += new EventHandler(this.toolStripMenuItem4_Click);
            this.toolStripMenuItem5.Click += new EventHandler(this.toolStripMenuItem5_Click);
            this.toolStripMenuItem6.Click += new EventHandler(this.toolStripMenuItem6_Click);
            this.imageList1 = new ImageList(this.components) { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            this.imageList1.Images.AddRange(new Image[] { this.toolStripMenuItem1.Image, this.toolStripMenuItem2.Image, this.toolStripMenuItem3.Image, this.toolStripMenuItem4.Image, this.toolStripMenuItem5.Image, this.toolStripMenuItem6.Image });
            this.toolStripDropDownButtonDefinitionArticleSide = new ToolStripDropDownButton("__Side") { Name = "toolStripDropDownButtonDefinitionArticleSide", Image = this.toolStripMenuItem1.Image };
            this.toolStripDropDownButtonDefinitionArticleSide.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripMenuItem1, this.toolStripMenuItem2, this.toolStripMenuItem3, this.toolStripMenuItem4, this.toolStripMenuItem5, this.toolStripMenuItem6 });
            this.buttonDefinition3D_ZoomLimits = ToolButton("buttonDefinition3D_ZoomLimits", "__Zoom limits", this.buttonDefinition3D_ZoomLimits_Click);
            this.buttonDefinition3D_ZoomWindow = ToolButton("buttonDefinition3D_ZoomWindow", "__Zoom window", this.buttonDefinition3D_ZoomWindow_Click);
            this.buttonDefinition3D_Hidden = ToolButton("buttonDefinition3D_Hidden", "__Hidden lines", null);
            this.buttonDefinition3D_CoordSystem = ToolButton("buttonDefinition3D_CoordSystem", "__Coordinate system", this.buttonDefinition3D_CoordSystem_Click);
            this.buttonDefinition3D_Rotate = ToolButton("buttonDefinition3D_Rotate", "__Rotate", this.buttonDefinition3D_Rotate_Click);
            this.buttonDefinition3D_Translate = ToolButton("buttonDefinition3D_Translate", "__Translate", this.buttonDefinition3D_Translate_Click);
            this.buttonDefinition3D_ArrowsZoom = ToolButton("buttonDefinition3D_ArrowsZoom", "__Arrows zoom", this.buttonDefinition3D_ArrowsZoom_Click);
            this.buttonDefinition3D_View_Outside = ToolButton("buttonDefinition3D_View_Outside", "__Outside", this.buttonDefinition3D_View_Outside_Click);
            this.buttonDefinition3D_View_Inside = ToolButton("buttonDefinition3D_View_Inside", "__Inside", this.buttonDefinition3D_View_Inside_Click);
            this.buttonDefinition3D_View_Top = ToolButton("buttonDefinition3D_View_Top", "__Top", this.buttonDefinition3D_View_Top_Click);
            this.buttonDefinition3D_View_Bottom = ToolButton("buttonDefinition3D_View_Bottom", "__Bottom", this.buttonDefinition3D_View_Bottom_Click);
            this.buttonDefinition3D_View_Front = ToolButton("buttonDefinition3D_View_Front", "__Front", this.buttonDefinition3D_View_Front_Click);
            this.buttonDefinition3D_View_Back = ToolButton("buttonDefinition3D_View_Back", "__Back", this.buttonDefinition3D_View_Back_Click);
            this.buttonDefinition3D_ShowOppositeProfile = ToolButton("buttonDefinition3D_ShowOppositeProfile", "__Opposite profile", this.buttonDefinition3D_ShowOppositeProfile_Click);
            this.toolStripButtonShowAllViews = ToolButton("toolStripButtonShowAllViews", "__All views", this.toolStripButtonShowAllViews_Click);
            this.toolStripDefDrawing = new ToolStrip { Name = "toolStripDefDrawing", GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            this.toolStripDefDrawing.Items.AddRange(new ToolStripItem[] { this.buttonDefinition3D_ZoomLimits, this.buttonDefinition3D_ZoomWindow, this.buttonDefinition3D_Hidden, this.buttonDefinition3D_CoordSystem, this.buttonDefinition3D_Rotate, this.buttonDefinition3D_Translate, this.buttonDefinition3D_ArrowsZoom, new ToolStripSeparator(), this.buttonDefinition3D_View_Outside, this.buttonDefinition3D_View_Inside, this.buttonDefinition3D_View_Top, this.buttonDefinition3D_View_Bottom, this.buttonDefinition3D_View_Front, this.buttonDefinition3D_View_Back, new ToolStripSeparator(), this.buttonDefinition3D_ShowOppositeProfile, this.toolStripButtonShowAllViews, this.toolStripDropDownButtonDefinitionArticleSide });
            this.m_DefinitionProfileDrawing3D = DrawingView("m_DefinitionProfileDrawing3D");
            // The axes of the definition's view, in a corner of it.
            this.m_DefinitionProfileDrawing3DCoord = new HN_Drawing3DView { Name = "m_DefinitionProfileDrawing3DCoord", Size = new Size(64, 64), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
            this.m_DefinitionDxf = DrawingView("m_DefinitionDxf");
            this.m_DefinitionDxf.MouseUp += new MouseEventHandler(this.DefinitionDxf_MouseUp);
            this.panelMainView = new Panel { Name = "panelMainView", Dock = DockStyle.Fill };
            this.panelMainView.Controls.Add(this.m_DefinitionProfileDrawing3DCoord);
            this.panelMainView.Controls.Add(this.m_DefinitionProfileDrawing3D);
            this.panelSecondaryView = new Panel { Name = "panelSecondaryView", Dock = DockStyle.Fill };
            this.panelSecondaryView.Controls.Add(this.m_DefinitionDxf);
            this.splitContainerDrawings = Split("splitContainerDrawings", Orientation.Horizontal, this.panelMainView, this.panelSecondaryView);
            this.buttonSwitchView = NewButton("buttonSwitchView", "__Switch views", this.buttonSwitchView_Click);
            this.buttonLoadDxf = NewButton("buttonLoadDxf", "__Load DXF", null);
            this.buttonUpateAllDrawing = NewButton("buttonUpateAllDrawing", "__Update all drawings", null);
            this.button1 = NewButton("button1", "__Articles", this.button1_Click);
            this.flowLayoutPanelDrawing = new FlowLayoutPanel { Name = "flowLayoutPanelDrawing", Dock = DockStyle.Bottom, AutoSize = true };
            this.flowLayoutPanelDrawing.Controls.AddRange(new Control[] { this.buttonSwitchView, this.buttonLoadDxf, this.buttonUpateAllDrawing, this.button1 });
            this.splitContainerDefinition = new SplitContainer { Name = "splitContainerDefinition", Dock = DockStyle.Fill };
            this.splitContainerDefinition.Panel1.Controls.Add(this.tabControlDefinition);
            this.splitContainerDefinition.Panel2.Controls.Add(this.splitContainerDrawings);
            this.splitContainerDefinition.Panel2.Controls.Add(this.toolStripDefDrawing);
            this.splitContainerDefinition.Panel2.Controls.Add(this.flowLayoutPanelDrawing);
            this.tabPageArticleDefinition = Page("tabPageArticleDefinition", "__Article definition", this.splitContainerDefinition);

            // Placement: the article on its profile and, when shown, on the opposite one.
            this.buttonPlacement3D_ZoomLimits = ToolButton("buttonPlacement3D_ZoomLimits", "__Zoom limits", this.buttonPlacement3D_ZoomLimits_Click);
            this.buttonPlacement3D_ZoomWindow = ToolButton("buttonPlacement3D_ZoomWindow", "__Zoom window", this.buttonPlacement3D_ZoomWindow_Click);
            this.buttonPlacement3D_Rotate = ToolButton("buttonPlacement3D_Rotate", "__Rotate", this.buttonPlacement3D_Rotate_Click);
            this.buttonPlacement3D_Translate = ToolButton("buttonPlacement3D_Translate", "__Translate", this.buttonPlacement3D_Translate_Click);
            this.buttonPlacement3D_View_Outside = ToolButton("buttonPlacement3D_View_Outside", "__Outside", this.buttonPlacement3D_View_Outside_Click);
            this.buttonPlacement3D_View_Inside = ToolButton("buttonPlacement3D_View_Inside", "__Inside", this.buttonPlacement3D_View_Inside_Click);
            this.buttonPlacement3D_View_Top = ToolButton("buttonPlacement3D_View_Top", "__Top", this.buttonPlacement3D_View_Top_Click);
            this.buttonPlacement3D_View_Bottom = ToolButton("buttonPlacement3D_View_Bottom", "__Bottom", this.buttonPlacement3D_View_Bottom_Click);
            this.buttonPlacement3D_View_Front = ToolButton("buttonPlacement3D_View_Front", "__Front", this.buttonPlacement3D_View_Front_Click);
            this.buttonPlacement3D_View_Back = ToolButton("buttonPlacement3D_View_Back", "__Back", this.buttonPlacement3D_View_Back_Click);
            this.toolStripMenuItemSelectProfile = new ToolStripMenuItem("__Select profile") { Name = "toolStripMenuItemSelectProfile" };
            this.toolStripMenuItemSelectProfile.Click += new EventHandler(this.toolStripMenuItemSelectProfile_Click);
            this.toolStripMenuItemSelectOppositeProfile = new ToolStripMenuItem("__Select opposite profile") { Name = "toolStripMenuItemSelectOppositeProfile" };
            this.toolStripMenuItemSelectOppositeProfile.Click += new EventHandler(this.toolStripMenuItemSelectOppositeProfile_Click);
            this.toolStripDropDownButtonPlacementProfile = new ToolStripDropDownButton("__Profiles") { Name = "toolStripDropDownButtonPlacementProfile" };
            this.toolStripDropDownButtonPlacementProfile.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripMenuItemSelectProfile, this.toolStripMenuItemSelectOppositeProfile });
            this.toolStripPlacement = new ToolStrip { Name = "toolStripPlacement", GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            this.toolStripPlacement.Items.AddRange(new ToolStripItem[] { this.buttonPlacement3D_ZoomLimits, this.buttonPlacement3D_ZoomWindow, this.buttonPlacement3D_Rotate, this.buttonPlacement3D_Translate, new ToolStripSeparator(), this.buttonPlacement3D_View_Outside, this.buttonPlacement3D_View_Inside, this.buttonPlacement3D_View_Top, this.buttonPlacement3D_View_Bottom, this.buttonPlacement3D_View_Front, this.buttonPlacement3D_View_Back, new ToolStripSeparator(), this.toolStripDropDownButtonPlacementProfile });
            this.treeViewLengthArticles = new TreeView { Name = "treeViewLengthArticles", Dock = DockStyle.Fill, HideSelection = false };
            this.m_PlacementProfileDrawing3D = DrawingView("m_PlacementProfileDrawing3D");
            this.m_PlacementProfileDrawing3D.Click += new EventHandler(this.PlacementProfileDrawing3D_Click);
            this.m_PlacementProfileDrawing3D.MouseUp += new MouseEventHandler(this.PlacementProfileDrawing3D_MouseUp);
            this.splitContainerHorizontal4 = Split("splitContainerHorizontal4", Orientation.Vertical, this.treeViewLengthArticles, this.m_PlacementProfileDrawing3D);
            this.comboBoxPlacementSide = new ComboBox { Name = "comboBoxPlacementSide", DropDownStyle = ComboBoxStyle.DropDownList, DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = 18, Width = 120 };
            this.comboBoxPlacementSide.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6" });
            this.comboBoxPlacementSide.DrawItem += new DrawItemEventHandler(this.comboBoxPlacementSide_DrawItem);
            this.buttonPlacementProfileRotation = NewButton("buttonPlacementProfileRotation", "__Rotate on profile", this.buttonPlacementProfileRotation_Click);
            this.buttonPlacementOppositeProfileRotation = NewButton("buttonPlacementOppositeProfileRotation", "__Rotate on opposite profile", this.buttonPlacementOppositeProfileRotation_Click);
            this.buttonPlacementShowOppositeProfile = NewButton("buttonPlacementShowOppositeProfile", "__Opposite profile", this.buttonPlacementShowOppositeProfile_Click);
            this.buttonPlacementShowHideProfiles = NewButton("buttonPlacementShowHideProfiles", "__Profiles", this.buttonPlacementShowHideProfiles_Click);
            this.buttonPlacementArticleOK = NewButton("buttonPlacementArticleOK", "__OK", this.buttonPlacementArticleOK_Click);
            this.buttonPlacementArticleCancel = NewButton("buttonPlacementArticleCancel", "__Cancel", this.buttonPlacementArticleCancel_Click);
            this.flowLayoutPanelPlacement = new FlowLayoutPanel { Name = "flowLayoutPanelPlacement", Dock = DockStyle.Bottom, AutoSize = true };
            this.flowLayoutPanelPlacement.Controls.AddRange(new Control[] { this.comboBoxPlacementSide, this.buttonPlacementProfileRotation, this.buttonPlacementOppositeProfileRotation, this.buttonPlacementShowOppositeProfile, this.buttonPlacementShowHideProfiles, this.buttonPlacementArticleOK, this.buttonPlacementArticleCancel });
            this.tabPagePlacement = Page("tabPagePlacement", "__Placement", this.splitContainerHorizontal4, this.toolStripPlacement, this.flowLayoutPanelPlacement);

            // Elements: every element of the article.
            this.dataGridViewTextBoxColumn13 = Column("dataGridViewTextBoxColumn13", "__Element");
            this.dataGridViewPieceArticleElements = Grid("dataGridViewPieceArticleElements", false, this.dataGridViewTextBoxColumn13);
            this.dataGridViewPieceArticleElements.ReadOnly = true;
            this.propertyGridPieceArticleElement = PropertyGrid("propertyGridPieceArticleElement");
            this.splitContainerElements = Split("splitContainerElements", Orientation.Vertical, this.dataGridViewPieceArticleElements, this.propertyGridPieceArticleElement);
            this.buttonShowAllElements = NewButton("buttonShowAllElements", "__Show all", null);
            this.buttonHideAllElements = NewButton("buttonHideAllElements", "__Hide all", null);
            this.labelQuatity = NewLabel("labelQuatity", "__Quantity");
            this.ButtonSelectAlternative = NewButton("ButtonSelectAlternative", "__Alternative", null);
            this.flowLayoutPanelElements = new FlowLayoutPanel { Name = "flowLayoutPanelElements", Dock = DockStyle.Bottom, AutoSize = true };
            this.flowLayoutPanelElements.Controls.AddRange(new Control[] { this.buttonShowAllElements, this.buttonHideAllElements, this.labelQuatity, this.ButtonSelectAlternative });
            this.tabPageElements = Page("tabPageElements", "__Elements", this.splitContainerElements, this.flowLayoutPanelElements);

            // General: the template the machining comes from, and the mirroring of the article.
            this.labelTemplate = NewLabel("labelTemplate", "__Template");
            this.textBoxTemplate = new TextBox { Name = "textBoxTemplate", Width = 240 };
            this.textBoxTemplate.TextChanged += new EventHandler(this.textBoxTemplate_TextChanged);
            this.textBoxTemplate.Enter += new EventHandler(this.textBoxTemplate_Enter);
            this.textBoxTemplate.Leave += new EventHandler(this.textBoxTemplate_Leave);
            this.textBoxTemplate.KeyDown += new KeyEventHandler(this.textBoxTemplate_KeyDown);
            this.checkBoxCanBeMirrored = new CheckBox { Name = "checkBoxCanBeMirrored", Text = "__Can be mirrored", AutoSize = true, AutoCheck = false };
            this.checkBoxMirrorMainArticle = new CheckBox { Name = "checkBoxMirrorMainArticle", Text = "__Mirror with the main article", AutoSize = true, AutoCheck = false };
            this.tableLayoutPanelGeneral = new TableLayoutPanel { Name = "tableLayoutPanelGeneral", Dock = DockStyle.Fill, ColumnCount = 2 };
            this.tableLayoutPanelGeneral.Controls.Add(this.labelTemplate, 0, 0);
            this.tableLayoutPanelGeneral.Controls.Add(this.textBoxTemplate, 1, 0);
            this.tableLayoutPanelGeneral.Controls.Add(this.checkBoxCanBeMirrored, 1, 1);
            this.tableLayoutPanelGeneral.Controls.Add(this.checkBoxMirrorMainArticle, 1, 2);
            this.tabPageGeneral = Page("tabPageGeneral", "__General", this.tableLayoutPanelGeneral);

            this.tabControlMain = new TabControl { Name = "tabControlMain", Dock = DockStyle.Fill };
            this.tabControlMain.TabPages.AddRange(new TabPage[] { this.tabPageArticleDefinition, this.tabPagePlacement, this.tabPageElements, this.tabPageGeneral });
            this.tabControlMain.Enter += new EventHandler(this.tabControlMain_Enter);

            // Dlg_WU_IPA
            this.Controls.Add(this.tabControlMain);
            this.Name = "Dlg_WU_IPA";
            this.Size = new Size(1034, 701);
            this.ResumeLayout(false);
        }
    }
}
