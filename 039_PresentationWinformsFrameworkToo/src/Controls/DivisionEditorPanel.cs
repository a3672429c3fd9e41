/*
 * A WinForms side panel drives an ExtendedDivisionManager while the user edits divisions. Radio
 * buttons choose the manager's active tool, check boxes choose which division elements are shown,
 * and the Done, Cancel, Undo, Redo and Delete buttons pass straight through to the manager.
 * Assigning Manager subscribes the panel to the manager's command-stack, state, tool-reset and
 * active-polygon events. It also registers the panel as the manager's IMultisegmentDataProvider,
 * so the manager reads segment count, distance, placement mode and dimension targets back from the
 * panel's inputs. MultisegmentDataChanged is raised whenever those inputs or the visibility check
 * boxes change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.Tools.ExtendedGridManagerTools;
using static Welnevan.GridManager.Tools.ExtendedGridManagerTools.XMultiSegmentToolBase;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.UIControls;
using Presentation.Winforms.Framework.Tools.GridManager;
using DevComponents.DotNetBar;
using static Welnevan.GridManager.Tools.ExtendedGridManagerTools.XSegmentPlacementToolBase;
using RenviRen.Common.Panels;
using RenviRenToolsLocalization = RenviRen.Tools.RenviRenToolsLocalization;

namespace Presentation.Winforms.Framework.Tools.Controls
{
	public class DivisionEditorPanel : RenviRenPhasePanel, IMultisegmentDataProvider
	{
		/// <summary>
		/// Manager that every tool, visibility and undo call is forwarded to; it stays null until
		/// the Manager property is assigned.
		/// </summary>
		private ExtendedDivisionManager _manager;

		public ExtendedDivisionManager Manager
		{
			get { return _manager; }
			set
			{
				// The old manager is unsubscribed before the switch, so it stops calling into this
				// panel and no longer holds the panel as its data provider.
				if (_manager != null)
				{
					UnregisterEvents();	
				}
				
				_manager = value;

				if (_manager != null)
				{
					RegisterEvents();
				}
			}
		}

		private double _defaultDistanceVal;
		/// <summary>
		/// Last count-or-distance mode shown, so that reselecting a horizontal or vertical multi
		/// tool restores it. It is also what the provider property reports to the manager.
		/// </summary>
		private MultisegmentPlacementType _lastMultisegmentPlacementType;

		/// <summary>
		/// Only shows or hides the button; selecting the free or arc button sets no tool.
		/// </summary>
		public bool EnableFreeSegmentTool
		{
			get { return rbFreeSegment.Visible; }
			set { rbFreeSegment.Visible = value; }
		}

		public bool EnableArcSegmentTool
		{
			get { return rbArcSegment.Visible; }
			set { rbArcSegment.Visible = value; }
		}

		private void RegisterEvents()
		{
			_manager.DivisionsCommandStackChanged += new CommandStack.CommandStackDelegate(HandleDivisionsCommandStackChanged);
			_manager.StateChanged += new ExtendedDivisionManager.TransitionDelegate(HandleDivisionsManagerStateChanged);
			_manager.ResetTools += ResetTools;
			_manager.ActiveGridPolygonsChanged += HandleActiveGridPolygonsChanged;
			// Lets the manager pull multisegment settings from this panel instead of being handed
			// them.
			_manager.MultisegmentDataProvider = this;
		}

		private void UnregisterEvents()
		{
			_manager.DivisionsCommandStackChanged -= new CommandStack.CommandStackDelegate(HandleDivisionsCommandStackChanged);
			_manager.StateChanged -= new ExtendedDivisionManager.TransitionDelegate(HandleDivisionsManagerStateChanged);
			_manager.ResetTools -= ResetTools;
			_manager.ActiveGridPolygonsChanged -= HandleActiveGridPolygonsChanged;
			_manager.MultisegmentDataProvider = null;
		}

		/// <summary>
		/// Checking rbSelection fires ToolButtonSelectionChanged, which selects the selection tool
		/// and hides the multisegment inputs; nothing fires if it is already checked.
		/// </summary>
		private void ResetTools()
		{
			rbSelection.Checked = true;
		}

		private void HandleActiveGridPolygonsChanged(CPEditingGridPolygonGroup gpGroup)
		{
			// The radial tool is offered only for polygon groups that RadialMultisegmentDescriptor
			// accepts.
			rbRadial.Visible = RadialMultisegmentDescriptor.IsRadialCapableGridPolygonGroup(gpGroup);
		}

		private void HandleDivisionsManagerStateChanged(ExtendedDivisionManager mgr, ExtendedDivisionManager.StateTransitionType transitionType)
		{
			// Starting a complex definition disables undo and redo until the command stack reports
			// otherwise, and pushes the current check-box visibility to the manager.
			if (transitionType == ExtendedDivisionManager.StateTransitionType.BeginComplexDefinition)
			{
				btnUndo.Enabled = false;
				btnRedo.Enabled = false;
				SetVisibilitiesFromCheckboxes();
			}
		}

		private void HandleDivisionsCommandStackChanged(CommandStack commandStack, CommandStack.StateChangeTrigger trigger, Command[] commands)
		{
			btnUndo.Enabled = commandStack.CanUndo;
			btnRedo.Enabled = commandStack.CanRedo;
		}

		public DivisionEditorPanel()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;
			
			if (DesignMode == false)
			{
				Localize();

				// The designer puts the distance row below the count row; moving it up makes both
				// rows share one place, since only one is visible at a time.
				lblDistance.Location = new System.Drawing.Point(lblDistance.Location.X, lblNumOfPanels.Location.Y);
				tbDistance.Location = new System.Drawing.Point(tbDistance.Location.X, tbNumOfPanels.Location.Y);

				_defaultDistanceVal = tbDistance.DoubleValue;

				// Starts with the count and distance inputs and the mode buttons hidden, as no
				// multi tool is selected yet.
				SetMultiselectionMode(null);
			}
		}

		protected void Localize()
		{
			gpTools.Text = RenviRenToolsLocalization.Tools;
			gpVisibleElements.Text = RenviRenToolsLocalization.VisibleElements;
			lblNumOfPanels.Text = RenviRenToolsLocalization.NumberOfPanels;
			lblDistance.Text = RenviRenToolsLocalization.Distance;
			chkInfills.Text = RenviRenToolsLocalization.Infills;
			chkProfiles.Text = RenviRenToolsLocalization.Profiles;
			btnDone.Text = RenviRenToolsLocalization.Done;
			btnCancel.Text = RenviRenToolsLocalization.Cancel;
		}

		private void VisibilityCheckboxCheckedChanged(object sender, EventArgs e)
		{
			SetVisibilitiesFromCheckboxes();
		}

		private void SetVisibilitiesFromCheckboxes()
		{
			// The first flag is always true; only profiles and infills follow the check boxes.
			_manager.SetDivisionElementsVisibility(true, chkProfiles.Checked, chkInfills.Checked);

			// DimensionTargets depends on these check boxes, so listeners are told to re-read the
			// provider data.
			if (MultisegmentDataChanged != null)
			{
				MultisegmentDataChanged();
			}
		}

		private void ToolButtonSelectionChanged(object sender, EventArgs e)
		{
			RadioButton g = (sender as RadioButton);
			
			// CheckedChanged fires for the button losing its check as well as the one gaining it;
			// ignoring the unchecked one handles each tool switch once.
			if (g == null || g.Checked == false)
			{
				return;
			}


			if (g == rbSelection)
			{
				_manager.SetSelectionTool();
			}
			else if (g == rbHorNc)
			{
				_manager.SetSegmentPlacementTool(Welnevan.Math.Geometry.Orientation.Horizontal, false);
			}
			else if (g == rbVerNc)
			{
				_manager.SetSegmentPlacementTool(Welnevan.Math.Geometry.Orientation.Vertical, false);
			}
			else if (g == rbHorSegment)
			{
				_manager.SetSegmentPlacementTool(Welnevan.Math.Geometry.Orientation.Horizontal, true);
			}
			else if (g == rbVerSegment)
			{
				_manager.SetSegmentPlacementTool(Welnevan.Math.Geometry.Orientation.Vertical, true);
			}
			else if (g == rbFreeSegment || g == rbArcSegment)
			{
				//No Tool
			}
			else if (g == rbVerMulti)
			{
				_manager.SetMultiSegmentTool(Welnevan.Math.Geometry.Orientation.Vertical, false);	
			}
			else if (g == rbHorMulti)
			{
				_manager.SetMultiSegmentTool(Welnevan.Math.Geometry.Orientation.Horizontal, false);
			}
			else if (g == rbRadial)
			{
				_manager.SetRadialMultiSegmentTool();
			}

			// Distance mode is not offered for the radial tool.
			rbMulDist.Visible = g != rbRadial;

			// Radial always uses count mode, which also becomes the remembered mode. A horizontal
			// or vertical multi tool restores the last mode, and any other tool, including free or
			// arc, hides the multisegment inputs.
			if (g == rbRadial)
			{
				SetMultiselectionMode(MultisegmentPlacementType.MegasegmentCount);
			}
			else if (g == rbVerMulti || g == rbHorMulti)
			{
				SetMultiselectionMode(_lastMultisegmentPlacementType);
			}
			else
			{
				SetMultiselectionMode(null);
			}
		}

		private void btnDone_Click(object sender, EventArgs e)
		{
			// Passes true to EndComplexDivisionDefinition, where Cancel passes false.
			_manager.EndComplexDivisionDefinition(true);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			_manager.EndComplexDivisionDefinition(false);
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
			RadioButton rb = (sender as RadioButton);

			// Only the newly checked button counts, and any button other than rbMulCount means
			// distance mode.
			if (rb == null || rb.Checked == false)
			{
				return;
			}

			if (rb == rbMulCount)
			{
				SetMultiselectionMode(MultisegmentPlacementType.MegasegmentCount);
			}
			else
			{
				SetMultiselectionMode(MultisegmentPlacementType.MegaSegmentsDistance);
			}
		}

		private void SetMultiselectionMode(MultisegmentPlacementType? placementType)
		{
			// Null hides the mode buttons and both input rows without changing the remembered
			// mode.
			if (placementType == null)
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

			// For example, MegasegmentCount shows the number-of-panels label and spinner and hides
			// the distance row.
			bool countMode = placementType.Value == MultisegmentPlacementType.MegasegmentCount;

			lblNumOfPanels.Visible = countMode;
			tbNumOfPanels.Visible = countMode;
			lblDistance.Visible = !countMode;
			tbDistance.Visible = !countMode;
		}

		XDimensionTargets IMultisegmentDataProvider.DimensionTargets
		{
			get
			{
				// The grid polygon is always a target. For example, profiles checked and infills
				// unchecked gives GridPolygon | Profiles.
				XDimensionTargets dimensionTargets = XDimensionTargets.None;

				dimensionTargets |= XDimensionTargets.GridPolygon;

				if (chkProfiles.Checked)
				{
					dimensionTargets |= XDimensionTargets.Profiles;	
				}

				if (chkInfills.Checked)
				{
					dimensionTargets |= XDimensionTargets.Infills;
				}

				return dimensionTargets;
			}
		}

		int IMultisegmentDataProvider.MultisegmentCount
		{
			// Reports one more than the spinner shows, so the designer default of 5 gives 6.
			get { return tbNumOfPanels.Value + 1; }
		}

		public event Action MultisegmentDataChanged;

		double IMultisegmentDataProvider.MultisegmentDistance
		{
			get { return tbDistance.DoubleValue;  }
		}

		MultisegmentPlacementType IMultisegmentDataProvider.MultisegmentPlacementType
		{
			get { return _lastMultisegmentPlacementType;  }
		}
		
		/// <summary>
		/// Wired to both mode buttons and both inputs. For the value inputs the sender matches
		/// neither button, so only the change event is raised.
		/// </summary>
		private void HandleMultisegmentDataChange(object sender, EventArgs e)
		{
			if (sender == rbMulCount)
			{
				SetMultiselectionMode(MultisegmentPlacementType.MegasegmentCount);
			}
			else if (sender == rbMulDist)
			{
				SetMultiselectionMode(MultisegmentPlacementType.MegaSegmentsDistance);
			}

			if (MultisegmentDataChanged != null)
			{
				MultisegmentDataChanged();
			}	
		}

		public Welnevan.GridManager.Tools.ExtendedGridManagerTools.XSegmentPlacementToolBase.ClipMode ClipMode
		{
			// Read live from the manager on each access rather than stored in the panel.
			get { return this.Manager.CurrentMultisegmentClipMode; }
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			_manager.DeleteSelectedSegments();
		}

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer component container, if one was created, before base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Each initial Checked or Value is set before its handler is attached, so
		/// building the controls fires none of the handlers while _manager is still null.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DivisionEditorPanel));
			gpTools = new DevComponents.DotNetBar.Controls.GroupPanel();
			tbDistance = new Welnevan.UIControls.LimitedTextBox();
			lblDistance = new DevComponents.DotNetBar.LabelX();
			lblNumOfPanels = new DevComponents.DotNetBar.LabelX();
			tbNumOfPanels = new DevComponents.Editors.IntegerInput();
			gpMulti = new System.Windows.Forms.Panel();
			rbMulDist = new Welnevan.UIControls.GradientRadioButton();
			rbMulCount = new Welnevan.UIControls.GradientRadioButton();
			rbHorMulti = new Welnevan.UIControls.GradientRadioButton();
			rbRadial = new Welnevan.UIControls.GradientRadioButton();
			rbVerMulti = new Welnevan.UIControls.GradientRadioButton();
			btnDelete = new Welnevan.UIControls.GradientPushButton();
			rbVerSegment = new Welnevan.UIControls.GradientRadioButton();
			rbHorSegment = new Welnevan.UIControls.GradientRadioButton();
			rbVerNc = new Welnevan.UIControls.GradientRadioButton();
			rbArcSegment = new Welnevan.UIControls.GradientRadioButton();
			rbFreeSegment = new Welnevan.UIControls.GradientRadioButton();
			rbHorNc = new Welnevan.UIControls.GradientRadioButton();
			rbSelection = new Welnevan.UIControls.GradientRadioButton();
			btnRedo = new Welnevan.UIControls.GradientPushButton();
			btnUndo = new Welnevan.UIControls.GradientPushButton();
			donePanel = new System.Windows.Forms.Panel();
			btnCancel = new DevComponents.DotNetBar.ButtonX();
			btnDone = new DevComponents.DotNetBar.ButtonX();
			chkProfiles = new DevComponents.DotNetBar.Controls.CheckBoxX();
			chkInfills = new DevComponents.DotNetBar.Controls.CheckBoxX();
			gpVisibleElements = new DevComponents.DotNetBar.Controls.GroupPanel();
			bgPanel.SuspendLayout();
			gpTools.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(tbNumOfPanels)).BeginInit();
			gpMulti.SuspendLayout();
			donePanel.SuspendLayout();
			gpVisibleElements.SuspendLayout();
			SuspendLayout();
			// 
			// bgPanel
			// 
			bgPanel.Controls.Add(gpVisibleElements);
			bgPanel.Controls.Add(donePanel);
			bgPanel.Controls.Add(btnRedo);
			bgPanel.Controls.Add(btnUndo);
			bgPanel.Controls.Add(gpTools);
			bgPanel.Size = new System.Drawing.Size(241, 610);
			bgPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			bgPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			bgPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			bgPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			bgPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			bgPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			bgPanel.Style.GradientAngle = 90;
			// 
			// gpTools
			// 
			gpTools.CanvasColor = System.Drawing.SystemColors.Control;
			gpTools.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			gpTools.Controls.Add(tbDistance);
			gpTools.Controls.Add(lblDistance);
			gpTools.Controls.Add(lblNumOfPanels);
			gpTools.Controls.Add(tbNumOfPanels);
			gpTools.Controls.Add(gpMulti);
			gpTools.Controls.Add(rbHorMulti);
			gpTools.Controls.Add(rbRadial);
			gpTools.Controls.Add(rbVerMulti);
			gpTools.Controls.Add(btnDelete);
			gpTools.Controls.Add(rbVerSegment);
			gpTools.Controls.Add(rbHorSegment);
			gpTools.Controls.Add(rbVerNc);
			gpTools.Controls.Add(rbArcSegment);
			gpTools.Controls.Add(rbFreeSegment);
			gpTools.Controls.Add(rbHorNc);
			gpTools.Controls.Add(rbSelection);
			gpTools.DrawTitleBox = false;
			gpTools.Location = new System.Drawing.Point(3, 3);
			gpTools.Name = "gpTools";
			gpTools.RightToLeft = System.Windows.Forms.RightToLeft.No;
			gpTools.Size = new System.Drawing.Size(214, 308);
			gpTools.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			gpTools.Style.BackColorGradientAngle = 90;
			gpTools.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			gpTools.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			gpTools.Style.BorderBottomWidth = 1;
			gpTools.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			gpTools.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			gpTools.Style.BorderLeftWidth = 1;
			gpTools.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			gpTools.Style.BorderRightWidth = 1;
			gpTools.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			gpTools.Style.BorderTopWidth = 1;
			gpTools.Style.CornerDiameter = 4;
			gpTools.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			gpTools.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			gpTools.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			gpTools.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			gpTools.TabIndex = 67;
			gpTools.Text = "Tools";
			// 
			// tbDistance
			// 
			tbDistance.DefaultValue = 1000D;
			tbDistance.DoubleValue = 1000D;
			tbDistance.IntValue = 1000;
			tbDistance.Location = new System.Drawing.Point(159, 244);
			tbDistance.MaxValue = double.MaxValue;
			tbDistance.MinValue = double.MinValue;
			tbDistance.Name = "tbDistance";
			tbDistance.OnlyInteger = false;
			tbDistance.Size = new System.Drawing.Size(47, 20);
			tbDistance.TabIndex = 75;
			tbDistance.Text = "1000";
			tbDistance.Timeout = 1000;
			tbDistance.ValueChanged += new System.EventHandler(HandleMultisegmentDataChange);
			// 
			// lblDistance
			// 
			lblDistance.Location = new System.Drawing.Point(45, 242);
			lblDistance.Name = "lblDistance";
			lblDistance.Size = new System.Drawing.Size(108, 23);
			lblDistance.TabIndex = 73;
			lblDistance.Text = "Distance:";
			// 
			// lblNumOfPanels
			// 
			lblNumOfPanels.Location = new System.Drawing.Point(45, 218);
			lblNumOfPanels.Name = "lblNumOfPanels";
			lblNumOfPanels.Size = new System.Drawing.Size(113, 23);
			lblNumOfPanels.TabIndex = 74;
			lblNumOfPanels.Text = "Number of copies:";
			// 
			// tbNumOfPanels
			// 
			tbNumOfPanels.BackgroundStyle.Class = "DateTimeInputBackground";
			tbNumOfPanels.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
			tbNumOfPanels.Location = new System.Drawing.Point(159, 218);
			tbNumOfPanels.Name = "tbNumOfPanels";
			tbNumOfPanels.ShowUpDown = true;
			tbNumOfPanels.Size = new System.Drawing.Size(47, 20);
			tbNumOfPanels.TabIndex = 70;
			tbNumOfPanels.Value = 5;
			tbNumOfPanels.ValueChanged += new System.EventHandler(HandleMultisegmentDataChange);
			// 
			// gpMulti
			// 
			gpMulti.Controls.Add(rbMulDist);
			gpMulti.Controls.Add(rbMulCount);
			gpMulti.Location = new System.Drawing.Point(109, 166);
			gpMulti.Name = "gpMulti";
			gpMulti.Size = new System.Drawing.Size(89, 43);
			gpMulti.TabIndex = 69;
			// 
			// rbMulDist
			// 
			rbMulDist.Appearance = System.Windows.Forms.Appearance.Button;
			rbMulDist.BackColor = System.Drawing.Color.Transparent;
			rbMulDist.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbMulDist.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbMulDist.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbMulDist.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbMulDist.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbMulDist.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbMulDist.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbMulDist.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbMulDist.CornerRadius = 4;
			rbMulDist.FadeIn = 30;
			rbMulDist.FadeOut = 30;
			rbMulDist.FlatAppearance.BorderSize = 0;
			rbMulDist.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbMulDist.ImageSize = new System.Drawing.Size(31, 24);
			rbMulDist.Location = new System.Drawing.Point(45, 3);
			rbMulDist.Name = "rbMulDist";
			rbMulDist.Size = new System.Drawing.Size(41, 37);
			rbMulDist.TabIndex = 64;
			rbMulDist.UseVisualStyleBackColor = false;
			rbMulDist.CheckedChanged += new System.EventHandler(HandleMultisegmentDataChange);
			// 
			// rbMulCount
			// 
			rbMulCount.Appearance = System.Windows.Forms.Appearance.Button;
			rbMulCount.BackColor = System.Drawing.Color.Transparent;
			rbMulCount.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbMulCount.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbMulCount.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbMulCount.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbMulCount.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbMulCount.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbMulCount.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbMulCount.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbMulCount.Checked = true;
			rbMulCount.CornerRadius = 4;
			rbMulCount.FadeIn = 30;
			rbMulCount.FadeOut = 30;
			rbMulCount.FlatAppearance.BorderSize = 0;
			rbMulCount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbMulCount.ImageSize = new System.Drawing.Size(31, 24);
			rbMulCount.Location = new System.Drawing.Point(3, 3);
			rbMulCount.Name = "rbMulCount";
			rbMulCount.Size = new System.Drawing.Size(41, 37);
			rbMulCount.TabIndex = 64;
			rbMulCount.TabStop = true;
			rbMulCount.UseVisualStyleBackColor = false;
			rbMulCount.CheckedChanged += new System.EventHandler(HandleMultisegmentDataChange);
			// 
			// rbHorMulti
			// 
			rbHorMulti.Appearance = System.Windows.Forms.Appearance.Button;
			rbHorMulti.BackColor = System.Drawing.Color.Transparent;
			rbHorMulti.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbHorMulti.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbHorMulti.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbHorMulti.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbHorMulti.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbHorMulti.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbHorMulti.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbHorMulti.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbHorMulti.CornerRadius = 4;
			rbHorMulti.FadeIn = 30;
			rbHorMulti.FadeOut = 30;
			rbHorMulti.FlatAppearance.BorderSize = 0;
			rbHorMulti.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbHorMulti.ImageSize = new System.Drawing.Size(42, 28);
			rbHorMulti.Location = new System.Drawing.Point(55, 166);
			rbHorMulti.Name = "rbHorMulti";
			rbHorMulti.Size = new System.Drawing.Size(48, 43);
			rbHorMulti.TabIndex = 71;
			rbHorMulti.TabStop = true;
			rbHorMulti.UseVisualStyleBackColor = false;
			rbHorMulti.CheckedChanged += new System.EventHandler(ToolButtonSelectionChanged);
			// 
			// rbRadial
			// 
			rbRadial.Appearance = System.Windows.Forms.Appearance.Button;
			rbRadial.BackColor = System.Drawing.Color.Transparent;
			rbRadial.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbRadial.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbRadial.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbRadial.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbRadial.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbRadial.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbRadial.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbRadial.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbRadial.CornerRadius = 4;
			rbRadial.FadeIn = 30;
			rbRadial.FadeOut = 30;
			rbRadial.FlatAppearance.BorderSize = 0;
			rbRadial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbRadial.ImageSize = new System.Drawing.Size(42, 28);
			rbRadial.Location = new System.Drawing.Point(3, 218);
			rbRadial.Name = "rbRadial";
			rbRadial.Size = new System.Drawing.Size(36, 37);
			rbRadial.TabIndex = 72;
			rbRadial.TabStop = true;
			rbRadial.UseVisualStyleBackColor = false;
			rbRadial.CheckedChanged += new System.EventHandler(ToolButtonSelectionChanged);
			// 
			// rbVerMulti
			// 
			rbVerMulti.Appearance = System.Windows.Forms.Appearance.Button;
			rbVerMulti.BackColor = System.Drawing.Color.Transparent;
			rbVerMulti.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbVerMulti.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbVerMulti.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbVerMulti.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbVerMulti.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbVerMulti.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbVerMulti.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbVerMulti.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbVerMulti.CornerRadius = 4;
			rbVerMulti.FadeIn = 30;
			rbVerMulti.FadeOut = 30;
			rbVerMulti.FlatAppearance.BorderSize = 0;
			rbVerMulti.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbVerMulti.ImageSize = new System.Drawing.Size(42, 28);
			rbVerMulti.Location = new System.Drawing.Point(1, 166);
			rbVerMulti.Name = "rbVerMulti";
			rbVerMulti.Size = new System.Drawing.Size(48, 43);
			rbVerMulti.TabIndex = 72;
			rbVerMulti.TabStop = true;
			rbVerMulti.UseVisualStyleBackColor = false;
			rbVerMulti.CheckedChanged += new System.EventHandler(ToolButtonSelectionChanged);
			// 
			// btnDelete
			// 
			btnDelete.BackColor = System.Drawing.Color.Transparent;
			btnDelete.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			btnDelete.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			btnDelete.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			btnDelete.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			btnDelete.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			btnDelete.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			btnDelete.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			btnDelete.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			btnDelete.CornerRadius = 4;
			btnDelete.FadeIn = 30;
			btnDelete.FadeOut = 30;
			btnDelete.FlatAppearance.BorderSize = 0;
			btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnDelete.ImageSize = new System.Drawing.Size(62, 47);
			btnDelete.Location = new System.Drawing.Point(71, 3);
			btnDelete.Name = "btnDelete";
			btnDelete.Size = new System.Drawing.Size(62, 47);
			btnDelete.TabIndex = 65;
			btnDelete.UseVisualStyleBackColor = false;
			btnDelete.Click += new System.EventHandler(btnDelete_Click);
			// 
			// rbVerSegment
			// 
			rbVerSegment.Appearance = System.Windows.Forms.Appearance.Button;
			rbVerSegment.BackColor = System.Drawing.Color.Transparent;
			rbVerSegment.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbVerSegment.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbVerSegment.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbVerSegment.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbVerSegment.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbVerSegment.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbVerSegment.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbVerSegment.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbVerSegment.CornerRadius = 4;
			rbVerSegment.FadeIn = 30;
			rbVerSegment.FadeOut = 30;
			rbVerSegment.FlatAppearance.BorderSize = 0;
			rbVerSegment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbVerSegment.ImageSize = new System.Drawing.Size(48, 40);
			rbVerSegment.Location = new System.Drawing.Point(72, 109);
			rbVerSegment.Name = "rbVerSegment";
			rbVerSegment.Size = new System.Drawing.Size(62, 47);
			rbVerSegment.TabIndex = 64;
			rbVerSegment.TabStop = true;
			rbVerSegment.UseVisualStyleBackColor = false;
			rbVerSegment.CheckedChanged += new System.EventHandler(ToolButtonSelectionChanged);
			// 
			// rbHorSegment
			// 
			rbHorSegment.Appearance = System.Windows.Forms.Appearance.Button;
			rbHorSegment.BackColor = System.Drawing.Color.Transparent;
			rbHorSegment.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbHorSegment.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbHorSegment.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbHorSegment.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbHorSegment.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbHorSegment.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbHorSegment.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbHorSegment.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbHorSegment.CornerRadius = 4;
			rbHorSegment.FadeIn = 30;
			rbHorSegment.FadeOut = 30;
			rbHorSegment.FlatAppearance.BorderSize = 0;
			rbHorSegment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbHorSegment.ImageSize = new System.Drawing.Size(48, 32);
			rbHorSegment.Location = new System.Drawing.Point(71, 56);
			rbHorSegment.Name = "rbHorSegment";
			rbHorSegment.Size = new System.Drawing.Size(62, 47);
			rbHorSegment.TabIndex = 64;
			rbHorSegment.TabStop = true;
			rbHorSegment.UseVisualStyleBackColor = false;
			rbHorSegment.CheckedChanged += new System.EventHandler(ToolButtonSelectionChanged);
			// 
			// rbVerNc
			// 
			rbVerNc.Appearance = System.Windows.Forms.Appearance.Button;
			rbVerNc.BackColor = System.Drawing.Color.Transparent;
			rbVerNc.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbVerNc.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbVerNc.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbVerNc.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbVerNc.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbVerNc.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbVerNc.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbVerNc.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbVerNc.CornerRadius = 4;
			rbVerNc.FadeIn = 30;
			rbVerNc.FadeOut = 30;
			rbVerNc.FlatAppearance.BorderSize = 0;
			rbVerNc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbVerNc.ImageSize = new System.Drawing.Size(48, 40);
			rbVerNc.Location = new System.Drawing.Point(4, 109);
			rbVerNc.Name = "rbVerNc";
			rbVerNc.Size = new System.Drawing.Size(62, 47);
			rbVerNc.TabIndex = 64;
			rbVerNc.TabStop = true;
			rbVerNc.UseVisualStyleBackColor = false;
			rbVerNc.CheckedChanged += new System.EventHandler(ToolButtonSelectionChanged);
			// 
			// rbArcSegment
			// 
			rbArcSegment.Appearance = System.Windows.Forms.Appearance.Button;
			rbArcSegment.BackColor = System.Drawing.Color.Transparent;
			rbArcSegment.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbArcSegment.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbArcSegment.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbArcSegment.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbArcSegment.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbArcSegment.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbArcSegment.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbArcSegment.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbArcSegment.CornerRadius = 4;
			rbArcSegment.FadeIn = 30;
			rbArcSegment.FadeOut = 30;
			rbArcSegment.FlatAppearance.BorderSize = 0;
			rbArcSegment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbArcSegment.ImageSize = new System.Drawing.Size(48, 32);
			rbArcSegment.Location = new System.Drawing.Point(140, 109);
			rbArcSegment.Name = "rbArcSegment";
			rbArcSegment.Size = new System.Drawing.Size(62, 47);
			rbArcSegment.TabIndex = 64;
			rbArcSegment.TabStop = true;
			rbArcSegment.UseVisualStyleBackColor = false;
			rbArcSegment.Visible = false;
			rbArcSegment.CheckedChanged += new System.EventHandler(ToolButtonSelectionChanged);
			// 
			// rbFreeSegment
			// 
			rbFreeSegment.Appearance = System.Windows.Forms.Appearance.Button;
			rbFreeSegment.BackColor = System.Drawing.Color.Transparent;
			rbFreeSegment.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbFreeSegment.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbFreeSegment.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbFreeSegment.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbFreeSegment.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbFreeSegment.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbFreeSegment.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbFreeSegment.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbFreeSegment.CornerRadius = 4;
			rbFreeSegment.FadeIn = 30;
			rbFreeSegment.FadeOut = 30;
			rbFreeSegment.FlatAppearance.BorderSize = 0;
			rbFreeSegment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbFreeSegment.ImageSize = new System.Drawing.Size(62, 47);
			rbFreeSegment.Location = new System.Drawing.Point(139, 56);
			rbFreeSegment.Name = "rbFreeSegment";
			rbFreeSegment.Size = new System.Drawing.Size(62, 47);
			rbFreeSegment.TabIndex = 64;
			rbFreeSegment.TabStop = true;
			rbFreeSegment.UseVisualStyleBackColor = false;
			rbFreeSegment.Visible = false;
			rbFreeSegment.CheckedChanged += new System.EventHandler(ToolButtonSelectionChanged);
			// 
			// rbHorNc
			// 
			rbHorNc.Appearance = System.Windows.Forms.Appearance.Button;
			rbHorNc.BackColor = System.Drawing.Color.Transparent;
			rbHorNc.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbHorNc.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbHorNc.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbHorNc.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbHorNc.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbHorNc.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbHorNc.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbHorNc.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbHorNc.CornerRadius = 4;
			rbHorNc.FadeIn = 30;
			rbHorNc.FadeOut = 30;
			rbHorNc.FlatAppearance.BorderSize = 0;
			rbHorNc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbHorNc.ImageSize = new System.Drawing.Size(48, 32);
			rbHorNc.Location = new System.Drawing.Point(3, 56);
			rbHorNc.Name = "rbHorNc";
			rbHorNc.Size = new System.Drawing.Size(62, 47);
			rbHorNc.TabIndex = 64;
			rbHorNc.TabStop = true;
			rbHorNc.UseVisualStyleBackColor = false;
			rbHorNc.CheckedChanged += new System.EventHandler(ToolButtonSelectionChanged);
			// 
			// rbSelection
			// 
			rbSelection.Appearance = System.Windows.Forms.Appearance.Button;
			rbSelection.BackColor = System.Drawing.Color.Transparent;
			rbSelection.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			rbSelection.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			rbSelection.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			rbSelection.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbSelection.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			rbSelection.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			rbSelection.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			rbSelection.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			rbSelection.Checked = true;
			rbSelection.CornerRadius = 4;
			rbSelection.FadeIn = 30;
			rbSelection.FadeOut = 30;
			rbSelection.FlatAppearance.BorderSize = 0;
			rbSelection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbSelection.ImageSize = new System.Drawing.Size(62, 47);
			rbSelection.Location = new System.Drawing.Point(3, 3);
			rbSelection.Name = "rbSelection";
			rbSelection.Size = new System.Drawing.Size(62, 47);
			rbSelection.TabIndex = 64;
			rbSelection.TabStop = true;
			rbSelection.UseVisualStyleBackColor = false;
			rbSelection.CheckedChanged += new System.EventHandler(ToolButtonSelectionChanged);
			// 
			// btnRedo
			// 
			btnRedo.BackColor = System.Drawing.Color.Transparent;
			btnRedo.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			btnRedo.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			btnRedo.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			btnRedo.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			btnRedo.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			btnRedo.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			btnRedo.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			btnRedo.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			btnRedo.CornerRadius = 4;
			btnRedo.FadeIn = 30;
			btnRedo.FadeOut = 30;
			btnRedo.FlatAppearance.BorderSize = 0;
			btnRedo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnRedo.ForeColor = System.Drawing.Color.Black;
			btnRedo.Image = ((System.Drawing.Image)(resources.GetObject("btnRedo.Image")));
			btnRedo.ImageSize = new System.Drawing.Size(27, 20);
			btnRedo.Location = new System.Drawing.Point(71, 404);
			btnRedo.Name = "btnRedo";
			btnRedo.Size = new System.Drawing.Size(42, 32);
			btnRedo.TabIndex = 69;
			btnRedo.UseVisualStyleBackColor = false;
			btnRedo.Click += new System.EventHandler(btnRedo_Click);
			// 
			// btnUndo
			// 
			btnUndo.BackColor = System.Drawing.Color.Transparent;
			btnUndo.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
			btnUndo.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
			btnUndo.BackGradientBegin = System.Drawing.Color.FromArgb(215, 232, 250);
			btnUndo.BackGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			btnUndo.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(137, 187, 243);
			btnUndo.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(215, 232, 250);
			btnUndo.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(137, 187, 243);
			btnUndo.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
			btnUndo.CornerRadius = 4;
			btnUndo.FadeIn = 30;
			btnUndo.FadeOut = 30;
			btnUndo.FlatAppearance.BorderSize = 0;
			btnUndo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnUndo.ForeColor = System.Drawing.Color.Black;
			btnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.Image")));
			btnUndo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnUndo.ImageSize = new System.Drawing.Size(27, 20);
			btnUndo.Location = new System.Drawing.Point(15, 404);
			btnUndo.Name = "btnUndo";
			btnUndo.Size = new System.Drawing.Size(42, 32);
			btnUndo.TabIndex = 68;
			btnUndo.UseVisualStyleBackColor = false;
			btnUndo.Click += new System.EventHandler(btnUndo_Click);
			// 
			// donePanel
			// 
			donePanel.Controls.Add(btnCancel);
			donePanel.Controls.Add(btnDone);
			donePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			donePanel.Location = new System.Drawing.Point(0, 539);
			donePanel.Name = "donePanel";
			donePanel.Size = new System.Drawing.Size(241, 71);
			donePanel.TabIndex = 73;
			// 
			// btnCancel
			// 
			btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			btnCancel.Location = new System.Drawing.Point(21, 37);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(188, 25);
			btnCancel.TabIndex = 1;
			btnCancel.Text = "Cancel";
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			// 
			// btnDone
			// 
			btnDone.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btnDone.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btnDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			btnDone.Location = new System.Drawing.Point(21, 6);
			btnDone.Name = "btnDone";
			btnDone.Size = new System.Drawing.Size(188, 25);
			btnDone.TabIndex = 1;
			btnDone.Text = "Done";
			btnDone.Click += new System.EventHandler(btnDone_Click);
			// 
			// chkProfiles
			// 
			chkProfiles.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.CheckBox;
			chkProfiles.Checked = true;
			chkProfiles.CheckState = System.Windows.Forms.CheckState.Checked;
			chkProfiles.CheckValue = "Y";
			chkProfiles.Location = new System.Drawing.Point(3, 3);
			chkProfiles.Name = "chkProfiles";
			chkProfiles.Size = new System.Drawing.Size(175, 23);
			chkProfiles.TabIndex = 74;
			chkProfiles.Text = "Profiles";
			chkProfiles.CheckedChanged += new System.EventHandler(VisibilityCheckboxCheckedChanged);
			// 
			// chkInfills
			// 
			chkInfills.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.CheckBox;
			chkInfills.Location = new System.Drawing.Point(3, 32);
			chkInfills.Name = "chkInfills";
			chkInfills.Size = new System.Drawing.Size(175, 23);
			chkInfills.TabIndex = 74;
			chkInfills.Text = "Infills";
			chkInfills.CheckedChanged += new System.EventHandler(VisibilityCheckboxCheckedChanged);
			// 
			// gpVisibleElements
			// 
			gpVisibleElements.CanvasColor = System.Drawing.SystemColors.Control;
			gpVisibleElements.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			gpVisibleElements.Controls.Add(chkInfills);
			gpVisibleElements.Controls.Add(chkProfiles);
			gpVisibleElements.DrawTitleBox = false;
			gpVisibleElements.Location = new System.Drawing.Point(9, 317);
			gpVisibleElements.Name = "gpVisibleElements";
			gpVisibleElements.Size = new System.Drawing.Size(208, 81);
			gpVisibleElements.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			gpVisibleElements.Style.BackColorGradientAngle = 90;
			gpVisibleElements.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			gpVisibleElements.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			gpVisibleElements.Style.BorderBottomWidth = 1;
			gpVisibleElements.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			gpVisibleElements.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			gpVisibleElements.Style.BorderLeftWidth = 1;
			gpVisibleElements.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			gpVisibleElements.Style.BorderRightWidth = 1;
			gpVisibleElements.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			gpVisibleElements.Style.BorderTopWidth = 1;
			gpVisibleElements.Style.CornerDiameter = 4;
			gpVisibleElements.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			gpVisibleElements.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			gpVisibleElements.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			gpVisibleElements.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			gpVisibleElements.TabIndex = 75;
			gpVisibleElements.Text = "Visible Elements";
			// 
			// DivisionEditorPanel
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = "DivisionEditorPanel";
			Size = new System.Drawing.Size(241, 610);
			bgPanel.ResumeLayout(false);
			gpTools.ResumeLayout(false);
			gpTools.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(tbNumOfPanels)).EndInit();
			gpMulti.ResumeLayout(false);
			donePanel.ResumeLayout(false);
			gpVisibleElements.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// Designer-created controls; all are assigned in InitializeComponent.
		/// </summary>
		private Welnevan.UIControls.GradientPushButton btnRedo;
		private Welnevan.UIControls.GradientPushButton btnUndo;
		private DevComponents.DotNetBar.Controls.GroupPanel gpTools;
		private Welnevan.UIControls.GradientPushButton btnDelete;
		private Welnevan.UIControls.GradientRadioButton rbVerSegment;
		private Welnevan.UIControls.GradientRadioButton rbHorSegment;
		private Welnevan.UIControls.GradientRadioButton rbVerNc;
		private Welnevan.UIControls.GradientRadioButton rbArcSegment;
		private Welnevan.UIControls.GradientRadioButton rbFreeSegment;
		private Welnevan.UIControls.GradientRadioButton rbHorNc;
		private Welnevan.UIControls.GradientRadioButton rbSelection;
		private DevComponents.DotNetBar.Controls.GroupPanel gpVisibleElements;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkInfills;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkProfiles;
		private System.Windows.Forms.Panel donePanel;
		private DevComponents.DotNetBar.ButtonX btnDone;
		private DevComponents.DotNetBar.ButtonX btnCancel;
		private Welnevan.UIControls.LimitedTextBox tbDistance;
		private DevComponents.DotNetBar.LabelX lblDistance;
		private DevComponents.DotNetBar.LabelX lblNumOfPanels;
		private DevComponents.Editors.IntegerInput tbNumOfPanels;
		private System.Windows.Forms.Panel gpMulti;
		private Welnevan.UIControls.GradientRadioButton rbMulDist;
		private Welnevan.UIControls.GradientRadioButton rbMulCount;
		private Welnevan.UIControls.GradientRadioButton rbHorMulti;
		private Welnevan.UIControls.GradientRadioButton rbVerMulti;
		private Welnevan.UIControls.GradientRadioButton rbRadial;
	}
}
