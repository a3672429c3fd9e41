/*
 * Runs the editing of divisions on the selected covering planes as a small state machine. Enter
 * moves it from Inactive to SelectingCP, and Leave moves it back. BeginComplexDivisionDefinition
 * only raises the changing events and sets an intermediate state. InitComplexDivisionDefinition
 * then builds the unfolded grid polygon group, swaps the control's drawing, creates a separate
 * divisions command stack and installs the default tools. While the definition is open, the tool
 * setters swap the active tool set, and Undo, Redo or the keyboard work on the divisions stack.
 * EndComplexDivisionDefinition either applies the result as one command on the application stack
 * or discards it, then restores the previous drawing.
 */
using GdiDrawingControl;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Tools;
using Welnevan.GridManager.Tools.ExtendedGridManagerTools;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Presentation.Winforms.Framework.Tools.GridManager;
using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using RenviRen.Structure;
using RenviRen.Structure.GridManager;
using VisualDrawing;
using Orientation = Welnevan.Math.Geometry.Orientation;
using RenviRenViewContext = RenviRen.Tools.RenviRenViewContext;
using RenviRenToolsLocalization = RenviRen.Tools.RenviRenToolsLocalization;
using Welnevan.GridManager.Commands;

namespace Presentation.Winforms.Framework.Tools {
    public class HydroExtendedDivisionManager {
        /// <summary>
        /// The getter reads the localization culture; the setter also pushes the value to
        /// GridManagerTool, so tool texts and localized strings use the same culture.
        /// </summary>
        public static CultureInfo CurrentCulture {
            get {
                return RenviRenToolsLocalization.Culture;
            }
            set {
                RenviRenToolsLocalization.Culture = value;
                GridManagerTool.CurrentCulture = value;
            }
        }

        /// <summary>
        /// Cache keyed by wireframe group, written by UpdateWireframeSkeleton and read by
        /// CheckCpSelection. Reading a group with no entry makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<WireframeGroup, WireframeSkeleton> _skeletons = new Dictionary<WireframeGroup, WireframeSkeleton>();

        public enum State {
            Inactive,
            SelectingCP,
            ChangingToComplexDivisionDefinition,
            ComplexDivisionDefinition
        };

        /// <summary>
        /// Starts Inactive, which is the only state Enter accepts.
        /// </summary>
        private State _currentState = State.Inactive;

        public Structure Structure { get; private set; }

        public GdiUserControl GdiControl { get; set; }
        public RenviRenViewContext ViewContext { get; private set; }
        public ExtendedGridManagerConfiguration Configuration { get; private set; }
        public delegate void CoveringPlaneSelectionChangedDelegate(int selectionCount);
        /// <summary>
        /// Set by the host. InitComplexDivisionDefinition and EndComplexDivisionDefinition both
        /// take the group from First(), so an empty list throws InvalidOperationException there.
        /// </summary>
        public List<CoveringPlane> SelectedCoveringPlanes { get; set; }

        public CPEditingGridPolygonGroup GridPolygonGroup { get { return _gridPolygonGroup; } }

        public CommandStack ApplicationCommandStack { get; private set; }

        /// <summary>
        /// A new stack is created on each InitComplexDivisionDefinition. Edits made during a
        /// definition stay here, and only the final apply command reaches ApplicationCommandStack.
        /// </summary>
        private CommandStack _divisionsCommandStack;
        /// <summary>
        /// The drawing shown before InitComplexDivisionDefinition swapped in _currentDrawing;
        /// EndComplexDivisionDefinition puts it back.
        /// </summary>
        private VisualDrawingDatabase _originalDrawing;
        private VisualDrawingDatabase _currentDrawing;

        private CPEditingGridPolygonGroup _gridPolygonGroup;
        private CompositeGDITool _compositeTool;
        private XGridObjectSelectionTool _selectionTool;
        private XLassoSelectionTool _lassoSelectionTool;
        private XOrientationChangingTool _orientationTool;
        private XMultisegmentTool _multiSegmentTool;
        private XRadialMultisegmentTool _radialMultiSegmentTool;
        /// <summary>
        /// Must be set before SetMultiSegmentTool or SetRadialMultiSegmentTool, which check it
        /// first.
        /// </summary>
        public XMultiSegmentToolBase.IMultisegmentDataProvider MultisegmentDataProvider { get; set; }

        /// <summary>
        /// Recomputed by HandleGPGTransformed; decides whether SetSelectionTool adds the lasso
        /// subtool.
        /// </summary>
        private bool _needLassoSelection = true;

