/*
 * Drives a two-stage editing mode for a structure's covering planes. In the first stage a
 * selection tool in the 3D graphics control picks covering planes, using one wireframe skeleton
 * per structure group. In the second stage the picked planes are unfolded into a 2D GDI drawing,
 * and their divisions are edited there on a command stack of their own. A normal run is Enter,
 * BeginComplexDivisionDefinition, InitComplexDivisionDefinition, then
 * EndComplexDivisionDefinition, which returns to selection; Leave ends the mode from selection.
 * StateChanging and StateChanged fire around each transition, and saving applies the 2D edits to
 * the wireframe as one command on the application command stack.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welnevan.GridManager;
using Welnevan.GridManager.Tools;
using Welnevan.GridManager.Tools.ExtendedGridManagerTools;
using RenviRen.Structure;
using System.Windows.Forms;
using Welnevan.GridManager.ViewManagement;
using RenviRen.Structure.GridManager;
using Welnevan.VisualModeler3.SceneGraph;
using RenviRen.Tools.GridManager;
using RenviRen.Tools.GridManager.CPMultiselection;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.Math.Geometry;
using Welnevan.Commands;
using Welnevan.Wireframe;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.Commands;
using GdiDrawingControl;
using VisualDrawing;
using WF = Welnevan.Wireframe;
using Orientation = Welnevan.Math.Geometry.Orientation;

namespace RenviRen.Tools
{
	/// <summary>
	/// Each public transition method checks CurrentState first and throws InvalidOperationException
	/// when it is called from the wrong state.
	/// </summary>
	public class ExtendedDivisionManager
	{
		/// <summary>
		/// The state starts as Inactive because it is the enum's default value.
		/// </summary>
		public enum State
		{
			Inactive,
			/// <summary>
			/// CPs can be selected
			/// </summary>
			SelectingCP,
			/// <summary>
			/// currently transforming between SelectingCP and ComplexDivisionDefinition
			/// </summary>
			ChangingToComplexDivisionDefinition,
			/// <summary>
			/// the user is working on the divisions of a number of covering planes
			/// </summary>
			ComplexDivisionDefinition
		}

		/// <summary>
		/// The StateChanging event and the StateChanged event each receive one of these values. For
		/// BeginComplexDefinition, StateChanging fires in BeginComplexDivisionDefinition and
		/// StateChanged fires at the end of InitComplexDivisionDefinition.
		/// </summary>
		public enum StateTransitionType
		{
			Entering, Leaving, BeginComplexDefinition, CancelComplexDefinition, SaveComplexDefinition
		}

		public delegate void TransitionDelegate(ExtendedDivisionManager mgr, StateTransitionType transitionType);
		public event TransitionDelegate StateChanging;
		public event TransitionDelegate StateChanged;
		public delegate void CoveringPlaneSelectionChangedDelegate(int selectionCount);
		public event CoveringPlaneSelectionChangedDelegate CoveringPlaneSelectionChanged;

		/// <summary>
		/// Relays every state change of the divisions command stack that
		/// InitComplexDivisionDefinition creates.
		/// </summary>
		public event CommandStack.CommandStackDelegate DivisionsCommandStackChanged;

		public delegate void ActiveGridPolygonsChangedDelegate(CPEditingGridPolygonGroup gpGroup);
		public event ActiveGridPolygonsChangedDelegate ActiveGridPolygonsChanged;

		/// <summary>
		/// Raised when 2D editing starts and when a placement tool reports a ClickAway.
		/// </summary>
		public event Action ResetTools;

		/// <summary>
		/// Relays debug key presses from the covering plane selection tool that InitCPTool creates.
		/// </summary>
		public event Action<char> DebugKeyPressed;

		private State _currentState;

		/// <summary>
		/// Holds one skeleton per structure group. InitCPTool rebuilds it, and the selection tool
		/// receives the same dictionary instance.
		/// </summary>
		private Dictionary<WireframeGroup, WireframeSkeleton> _skeletons = new Dictionary<WireframeGroup, WireframeSkeleton>();
		private CoveringPlaneSelectionTool _cpTool;
		/// <summary>
		/// Holds a snapshot of the tool's selection. It is null until the first selection change
		/// and is emptied when 2D editing ends.
		/// </summary>
		private CoveringPlane[] _selectedCoveringPlanes;

		/// <summary>
		/// Receives the edits made in the 2D view, so that undo and redo there affect only those
		/// edits. Only the final save goes on the application stack.
		/// </summary>
		private CommandStack _divisionsCommandStack;

		/// <summary>
		/// Stores the control's drawing from before 2D editing, so that
		/// EndComplexDivisionDefinition can put it back.
		/// </summary>
		private VisualDrawingDatabase _originalDrawing;
		private VisualDrawingDatabase _currentDrawing;

		private IWireframeResourceValidator _resourceValidator;

		/// <summary>
		/// The setter keeps the tools' localization culture and the grid manager tool's culture the
		/// same.
		/// </summary>
		public static CultureInfo CurrentCulture 
		{
			get
			{
				return RenviRenToolsLocalization.Culture;
			}
			set
			{
				RenviRenToolsLocalization.Culture = value;
				GridManagerTool.CurrentCulture = value;
			}
		}

		public RenviRen.Structure.Structure Structure { get; private set; }

		public GraphicsControl GraphicsControl { get; set; }

		public GdiUserControl GdiControl { get; set; }

		public VisualScene Scene { get; private set; }

		public RenviRenViewContext ViewContext { get; private set; }

		public CPEditingGridPolygonGroup GridPolygonGroup
		{
			get
			{
				return _gridPolygonGroup;
			}
		}

		private CPEditingGridPolygonGroup _gridPolygonGroup;

		public ExtendedGridManagerConfiguration Configuration { get; private set; }

		public CommandStack ApplicationCommandStack { get; private set; }

		/// <summary>
		/// Subscribes to the application stack so that the handler can validate wireframe resources
		/// again when a save is redone.
		/// </summary>
		public ExtendedDivisionManager(CommandStack applicationCommandStack, VisualScene scene, RenviRenViewContext viewContext,
			IWireframeResourceValidator resourceValidator,
			ExtendedGridManagerConfiguration configuration)
		{
			ApplicationCommandStack = applicationCommandStack;
			Scene = scene;
			ViewContext = viewContext;
			Configuration = configuration;
			_resourceValidator = resourceValidator;
			ShowToolTips = true;
			ApplicationCommandStack.CommandStackStateChanged += HandleApplicationCommandStackStateChanged;
		}

		/// <summary>
		/// The wireframe group each save of divisions was applied to.
		/// </summary>
		private readonly Dictionary<Command, WireframeGroup> _savedGroups = new Dictionary<Command, WireframeGroup>();

		/// <summary>
		/// A Reset clears the map of saves. Undo, execute and the other triggers are ignored. For
		/// example, if save command S was recorded for group G, undoing and then redoing S calls
		/// Validate(G).
		/// </summary>
		private void HandleApplicationCommandStackStateChanged(CommandStack commandStack, CommandStack.StateChangeTrigger trigger, Command[] commands)
		{
			if (trigger == CommandStack.StateChangeTrigger.Reset)
				_savedGroups.Clear();
			if (trigger != CommandStack.StateChangeTrigger.Redo)
				return;
			foreach (var command in commands)
			{
				WireframeGroup group;
				if (_savedGroups.TryGetValue(command, out group))
					_resourceValidator.Validate(group);
			}
		}

		/// <summary>
		/// Can be null before the first selection change.
		/// </summary>
		public IEnumerable<CoveringPlane> SelectedCoveringPlanes
		{
			get
			{
				return _selectedCoveringPlanes;
			}
		}

		/// <summary>
		/// Only usable after InitComplexDivisionDefinition has created the grid polygon group;
		/// before that this throws a NullReferenceException.
		/// </summary>
		private ViewManager ViewManager
		{
			get
			{
				return _gridPolygonGroup.ViewManager;
			}
		}

		#region state machine

		public State CurrentState
		{
			get { return _currentState; }
			private set
			{
				// component visibilities are handled in individual methods

				_currentState = value;
			}
		}

		/// <summary>
		/// Takes a copy of the selection and verifies it before listeners get the new count, so a
		/// bad selection throws before any notification.
		/// </summary>
		private void HandleCpSelectionChanged()
		{
			_selectedCoveringPlanes = _cpTool.SelectedCoveringPlanes.ToArray();

			CheckCpSelection();

			if (CoveringPlaneSelectionChanged != null)
				CoveringPlaneSelectionChanged(_selectedCoveringPlanes.Length);
		}

		private void UpdateWireframeSkeleton(WireframeGroup group)
		{
			_skeletons[group] = new WireframeSkeleton(group);
		}

		/// <summary>
		/// The skeletons are rebuilt from the current structure groups, so after a save the next
		/// selection works on the updated wireframe. The old tool is detached only if it is still
		/// the active user tool.
		/// </summary>
		private void InitCPTool()
		{
			_skeletons.Clear();
			foreach (var group in Structure.StructureGroups)
			{
				UpdateWireframeSkeleton(group);
			}

			if (GraphicsControl.UserTool == _cpTool)
			{
				GraphicsControl.UserTool = null;
			}
			_cpTool = new CoveringPlaneSelectionTool(ViewContext, Scene, _skeletons);
			_cpTool.SelectionChanged += HandleCpSelectionChanged;
			GraphicsControl.UserTool = _cpTool;

			// Each new tool gets its own lambda, which forwards its debug keys through this
			// manager's event.
			_cpTool.DebugKeyPressed += (c) =>
				{
					if (DebugKeyPressed != null) DebugKeyPressed(c);
				};
		}



		private void FireStateChanging(StateTransitionType transitionType)
		{
			if (StateChanging != null) StateChanging(this, transitionType);
		}

		private void FireStateChanged(StateTransitionType transitionType)
		{
			if (StateChanged != null) StateChanged(this, transitionType);
		}

		/// <summary>
		/// Structure is assigned before StateChanging fires, so handlers can already read it.
		/// </summary>
		public void Enter(RenviRen.Structure.Structure structure)
		{
			if (CurrentState != State.Inactive)
			{
				throw new InvalidOperationException("Invalid state for calling EnterSelectingCoveringPlanes()");
			}

			Structure = structure;

			FireStateChanging(StateTransitionType.Entering);

			InitCPTool();
			CurrentState = State.SelectingCP;

			FireStateChanged(StateTransitionType.Entering);
		}

		/// <summary>
		/// Only valid from SelectingCP; 2D editing must be ended with EndComplexDivisionDefinition
		/// first.
		/// </summary>
		public void Leave()
		{
			if (CurrentState != State.SelectingCP)
			{
				throw new InvalidOperationException("Invalid state for calling Leave()");
			}

			FireStateChanging(StateTransitionType.Leaving);

			GraphicsControl.UserTool = null;
			CurrentState = State.Inactive;

			FireStateChanged(StateTransitionType.Leaving);
		}

		/// <summary>
		/// Decides whether SetSelectionTool adds the lasso tool; HandleGPGTransformed recomputes it
		/// after each orientation change.
		/// </summary>
		bool _needLassoSelection = true;

		/// <summary>
		/// Only moves to the intermediate state; InitComplexDivisionDefinition performs the actual
		/// setup.
		/// </summary>
		public void BeginComplexDivisionDefinition()
		{
			if (CurrentState != State.SelectingCP)
			{
				throw new InvalidOperationException("Invalid state for calling BeginEditingDivisions2D()!");
			}

			if (_cpTool.SelectionCount == 0)
			{
				throw new InvalidOperationException("No covering planes selected!");
			}

			FireStateChanging(StateTransitionType.BeginComplexDefinition);

			// A StateChanging handler may already have run InitComplexDivisionDefinition; in that
			// case the state is ComplexDivisionDefinition and must not be reset to the
			// intermediate state.
			if (CurrentState != State.ComplexDivisionDefinition)
			{
				CurrentState = State.ChangingToComplexDivisionDefinition;
			}
		}

		public static void PrintResources(IEnumerable<WireframeElement> elements, string name)
		{
		}

		public static void PrintResources(IWireframeElementSource wf, string headerMessage = null)
		{
		}

		/// <summary>
		/// Every selected plane must have a face in the skeleton of the tool's selected group,
		/// otherwise an exception is thrown. A group with no skeleton entry makes the dictionary
		/// indexer throw KeyNotFoundException.
		/// </summary>
		private void CheckCpSelection()
		{
			foreach (var cp in _selectedCoveringPlanes)
			{
				var sf = _skeletons[_cpTool.SelectedWireframeGroup].GetSkeletonFace(cp);
				if (sf == null)
					throw new Exception("CheckCpSelection failed!");
			}
		}

		/// <summary>
		/// InitComplexDivisionDefinition prepares the 2D editing of division properties for the covering planes in <see cref="SelectedCoveringPlanes"/>
		/// </summary>
		public void InitComplexDivisionDefinition()
		{
			PrintResources(_cpTool.SelectedWireframeGroup, "Before unfolding");

			// The skeleton of the selected group is shared with the unfolding and the grid polygon
			// group. GridPolygonDistance sets the spacing of the unfolded polygons.
			var skeleton = _skeletons[_cpTool.SelectedWireframeGroup];
			var unfolding = new Unfolding(skeleton, _selectedCoveringPlanes, Configuration.GridPolygonDistance);

			// The current drawing is kept so that EndComplexDivisionDefinition can restore it; the
			// 2D edits go into a new drawing database.
			_originalDrawing = GdiControl.Drawing;
			var df = new GdiVisualDrawingFactory();
			_currentDrawing = new VisualDrawingDatabase(df);

			// A new stack is made on each entry, so undo history from an earlier 2D session is not
			// carried over.
			_divisionsCommandStack = new CommandStack();
			_divisionsCommandStack.CommandStackStateChanged += HandleDivisionsCommandStackStateChanged;

			// setup 2d drawing control
			GdiControl.Dock = DockStyle.Fill;
			GdiControl.ShowGrid = false;
			GdiControl.BackgroundColor = Configuration.ViewConfiguration.BackgroundColor;
			GdiControl.DoubleClickFitEnabled = false;
			// The handler is removed before it is added, so repeated entries do not attach it
			// twice.
			GdiControl.KeyDown -= GdiControl_KeyDown;
			GdiControl.KeyDown += GdiControl_KeyDown;
			GdiControl.Drawing = _currentDrawing;

			// The configuration has to point at the new device and drawing before the grid polygon
			// group is created with it.
			Configuration.CurrentDevice = GdiControl.Device;
			Configuration.CurrentDrawing = _currentDrawing;

			_gridPolygonGroup = CPEditingGridPolygonGroup.Create(unfolding, true, null, false, null, Configuration, skeleton);
			_gridPolygonGroup.ActiveGridPolygonsChanged += (gpg) => HandleActiveGridPolygonsChanged();
			// Called once directly, so the roof flag and the view mask are set before any change
			// event occurs.
			HandleActiveGridPolygonsChanged();

			ViewManager.VisibleViews = GMViewTypes.CenterLines | GMViewTypes.Profile;

			ViewManager.UpdateViews(true);
			GdiControl.FitInWindow();
			GdiControl.Refresh();

			// Listeners are reset first, and then the selection tool is installed as the default
			// tool.
			RaiseResetTools();
			SetSelectionTool();

			// The state changes only once setup has finished, which is why StateChanged for
			// BeginComplexDefinition fires here.
			CurrentState = State.ComplexDivisionDefinition;
			FireStateChanged(StateTransitionType.BeginComplexDefinition);
		}

		/// <summary>
		/// When only roof faces are active, all views are allowed; otherwise the
		/// Polygon_West_East_Northwards view is taken out of the global mask.
		/// </summary>
		private void HandleActiveGridPolygonsChanged()
		{
			OnlyRoofFacesActive = _gridPolygonGroup.OnlyRoofFacesActive;
			_gridPolygonGroup.ViewManager.GlobalViewMask =
				OnlyRoofFacesActive ?
				  GMViewTypes.All
				: GMViewTypes.All & ~GMViewTypes.Polygon_West_East_Northwards;
			if (ActiveGridPolygonsChanged != null)
			{
				ActiveGridPolygonsChanged(_gridPolygonGroup);
			}
		}

		/// <summary>
		/// EndComplexDivisionDefinition leaves the 2D editing of divisions; if <paramref name="save"/> is true, the changes are applied to the wireframe.
		/// </summary>
		public void EndComplexDivisionDefinition(bool save)
		{
			if (CurrentState != State.ComplexDivisionDefinition)
			{
				throw new InvalidOperationException("Invalid state for calling EndEditingDivisions2D()!");
			}

			// The same transition type is passed to StateChanging and StateChanged, so listeners
			// can tell a save from a cancel.
			var stateTransitionType = save
				? StateTransitionType.SaveComplexDefinition
				: StateTransitionType.CancelComplexDefinition;

			FireStateChanging(stateTransitionType);

			if (save)
			{
				foreach (var cp in _selectedCoveringPlanes)
				{
					// Every selected plane is flagged as manually modified before the changes are
					// applied.
					cp.Data[CoveringPlaneFlags.ManuallyModified] = true;
				}

				var command = new ApplyGridManagerChangesToWireframeCommand(new[] { _gridPolygonGroup });
				// The command is set to preserve only the resources of transformed elements.
				command.ResourcePreservationMode = ResourcePreservationMode.OnlyTransformed;

				// The group of the first selected plane is used as the group of the save; First
				// throws on an empty selection.
				var wbs = _selectedCoveringPlanes.First().Group;

				// The save runs on the application command stack, so it can be undone there as one
				// step; the resources of the affected group are validated afterwards, and again
				// whenever the save is redone, since the command restores only the resources it
				// preserved.
				_savedGroups[command] = wbs;
				ApplicationCommandStack.Execute(command);
				_resourceValidator.Validate(wbs);

				// Structure views and the scene are refreshed only after a save, because a cancel
				// leaves the wireframe unchanged.
				Structure.UpdateViews();
				Scene.CommitChanges();
			}

			_cpTool.ClearSelection();

			_selectedCoveringPlanes = new CoveringPlane[0];

			// return to original drawing
			if (_originalDrawing != null)
			{
				GdiControl.Drawing = _originalDrawing;
			}

			// A new selection tool is created on a cancel as well as after a save, and the
			// skeletons are rebuilt from the structure groups.
			InitCPTool();

			CurrentState = State.SelectingCP;

			FireStateChanged(stateTransitionType);
		}

		private void DebugPrintInternalEdgeResources()
		{
		}

		public bool OnlyRoofFacesActive
		{
			get;
			private set;
		}

		public bool ShowToolTips
		{
			get;
			set;
		}

		private void HandleDivisionsCommandStackStateChanged(CommandStack commandStack, CommandStack.StateChangeTrigger trigger, Command[] commands)
		{
			if (DivisionsCommandStackChanged != null)
			{
				DivisionsCommandStackChanged(commandStack, trigger, commands);
			}
		}

		#endregion // state machine

		/// <summary>
		/// Only acts in 2D editing. Ctrl+Z and Ctrl+Y undo and redo on the divisions stack, and the
		/// views are updated after any key in that state.
		/// </summary>
		private void GdiControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (CurrentState != State.ComplexDivisionDefinition)
			{
				return;
			}

			if (e.Control && e.KeyCode == Keys.Z)
			{
				_divisionsCommandStack.Undo();
			}
			else if (e.Control && e.KeyCode == Keys.Y)
			{
				_divisionsCommandStack.Redo();
			}

			_gridPolygonGroup.ViewManager.UpdateViews(true);
		}

		private void CheckComplexDefinition()
		{
			if (CurrentState != State.ComplexDivisionDefinition)
			{
				throw new InvalidOperationException();
			}
		}

		#region related to view

		/// <summary>
		/// This property and the two that follow read the ViewManager's visible views, so they need
		/// 2D editing to have started.
		/// </summary>
		public bool CenterLinesVisible
		{
			get
			{
				return GetVisibility(GMViewTypes.CenterLines);
			}
		}

		public bool ProfilesVisible
		{
			get
			{
				return GetVisibility(GMViewTypes.Profile);
			}
		}

		public bool InfillsVisible
		{
			get
			{
				return GetVisibility(GMViewTypes.Infill);
			}
		}

		/// <summary>
		/// Replaces the whole visible-view mask. For example, (true, false, true) gives CenterLines
		/// | Infill, plus DebugNetNode when the configuration enables it.
		/// </summary>
		public void SetDivisionElementsVisibility(bool centerLinesVisible, bool profilesVisible, bool infillsVisible)
		{
			var vt = GMViewTypes.None;
			if (centerLinesVisible) vt |= GMViewTypes.CenterLines;
			if (profilesVisible) vt |= GMViewTypes.Profile;
			if (infillsVisible) vt |= GMViewTypes.Infill;
			if (Configuration.ShowDebugNetNodeViews) vt |= GMViewTypes.DebugNetNode;

			ViewManager.VisibleViews = vt;
			ViewManager.UpdateViews(true);
			GdiControl.Refresh();
		}

		private bool GetVisibility(GMViewTypes viewType)
		{
			return GMUtils.HasAny(ViewManager.VisibleViews, viewType);
		}

		#endregion

		#region tools

		private CompositeGDITool _compositeTool;

		/// <summary>
		/// Each Set...Tool method starts here, so only one tool set is active at a time. The old
		/// orientation tool is detached first so that it can no longer rebuild the tools.
		/// </summary>
		private void ResetCompositeTool()
		{
			if (_orientationTool != null)
			{
				_orientationTool.TransformFinished -= HandleGPGTransformed;
			}

			GdiControl.ClearTools();
			// The composite tool is created with the divisions stack, so the subtools work against
			// that stack instead of the application stack.
			_compositeTool = CompositeGDITool.CreateAndAttach(GdiControl, _divisionsCommandStack);
		}

		XGridObjectSelectionTool _selectionTool;
		XLassoSelectionTool _lassoSelectionTool;
		XOrientationChangingTool _orientationTool;
		/// <summary>
		/// Selection covers segments, infill planes and center lines, while hovering also covers
		/// profiles.
		/// </summary>
		public void SetSelectionTool()
		{
			ResetCompositeTool();

			_selectionTool = new XGridObjectSelectionTool(ViewManager);
			_lassoSelectionTool = new XLassoSelectionTool(ViewManager);
			_lassoSelectionTool.EntityFilter = _selectionTool.EntityFilter =
				GMEntities.Segment | GMEntities.InfillPlane | GMEntities.CenterLine;
			_selectionTool.HoverableEntityFilter =
				GMEntities.InfillPlane | GMEntities.Segment | GMEntities.CenterLine | GMEntities.Profile;

			if (ShowToolTips)
			{
				_selectionTool.ToolTips = TooltipTextCollection.Default;
			}
			else
			{
				_selectionTool.ToolTips = TooltipTextCollection.Empty;
			}

			var straightSegmentMovementTool = new XStraightSegmentMovementTool(ViewManager);

			// since in ExtendedDivisionManager mode the user is not supposed to edit the structure but only the divisions
			// we change the behaviour of XStraightSegmentMovementTool to disallow selections on MouseDown
			straightSegmentMovementTool.HandleSelection = false;
			straightSegmentMovementTool.CalculateComplexRangeOnMove = false;

			var netComponentMovementTool = new XNetComponentMovementTool(ViewManager);
			var resourceChangingTool = new XResourceChangingTool(ViewManager, Configuration.ResourcePrototypes);
			var changeDimensionsTool = new XChangeDimensionsTool(ViewManager);
			var changeActivePolygonTool = new XChangeActiveGridPolygonsTool(ViewManager);
			_orientationTool = new XOrientationChangingTool(ViewManager);
			_orientationTool.TransformFinished += HandleGPGTransformed;
			var testTool = new GMTestTool(ViewManager);

			_compositeTool.AddSubtool(_selectionTool);
			// The lasso is left out when the last orientation change did not keep the unit Y
			// direction, as HandleGPGTransformed works out.
			if (_needLassoSelection)
			{
				_compositeTool.AddSubtool(_lassoSelectionTool);
			}
			_compositeTool.AddSubtools(
				straightSegmentMovementTool,
				netComponentMovementTool,
				resourceChangingTool,
				changeDimensionsTool,
				changeActivePolygonTool,
				_orientationTool,
				testTool
				);
		}

		/// <summary>
		/// Maps (0,1) and (0,2) through the hidden transform; their difference is the image of the
		/// unit Y direction, with any translation cancelled out. For a translation only, by (3,4),
		/// u becomes (3,5) and v becomes (3,6), so d is (0,1) and the lasso stays enabled.
		/// </summary>
		private void HandleGPGTransformed()
		{
			var tr = GridPolygonGroup.HiddenTransform;
			var u = Vect2.UnitY;
			var v = Vect2.UnitY * 2.0;
			tr.HomogeneTransform(ref u);
			tr.HomogeneTransform(ref v);

			var d = v - u;
			var e = Vect2.UnitY;
			_needLassoSelection = GridPolygonGroup.Apx.Equals(ref e, ref d);

			// Rebuilds the tool set so that the new lasso setting takes effect.
			SetSelectionTool();
		}

		/// <summary>
		/// SetSegmentPlacementTool activates an XHVSegmentPlacementTool and removes any existing tools
		/// </summary>
		/// <param name="orientation">the orientation of newly placed segments</param>
		public void SetSegmentPlacementTool(Orientation orientation, bool cutByNearest)
		{
			ResetCompositeTool();

			var tool = new XHVSegmentPlacementTool(ViewManager, orientation);
			tool.CutByNearestSegments = cutByNearest;
			// A click away from the placement raises ResetTools, so listeners can switch back from
			// this tool.
			tool.ClickAway += RaiseResetTools;

			_compositeTool.AddSubtool(tool);
		}

		/// <summary>
		/// Reads _multiSegmentTool, which SetMultiSegmentTool assigns. Rectangle placement maps to
		/// LandingDeck, and any other placement type maps to RoofSpan.
		/// </summary>
		public XSegmentPlacementToolBase.ClipMode CurrentMultisegmentClipMode
		{
			get
			{
				return _multiSegmentTool.CurrentMultisegmentPlacementType == XMultiSegmentToolBase.MultisegmentPlacementType.Rectangle
						? XSegmentPlacementToolBase.ClipMode.LandingDeck
						: XSegmentPlacementToolBase.ClipMode.RoofSpan;
			}
		}

		public XMultiSegmentToolBase.IMultisegmentDataProvider MultisegmentDataProvider
		{
			get;
			set;
		}

		private void CheckMultisegmentDataProvider()
		{
			if (MultisegmentDataProvider == null)
			{
				throw new Exception("No MultisegmentDataProvider has been set!");
			}
		}

		XMultisegmentTool _multiSegmentTool;
		XRadialMultisegmentTool _radialMultiSegmentTool;

		/// <summary>
		/// MultisegmentDataProvider has to be set beforehand. Segments extend to both ends and snap
		/// within 5 pixels.
		/// </summary>
		public void SetMultiSegmentTool(Orientation orientation, bool cutByNearest)
		{
			CheckMultisegmentDataProvider();

			ResetCompositeTool();

			_multiSegmentTool = new XMultisegmentTool(ViewManager, MultisegmentDataProvider, orientation);
			// Pushes a filter that limits Rectangle placement to roof polygons.
			_multiSegmentTool.Filters.Push(OnlyRoofPolygonsForMultisegmentToolFilter);
			_multiSegmentTool.ClickAway += RaiseResetTools;

			_multiSegmentTool.SegmentClipMode = XSegmentPlacementToolBase.ClipMode.ExtendToBothEnds;
			_multiSegmentTool.SnapRangeInPixels = 5.0;

			_compositeTool.AddSubtool(_multiSegmentTool);
		}

		/// <summary>
		/// Uses the same provider as the multisegment tool, but clips with Extend instead of
		/// ExtendToBothEnds.
		/// </summary>
		public void SetRadialMultiSegmentTool()
		{
			CheckMultisegmentDataProvider();

			ResetCompositeTool();

			XRadialMultisegmentTool tool = new XRadialMultisegmentTool(ViewManager, MultisegmentDataProvider);
			tool.ClickAway += RaiseResetTools;

			tool.SegmentClipMode = XSegmentPlacementToolBase.ClipMode.Extend;
			tool.SnapRangeInPixels = 5.0;

			_radialMultiSegmentTool = tool;

			_compositeTool.AddSubtool(tool);
		}

		/// <summary>
		/// The cast relies on this filter being pushed only onto an XMultisegmentTool. Any
		/// placement type other than Rectangle gets every polygon.
		/// </summary>
		private static IEnumerable<GridPolygon> OnlyRoofPolygonsForMultisegmentToolFilter(XGridManagerTool tool, IEnumerable<GridPolygon> gridPolygons)
		{
			var msTool = (XMultisegmentTool)tool;

			if (msTool.CurrentMultisegmentPlacementType == XMultiSegmentToolBase.MultisegmentPlacementType.Rectangle)
			{
				return gridPolygons.Where((gp) => gp.GetClassifiaction() == CPClassification.Roof);
			}
			else
			{
				return gridPolygons;
			}
		}

		/// <summary>
		/// Unlike the key handler, Undo and Redo also refresh the GDI control after updating the
		/// views.
		/// </summary>
		public void Undo()
		{
			_divisionsCommandStack.Undo();

			ViewManager.UpdateViews(true);
			GdiControl.Refresh();
		}

		public void Redo()
		{
			_divisionsCommandStack.Redo();

			ViewManager.UpdateViews(true);
			GdiControl.Refresh();
		}

		private void RaiseResetTools()
		{
			if (ResetTools != null) ResetTools();
		}

		#endregion

		/// <summary>
		/// Runs the delete only when the command's Check accepts the group. The command goes on the
		/// divisions stack, so Undo can revert it.
		/// </summary>
		public void DeleteSelectedSegments()
		{
			if (GDeleteSelectedSegmentsCommand.Check(_gridPolygonGroup))
			{
				var command = new GDeleteSelectedSegmentsCommand(_gridPolygonGroup, -1, GMEntities.Profile | GMEntities.Segment | GMEntities.CenterLine);
				_divisionsCommandStack.Execute(command);
				ViewManager.UpdateViews(true);
				GdiControl.Refresh();
			}
		}
	} // class ExtendedDivisionManager 
} // namespace RenviRen.Tools
