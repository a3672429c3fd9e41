/*
 * Hosts a GDI drawing control in the right split panel with a tool palette on the left, and lets
 * the user edit a grid polygon group through interchangeable mouse tools. Every checked tool
 * button clears the control's tools and attaches a new tool set built over GridPolygonGroup. All
 * tools share one command stack: its events refresh the drawing and set the undo/redo buttons, and
 * the buttons and Ctrl+Z/Ctrl+Y step through it. One of the Init methods has to run before tools
 * are built, since every tool takes GridPolygonGroup. Multi-segment tools fetch the copy count or
 * distance through a callback when they place segments.
 */
namespace Presentation.Winforms.Framework.Tools
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Welnevan.Commands;
	using Welnevan.GridManager;
	using Welnevan.GridManager.Commands;
	using Welnevan.GridManager.Descriptors;
	using Welnevan.GridManager.Tools;
	using Welnevan.Math.Geometry;
	using Welnevan.Math.LinearAlgebra;
	using Welnevan.ProductConfigurator;
	using Welnevan.ProductModeling;
	using Welnevan.UIControls;
	using Welnevan.Wireframe;
	using Presentation.Winforms.Framework.Tools.GridManager;
	using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;
	using Presentation.Winforms.Framework.Tools.GridManager.Tools;
	using RenviRen.Common;
	using RenviRen.Structure.GridManager;
	using GdiDrawingControl;
	using VisualDrawing;
	using Orientation = Welnevan.Math.Geometry.Orientation;

	public partial class GridManagerDialog: Form, ILockOutlineInfoProvider, IGridManagerDialog
	{
		#region Fields

		private readonly VisualDrawingFactory _visualFactory = new GdiVisualDrawingFactory();

		private VisualDrawingDatabase _drawing;

		private GdiUserControl _gdiControl;

		/// <summary>
		/// One stack for the whole dialog, so undo and redo reach across tool switches.
		/// </summary>
		private readonly CommandStack _commandStack = new CommandStack();

		private RenviRenViewFactory _viewConfiguratorFactory;
		
		/// <summary>
		/// Stores only Distance or NumOfSegments, because SetMultiselectionMode writes it only
		/// outside the NoMultiSelection branch. The initial NumOfSegments matches rbMulCount being
		/// checked in the designer.
		/// </summary>
		private MultiselectionMode _lastMultiselectionMode = MultiselectionMode.NumOfSegments;

		/// <summary>
		/// Replaced on each SetSelectionTool call and null before the first one. It is kept so that
		/// LockOutlineChanged can push the checkbox state into the live tool.
		/// </summary>
		private DimensionClickTool _dimensionClickTool;

		/// <summary>
		/// Decides which tool buttons the Tools setter shows and whether SetSelectionTool adds node
		/// movement and arc bending. The default All does not go through the setter, so the
		/// designer's visibility holds until Tools is assigned.
		/// </summary>
		private SegmentTools _tools = SegmentTools.All;

		#endregion

		#region Properties

		public RenviRenGridPolygonGroup GridPolygonGroup { get; private set; }

		public VisualDrawingDatabase Drawing
		{
			get
			{
				return _drawing;
			}
		}

		public RenviRenViewFactory ViewFactory
		{
			get
			{
				return _viewConfiguratorFactory;
			}
		}

		/// <summary>
		/// Read once by InitGdiControl when the view factory is built. Assigning a new instance
		/// later does not replace the one the factory was given.
		/// </summary>
		public RenviRenGridManagerSettings Settings { get; set; }

		#endregion

		#region Constructors

		public GridManagerDialog()
		: this(RenviRenGridManagerSettings.DefaultSettings)
		{
		}

		public GridManagerDialog(RenviRenGridManagerSettings settings)
		{
			// Settings must be assigned before InitGdiControl, which passes it to the view
			// factory.
			InitializeComponent();

			Settings = settings;

			InitGdiControl();

			// Hides the count and distance inputs until a multi-segment tool is chosen.
			SetMultiselectionMode(MultiselectionMode.NoMultiSelection);
			// Puts the distance label and box on the same row as the copies inputs, so lblDistance
			// moves from y 241 to 212 and tbDistance from 241 to 215. SetMultiselectionMode only
			// ever shows one of the two pairs, so they never overlap on screen.
			lblDistance.Location = new Point(lblDistance.Location.X, lblNumOfSegments.Location.Y);
			tbDistance.Location = new Point(tbDistance.Location.X, tbNumOfSegments.Location.Y);

			btnDone.Text = FrameworkLocalization.Instance["GridManagerDone"];
			gpTools.Text = FrameworkLocalization.Instance["GridManagerTools"];
			lblDistance.Text = FrameworkLocalization.Instance["GridManagerDistance"];
			lblNumOfSegments.Text = FrameworkLocalization.Instance["GridManagerCopies"];
			Text = FrameworkLocalization.Instance["GridManagerTitle"];
		}

		#endregion

		#region Methods

		/// <summary>
		/// A button is visible only when the value contains every flag it needs. For example,
		/// Vertical | Long | Multisegment shows rbVerNc and rbVerMulti and hides the other six.
		/// rbSelection and btnDelete are not affected.
		/// </summary>
		public SegmentTools Tools
		{
			get
			{
				return _tools;
			}
			set
			{
				_tools = value;

				rbHorNc.Visible = _tools.HasAll(SegmentTools.Horizontal | SegmentTools.Long);
				rbVerNc.Visible = _tools.HasAll(SegmentTools.Vertical | SegmentTools.Long);

				rbHorSegment.Visible = _tools.HasAll(SegmentTools.Horizontal | SegmentTools.CutByNearest);
				rbVerSegment.Visible = _tools.HasAll(SegmentTools.Vertical | SegmentTools.CutByNearest);

				rbHorMulti.Visible = _tools.HasAll(SegmentTools.Horizontal | SegmentTools.Multisegment);
				rbVerMulti.Visible = _tools.HasAll(SegmentTools.Vertical | SegmentTools.Multisegment);

				rbFreeSegment.Visible = _tools.HasAll(SegmentTools.Free);

				rbArcSegment.Visible = _tools.HasAll(SegmentTools.Arc);
			}
		}

		/// <summary>
		/// Keeps only the vertical long and vertical multi tools and moves them into the first row.
		/// rbVerNc goes to (3,56) and rbVerMulti to (71,56). The multi-segment inputs then move up
		/// by one button height, 47 pixels, so gpMulti goes from y 162 to 115 and gpTools shrinks
		/// from 288 to 241.
		/// </summary>
		public void SetBalustradingTools()
		{
			this.Tools = SegmentTools.Vertical | SegmentTools.Long | SegmentTools.Multisegment;
			
			rbVerNc.Location = rbHorNc.Location;
			rbVerMulti.Location = rbHorSegment.Location;

			var shiftControls = new Control[]{ gpMulti, lblNumOfSegments, lblDistance, tbNumOfSegments, tbDistance};
			int deltaY = rbVerNc.Size.Height;
			foreach (var c in shiftControls) {
				c.Location = new Point(c.Location.X, c.Location.Y-deltaY);
			}
			gpTools.Height -= deltaY;
		}

		private void InitGdiControl()
		{
			_drawing = new VisualDrawingDatabase(_visualFactory);
			_gdiControl = new GdiUserControl(_drawing);
			_gdiControl.Dock = DockStyle.Fill;

			splitContainer.Panel2.Controls.Add(_gdiControl);
			// The factory draws into the same database and device as the control, so group content
			// appears in this control.
			_viewConfiguratorFactory = new RenviRen.Structure.GridManager.RenviRenViewFactory(_drawing, _gdiControl.Device, Settings);

			_gdiControl.ShowGrid = false;
			_gdiControl.BackgroundColor = new Vect4(0.95, 0.95, 0.95, 1);
			_gdiControl.DoubleClickFitEnabled = false;

			_gdiControl.KeyDown += _gdiControl_KeyDown;

			// AfterExecution repaints after each command, and the state-change event keeps the
			// undo/redo buttons in step with the stack.
			_commandStack.AfterExecution += _commandStack_AfterExecution;
			_commandStack.CommandStackStateChanged += _commandStack_CommandStackStatusChanged;
		}

		private void _commandStack_CommandStackStatusChanged(CommandStack pCommandStack , CommandStack.StateChangeTrigger trigger , Command[] commands)
		{
			btnUndo.Enabled = _commandStack.CanUndo;
			btnRedo.Enabled = _commandStack.CanRedo;
		}

		private void _commandStack_AfterExecution(CommandStack pCommandStack, CommandStack.StateChangeTrigger trigger, Command[] commands)
		{
			_gdiControl.Refresh();
		}

		private void _gdiControl_KeyDown(object sender, KeyEventArgs e)
		{
			// Handled on the drawing control's KeyDown, so the shortcuts work only while that
			// control has focus.
			if (e.Control && e.KeyCode == Keys.Z) {
				_commandStack.Undo();
			} else if (e.Control && e.KeyCode == Keys.Y) {
				_commandStack.Redo();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// unable to enable handling for selection tool before bounds are recalculated! Because of this, tool form must be shown first
			SetSelectionTool();
		}

		/// <summary>
		/// The configuration argument is not used; only the unfolding is passed on.
		/// </summary>
		void IGridManagerDialog.InitCPEditingGridPolygonGroup(IUnfolding unfolding, ExtendedGridManagerConfiguration configuration)
		{
			InitCPEditingGridPolygonGroup(unfolding);
		}

		public void InitCPEditingGridPolygonGroup(CoveringPlane coveringPlane)
		{
			GridPolygonGroup = CPEditingGridPolygonGroup.Create(coveringPlane, true,
				_viewConfiguratorFactory, false);

			// Fits the view to the drawing after the new group has been created.
			_gdiControl.FitInWindow();
		}

		public void InitCPEditingGridPolygonGroup(IUnfolding unfolding)
		{
			GridPolygonGroup = CPEditingGridPolygonGroup.Create(unfolding, true,
				_viewConfiguratorFactory, false);

			_gdiControl.FitInWindow();
		}

		public void InitMullionEditingGridPolygonGroup(IEnumerable<ProductInstance> sashOrLeafProducts, IObjectCache cache)
		{
			GridPolygonGroup = SashDivisionEditingGridPolygonGroup.Create(sashOrLeafProducts, cache, _viewConfiguratorFactory);

			_gdiControl.FitInWindow();
		}

		/// <summary>
		/// NoMultiSelection hides the multi inputs. The other two values choose which input is
		/// shown and what GetMultiSegmentData reports.
		/// </summary>
		private enum MultiselectionMode
		{
			NoMultiSelection,
			Distance,
			NumOfSegments
		}

		private void btnDone_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void ToolButtonSelectionChanged(object sender, EventArgs e)
		{
			var rb = sender as RadioButton;
			// Checking one radio button unchecks another, so this runs twice per switch. The
			// unchecked call returns here, which stops the tools being rebuilt twice.
			if (rb == null || !rb.Checked)
				return;

			// Removes the previous tool set before a new one is attached.
			_gdiControl.ClearTools();

			// The multi buttons return early because the final line would hide the inputs they
			// need. They restore the count or distance mode used last.
			if (rb == rbHorMulti) {
				SetMultiSegmentTool(Orientation.Horizontal);
				SetMultiselectionMode(_lastMultiselectionMode);
				return;
			}

			if (rb == rbVerMulti) {
				SetMultiSegmentTool(Orientation.Vertical);
				SetMultiselectionMode(_lastMultiselectionMode);
				return;
			}

			if (rb == rbSelection) {
				SetSelectionTool();
			} else if (rb == rbHorNc) {
				SetSegmentPlacementTool(Orientation.Horizontal, false);
			} else if (rb == rbVerNc) {
				SetSegmentPlacementTool(Orientation.Vertical, false);
			} else if (rb == rbHorSegment) {
				SetSegmentPlacementTool(Orientation.Horizontal, true);
			} else if (rb == rbVerSegment) {
				SetSegmentPlacementTool(Orientation.Vertical, true);
			} else if (rb == rbFreeSegment) {
				SetFreeSegmentTool();
			} else if (rb == rbArcSegment) {
				SetArcSegmentTool();
			}

			SetMultiselectionMode(MultiselectionMode.NoMultiSelection);
		}

		/// <summary>
		/// Callback for ClickAway and AfterCreateArc. If the selection button is not checked,
		/// checking it runs ToolButtonSelectionChanged, which clears the tools and attaches the
		/// selection set. If it is already checked, no CheckedChanged event fires, so the tools are
		/// cleared and rebuilt here.
		/// </summary>
		private void ExecSetSelectionTool()
		{
			if (!rbSelection.Checked)
				rbSelection.Checked = true;
			else
			{
				_gdiControl.ClearTools();
				SetSelectionTool();
			}
		}

		private void SetSelectionTool()
		{
			// Does not clear existing tools itself; callers do that, except the first call from
			// OnShown.
			var compositeTool = CompositeGDITool.CreateAndAttach(_gdiControl, _commandStack);

			var changeDimensionTool = new StraightSegmentMovementTool(GridPolygonGroup)
			{
				HandleSelection = false,
				CalculateComlexRangeOnMove = false,
				FeedbackScaleFactor = 1
			};

			var ncHandleMenuTool = new NCHandleMenuTool(GridPolygonGroup, _commandStack, this);

			var moveNcTool = new NetComponentMovementTool(GridPolygonGroup)
			{
				HandleSelection = false
			};

			// Node movement and arc bending are added only when the flags allow free or arc
			// segments.
			NetNodeMovementTool netPointsTool = null;
			if (_tools.HasAll(SegmentTools.Free)) {
				netPointsTool = new NetNodeMovementTool(GridPolygonGroup) {
					FeedbackScaleFactor = 1,
					ShowSnapFeedback = true
				};
			}

			ArcSegmentBendingTool bendArcSegmentTool = null;
			if (_tools.HasAll(SegmentTools.Arc)) {
				bendArcSegmentTool = new ArcSegmentBendingTool(GridPolygonGroup) {
					FeedbackScaleFactor = 1,
					HandleSelection = false
				};
			}

			var selectRowColTool = new BayHandleSelectionTool(GridPolygonGroup);

			moveNcTool.FeedbackScaleFactor = 1;

			// The same entity mask is given to both the selector and the lasso, so clicking and
			// dragging select the same kinds of entity.
			const GMEntities visibleGMEntities = (GMEntities)0x400000A6;

			var gridObjectSelectorTool = new GridObjectSelectorTool(GridPolygonGroup, visibleGMEntities) {
				HandleDeletingSegments = true
			};

			var lassoTool = new GridPolygonLassoTool(GridPolygonGroup) {
				SelectableEntities = visibleGMEntities
			};

			// Starts from the current lock checkbox state; later changes reach it through
			// LockOutlineChanged.
			_dimensionClickTool = new DimensionClickTool(GridPolygonGroup) {
				LockOutline = cbLockOutline.Checked,
				MinThickness = 100
			};
			_dimensionClickTool.ModelChanged += _dimensionClickTool_ModelChanged;

			lassoTool.DraggingSelection = true;

			// The order of the AddSubtool calls fixes the order of subtools in the composite. The
			// optional tools go in at fixed places: node movement first, and arc bending after
			// movement and before lasso.
			if (netPointsTool != null)
				compositeTool.AddSubtool(netPointsTool);

			compositeTool.AddSubtools(ncHandleMenuTool, gridObjectSelectorTool, changeDimensionTool, moveNcTool);

			if (bendArcSegmentTool != null)
				compositeTool.AddSubtool(bendArcSegmentTool);

			compositeTool.AddSubtools(lassoTool, selectRowColTool, _dimensionClickTool);
		}

		void _dimensionClickTool_ModelChanged(object info)
		{
		}

		private void SetSegmentPlacementTool(Orientation pOrientation, bool pCutByNearest)
		{
			var compositeTool = CompositeGDITool.CreateAndAttach(_gdiControl, _commandStack);
			
			// Used by rbHorSegment/rbVerSegment with pCutByNearest true and by rbHorNc/rbVerNc
			// with false. Clicking away returns to the selection tool.
			var hvTool = new HVSegmentPlacementTool(GridPolygonGroup, pOrientation, _commandStack);
			hvTool.SegmentClipMode = SegmentPlacementToolBase.ClipMode.PlaceOutsideClipped;
			hvTool.CutByNearestSegments = pCutByNearest;
			hvTool.ClickAway += ExecSetSelectionTool;
			hvTool.FeedbackScaleFactor = 1;

			compositeTool.AddSubtools(hvTool);
		}

		private void SetArcSegmentTool()
		{
			var compositeTool = CompositeGDITool.CreateAndAttach(_gdiControl, _commandStack);
			
			var arcTool = new ArcSegmentCreatorTool(GridPolygonGroup) {
				FeedbackScaleFactor = 1
			};

			var bendArcSegmentTool = new ArcSegmentBendingTool(GridPolygonGroup) {
				FeedbackScaleFactor = 1,
				HandleSelection = false
			};

			// Selection here is limited to arcs, so this mode picks, creates and bends arcs only.
			var selectArcTool = new GridObjectSelectorTool(GridPolygonGroup, GMEntities.Arc | GMEntities.NonHandle) {
				HandleDeletingSegments = true
			};

			compositeTool.AddSubtool(selectArcTool);
			compositeTool.AddSubtool(arcTool);
			compositeTool.AddSubtool(bendArcSegmentTool);

			// After one arc is created, the dialog goes back to the selection tool.
			arcTool.AfterCreateArc += ExecSetSelectionTool;
		}

		private void SetFreeSegmentTool()
		{
			var tool = new FreeSegmentPlacementTool(GridPolygonGroup, _commandStack) {
				FeedbackScaleFactor = 1,
				ShowSnapFeedback = true
			};
			tool.ClickAway += ExecSetSelectionTool;

			// Added directly to the control with no composite, unlike the other tools.
			_gdiControl.AddTool(tool);
		}

		private void SetMultiSegmentTool(Orientation orientation)
		{
			// GetMultiSegmentData is passed as a delegate, so count or distance is read when the
			// tool asks for it. Edits made after the tool is chosen therefore still apply.
			var tool = new Welnevan.GridManager.Tools.MultiSegmentPlacementTool(
				GridPolygonGroup, _commandStack, GetMultiSegmentData, orientation);
			tool.ClickAway += ExecSetSelectionTool;
			tool.FeedbackScaleFactor = 1;

			var compositeTool = CompositeGDITool.CreateAndAttach(_gdiControl, _commandStack);

			compositeTool.AddSubtool(tool);
		}

		private void SetMultiselectionMode(MultiselectionMode mode)
		{
			if (mode == MultiselectionMode.NoMultiSelection) {
				lblDistance.Visible = false;
				lblNumOfSegments.Visible = false;
				tbDistance.Visible = false;
				tbNumOfSegments.Visible = false;
				gpMulti.Visible = false;
			}
			else {
				// Remembered so that reselecting a multi tool restores this mode.
				_lastMultiselectionMode = mode;

				gpMulti.Visible = true;
				bool isNumOfSeg = mode == MultiselectionMode.NumOfSegments;
				lblNumOfSegments.Visible = isNumOfSeg;
				tbNumOfSegments.Visible = isNumOfSeg;
				lblDistance.Visible = !isNumOfSeg;
				tbDistance.Visible = !isNumOfSeg;
			}
		}

		private void MultiSegmentModeCheckChanged(object sender, EventArgs e)
		{
			var rb = sender as RadioButton;
			if (rb == null || !rb.Checked)
				return;

			// Any checked sender other than rbMulCount is treated as rbMulDist.
			if (rb == rbMulCount)
				SetMultiselectionMode(MultiselectionMode.NumOfSegments);
			else
				SetMultiselectionMode(MultiselectionMode.Distance);
		}

		/// <summary>
		/// In count mode with the default 5, it reports NumberOfSegments and 5.0. In distance mode
		/// with the default 1000, it reports Dimension and 1000.
		/// </summary>
		private void GetMultiSegmentData(out MultiSegmentPlacementDescriptor.PlacementType placementType, out double val)
		{
			if (_lastMultiselectionMode == MultiselectionMode.NumOfSegments) {
				placementType = MultiSegmentPlacementDescriptor.PlacementType.NumberOfSegments;
				val = tbNumOfSegments.Value;
			} else {
				placementType = MultiSegmentPlacementDescriptor.PlacementType.Dimension;
				val = tbDistance.DoubleValue;
			}
		}

		private void cbLockOutline_CheckedChanged(object sender, EventArgs e)
		{
			LockOutlineChanged();
		}

		private void LockOutlineChanged()
		{
			// Needs GridPolygonGroup to have been created by an Init method.
			GridPolygonGroup.LockOutline = cbLockOutline.Checked;
			_gdiControl.Refresh();
			if (_dimensionClickTool != null) {
				_dimensionClickTool.LockOutline = cbLockOutline.Checked;
			}
		}

		/// <summary>
		/// Exposed through ILockOutlineInfoProvider; NCHandleMenuTool receives this dialog as its
		/// provider.
		/// </summary>
		public bool LockOutline
		{
			get
			{
				return cbLockOutline.Checked;
			}
		}
		
		private void btnUndo_Click(object sender, EventArgs e)
		{
			_commandStack.Undo();
		}

		private void btnRedo_Click(object sender, EventArgs e)
		{
			_commandStack.Redo();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			// Runs through the command stack, so a deletion can be undone.
			var command = new GDeleteSelectedSegmentsCommand(GridPolygonGroup, -1, GMEntities.NonOutline);

			_commandStack.Execute(command);
		}

		#endregion
		
		DialogResult IGridManagerDialog.ShowDialog()
		{
			return ShowDialog();
		}
	}
}