        public bool OnlyRoofFacesActive { get; private set; }

        private readonly IWireframeResourceValidator _resourceValidator;

        /// <summary>
        /// Only stores dependencies. Structure comes from Enter and GdiControl from the host, and
        /// both are needed before a definition starts.
        /// </summary>
        public HydroExtendedDivisionManager(CommandStack applicationCommandStack, RenviRenViewContext viewContext, IWireframeResourceValidator resourceValidator, ExtendedGridManagerConfiguration configuration) {
            ApplicationCommandStack = applicationCommandStack;
            ViewContext = viewContext;
            Configuration = configuration;
            _resourceValidator = resourceValidator;

            ShowToolTips = true;
        }

        /// <summary>
        /// Valid only after InitComplexDivisionDefinition has created _gridPolygonGroup; every tool
        /// setter and visibility member goes through it.
        /// </summary>
        private ViewManager ViewManager {
            get { return _gridPolygonGroup.ViewManager; }
        }

        public State CurrentState {
            get { return _currentState; }
            private set {
                _currentState = value;
            }
        }

        private void UpdateWireframeSkeleton(WireframeGroup group) {
            _skeletons[group] = new WireframeSkeleton(group);
        }

        public delegate void TransitionDelegate(HydroExtendedDivisionManager mgr, StateTransitionType transitionType);

        public enum StateTransitionType {
            Entering,
            Leaving,
            BeginComplexDefinition,
            CancelComplexDefinition,
            SaveComplexDefinition,
            Revoked,
            Committed,
            Aborded
        };

        /// <summary>
        /// StateChanging is raised before CurrentState changes and StateChanged after, both
        /// carrying the same transition type.
        /// </summary>
        public event TransitionDelegate StateChanging;
        public event TransitionDelegate StateChanged;

        private void FireStateChanging(StateTransitionType transitionType) {
            if (StateChanging != null) {
                StateChanging(this, transitionType);
            }
        }

        private void FireStateChanged(StateTransitionType transitionType) {
            if (StateChanged != null) {
                StateChanged(this, transitionType);
            }
        }

        /// <summary>
        /// Structure is assigned before the changing event, so StateChanging handlers can already
        /// read it.
        /// </summary>
        public void Enter(Structure structure) {
            if (CurrentState != State.Inactive) {
                throw new InvalidOperationException("Invalid state for calling EnterSelectingCoveringPlanes()");
            }

            Structure = structure;

            FireStateChanging(StateTransitionType.Entering);
            CurrentState = State.SelectingCP;
            FireStateChanged(StateTransitionType.Entering);
        }

        /// <summary>
        /// Only valid from SelectingCP, so an open complex definition must be ended before leaving.
        /// </summary>
        public void Leave() {
            if (CurrentState != State.SelectingCP) {
                throw new InvalidOperationException("Invalid state for calling Leave()");
            }

            FireStateChanging(StateTransitionType.Leaving);
            CurrentState = State.Inactive;
            FireStateChanged(StateTransitionType.Leaving);
        }

        public void BeginComplexDivisionDefinition() {
            if (CurrentState != State.SelectingCP) {
                throw new InvalidOperationException("Invalid state for calling BeginEditingDivisions2D()!");
            }

            // Raises two StateChanging events in a row. The matching StateChanged for
            // BeginComplexDefinition comes later, from InitComplexDivisionDefinition.
            FireStateChanging(StateTransitionType.BeginComplexDefinition);
            // The covering-plane selection gives way to the complex definition: a host opens its
            // division editor on Revoked.
            FireStateChanging(StateTransitionType.Revoked);
            // A StateChanging handler may already have run InitComplexDivisionDefinition
            // synchronously and reached ComplexDivisionDefinition; this check keeps that state
            // from being overwritten with the intermediate one.
            if (CurrentState != State.ComplexDivisionDefinition) {
                CurrentState = State.ChangingToComplexDivisionDefinition;
            }
        }

        public static void PrintResources(IEnumerable<WireframeElement> elements, string name) {
        }

        public static void PrintResources(IWireframeElementSource wf, string headerMessage = null) {
        }

