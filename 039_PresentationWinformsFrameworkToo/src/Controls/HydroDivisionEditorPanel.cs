/*
 * Provides a docked WinForms panel for editing divisions through a HydroExtendedDivisionManager.
 * Its tool buttons switch the manager between selection, single-segment, multi-segment and radial
 * tools. It also registers itself as the manager's multisegment data provider, which reports
 * count, distance, placement type and dimension targets read from its own inputs. Assigning
 * Manager wires four manager events back into the panel: command-stack changes drive undo/redo,
 * the start of a complex definition reapplies visibility, ResetTools returns to selection, and
 * polygon changes show or hide the radial tool.
 */
using Welnevan.Commands;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Tools.ExtendedGridManagerTools;
using Welnevan.Math.Geometry;
using Welnevan.UIControls;
using Presentation.Winforms.Framework.Tools.GridManager;
using Presentation.Winforms.Translation;
using System;
using System.Windows.Forms;
using Orientation = Welnevan.Math.Geometry.Orientation;

namespace Presentation.Winforms.Framework.Tools.Controls
{
  public class HydroDivisionEditorPanel : UserControl,
                                          XMultiSegmentToolBase.IMultisegmentDataProvider
  {
    /// <summary>
    /// Handlers dereference this without a null check, so Manager must be assigned before the user
    /// can reach the buttons.
    /// </summary>
    HydroExtendedDivisionManager _manager;
    private double _defaultDistanceVal;
    /// <summary>
    /// Survives SetMultiselectionMode(null), so the provider keeps reporting the last
    /// count/distance choice while the multi controls are hidden.
    /// </summary>
    private XMultiSegmentToolBase.MultisegmentPlacementType _lastMultisegmentPlacementType;

    /// <summary>
    /// Owns toolTip1, which is released through Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Panel donePanel;
    private LimitedTextBox tbDistance;
    private GroupBox gpVisibleElements;
    /// <summary>
    /// chkInfills and chkProfiles are radio buttons in one group box, so only one of the two
    /// element kinds is shown at a time.
    /// </summary>
    private RadioButton chkInfills;
    private RadioButton chkProfiles;
    private GroupBox gpTools;
    private RadioButton rbSelection;
    private Button btnDelete;
    private RadioButton rbHorNc;
    private RadioButton rbHorSegment;
    private RadioButton rbVerNc;
    private RadioButton rbVerSegment;
    private RadioButton rbVerMulti;
    private RadioButton rbHorMulti;
    private Panel gpMulti;
    private RadioButton rbMulCount;
    private RadioButton rbMulDist;
    private NumericUpDown tbNumOfPanels;
    private Label lblNumOfPanels;
    private Label lblDistance;
    private Button btnUndo;
    private Button btnRedo;
    private RadioButton rbRadial;
    private ToolTip toolTip1;

    public HydroExtendedDivisionManager Manager
    {
      get { return _manager; }
      set 
      {
        // Detach from the old manager before replacing it, so it stops raising events into this
        // panel and drops it as data provider.
        if(_manager != null)
        {
          UnregisterEvents();
        }
        _manager = value;
        if(_manager != null)
        {
          RegisterEvents();
        }
      }
    }

    private void RegisterEvents()
    {
      _manager.DivisionsCommandStackChanged += HandleDivisionsCommandStackChanged;
      _manager.StateChanged += HandleDivisionsManagerStateChanged;
      _manager.ResetTools += ResetTools;
      _manager.ActiveGridPolygonsChanged += HandleActiveGridPolygonsChanged;
      // Lets the manager's multi-segment tools pull count, distance and placement type from this
      // panel on demand.
      _manager.MultisegmentDataProvider = this;
    }

    private void UnregisterEvents()
    {
      _manager.DivisionsCommandStackChanged -= HandleDivisionsCommandStackChanged;
      _manager.StateChanged -= HandleDivisionsManagerStateChanged;
      _manager.ResetTools -= ResetTools;
      _manager.ActiveGridPolygonsChanged -= HandleActiveGridPolygonsChanged;
      _manager.MultisegmentDataProvider = null;
    }

    /// <summary>
    /// Reset tools to default `Selection`
    /// </summary>
    private void ResetTools()
    {
      rbSelection.Checked = true;
    }

    private void HandleActiveGridPolygonsChanged(CPEditingGridPolygonGroup gpGroup)
    {
      rbRadial.Visible = Welnevan.GridManager.Descriptors.RadialMultisegmentDescriptor.IsRadialCapableGridPolygonGroup(gpGroup);
    }

    private void HandleDivisionsManagerStateChanged(HydroExtendedDivisionManager mgr, HydroExtendedDivisionManager.StateTransitionType transitionType)
    {
      // Only the start of a complex definition is handled. Undo/redo stay disabled until the next
      // command-stack change re-enables them from CanUndo/CanRedo.
      if(transitionType == HydroExtendedDivisionManager.StateTransitionType.BeginComplexDefinition)
      {
        btnUndo.Enabled = false;
        btnRedo.Enabled = false;

        // Pushes the current radio choices to the manager so a new definition starts with matching
        // visibility.
        SetVisibilitiesFromCheckboxes();
      }
    }

    private void HandleDivisionsCommandStackChanged(CommandStack commandStack, CommandStack.StateChangeTrigger trigger, Command[] commands)
    {
      btnUndo.Enabled = commandStack.CanUndo;
      btnRedo.Enabled = commandStack.CanRedo;
    }

    public HydroDivisionEditorPanel()
    {
      InitializeComponent();
      Dock = DockStyle.Fill;

      if(!this.DesignMode)
      {
        // Moves the distance label and box onto the count row. SetMultiselectionMode shows only
        // one pair at a time, so both share a slot, e.g. tbDistance moves from Y 222 to Y 196.
        lblDistance.Location = new System.Drawing.Point(lblDistance.Location.X, lblNumOfPanels.Location.Y);
        tbDistance.Location = new System.Drawing.Point(tbDistance.Location.X, tbNumOfPanels.Location.Y);
        _defaultDistanceVal = tbDistance.DoubleValue;
        SetMultiselectionMode(null);
      }

      H_Translate c = new H_Translate("FRMW3D");
      Translate(c);        
    }

    /// <summary>
    /// Group captions and labels go through TranslateComponent and tooltips through
    /// TranslateMessage, all inside one Begin/End bracket.
    /// </summary>
    public void Translate(H_Translate aTranslation)
    {
      aTranslation.Begin();
      gpTools.Text = aTranslation.TranslateComponent(gpTools, 370);
      gpVisibleElements.Text = aTranslation.TranslateComponent(gpVisibleElements, 371);

      lblNumOfPanels.Text = aTranslation.TranslateComponent(lblNumOfPanels, 395);
      lblDistance.Text = aTranslation.TranslateComponent(lblDistance, 396);

      chkInfills.Text = aTranslation.TranslateComponent(chkInfills, 6);
      chkProfiles.Text = aTranslation.TranslateComponent(chkProfiles, 372);

      toolTip1.SetToolTip(rbSelection, aTranslation.TranslateMessage("FRMW3D", 223, "__Selection mode"));

      toolTip1.SetToolTip(rbHorNc, aTranslation.TranslateMessage("FRMW3D", 399, "__Transom"));
      toolTip1.SetToolTip(rbHorSegment, aTranslation.TranslateMessage("FRMW3D", 400, "__Transom partial"));
      toolTip1.SetToolTip(rbVerNc, aTranslation.TranslateMessage("FRMW3D", 401, "__Mullion"));
      toolTip1.SetToolTip(rbVerSegment, aTranslation.TranslateMessage("FRMW3D", 402, "__Mullion partial"));
      toolTip1.SetToolTip(rbVerMulti, aTranslation.TranslateMessage("FRMW3D", 403, "__Multiple mullions"));
      toolTip1.SetToolTip(rbHorMulti, aTranslation.TranslateMessage("FRMW3D", 404, "__Multiple transoms"));

      toolTip1.SetToolTip(rbMulCount, aTranslation.TranslateMessage("FRMW3D", 405, "__By number"));
      toolTip1.SetToolTip(rbMulDist, aTranslation.TranslateMessage("FRMW3D", 406, "__By distance"));

      toolTip1.SetToolTip(rbRadial, aTranslation.TranslateMessage("FRMW3D", 407, "__Radial"));

      toolTip1.SetToolTip(btnDelete, aTranslation.TranslateMessage("FRMW3D", 44, "__Delete"));
      toolTip1.SetToolTip(btnUndo, aTranslation.TranslateMessage("FRMW3D", 397, "__Undo"));
      toolTip1.SetToolTip(btnRedo, aTranslation.TranslateMessage("FRMW3D", 398, "__Redo"));

      aTranslation.End();
    }

    private void VisibilityCheckboxCheckedChanged(object sender, EventArgs e)
    {
      SetVisibilitiesFromCheckboxes();
    }

    private void SetVisibilitiesFromCheckboxes()
    {      
      // The first flag is always true. The event follows because DimensionTargets is built from
      // the same two radio buttons.
      _manager.SetDivisionElementsVisibility(true, chkProfiles.Checked, chkInfills.Checked);
      MultisegmentDataChanged?.Invoke();
    }

    private void ToolButtonSelectionChanged(object sender, EventArgs e)
    {
      RadioButton rbSender = sender as RadioButton;
      // CheckedChanged fires for the button being unchecked too; skipping it handles each tool
      // switch once, for the newly checked button.
      if(rbSender == null || !rbSender.Checked) return;

      if(rbSender == rbSelection) _manager.SetSelectionTool();
      else if(rbSender == rbHorNc) _manager.SetSegmentPlacementTool(Orientation.Horizontal, false);
      else if(rbSender == rbVerNc) _manager.SetSegmentPlacementTool(Orientation.Vertical, false);
      else if(rbSender == rbHorSegment) _manager.SetSegmentPlacementTool(Orientation.Horizontal, true);
      else if(rbSender == rbVerSegment) _manager.SetSegmentPlacementTool(Orientation.Vertical, true);

      else if(rbSender == rbVerMulti) _manager.SetMultiSegmentTool(Orientation.Vertical, false);
      else if(rbSender == rbHorMulti) _manager.SetMultiSegmentTool(Orientation.Horizontal, false);

      else if(rbSender == rbRadial) _manager.SetRadialMultiSegmentTool();

      // Radial placement only works by count, so the distance button is hidden; it can stay
      // checked while hidden.
      rbMulDist.Visible = (rbSender != rbRadial);

      if(rbSender == rbRadial)
      {
        // Forcing Count also overwrites _lastMultisegmentPlacementType, which a later multi tool
        // falls back to unless distance is still checked.
        SetMultiselectionMode(XMultiSegmentToolBase.MultisegmentPlacementType.Count);
      }
      else if(rbSender == rbVerMulti || rbSender == rbHorMulti)
      {
        // Both multi tools reuse the placement type chosen on the mode buttons, whichever of the
        // two was active then; the radial tool's forced count does not replace a checked distance.
        SetMultiselectionMode(rbMulDist.Checked ? XMultiSegmentToolBase.MultisegmentPlacementType.Distance : _lastMultisegmentPlacementType);
      }
      else
      {
        // Selection and single-segment tools take no count or distance, so all multi inputs are
        // hidden.
        SetMultiselectionMode(null);
      }
    }

    private void btnDone_Click(object sender, EventArgs e)
    {
      _manager.EndComplexDivisionDefinition(done: true);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      _manager.EndComplexDivisionDefinition(done: false);
    }

    private void btnUndo_Click(object sender, EventArgs e)
    {
      _manager.Undo();
    }

    private void btnRedo_Click(object sender, EventArgs e)
    {
      _manager.Redo();
    }


    private void MultiSegmentModeCheckChanged(object sender, EventArgs e)
    {
      RadioButton rbSender = sender as RadioButton;
      if(rbSender == null || !rbSender.Checked) return;

      if(rbSender == rbMulCount) SetMultiselectionMode(XMultiSegmentToolBase.MultisegmentPlacementType.Count);
      else SetMultiselectionMode(XMultiSegmentToolBase.MultisegmentPlacementType.Distance);
    }

    private void SetMultiselectionMode(XMultiSegmentToolBase.MultisegmentPlacementType? placementType)
    {
      // Null hides every multi control but keeps the stored placement type.
      if(placementType == null)
      {
        lblDistance.Visible = false;
        lblNumOfPanels.Visible = false;
        tbDistance.Visible = false;
        tbNumOfPanels.Visible = false;
        gpMulti.Visible = false;
        return;
      }

      gpMulti.Visible = true;
      _lastMultisegmentPlacementType = placementType.Value;
      // Exactly one input pair is shown: count shows the number box, and distance shows the
      // distance box.
      bool IsCountSelected = placementType.Value == XMultiSegmentToolBase.MultisegmentPlacementType.Count;

      lblNumOfPanels.Visible = IsCountSelected;
      tbNumOfPanels.Visible = IsCountSelected;
      lblDistance.Visible = !IsCountSelected;
      tbDistance.Visible = !IsCountSelected;
    }

    #region IMULTISEGMENTDATAPROVIDER

    XDimensionTargets XMultiSegmentToolBase.IMultisegmentDataProvider.DimensionTargets
    {
      get
      {
        // Inner dimensions are always targeted; e.g. with Profiles checked the result is
        // InnerDimensions | Profiles.
        XDimensionTargets lTargets = XDimensionTargets.InnerDimensions;
        if(chkProfiles.Checked) lTargets |= XDimensionTargets.Profiles;
        if(chkInfills.Checked) lTargets |= XDimensionTargets.Infills;
        return lTargets;
      }
    }

    int XMultiSegmentToolBase.IMultisegmentDataProvider.MultisegmentCount
    {
      // Reports one more than the box shows: the default of 5 copies gives 6, and the minimum of 1
      // gives 2.
      get{ return (int)tbNumOfPanels.Value + 1; }
    }

    public event Action MultisegmentDataChanged;

    double XMultiSegmentToolBase.IMultisegmentDataProvider.MultisegmentDistance
    {
      get{ return tbDistance.DoubleValue; }
    }

    XMultiSegmentToolBase.MultisegmentPlacementType XMultiSegmentToolBase.IMultisegmentDataProvider.MultisegmentPlacementType
    {
      get { return _lastMultisegmentPlacementType; }
    }

    private void HandleMultisegmentDataChange(object sender, EventArgs e)
    {
      // Only the mode buttons change the placement type; a value change in either input box leaves
      // the mode alone and just notifies listeners.
      if(sender == rbMulCount) SetMultiselectionMode(XMultiSegmentToolBase.MultisegmentPlacementType.Count);
      else if(sender == rbMulDist) SetMultiselectionMode(XMultiSegmentToolBase.MultisegmentPlacementType.Distance);

      MultisegmentDataChanged?.Invoke();
    }

    /// <summary>
    /// Read live from the manager rather than from any control on this panel.
    /// </summary>
    public XSegmentPlacementToolBase.ClipMode ClipMode
    {
      get { return Manager.CurrentMultisegmentClipMode; }
    } 

    #endregion

    private void btnDelete_Click(object sender, EventArgs e)
    {
      _manager.DeleteSelectedSegments();
    }

    private void HydroDivisionEditorPanel_Load(object sender, EventArgs e)
    {

    }

    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Initial Checked and Value settings come before their handlers are attached, so construction
    /// raises no tool or data events and needs no manager.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.tbDistance = new LimitedTextBox();
      this.donePanel = new Panel();
      this.gpVisibleElements = new GroupBox();
      this.chkInfills = new RadioButton();
      this.chkProfiles = new RadioButton();
      this.gpTools = new GroupBox();
      this.lblDistance = new Label();
      this.lblNumOfPanels = new Label();
      this.tbNumOfPanels = new NumericUpDown();
      this.rbRadial = new RadioButton();
      this.gpMulti = new Panel();
      this.rbMulDist = new RadioButton();
      this.rbMulCount = new RadioButton();
      this.rbHorMulti = new RadioButton();
      this.rbVerMulti = new RadioButton();
      this.rbVerSegment = new RadioButton();
      this.rbVerNc = new RadioButton();
      this.rbHorSegment = new RadioButton();
      this.rbHorNc = new RadioButton();
      this.btnDelete = new Button();
      this.rbSelection = new RadioButton();
      this.btnRedo = new Button();
      this.btnUndo = new Button();
      this.toolTip1 = new ToolTip(this.components);
      this.gpVisibleElements.SuspendLayout();
      this.gpTools.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tbNumOfPanels)).BeginInit();
      this.gpMulti.SuspendLayout();
      this.SuspendLayout();
      // 
      // tbDistance
      // 
      this.tbDistance.DefaultValue = 1000D;
      this.tbDistance.DoubleValue = 1000D;
      this.tbDistance.IntValue = 1000;
      this.tbDistance.Location = new System.Drawing.Point(142, 222);
      this.tbDistance.MaxValue = double.MaxValue;
      this.tbDistance.MinValue = double.MinValue;
      this.tbDistance.Name = "tbDistance";
      this.tbDistance.OnlyInteger = false;
      this.tbDistance.Size = new System.Drawing.Size(47, 20);
      this.tbDistance.TabIndex = 75;
      this.tbDistance.Text = "1000";
      this.tbDistance.Timeout = 1000;
      this.tbDistance.ValueChanged += new EventHandler(this.HandleMultisegmentDataChange);
      // 
      // donePanel
      // 
      this.donePanel.Dock = DockStyle.Bottom;
      this.donePanel.Location = new System.Drawing.Point(0, 539);
      this.donePanel.Name = "donePanel";
      this.donePanel.Size = new System.Drawing.Size(241, 71);
      this.donePanel.TabIndex = 73;
      // 
      // gpVisibleElements
      // 
      this.gpVisibleElements.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.gpVisibleElements.Controls.Add(this.chkInfills);
      this.gpVisibleElements.Controls.Add(this.chkProfiles);
      this.gpVisibleElements.Location = new System.Drawing.Point(3, 261);
      this.gpVisibleElements.Name = "gpVisibleElements";
      this.gpVisibleElements.Size = new System.Drawing.Size(237, 75);
      this.gpVisibleElements.TabIndex = 76;
      this.gpVisibleElements.TabStop = false;
      this.gpVisibleElements.Text = "__Visible elements";
      // 
      // chkInfills
      // 
      this.chkInfills.AutoSize = true;
      this.chkInfills.Location = new System.Drawing.Point(6, 42);
      this.chkInfills.Name = "chkInfills";
      this.chkInfills.Size = new System.Drawing.Size(60, 17);
      this.chkInfills.TabIndex = 1;
      this.chkInfills.Text = "__Infills";
      this.chkInfills.UseVisualStyleBackColor = true;
      this.chkInfills.CheckedChanged += new EventHandler(this.VisibilityCheckboxCheckedChanged);
      // 
      // chkProfiles
      // 
      this.chkProfiles.AutoSize = true;
      this.chkProfiles.Checked = true;
      this.chkProfiles.Location = new System.Drawing.Point(6, 19);
      this.chkProfiles.Name = "chkProfiles";
      this.chkProfiles.Size = new System.Drawing.Size(71, 17);
      this.chkProfiles.TabIndex = 0;
      this.chkProfiles.TabStop = true;
      this.chkProfiles.Text = "__Profiles";
      this.chkProfiles.UseVisualStyleBackColor = true;
      this.chkProfiles.CheckedChanged += new EventHandler(this.VisibilityCheckboxCheckedChanged);
      // 
      // gpTools
      // 
      this.gpTools.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.gpTools.Controls.Add(this.lblDistance);
      this.gpTools.Controls.Add(this.tbDistance);
      this.gpTools.Controls.Add(this.lblNumOfPanels);
      this.gpTools.Controls.Add(this.tbNumOfPanels);
      this.gpTools.Controls.Add(this.rbRadial);
      this.gpTools.Controls.Add(this.gpMulti);
      this.gpTools.Controls.Add(this.rbHorMulti);
      this.gpTools.Controls.Add(this.rbVerMulti);
      this.gpTools.Controls.Add(this.rbVerSegment);
      this.gpTools.Controls.Add(this.rbVerNc);
      this.gpTools.Controls.Add(this.rbHorSegment);
      this.gpTools.Controls.Add(this.rbHorNc);
      this.gpTools.Controls.Add(this.btnDelete);
      this.gpTools.Controls.Add(this.rbSelection);
      this.gpTools.Location = new System.Drawing.Point(3, 3);
      this.gpTools.Name = "gpTools";
      this.gpTools.Size = new System.Drawing.Size(237, 252);
      this.gpTools.TabIndex = 77;
      this.gpTools.TabStop = false;
      this.gpTools.Text = "__Tools";
      // 
      // lblDistance
      // 
      this.lblDistance.AutoSize = true;
      this.lblDistance.Location = new System.Drawing.Point(14, 225);
      this.lblDistance.Name = "lblDistance";
      this.lblDistance.Size = new System.Drawing.Size(64, 13);
      this.lblDistance.TabIndex = 76;
      this.lblDistance.Text = "__Distance:";
      // 
      // lblNumOfPanels
      // 
      this.lblNumOfPanels.AutoSize = true;
      this.lblNumOfPanels.Location = new System.Drawing.Point(14, 198);
      this.lblNumOfPanels.Name = "lblNumOfPanels";
      this.lblNumOfPanels.Size = new System.Drawing.Size(105, 13);
      this.lblNumOfPanels.TabIndex = 10;
      this.lblNumOfPanels.Text = "__Number of copies:";
      // 
      // tbNumOfPanels
      // 
      this.tbNumOfPanels.Location = new System.Drawing.Point(142, 196);
      this.tbNumOfPanels.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.tbNumOfPanels.Name = "tbNumOfPanels";
      this.tbNumOfPanels.Size = new System.Drawing.Size(47, 20);
      this.tbNumOfPanels.TabIndex = 9;
      this.tbNumOfPanels.Value = new decimal(new int[] { 5, 0, 0, 0 });
      this.tbNumOfPanels.ValueChanged += new EventHandler(this.HandleMultisegmentDataChange);
      // 
      // rbRadial
      // 
      this.rbRadial.Appearance = Appearance.Button;
      this.rbRadial.AutoSize = true;
      this.rbRadial.Image = Properties.Resources.AddRadiantRafters_32;
      this.rbRadial.Location = new System.Drawing.Point(99, 107);
      this.rbRadial.Name = "rbRadial";
      this.rbRadial.Size = new System.Drawing.Size(38, 38);
      this.rbRadial.TabIndex = 77;
      this.rbRadial.TabStop = true;
      this.rbRadial.UseVisualStyleBackColor = true;
      this.rbRadial.CheckedChanged += new EventHandler(this.ToolButtonSelectionChanged);
      // 
      // gpMulti
      // 
      this.gpMulti.Controls.Add(this.rbMulDist);
      this.gpMulti.Controls.Add(this.rbMulCount);
      this.gpMulti.Location = new System.Drawing.Point(101, 150);
      this.gpMulti.Name = "gpMulti";
      this.gpMulti.Size = new System.Drawing.Size(88, 40);
      this.gpMulti.TabIndex = 8;
      // 
      // rbMulDist
      // 
      this.rbMulDist.Appearance = Appearance.Button;
      this.rbMulDist.AutoSize = true;
      this.rbMulDist.Image = Properties.Resources.Rafter_N_32;
      this.rbMulDist.Location = new System.Drawing.Point(45, 1);
      this.rbMulDist.Name = "rbMulDist";
      this.rbMulDist.Size = new System.Drawing.Size(38, 38);
      this.rbMulDist.TabIndex = 8;
      this.rbMulDist.TabStop = true;
      this.rbMulDist.UseVisualStyleBackColor = true;
      this.rbMulDist.CheckedChanged += new EventHandler(this.HandleMultisegmentDataChange);
      // 
      // rbMulCount
      // 
      this.rbMulCount.Appearance = Appearance.Button;
      this.rbMulCount.AutoSize = true;
      this.rbMulCount.Image = Properties.Resources.NRafter_32;
      this.rbMulCount.Location = new System.Drawing.Point(1, 1);
      this.rbMulCount.Name = "rbMulCount";
      this.rbMulCount.Size = new System.Drawing.Size(38, 38);
      this.rbMulCount.TabIndex = 7;
      this.rbMulCount.TabStop = true;
      this.rbMulCount.UseVisualStyleBackColor = true;
      this.rbMulCount.CheckedChanged += new EventHandler(this.HandleMultisegmentDataChange);
      // 
      // rbHorMulti
      // 
      this.rbHorMulti.Appearance = Appearance.Button;
      this.rbHorMulti.AutoSize = true;
      this.rbHorMulti.Image = Properties.Resources.AddHRafter_32;
      this.rbHorMulti.Location = new System.Drawing.Point(58, 151);
      this.rbHorMulti.Name = "rbHorMulti";
      this.rbHorMulti.Size = new System.Drawing.Size(38, 38);
      this.rbHorMulti.TabIndex = 7;
      this.rbHorMulti.TabStop = true;
      this.rbHorMulti.UseVisualStyleBackColor = true;
      this.rbHorMulti.CheckedChanged += new EventHandler(this.ToolButtonSelectionChanged);
      // 
      // rbVerMulti
      // 
      this.rbVerMulti.Appearance = Appearance.Button;
      this.rbVerMulti.AutoSize = true;
      this.rbVerMulti.Image = Properties.Resources.AddRafter_32;
      this.rbVerMulti.Location = new System.Drawing.Point(14, 151);
      this.rbVerMulti.Name = "rbVerMulti";
      this.rbVerMulti.Size = new System.Drawing.Size(38, 38);
      this.rbVerMulti.TabIndex = 6;
      this.rbVerMulti.TabStop = true;
      this.rbVerMulti.UseVisualStyleBackColor = true;
      this.rbVerMulti.CheckedChanged += new EventHandler(this.ToolButtonSelectionChanged);
      // 
      // rbVerSegment
      // 
      this.rbVerSegment.Appearance = Appearance.Button;
      this.rbVerSegment.AutoSize = true;
      this.rbVerSegment.Image = Properties.Resources.AddVerticalSegment_32;
      this.rbVerSegment.Location = new System.Drawing.Point(58, 107);
      this.rbVerSegment.Name = "rbVerSegment";
      this.rbVerSegment.Size = new System.Drawing.Size(38, 38);
      this.rbVerSegment.TabIndex = 5;
      this.rbVerSegment.TabStop = true;
      this.rbVerSegment.UseVisualStyleBackColor = true;
      this.rbVerSegment.CheckedChanged += new EventHandler(this.ToolButtonSelectionChanged);
      // 
      // rbVerNc
      // 
      this.rbVerNc.Appearance = Appearance.Button;
      this.rbVerNc.AutoSize = true;
      this.rbVerNc.Image = Properties.Resources.AddMullion_32;
      this.rbVerNc.Location = new System.Drawing.Point(14, 107);
      this.rbVerNc.Name = "rbVerNc";
      this.rbVerNc.Size = new System.Drawing.Size(38, 38);
      this.rbVerNc.TabIndex = 4;
      this.rbVerNc.TabStop = true;
      this.rbVerNc.UseVisualStyleBackColor = true;
      this.rbVerNc.CheckedChanged += new EventHandler(this.ToolButtonSelectionChanged);
      // 
      // rbHorSegment
      // 
      this.rbHorSegment.Appearance = Appearance.Button;
      this.rbHorSegment.AutoSize = true;
      this.rbHorSegment.Image = Properties.Resources.AddHorizontalSegment;
      this.rbHorSegment.Location = new System.Drawing.Point(58, 63);
      this.rbHorSegment.Name = "rbHorSegment";
      this.rbHorSegment.Size = new System.Drawing.Size(38, 38);
      this.rbHorSegment.TabIndex = 3;
      this.rbHorSegment.UseVisualStyleBackColor = true;
      this.rbHorSegment.CheckedChanged += new EventHandler(this.ToolButtonSelectionChanged);
      // 
      // rbHorNc
      // 
      this.rbHorNc.Appearance = Appearance.Button;
      this.rbHorNc.AutoSize = true;
      this.rbHorNc.Image = Properties.Resources.AddTransom_32;
      this.rbHorNc.Location = new System.Drawing.Point(14, 63);
      this.rbHorNc.Name = "rbHorNc";
      this.rbHorNc.Size = new System.Drawing.Size(38, 38);
      this.rbHorNc.TabIndex = 2;
      this.rbHorNc.UseVisualStyleBackColor = true;
      this.rbHorNc.CheckedChanged += new EventHandler(this.ToolButtonSelectionChanged);
      // 
      // btnDelete
      // 
      this.btnDelete.Image = Properties.Resources.icons8_trash_can_30;
      this.btnDelete.Location = new System.Drawing.Point(58, 19);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(38, 38);
      this.btnDelete.TabIndex = 1;
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
      // 
      // rbSelection
      // 
      this.rbSelection.Appearance = Appearance.Button;
      this.rbSelection.Checked = true;
      this.rbSelection.Image = Properties.Resources.icons8_cursor_30;
      this.rbSelection.Location = new System.Drawing.Point(14, 19);
      this.rbSelection.Name = "rbSelection";
      this.rbSelection.Size = new System.Drawing.Size(38, 38);
      this.rbSelection.TabIndex = 0;
      this.rbSelection.TabStop = true;
      this.rbSelection.UseVisualStyleBackColor = true;
      this.rbSelection.CheckedChanged += new EventHandler(this.ToolButtonSelectionChanged);
      // 
      // btnRedo
      // 
      this.btnRedo.Image = Properties.Resources.icons8_redo_30;
      this.btnRedo.Location = new System.Drawing.Point(47, 342);
      this.btnRedo.Name = "btnRedo";
      this.btnRedo.Size = new System.Drawing.Size(38, 38);
      this.btnRedo.TabIndex = 80;
      this.btnRedo.UseVisualStyleBackColor = true;
      this.btnRedo.Click += new EventHandler(this.btnRedo_Click);
      // 
      // btnUndo
      // 
      this.btnUndo.Image = Properties.Resources.icons8_undo_30;
      this.btnUndo.Location = new System.Drawing.Point(3, 342);
      this.btnUndo.Name = "btnUndo";
      this.btnUndo.Size = new System.Drawing.Size(38, 38);
      this.btnUndo.TabIndex = 79;
      this.btnUndo.UseVisualStyleBackColor = true;
      this.btnUndo.Click += new EventHandler(this.btnUndo_Click);
      // 
      // HydroDivisionEditorPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.Controls.Add(this.btnRedo);
      this.Controls.Add(this.btnUndo);
      this.Controls.Add(this.gpTools);
      this.Controls.Add(this.gpVisibleElements);
      this.Name = "HydroDivisionEditorPanel";
      this.Size = new System.Drawing.Size(243, 424);
      this.Load += new EventHandler(this.HydroDivisionEditorPanel_Load);
      this.gpVisibleElements.ResumeLayout(false);
      this.gpVisibleElements.PerformLayout();
      this.gpTools.ResumeLayout(false);
      this.gpTools.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tbNumOfPanels)).EndInit();
      this.gpMulti.ResumeLayout(false);
      this.gpMulti.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
