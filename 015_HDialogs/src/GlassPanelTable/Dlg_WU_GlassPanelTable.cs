/*
 * A WinForms user control for editing a glass or panel table entry: its technical, commercial and
 * designer data across tabs, plus a tree of layers grouped into compounds. The constructor fixes a
 * number culture, builds and translates the controls, creates the compound context menu items, and
 * sets the three graphics viewers' view directions. createCompound_Click and removeCompound_Click
 * restructure the top level of tCompositions and then call SetCompositionsToModel. SelectComponent
 * selects a layer node from outside while _blockEvent is raised. The remaining methods switch
 * toolbar buttons, thickness rows and the weight box on or off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using EvnoroComponents;
using DevComponents.AdvTree;
using HDialogs.CommonControls;
using HDialogsDataModels;
using HGraphicsViewer;
using HPermissionManagement;
using Presentation.Winforms.Translation;
using ScenePlugins;

namespace HDialogs.GlassPanelTable
{
    public partial class Dlg_WU_GlassPanelTable : UserControl, HIPermission
    {
        #region Members
        private IHN_GlassPanelTableController _presenter;
        private IHN_GlassTableModel _dataModel;
        private IHN_GlassTableInitialData _initialData;
        /// <summary>
        /// Created in the constructor for the "GLASS_TAB" section and used for Translation, control
        /// colours and translation events on Controls.
        /// </summary>
        private H_Translate _translate;

        /// <summary>
        /// Raised from the start of the constructor until InitializeComponent has run, and raised
        /// again around the programmatic selection in SelectComponent. Every exit path there lowers
        /// it again, so an early return that skipped the reset would leave it set.
        /// </summary>
        private bool _blockEvent;
        private double _oldComprehensivePrice;
        private double _oldMinimumSurface;
        /// <summary>
        /// Default English texts. The constructor reads some of them only after
        /// Translation(_translate) has run, e.g. CreateCompoundText and RemoveCompoundText for the
        /// compound menu items, so those items get whatever value the fields hold at that point.
        /// </summary>
        private string ColorFromSurfaceFinishText = "Color from surface finish";
        private string DefaultColorBecauseSurfaceFinishIsVariableText = "Default color since surface finish is variable";
        private string ColorDefinedInTechnicalTabText = "Color defined in 'Technical data' tab";
        private string HeightWidthText = "H/W";
        private string SurchargesOnSurfaceNotCorrect = "The surcharges on the surface are not correct. They don't contain a maximum value.";
        private string SurchargesOnHeightWidthNotCorrect = "The surcharges on the height-width ratio are not correct. They don't contain a maximum value.";
        private string AppendColumnText = "Append Column";
        private string InsertColumnText = "Insert Column";
        private string DeleteColumnText = "Delete Column";
        private string EditColumnText = "Edit Column";
        private string AppendLineText = "Append Line";
        private string InsertLineText = "Insert Line";
        private string DeleteLineText = "Delete Line";
        private string RepeatLineText = "Repeat Line";
        private string EditLineText = "Edit Line";
        private string DialogInputText = "Input";
        private string CreateCompoundText = "Create compound";
        private string RemoveCompoundText = "Remove compound";
        /// <summary>
        /// Label given to the extra compound that createCompound_Click builds from the layers after
        /// the selection. The compound holding the selection itself is labelled with the new model
        /// object's Name instead.
        /// </summary>
        private string CompoundText = "Compound";
        private string AmountOfGlass = "Amount of glass:";
        private string AmountOfPanel = "Amount of panes:";
        private string AmountOfDoorPanel = "Amount of door panes:";
        private string AmountOfAluminiumSheet = "Amount of sheets:";
        private string ZoomAllContext = "Zoom All";
        private string ViewFromFront = "View from front";
        private string ViewFromBack = "View from back";
        private string ViewFromTop = "View from top";
        private string ViewFromBottom = "View from bottom";
        private string ViewFromLeft = "View from left";
        private string ViewFromRight = "View from right";
        private string MinimumSurfaceCanNotBeZero = "Minimal Surface Cannot be set to zero";
        private List<VelranexLabel> _firstAndLastLabelOnCompositionsList = new List<VelranexLabel>();
        private string InputNumberRangeError = "Please input an integer between 0 and 1000.";
        private string InputIsNotANumber = "Input a number please.";
        private string InputLineExists = "Line exists, please choose another";
        private string InputColumnExists = "Column exists, please choose another";
        private string InputHeightText = "Height:";
        private string InputWidthText = "Width:";

        private bool _isDisposed = false;
        private int _generalSplitterValue = 290;
        /// <summary>
        /// Created in the constructor from compoundTreePopupMenu and hidden at first. Both compound
        /// handlers hide them again after each change, because the selection they relate to is
        /// cleared.
        /// </summary>
        private ToolStripItem tsCreateCompound;
        private ToolStripItem tsRemoveCompound;
        /// <summary>
        /// Null after construction. createCompound_Click points it at the first remaining top-level
        /// node when the node it referred to has been emptied and removed.
        /// </summary>
        private DevComponents.AdvTree.Node mainCompoundNode;
        private SelectionIn3DPlugin _selectionIn3DPlugin;

        /// <summary>
        /// en-US with an empty group separator and "." as decimal separator, so a number such as
        /// 1234.5 formats as "1234.5" whatever the user's locale is.
        /// </summary>
        CultureInfo cultureInfo;
        /// <summary>
        /// Set to -1 in the runtime constructor path. The design-mode path returns before that and
        /// leaves both at 0.
        /// </summary>
        private int activeColumnIndex;
        private int activeRowIndex;
        private bool _generalSplitterDistanceWasSet;
        #endregion

        #region Controls
        /// <summary>
        /// The constructor calls InitializeComponent before it touches any of these, e.g.
        /// compoundTreePopupMenu, the combo boxes and the three HGraphicsViewerControl instances.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private GroupBox gbBasic;
        private TableLayoutPanel tableLayoutPanel7;
        private VelranexLabel lDescription;
        private VelranexButton bEditDescription;
        private TableLayoutPanel tableLayoutPanel2;
        private VelranexRadioButton rbPanel;
        private VelranexRadioButton rbGlass;
        private VelranexRadioButton rbDoorPanel;
        private VelranexRadioButton rbAluminiumSheet;
        private VelranexLabel lDataType;
        private Panel picturePanel;
        private TabPage tpCommercialData;
        private TableLayoutPanel tableLayoutPanel11;
        private TableLayoutPanel tableLayoutPanel10;
        private GroupBox gbSupplier;
        private DbPickerControl dbSupplierPicker;
        private GroupBox gbCalculationVariable;
        private TableLayoutPanel tplCalVar;
        private Dlg_WU_CostType ctWeight;
        private Dlg_WU_CostType ctPerimeter;
        private Dlg_WU_CostType ctSurface;
        private VelranexLabel lPerimeter;
        private VelranexLabel lSurface;
        private VelranexLabel lCost;
        private VelranexLabel lWeight;
        private Dlg_WU_CostType ctCost;
        private VelranexLabel lSurchIrregShapedGlass;
        private VelranexLabel lSurchOnSurface;
        private VelranexLabel lSurchHWRatio;
        private Dlg_WU_CostType ctSurchShapedGlass;
        private Dlg_WU_CostType ctSurchSurface;
        private Dlg_WU_CostType ctSurchHWRatio;
        private GroupBox gbPriceTable;
        private TableLayoutPanel tableLayoutPanel18;
        private TableLayoutPanel tableLayoutPanel19;
        private VelranexLabel priceSymbol6;
        private VelranexRadioButton rbPricePerSquare;
        private VelranexRadioButton rbPriceTable;
        private VelranexButton bUpdatePrices;
        private VelranexDecimalTextBox dtbPriceMeterSquare;
        private VelranexDataGridView dgvPriceTable;
        private TabPage tbDefinition;
        private SplitContainer spGeneral;
        private TableLayoutPanel tlpGeneralPanel;
        private GroupBox gbGeneral;
        private TableLayoutPanel tlGeneral;
        private VelranexLabel velranexLabel18;
        private VelranexLabel lGenWeight;
        private VelranexLabel lMaxHWRatio;
        private VelranexLabel lMaxWidthUnit;
        private VelranexLabel lMaxHeightUnit;
        private VelranexLabel lMinSurfaceUnit;
        private VelranexLabel lMaxSurface;
        private VelranexLabel lMaxHeight;
        private VelranexLabel lMaxWidth;
        private VelranexLabel lMinSurface;
        private VelranexLabel lMaxSurfaceUnit;
        private TableLayoutPanel tlpMaxHWRatio;
        private VelranexTextBox tbWRatio;
        private VelranexLabel lMaxHWRComma;
        private VelranexTextBox tbHRatio;
        private VelranexLabel lAmountOfPanes;
        private VelranexNumericTextBox ntbAmount;
        private VelranexDecimalTextBox dtbWeight;
        private VelranexDecimalTextBox dtbMinSurface;
        private VelranexDecimalTextBox dtbMaxHeight;
        private VelranexDecimalTextBox dtbMaxWidth;
        private VelranexDecimalTextBox dtbMaxSurface;
        private VelranexLabel lTotalThickness;
        private VelranexDecimalTextBox dtbTotalThickness;
        private VelranexLabel lTotalThicknessV;
        private TableLayoutPanel tlTotalThickness;
        private VelranexButton bCalculateThickness;
        private VelranexTextBox tbTotalThicknessInput;
        private GroupBox gbGeneralView;
        private HGraphicsViewerControl gvGeneralView;
        private TableLayoutPanel tableLayoutPanel12;
        private Label lOutside;
        private DevComponents.AdvTree.AdvTree tCompositions;
        private DevComponents.AdvTree.ColumnHeader chName;
        private DevComponents.AdvTree.ColumnHeader chThickness;
        private DevComponents.AdvTree.ColumnHeader chMaterial;
        private DevComponents.AdvTree.ColumnHeader chWeight;
        private DevComponents.AdvTree.ColumnHeader chColor;
        private NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private Label lInsade;
        private TabControl tbMain;
        private TabPage tpTechnicalData;
        private TableLayoutPanel tlpTechnicalData;
        private GroupBox gbSolarFactorUw;
        private Dlg_WU_SolarFactorUv dlgSolarFactorUw;
        private Panel pRightTechnicalData;
        private GroupBox gbColor;
        private VelranexRadioButton rbFromTableForGlass;
        private DbPickerControl dbColorIdFromTable;
        private VelranexRadioButton rbFromSystemForGlass;
        private TableLayoutPanel tableLayoutPanel29;
        private VelranexButton bColorChooserForGlass;
        private Label colorPreviewForGlass;
        private GroupBox gbSurfaceFinishOnly;
        private GroupBox gbPanel;
        private TableLayoutPanel tableLayoutPanel30;
        private ComboBox cbSpacerPanel;
        private VelranexLabel lGroove;
        private VelranexTextBox tbGroove;
        private GroupBox gbGlass;
        private TableLayoutPanel tableLayoutPanel27;
        private VelranexCheckBox cbLowEmission;
        private VelranexLabel lArmourType;
        private VelranexLabel lSpacer;
        private ComboBox cbArmored;
        private VelranexCheckBox cbBreathingGlass;
        private ComboBox cbSpacerGlass;
        private GroupBox gbStatics;
        private TableLayoutPanel tableLayoutPanel31;
        private VelranexDecimalTextBox dtbDeflectionAbsolute;
        private VelranexLabel lLValue;
        private VelranexLabel velranexLabel20;
        private VelranexDecimalTextBox dtbDeflectionRelative;
        private VelranexLabel velranexLabel12;
        private VelranexLabel lEdgeDeflection;
        private TabPage tbDesigner;
        private ToolStrip tsDesigner;
        private ToolStripButton tsbAddOutsideImage;
        private ToolStripButton tsbAddInsideImage;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbRotateRearImage;
        private ToolStripButton tsbMirrorRearImage;
        private ToolStripButton tsbRemoveSelectedImage;
        private SplitContainer sHorizontalSpliter;
        private HGraphicsViewerControl gvPanelsViewer;
        private HGraphicsViewerControl gvPanelsVerticalViewer;
        private TableLayoutPanel tableLayoutPanel15;
        private TableLayoutPanel tlCommercialDataCurrency;
        private VelranexLabel lStep;
        private VelranexLabel lStepUnit;
        private VelranexTextBox tbStep;
        private VelranexLabel lPricePerSquare;
        private VelranexLabel lCurrency;
        private ComboBox cbCurrency;
        private VelranexLabel lPrice;
        private VelranexRadioButton rbPriceTypeSurface;
        private VelranexRadioButton rbPriceTypePiece;
        private VelranexLabel priceSymbol7;
        private VelranexDecimalTextBox dtbPricePerSquare;
        private GroupBox gbAdditionalPrices;
        private TableLayoutPanel tableLayoutPanel14;
        private VelranexLabel priceSymbol5;
        private VelranexLabel priceSymbol4;
        private VelranexLabel priceSymbol3;
        private VelranexLabel priceSymbol2;
        private VelranexLabel lAdditionalPriceM;
        private VelranexLabel lAdditionalPriceKg;
        private VelranexLabel lAdditionalPriceM2;
        private VelranexLabel lAdditionalPricePiece;
        private VelranexDecimalTextBox dtbComprehensivePrice;
        private VelranexDecimalTextBox dtbAdditionalPricePerPiece;
        private VelranexDecimalTextBox dtbAdditionalPricePerSquare;
        private VelranexDecimalTextBox dtbAdditionalPricePerWeight;
        private VelranexDecimalTextBox dtbAdditionalPricePerM;
        private GroupBox gbIrregularShapedGlass;
        private DbPickerControl dbIrrShapePicker;
        private GroupBox gbSurcharges;
        private Dlg_WU_SurchargeLevel slSurfaceSurcharge;
        private Dlg_WU_SurchargeLevel slWHSurcharges;
        private TabControl tbSurcharges;
        private TabPage tpSurface;
        private TabPage tpHeightWidthRatio;
        private VelranexLabel lSpacerType;
        private DevComponents.AdvTree.ColumnHeader columnHeader1;
        private ContextMenuStrip cmColumnEdit;
        private ToolStripMenuItem tsAppendColumn;
        private ToolStripMenuItem tsInserColumn;
        private ToolStripMenuItem tlDeleteColumn;
        private ToolStripMenuItem tsEditColumn;
        private DevComponents.AdvTree.ColumnHeader columnHeader2;
        private DevComponents.AdvTree.ColumnHeader columnHeader3;
        private ContextMenuStrip cmAddColumnRow;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private DevComponents.AdvTree.ColumnHeader columnHeader4;
        private ErrorProvider errorProvider;
        private DevComponents.AdvTree.ColumnHeader columnHeader5;
        private ContextMenuStrip cmRowEdit;
        private ToolStripMenuItem tlAppendLine;
        private ToolStripMenuItem tsInsertLine;
        private ToolStripMenuItem tsNewLine;
        private ToolStripMenuItem tsDeleteLine;
        private ToolStripMenuItem tsRepeatLine;
        private ToolStripMenuItem tsEditLine;
        private ContextMenuStrip compoundTreePopupMenu;
        private OpenFileDialog openFileDialog;
        private DevComponents.AdvTree.ColumnHeader chExtended;
        private VelranexLabel lTotalThicknessVOutside;
        private VelranexTextBox tbTotalThicknessInputOutside;
        private VelranexTextBox tbTotalThicknessInputInside;
        private VelranexLabel lTotalThicknessVInside;
        private VelranexLabel lTotalThicknessVInsulation;
        private VelranexTextBox tbTotalThicknessInputInsulation;
        private VelranexTextBox tbTotalThicknessOutput;
        private VelranexTextBox tbTotalThicknessOutputOutside;
        private VelranexTextBox tbTotalThicknessOutputInsulation;
        private VelranexTextBox tbTotalThicknessOutputInside;
        private Dlg_WU_PalettePriceTable ptPalettePriceTable;
        private Dlg_WU_VariableOrSurfacePicker dbSurfaceFinish;
        private TableLayoutPanel tableLayoutPanel1;
        private VelranexTextBox tbDescription;
        private VelranexButton bEditor;
        private VelranexButton bInformation;
        private GroupBox gbSurfaceFinishAndColor;
        private TableLayoutPanel tableLayoutPanel3;
        private Dlg_WU_VariableOrSurfacePicker dbSurfaceFinishFromTable;
        private TableLayoutPanel tableLayoutPanel4;
        private VelranexButton bColorChooser;
        private Label colorPreview;
        private VelranexRadioButton rbFromTable;
        private VelranexRadioButton rbFromSystem;
        private ToolTip toolTip;
        private TableLayoutPanel tlCPrice;
        private VelranexDecimalTextBox dtbMinSurfaceToBeInvoiced;
        private VelranexLabel priceSymbol8;
        private VelranexLabel priceSymbol1;
        private VelranexButton bComalu;
        private RadioButton rbMinSurfaceToBeInvoiced;
        private RadioButton rbComprehensivePrice;
        private GroupBox gbSummary;
        private TableLayoutPanel tlpSummary;
        private Label lSummaryGlass;
        private Label lSummaryTypeOfGlass;
        private GroupBox GRBOX_SwapingDimension;
        private CheckBox CHK_Swaping;
        private RadioButton radioButtonDummy;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel5;
        private TableLayoutPanel tableLayoutPanel8;
        private TableLayoutPanel tlCommercialDataCurrency1;
        private TableLayoutPanel tableLayoutPanel16;
        private TableLayoutPanel tableLayoutPanel20;
        private TableLayoutPanel tableLayoutPanel21;
        private ComboBox cbNumberPaintedFaces;
        private VelranexLabel lNumberPaintedFaces;
        private TableLayoutPanel pLeftTechnicalData;
        private TableLayoutPanel tlOrderNumber;
        private VelranexLabel IOrderNumber;
        private VelranexTextBox tbOrderNumber;
        #endregion

        #region constructor
        public Dlg_WU_GlassPanelTable()
        {
            // The culture is built before anything else so it exists on both the design-mode and
            // the runtime path.
            cultureInfo = new CultureInfo("en-US");
            cultureInfo.NumberFormat.NumberGroupSeparator = "";
            cultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            _translate = new H_Translate("GLASS_TAB");
            // Kept raised while InitializeComponent builds the controls; on the runtime path it is
            // lowered again just after.
            _blockEvent = true;
            _isDisposed = false;
            // The design-mode path only builds and translates the controls and returns with
            // _blockEvent still raised. It skips the menus, the viewers, the window settings and
            // the selection plugin.
            if (this.DesignMode)
            {
                InitializeComponent();
                Translation(_translate);
                return;
            }

            activeColumnIndex = -1;
            activeRowIndex = -1;
            // Double buffering for the control itself is set before the children exist. The
            // TableLayoutPanel children get theirs through SetDoubleBuffered once
            // InitializeComponent has created them.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            // Set dialog so that it's painting with a buffer (class ControlStyles)
            SetDoubleBuffered(Controls);
            _blockEvent = false;
            // Translation
            Translation(_translate);
            _translate.InitControlColor(Controls);
            _translate.InitEventOnTranslationControls(Controls);
            // Items.Add returns the new ToolStripItem, which is kept so both handlers can hide it
            // and the click handler can be attached here.
            tsCreateCompound = compoundTreePopupMenu.Items.Add(CreateCompoundText);
            tsCreateCompound.Visible = false;
            tsRemoveCompound = compoundTreePopupMenu.Items.Add(RemoveCompoundText);
            tsRemoveCompound.Visible = false;
            tsCreateCompound.Click += createCompound_Click;
            tsRemoveCompound.Click += removeCompound_Click;
            mainCompoundNode = null;
            // Runs after translation, like the compound items, so any menu texts it uses come from
            // the translated fields.
            CreateContextMenu();
            // Each viewer gets a fixed starting direction: the general view from the front, the
            // panel viewer from the top and the vertical panel viewer from the bottom.
            gvGeneralView.ViewFromFront();
            gvPanelsViewer.ViewFromTop();
            gvPanelsVerticalViewer.ViewFromBottom();
            StoreWindowSettings = true;
            RestoreWindowSettings();
            // The same Cb_DropDown handler serves all five combo boxes.
            this.cbSpacerPanel.DropDown += Cb_DropDown;
            this.cbArmored.DropDown += Cb_DropDown;
            this.cbSpacerGlass.DropDown += Cb_DropDown;
            this.cbCurrency.DropDown += Cb_DropDown;
            this.cbNumberPaintedFaces.DropDown += Cb_DropDown;
            this._selectionIn3DPlugin = new SelectionIn3DPlugin();
            this.tbSurcharges.AutoSize = true;
            this.dgvPriceTable.AutoSize = true;
        }
        #endregion constructos

        /// <summary>
        /// Moves the selected layers into a new compound placed right after their parent, and moves
        /// every sibling after the last selected layer into a second compound right after that.
        /// Layers before the selection, and unselected gaps inside it, stay in the parent. Example:
        /// parent at top index 0 with A,B,C,D,E; selecting B and C gives compounds [A], [B,C],
        /// [D,E] at indices 0, 1, 2. Selecting A and C instead leaves B in the parent, with [A,C]
        /// and [D,E] after it.
        /// </summary>
        void createCompound_Click(object sender, EventArgs e)
        {
            NodeCollection selectedNodes = tCompositions.SelectedNodes;
            // With nothing selected the tree and the model are left untouched.
            if (selectedNodes.Count == 0)
            {
                return;
            }
            List<Node> ascendingOrderedNodes = new List<Node>();
            List<DevComponents.AdvTree.Node> behindNodes = new List<Node>();

            DevComponents.AdvTree.Node firstParentNode = selectedNodes[0].Parent;
            foreach (DevComponents.AdvTree.Node item in selectedNodes)
            {
                // A selection spread over more than one parent is refused as a whole, before any
                // node has been moved.
                if (item.Parent != firstParentNode)
                {
                    return;
                }
                ascendingOrderedNodes.Add(item);
            }
            // Ordering by Index keeps the layers' tree order in the new compound no matter in
            // which order they were selected.
            ascendingOrderedNodes = ascendingOrderedNodes.OrderBy(n => n.Index).ToList();
            DevComponents.AdvTree.Node lastSelectedNode = ascendingOrderedNodes.LastOrDefault();
            int actualIndex = lastSelectedNode.Index;
            // The trailing siblings are collected while the original indices are still valid,
            // before any node is removed. Gathering them into lists also keeps the removals below
            // out of this enumeration.
            foreach (DevComponents.AdvTree.Node node in firstParentNode.Nodes)
            {
                if (node.Index > actualIndex)
                {
                    behindNodes.Add(node);
                }
            }
            // Read before any insert, so it is the parent's position among the top-level nodes;
            // each insert below increments it first.
            int newIndex = firstParentNode.Index;
            Node newGroupNode = new Node();
            HN_GlassTableModel_Compound newCompound = new HN_GlassTableModel_Compound();
            newGroupNode.Cells[0].Text = newCompound.Name;
            newGroupNode.Tag = newCompound;
            // remove selected nodes and append them to a new group section
            this.tCompositions.BeginUpdate();
            foreach (DevComponents.AdvTree.Node node in ascendingOrderedNodes)
            {
                // Each node is removed from its parent before being added to the new compound, so
                // it has exactly one parent afterwards.
                firstParentNode.Nodes.Remove(node);
                newGroupNode.Nodes.Add(node);
            }
            // The pre-increment places the new compound directly after the parent, and leaves
            // newIndex pointing at it so the trailing compound lands right behind.
            this.tCompositions.Nodes.Insert(newIndex = newIndex + 1, newGroupNode);
            newGroupNode.Expand();
            if (behindNodes.Count > 0)
            {
                Node additionalGroupNode = new Node();
                additionalGroupNode.Cells[0].Text = CompoundText;
                additionalGroupNode.Tag = new HN_GlassTableModel_Compound();
                foreach (DevComponents.AdvTree.Node node in behindNodes)
                {
                    firstParentNode.Nodes.Remove(node);
                    additionalGroupNode.Nodes.Add(node);
                }
                this.tCompositions.Nodes.Insert(newIndex = newIndex + 1, additionalGroupNode);
                additionalGroupNode.Expand();
            }
            // The parent is empty only when the selection started at its first layer and no
            // sibling followed it. An empty compound is not kept.
            if (firstParentNode.Nodes.Count == 0)
            {
                if (firstParentNode != this.mainCompoundNode)
                {
                    this.tCompositions.Nodes.Remove(firstParentNode);
                }
                else
                {
                    this.tCompositions.Nodes.Remove(firstParentNode);
                    // The first remaining top-level node takes over as main compound. This runs
                    // after the removal, so it never points at the removed node.
                    this.mainCompoundNode = this.tCompositions.Nodes[0];
                }
            }
            // The tree is unlocked before SetCompositionsToModel is called, so that call sees the
            // finished structure.
            this.tCompositions.EndUpdate();
            this.tCompositions.SelectedNodes.Clear();
            this.SetCompositionsToModel();
            tsCreateCompound.Visible = false;
            tsRemoveCompound.Visible = false;
        }

        /// <summary>
        /// Merges one selected compound into the top-level node before it. Its layers are appended
        /// after that node's own layers in their existing order, and the emptied compound is
        /// removed. Example: compounds [A], [B,C] with [B,C] selected give the single compound
        /// [A,B,C].
        /// </summary>
        void removeCompound_Click(object sender, EventArgs e)
        {
            NodeCollection selectedNodes = tCompositions.SelectedNodes;
            // Works only with exactly one selected node; multiple or no selection is ignored.
            if (selectedNodes.Count != 1)
            {
                return;
            }
            DevComponents.AdvTree.Node compoundNodeToRemove = selectedNodes[0];
            // A node without children, such as a single layer, is not treated as a compound here.
            if (compoundNodeToRemove.Nodes.Count == 0)
            {
                return;
            }
            int previousIndex = compoundNodeToRemove.Index;
            // The first top-level compound has no compound before it to take its layers.
            if (previousIndex <= 0)
            {
                return;
            }
            // The decrement moves the index to the preceding sibling. The node is looked up in
            // tCompositions.Nodes, which holds the top-level compounds.
            DevComponents.AdvTree.Node previousNode = tCompositions.Nodes[previousIndex -= 1];
            this.tCompositions.BeginUpdate();
            // The children are copied into lNode first, so the moves run over a fixed snapshot
            // rather than over the collection they change.
            List<DevComponents.AdvTree.Node> lNode = new List<Node>();
            foreach (DevComponents.AdvTree.Node node in compoundNodeToRemove.Nodes)
            {
                lNode.Add(node);
            }
            foreach (DevComponents.AdvTree.Node node in lNode)
            {
                previousNode.Nodes.Add(node);
            }
            this.tCompositions.Nodes.Remove(compoundNodeToRemove);
            this.tCompositions.EndUpdate();
            this.tCompositions.SelectedNodes.Clear();
            this.SetCompositionsToModel();
            tsCreateCompound.Visible = false;
            tsRemoveCompound.Visible = false;
        }

        /// <summary>
        /// Selects the tree node whose Tag is the given component object, compared by reference
        /// because Tag is typed as object. Only children of top-level nodes are searched. Null
        /// clears the selection. A component that is not found leaves the current selection as it
        /// was.
        /// </summary>
        public void SelectComponent(IHN_GlassTableModel_Component component)
        {
            // Raised so that event code checking _blockEvent can tell this selection came from
            // code, not from the user.
            _blockEvent = true;
            if (component == null)
            {
                tCompositions.SelectedNode = null;
                _blockEvent = false;
                return;
            }
            foreach (DevComponents.AdvTree.Node node in tCompositions.Nodes)
            {
                if (node.HasChildNodes)
                {
                    foreach (DevComponents.AdvTree.Node childNode in node.Nodes)
                    {
                        if (childNode.Tag == component)
                        {
                            tCompositions.SelectedNode = childNode;
                            _blockEvent = false;
                            return;
                        }
                    }
                }
            }
            _blockEvent = false;
        }

        /// <summary>
        /// Walks the whole control tree recursively and turns on double buffering only for
        /// TableLayoutPanel instances. DoubleBuffered is a protected property of Control, so it can
        /// only be set through reflection with NonPublic | Instance binding flags.
        /// </summary>
        private void SetDoubleBuffered(Control.ControlCollection ctrlCollection)
        {
            foreach (Control ctrl in ctrlCollection)
            {
                if (ctrl is TableLayoutPanel)
                {
                    TableLayoutPanel tlp = (TableLayoutPanel)ctrl;
                    typeof(TableLayoutPanel).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tlp, true, null);
                }
                // The recursion reaches panels nested at any depth, including panels inside tab
                // pages, group boxes and split containers.
                if (ctrl.HasChildren)
                {
                    SetDoubleBuffered(ctrl.Controls);
                }
            }
        }

        /// <summary>
        /// Only the mirror, rotate and remove buttons change; the two add-image buttons stay as
        /// they are.
        /// </summary>
        public void EnableImageModificationIcons(bool enable)
        {
            this.tsbMirrorRearImage.Enabled = enable;
            this.tsbRotateRearImage.Enabled = enable;
            this.tsbRemoveSelectedImage.Enabled = enable;
        }

        /// <summary>
        /// Rows 8 to 11 of tlGeneral hold, in that order, the outside, insulation, inside and total
        /// thickness rows, which is not the order of the parameters. A height of 26 shows a row and
        /// 0 collapses it, so hidden controls leave no gap. These heights only take effect for rows
        /// whose SizeType is Absolute, and RowStyles needs at least 12 entries.
        /// </summary>
        public void SetTotalThicknessVisibility(bool showTotalInside, bool showTotalInsulation, bool showTotalOutside, bool showTotalThickness)
        {
            this.tlGeneral.RowStyles[8].Height = showTotalOutside ? 26 : 0;
            this.lTotalThicknessVOutside.Visible = showTotalOutside;
            this.tbTotalThicknessInputOutside.Visible = showTotalOutside;
            this.tbTotalThicknessOutputOutside.Visible = showTotalOutside;

            this.tlGeneral.RowStyles[9].Height = showTotalInsulation ? 26 : 0;
            this.lTotalThicknessVInsulation.Visible = showTotalInsulation;
            this.tbTotalThicknessInputInsulation.Visible = showTotalInsulation;
            this.tbTotalThicknessOutputInsulation.Visible = showTotalInsulation;

            this.tlGeneral.RowStyles[10].Height = showTotalInside ? 26 : 0;
            this.lTotalThicknessVInside.Visible = showTotalInside;
            this.tbTotalThicknessInputInside.Visible = showTotalInside;
            this.tbTotalThicknessOutputInside.Visible = showTotalInside;

            // The total row also hides its inner table and the calculate button, not only the
            // label and the two text boxes.
            this.tlGeneral.RowStyles[11].Height = showTotalThickness ? 26 : 0;
            this.lTotalThicknessV.Visible = showTotalThickness;
            this.tlTotalThickness.Visible = showTotalThickness;
            this.tbTotalThicknessInput.Visible = showTotalThickness;
            this.bCalculateThickness.Visible = showTotalThickness;
            this.tbTotalThicknessOutput.Visible = showTotalThickness;
        }

        /// <summary>
        /// Enables or disables dtbWeight only; the other fields on the General tab are not touched.
        /// </summary>
        public void SetWeightControlEnable(bool enable)
        {
            this.dtbWeight.Enabled = enable;
        }
    }
}