        /// <summary>
        /// Throws for the first selected plane that has no face in the cached skeleton of its
        /// group. UpdateWireframeSkeleton must have run for every group involved.
        /// </summary>
        private void CheckCpSelection() {
            foreach (var coveringPlane in SelectedCoveringPlanes) {
                var skSurface = _skeletons[coveringPlane.Group].SkeletonFaces.FirstOrDefault(sk => sk.CoveringPlane == coveringPlane);
                if (skSurface == null) {
                    throw new Exception("CheckCpSelection failed!");
                }
            }
        }

        /// <summary>
        /// Does not check CurrentState itself. The skeleton is built from the first selected
        /// plane's group, and all selected planes are passed to Unfolding with
        /// Configuration.GridPolygonDistance.
        /// </summary>
        public void InitComplexDivisionDefinition() {
            var skeleton = new WireframeSkeleton(SelectedCoveringPlanes.First().Group);
            var unfolding = new Unfolding(skeleton, SelectedCoveringPlanes, Configuration.GridPolygonDistance);

            _originalDrawing = GdiControl.Drawing;
            var drawingFactory = new GdiVisualDrawingFactory();
            _currentDrawing = new VisualDrawingDatabase(drawingFactory);
            _divisionsCommandStack = new CommandStack();
            // Divisions stack changes are forwarded to DivisionsCommandStackChanged subscribers
            // through HandleDivisionsCommandStackStateChanged.
            _divisionsCommandStack.CommandStackStateChanged += HandleDivisionsCommandStackStateChanged;

            GdiControl.Dock = DockStyle.Fill;
            GdiControl.ShowGrid = false;
            GdiControl.BackgroundColor = Configuration.ViewConfiguration.BackgroundColor;
            GdiControl.DoubleClickFitEnabled = false;

            // Removing before adding keeps exactly one key handler when several definitions are
            // opened on the same control.
            GdiControl.KeyDown -= GdiControl_KeyDown;
            GdiControl.KeyDown += GdiControl_KeyDown;

            GdiControl.Drawing = _currentDrawing;
            // The device and drawing are stored in Configuration before
            // CPEditingGridPolygonGroup.Create receives it, so the group is created with a
            // configuration already pointing at the new drawing.
            Configuration.CurrentDevice = GdiControl.Device;
            Configuration.CurrentDrawing = _currentDrawing;

            _gridPolygonGroup = CPEditingGridPolygonGroup.Create(unfolding, true,  profiledConfig: Configuration, skeleton: skeleton);
            _gridPolygonGroup.ActiveGridPolygonsChanged += gpg => {
                HandleActiveGridPolygonsChanged();
            };
            // Called once directly after subscribing, so OnlyRoofFacesActive and the view mask
            // match the initial active polygons.
            HandleActiveGridPolygonsChanged();

            // Opens with center lines and profiles visible and infills hidden.
            ViewManager.VisibleViews = GMViewTypes.GMNetComponentCenterLinesView | GMViewTypes.GMNetComponentProfilesView;
            ViewManager.UpdateViews(true);

            GdiControl.FitInWindow();
            GdiControl.Refresh();
            RaiseResetTools();
            // Needs ViewManager, so it must run after the grid polygon group exists.
            SetSelectionTool();

            // Completes the transition that BeginComplexDivisionDefinition started.
            CurrentState = State.ComplexDivisionDefinition;
            FireStateChanged(StateTransitionType.BeginComplexDefinition);
        }


        private void HandleActiveGridPolygonsChanged() {
            OnlyRoofFacesActive = _gridPolygonGroup.OnlyRoofFacesActive;
            // If only roof faces are active, every view is allowed; otherwise the global mask is
            // narrowed to AllResourceViews.
            _gridPolygonGroup.ViewManager.GlobalViewMask = OnlyRoofFacesActive ? GMViewTypes.Everything : GMViewTypes.AllResourceViews;
            if (ActiveGridPolygonsChanged != null) {
                ActiveGridPolygonsChanged(_gridPolygonGroup);
            }
        }
        public delegate void ActiveGridPolygonsChangedDelegate(CPEditingGridPolygonGroup gpGroup);
        public event ActiveGridPolygonsChangedDelegate ActiveGridPolygonsChanged;

        /// <summary>
        /// With done false, nothing is applied to the wireframe; the edits stay on the discarded
        /// divisions stack and grid polygon group.
        /// </summary>
        public void EndComplexDivisionDefinition(bool done) {
            if (CurrentState != State.ComplexDivisionDefinition) {
                throw new InvalidOperationException("Invalid state for calling EndEditingDivisions2D()!");
            }

            var transitionType = done ? StateTransitionType.SaveComplexDefinition : StateTransitionType.CancelComplexDefinition;
            FireStateChanging(transitionType);

            if (done) {
                foreach (var cp in SelectedCoveringPlanes) {
                    // Planes are flagged as manually modified before the changes are written back.
                    cp.Data[CoveringPlaneFlags.ManuallyModified] = true;
                }
                var gridManagerChangesCommand = new ApplyGridManagerChangesToWireframeCommand(new CPEditingGridPolygonGroup[] { _gridPolygonGroup }) {
                    ResourcePreservationMode = ResourcePreservationMode.ReplaceAll
                };

                var group = SelectedCoveringPlanes.First().Group;

                // The whole definition becomes a single command on the application stack.
                // Validation and the structure view update only happen after it has executed.
                ApplicationCommandStack.Execute(gridManagerChangesCommand);
                _resourceValidator.Validate(group);
                Structure.UpdateViews();
            }

            // Restores the drawing captured in InitComplexDivisionDefinition.
            if (_originalDrawing != null) {
                GdiControl.Drawing = _originalDrawing;
            }

            // Returning to SelectingCP allows another definition or Leave. Listeners first get
            // Save or Cancel, then the closing event.
            CurrentState = State.SelectingCP;
            FireStateChanged(transitionType);
            // Then the definition as a whole is reported as committed or aborted.
            FireStateChanged(done ? StateTransitionType.Committed : StateTransitionType.Aborded);
        }

        private void DebugPrintInternalEdgeResources() {
        }

        private void HandleDivisionsCommandStackStateChanged(CommandStack commandStack, CommandStack.StateChangeTrigger trigger, Command[] commands) {
            if (DivisionsCommandStackChanged != null) {
                DivisionsCommandStackChanged(commandStack, trigger, commands);
            }
        }

        /// <summary>
        /// Ctrl+Z and Ctrl+Y undo and redo on the divisions stack. Views are updated after any key
        /// press while a definition is open, but the control is not refreshed here.
        /// </summary>
        private void GdiControl_KeyDown(object sender, KeyEventArgs e) {
            if (CurrentState == State.ComplexDivisionDefinition) {
                if (e.Control && (e.KeyCode == Keys.Z)) {
                    _divisionsCommandStack.Undo();
                } else if (e.Control && (e.KeyCode == Keys.Y)) {
                    _divisionsCommandStack.Redo();
                }
                _gridPolygonGroup.ViewManager.UpdateViews(true);
            }
        }

        public CommandStack DivisionsCommandStack { get { return _divisionsCommandStack; } }

        /// <summary>
        /// Throws unless a complex definition is open.
        /// </summary>
        private void CheckComplexDefinition() {
            if (CurrentState != State.ComplexDivisionDefinition) {
                throw new InvalidOperationException();
            }
        }

        public event CommandStack.CommandStackDelegate DivisionsCommandStackChanged;

        /// <summary>
        /// These flags read ViewManager, so they are only usable during a definition.
        /// </summary>
        public bool CenterLinesVisible { get { return GetVisibility(GMViewTypes.GMNetComponentCenterLinesView); } }
        public bool ProfilesVisible { get { return GetVisibility(GMViewTypes.GMNetComponentProfilesView); } }
        public bool InfillsVisible { get { return GetVisibility(GMViewTypes.GMInfillsView); } }
        

        /// <summary>
        /// Replaces the visible views rather than merging. For example, (true, false, true) gives
        /// center lines plus infills. The debug net node view is added whenever the configuration
        /// enables it, whatever the arguments.
        /// </summary>
        public void SetDivisionElementsVisibility(bool centerLinesVisible, bool profilesVisible, bool infillsVisible) {
            var viewTypes = GMViewTypes.None;
            if (centerLinesVisible) viewTypes |= GMViewTypes.GMNetComponentCenterLinesView;
            if (profilesVisible) viewTypes |= GMViewTypes.GMNetComponentProfilesView;
            if (infillsVisible) viewTypes |= GMViewTypes.GMInfillsView;

            if (Configuration.ShowDebugNetNodeViews) {
                viewTypes |= GMViewTypes.GMDebugNetNodesView;
            }
            
            ViewManager.VisibleViews = viewTypes;
            ViewManager.UpdateViews(true);
            GdiControl.Refresh();
        }

        private bool GetVisibility(GMViewTypes viewType) {
            return ViewManager.VisibleViews.HasAny(viewType);
        }

        /// <summary>
        /// Every tool setter starts here, so only one tool set is live at a time. The orientation
        /// handler is detached first so a replaced tool no longer rebuilds the tools. The new
        /// composite is attached to the divisions stack, so tool edits land there.
        /// </summary>
        private void ResetCompositeTool() {
            if (_orientationTool != null) {
                _orientationTool.TransformFinished -= HandleGPGTransformed;
            }
            GdiControl.ClearTools();
            _compositeTool = CompositeGDITool.CreateAndAttach(GdiControl, _divisionsCommandStack);
        }

        /// <summary>
        /// Read only when SetSelectionTool builds its tools; a change takes effect on the next
        /// call.
        /// </summary>
        public bool ShowToolTips { get; set; }

        /// <summary>
        /// The selection tool is added first, then the lasso if allowed, then the movement,
        /// resource, dimension, active-polygon, orientation and test tools. The selection tool and
        /// lasso share one entity filter.
        /// </summary>
        public void SetSelectionTool() {
            ResetCompositeTool();

            _selectionTool = new XGridObjectSelectionTool(ViewManager);
            _lassoSelectionTool = new XLassoSelectionTool(ViewManager);
            _lassoSelectionTool.EntityFilter = _selectionTool.EntityFilter = GMEntities.GridPolygon | GMEntities.GMCornerPoint | GMEntities.GMOutlineSegment;
            _selectionTool.HoverableEntityFilter = TelterelTestGMEntities.TelterelTest; // Do not highlight any other entities

            if (ShowToolTips) {
                _selectionTool.ToolTips = TooltipTextCollection.Default;
            } else {
                _selectionTool.ToolTips = TooltipTextCollection.Empty;
            }

            var straightSegmentMovementTool = new XStraightSegmentMovementTool(ViewManager) {
                HandleSelection = false,
                CalculateComplexRangeOnMove = false
            };

            var netComponentMovementTool = new XNetComponentMovementTool(ViewManager);

            var resourceChangingTool = new XResourceChangingTool(ViewManager, Configuration.ResourcePrototypes);

            var changeDimensionsTool = new XChangeDimensionsTool(ViewManager);
            var changeActiveGridPolygonTool = new XChangeActiveGridPolygonsTool(ViewManager);

            _orientationTool = new XOrientationChangingTool(ViewManager);
            _orientationTool.TransformFinished += HandleGPGTransformed;

            var testTool = new GMTestTool(ViewManager);

            _compositeTool.AddSubtool(_selectionTool);
            if (_needLassoSelection) {
                _compositeTool.AddSubtool(_lassoSelectionTool);
            }
            _compositeTool.AddSubtools(straightSegmentMovementTool, netComponentMovementTool, resourceChangingTool, changeDimensionsTool, changeActiveGridPolygonTool,
                _orientationTool, testTool);
        }

        /// <summary>
        /// Maps (0,1) and (0,2) through HiddenTransform; their difference is the image of the unit
        /// y direction without any translation. A shift by (3,4) gives (3,5) and (3,6), difference
        /// (0,1), so the lasso stays. A quarter turn gives (-1,0) or (1,0), so the lasso is
        /// dropped. The check compares within Apx tolerance, then rebuilds the tools.
        /// </summary>
        private void HandleGPGTransformed() {
            var groupTransform = _gridPolygonGroup.HiddenTransform;
            var point1 = Vect2.UnitY;
            var point2 = Vect2.UnitY * 2;
            groupTransform.HomogeneTransform(ref point1);
            groupTransform.HomogeneTransform(ref point2);
            var differenceVector = point2 - point1;

            var vec = Vect2.UnitY;
            var apx = _gridPolygonGroup.Apx;
            _needLassoSelection = apx.Equals(ref vec, ref differenceVector); // Surface normal stays unit y --> Only unit y scaling, rotation around y (not good, UnitX instead), translation in y.
            SetSelectionTool();
        }

        /// <summary>
        /// Installs the placement tool alone. Its ClickAway raises ResetTools so the host can
        /// switch back to its default tool.
        /// </summary>
        public void SetSegmentPlacementTool(Orientation orientation, bool cutByNearest) {
            ResetCompositeTool();

            var hVSegmentPlacementTool = new XHVSegmentPlacementTool(ViewManager, orientation) {
                CutByNearestSegments = cutByNearest
            };
            hVSegmentPlacementTool.ClickAway += RaiseResetTools;
            _compositeTool.AddSubtool(hVSegmentPlacementTool);
        }

        /// <summary>
        /// Reads _multiSegmentTool, so SetMultiSegmentTool must have run first. Maps the placement
        /// type to one of two ClipMode values.
        /// </summary>
        public XSegmentPlacementToolBase.ClipMode CurrentMultisegmentClipMode {
            get {
                return _multiSegmentTool.CurrentMultisegmentPlacementType == XMultiSegmentToolBase.MultisegmentPlacementType.Multi ? (XSegmentPlacementToolBase.ClipMode)2 : (XSegmentPlacementToolBase.ClipMode)3;
            }
        }

        /// <summary>
        /// Runs before ResetCompositeTool, so a missing provider leaves the current tools
        /// untouched.
        /// </summary>
        private void CheckMultisegmentDataProvider() {
            if (MultisegmentDataProvider == null) {
                throw new Exception("No MultisegmentDataProvider has been set!");
            }
        }

        public void SetMultiSegmentTool(Orientation orientation, bool cutByNearest) {
            CheckMultisegmentDataProvider();
            ResetCompositeTool();

            _multiSegmentTool = new XMultisegmentTool(ViewManager, MultisegmentDataProvider, orientation);
            // In Multi placement, only roof polygons can be targeted; see
            // OnlyRoofPolygonsForMultisegmentToolFilter.
            _multiSegmentTool.Filters.Push(OnlyRoofPolygonsForMultisegmentToolFilter);
            _multiSegmentTool.ClickAway += RaiseResetTools;
            _multiSegmentTool.SegmentClipMode = XSegmentPlacementToolBase.ClipMode.Multi;
            _multiSegmentTool.SnapRangeInPixels = 5;
            _compositeTool.AddSubtool(_multiSegmentTool);
        }

        /// <summary>
        /// Unlike SetMultiSegmentTool, no roof-only filter is pushed, so every grid polygon stays a
        /// candidate.
        /// </summary>
        public void SetRadialMultiSegmentTool() {
            CheckMultisegmentDataProvider();
            ResetCompositeTool();

            _radialMultiSegmentTool = new XRadialMultisegmentTool(ViewManager, MultisegmentDataProvider);
            _radialMultiSegmentTool.SegmentClipMode = XSegmentPlacementToolBase.ClipMode.Radial;
            _radialMultiSegmentTool.ClickAway += RaiseResetTools;
            _radialMultiSegmentTool.SnapRangeInPixels = 5;
            _compositeTool.AddSubtool(_radialMultiSegmentTool);
        }

        /// <summary>
        /// The cast holds because this filter is only pushed onto an XMultisegmentTool. Outside
        /// Multi placement, the polygons pass through unchanged.
        /// </summary>
        private static IEnumerable<GridPolygon> OnlyRoofPolygonsForMultisegmentToolFilter(XGridManagerTool tool, IEnumerable<GridPolygon> gridPolygons) {
            if (((XMultisegmentTool)tool).CurrentMultisegmentPlacementType == XMultiSegmentToolBase.MultisegmentPlacementType.Multi) {
                return gridPolygons.Where(gp => gp.GetClassifiaction() == CPClassification.Roof);
            }
            return gridPolygons;
        }

        /// <summary>
        /// Unlike the Ctrl+Z handler, also refreshes the control after updating views.
        /// </summary>
        public void Undo() {
            _divisionsCommandStack.Undo();

            ViewManager.UpdateViews(true);
            GdiControl.Refresh();
        }

        public void Redo() {
            _divisionsCommandStack.Redo();

            ViewManager.UpdateViews(true);
            GdiControl.Refresh();
        }

        /// <summary>
        /// Raised when a definition opens and when a placement tool reports a click away.
        /// </summary>
        public event Action ResetTools;

        private void RaiseResetTools() {
            if (ResetTools != null) {
                ResetTools();
            }
        }

        /// <summary>
        /// If Check fails, nothing happens and no command is pushed. Otherwise the deletion goes
        /// onto the divisions stack, so Undo or Ctrl+Z can revert it.
        /// </summary>
        public void DeleteSelectedSegments() {
            if (GDeleteSelectedSegmentsCommand.Check(_gridPolygonGroup)) {
                var deleteCmd = new GDeleteSelectedSegmentsCommand(_gridPolygonGroup, -1, ~(GMEntities)0x3008);
                _divisionsCommandStack.Execute(deleteCmd);

                ViewManager.UpdateViews(true);
                GdiControl.Refresh();
            }
        }
    }
}
