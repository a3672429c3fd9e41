/*
 * Drives a two-stage editing workflow: the user first picks covering planes of a structure in the
 * 3D scene, then edits their divisions in an unfolded 2D grid view, and on saving the result is
 * written back to the wireframe. Enter, BeginComplexDivisionDefinition,
 * InitComplexDivisionDefinition, EndComplexDivisionDefinition and Leave move CurrentState through
 * a fixed cycle, and each public step checks the state it needs and throws
 * InvalidOperationException otherwise. Listeners get StateChanging before each transition and
 * StateChanged after it. While in 2D editing, every tool setter rebuilds one composite tool on
 * GdiControl. Edits made there go on a per-session command stack, and saving executes a single
 * apply command on the application stack.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GdiDrawingControl;
using VisualDrawing;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Tools;
using Welnevan.GridManager.Tools.ExtendedGridManagerTools;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Tools;
using Welnevan.Wireframe;
using Presentation.Winforms.Framework.Tools.GridManager;
using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;
using RenviRen.Structure;
using RenviRen.Structure.GridManager;
using RenviRenViewContext = RenviRen.Tools.RenviRenViewContext;
using RenviRenToolsLocalization = RenviRen.Tools.RenviRenToolsLocalization;

namespace Presentation.Winforms.Framework.Tools
{
    public class ExtendedDivisionManager
    {
        /// <summary>
        /// The cycle is Inactive, then SelectingCP on Enter, then
        /// ChangingToComplexDivisionDefinition on Begin, then ComplexDivisionDefinition on Init,
        /// back to SelectingCP on End, and finally Inactive on Leave.
        /// </summary>
        public enum State { Inactive, SelectingCP, ChangingToComplexDivisionDefinition, ComplexDivisionDefinition }
        /// <summary>
        /// Passed to both StateChanging and StateChanged so listeners can tell which step of the
        /// cycle is under way.
        /// </summary>
        public enum StateTransitionType { Entering, Leaving, BeginComplexDefinition, CancelComplexDefinition, SaveComplexDefinition }

        public delegate void CoveringPlaneSelectionChangedDelegate(int selectionCount);
        public delegate void TransitionDelegate(ExtendedDivisionManager mgr, StateTransitionType transitionType);
        public delegate void ActiveGridPolygonsChangedDelegate(CPEditingGridPolygonGroup gpGroup);

        /// <summary>
        /// Starts as Inactive because that is the first enum member and the default value.
        /// </summary>
        State _currentState;

        CoveringPlaneSelectionTool _cpTool;
        /// <summary>
        /// Stays null until the first selection change, so SelectedCoveringPlanes returns null
        /// before then.
        /// </summary>
        Welnevan.Wireframe.CoveringPlane[] _selectedCoveringPlanes;

        // State CHANGINGTODIVISIONDEFINITION
        CommandStack _divisionsCommandStack;

        // State DIVISIONDEFINITION
        VisualDrawingDatabase _originalDrawing, _currentDrawing;

        /// <summary>
        /// Created by InitComplexDivisionDefinition; the ViewManager property and everything built
        /// on it need this set first.
        /// </summary>
        CPEditingGridPolygonGroup _gridPolygonGroup;

        CompositeGDITool _compositeTool;
        XGridObjectSelectionTool _selectionTool;
        XLassoSelectionTool _lassoSelectionTool;
        XOrientationChangingTool _orientationTool;
        XMultisegmentTool _multiSegmentTool;
        XRadialMultisegmentTool _radialMultiSegmentTool;

        IWireframeResourceValidator _resourceValidator;

        // VALUES
        public static CultureInfo CurrentCulture
        {
            get { return RenviRenToolsLocalization.Culture; }
            // Keeps the tools' localization culture and GridManagerTool's culture equal, so both
            // must be set through this property.
            set
            {
                RenviRenToolsLocalization.Culture = value;
                GridManagerTool.CurrentCulture = value;
            }
        }

        public Structure Structure { get; private set; }
        public GraphicsControl GraphicsControl { get; set; }
        public GdiUserControl GdiControl { get; set; }
        public VisualScene Scene { get; private set; }
        public RenviRenViewContext ViewContext { get; private set; }
        public ExtendedGridManagerConfiguration Configuration { get; private set; }
        public CommandStack ApplicationCommandStack { get; private set; }

        // OTHER ELEMENTS
        public event CoveringPlaneSelectionChangedDelegate CoveringPlaneSelectionChanged;

        public event CommandStack.CommandStackDelegate DivisionsCommandStackChanged;
        public event TransitionDelegate StateChanging;
        public event TransitionDelegate StateChanged;
        public event ActiveGridPolygonsChangedDelegate ActiveGridPolygonsChanged;
        public event Action ResetTools;

        public CPEditingGridPolygonGroup GridPolygonGroup { get { return _gridPolygonGroup; } }

        public XMultiSegmentToolBase.IMultisegmentDataProvider MultisegmentDataProvider { get; set; }

        public event Action<char> DebugKeyPressed;

        public bool OnlyRoofFacesActive { get; private set; }
        public bool ShowToolTips { get; set; }

        /// <summary>
        /// The same dictionary instance is handed to the covering plane tool, so InitCPTool
        /// clearing and refilling it is seen by the tool as well.
        /// </summary>
        Dictionary<WireframeGroup, WireframeSkeleton> _skeletons = new Dictionary<WireframeGroup, WireframeSkeleton>();
        /// <summary>
        /// Recomputed after each orientation change in HandleGPGTransformed and read by
        /// SetSelectionTool to decide whether a lasso subtool is added.
        /// </summary>
        bool _needLassoSelection = true;

        /// <summary>
        /// Only stores its arguments; GraphicsControl and GdiControl must still be assigned before
        /// Enter and InitComplexDivisionDefinition, which use them directly.
        /// </summary>
        public ExtendedDivisionManager(CommandStack applicationCommandStack, VisualScene scene, RenviRenViewContext viewContext,
            IWireframeResourceValidator resourceValidator, ExtendedGridManagerConfiguration configuration)
        {
            ApplicationCommandStack = applicationCommandStack;
            Scene = scene;
            ViewContext = viewContext;
            Configuration = configuration;
            _resourceValidator = resourceValidator;
            ShowToolTips = true;
        }

        public IEnumerable<Welnevan.Wireframe.CoveringPlane> SelectedCoveringPlanes
        {
            get { return _selectedCoveringPlanes; }
        }

        /// <summary>
        /// Every visibility getter, tool setter, Undo and Redo goes through this, so they are valid
        /// only after InitComplexDivisionDefinition has created the grid polygon group.
        /// </summary>
        Welnevan.GridManager.ViewManagement.ViewManager ViewManager
        {
            get
            {
                Debug.Assert(_gridPolygonGroup != null);
                return _gridPolygonGroup.ViewManager;
            }
        }

        public State CurrentState
        {
            get
            {
                return _currentState;
            }
            private set
            {
                _currentState = value;
            }
        }

        /// <summary>
        /// Copies the tool's selection into an array and checks it before listeners see the new
        /// count, so an inconsistent selection throws instead of being reported.
        /// </summary>
        void HandleCpSelectionChanged()
        {
            _selectedCoveringPlanes = _cpTool.SelectedCoveringPlanes.ToArray();

            CheckCpSelection();

            if (CoveringPlaneSelectionChanged != null)
                CoveringPlaneSelectionChanged(_selectedCoveringPlanes.Length);
        }

        void UpdateWireframeSkeleton(WireframeGroup group)
        {
            _skeletons[group] = new WireframeSkeleton(group);
        }

        /// <summary>
        /// Rebuilds the skeleton for every structure group, detaches the previous tool only if it
        /// is still the active user tool, then installs a new tool that shares the refreshed
        /// skeleton dictionary.
        /// </summary>
        void InitCPTool()
        {
            _skeletons.Clear();

            foreach (WireframeGroup group in Structure.StructureGroups)
                UpdateWireframeSkeleton(group);

            if (GraphicsControl.UserTool == _cpTool)
                GraphicsControl.UserTool = null;

            _cpTool = new CoveringPlaneSelectionTool(ViewContext, Scene, _skeletons);
            _cpTool.SelectionChanged += HandleCpSelectionChanged;
            GraphicsControl.UserTool = _cpTool;

            _cpTool.DebugKeyPressed += delegate(char c)
            {
                if (DebugKeyPressed != null)
                    DebugKeyPressed(c);
            };
        }

        void FireStateChanging(StateTransitionType transitionType)
        {
            if (StateChanging != null)
                StateChanging(this, transitionType);
        }

        void FireStateChanged(StateTransitionType transitionType)
        {
            if (StateChanged != null)
                StateChanged(this, transitionType);
        }

        /// <summary>
        /// Stores the structure before raising StateChanging, so handlers can already read
        /// Structure.
        /// </summary>
        public void Enter(Structure structure)
        {
            if (CurrentState != State.Inactive)
                throw new InvalidOperationException("Invalid state for calling EnterSelectingCoveringPlanes()");

            Structure = structure;

            FireStateChanging(StateTransitionType.Entering);

            InitCPTool();

            CurrentState = State.SelectingCP;

            FireStateChanged(StateTransitionType.Entering);
        }

        public void Leave()
        {
            if (CurrentState != State.SelectingCP)
                throw new InvalidOperationException("Invalid state for calling Leave()");

            FireStateChanging(StateTransitionType.Leaving);
            GraphicsControl.UserTool = null;
            CurrentState = State.Inactive;
            FireStateChanged(StateTransitionType.Leaving);
        }

        /// <summary>
        /// Only raises StateChanging and marks the change as pending; InitComplexDivisionDefinition
        /// completes it. If a StateChanging handler calls Init synchronously, the state is already
        /// ComplexDivisionDefinition, and the check below keeps it from being set back.
        /// </summary>
        public void BeginComplexDivisionDefinition()
        {
            if (CurrentState != State.SelectingCP)
                throw new InvalidOperationException("Invalid state for calling BeginEditingDivisions2D()!");

            // Editing needs at least one selected covering plane; EndComplexDivisionDefinition
            // later relies on this when it takes the first one.
            if (_cpTool.SelectionCount == 0)
                throw new InvalidOperationException("No covering planes selected!");

            FireStateChanging(StateTransitionType.BeginComplexDefinition);

            if (CurrentState != State.ComplexDivisionDefinition)
                CurrentState = State.ChangingToComplexDivisionDefinition;
        }

        public static void PrintResources(IEnumerable<WireframeElement> elements, string name)
        {
        }

        public static void PrintResources(IWireframeElementSource wf, string headerMessage = null)
        {
        }

        /// <summary>
        /// Every selected covering plane must have a face in the skeleton of the tool's selected
        /// group; otherwise the unfolding would have nothing to build from.
        /// </summary>
        void CheckCpSelection()
        {
            foreach (Welnevan.Wireframe.CoveringPlane cp in _selectedCoveringPlanes)
                if (_skeletons[_cpTool.SelectedWireframeGroup].GetSkeletonFace(cp) == null)
                    throw new Exception("CheckCpSelection failed!");
        }

        /// <summary>
        /// Has no state check of its own and finishes the transition started by
        /// BeginComplexDivisionDefinition. It unfolds the selected faces, swaps in a fresh drawing
        /// and command stack, builds the grid polygon group and installs the default selection
        /// tool.
        /// </summary>
        public void InitComplexDivisionDefinition()
        {
            PrintResources(_cpTool.SelectedWireframeGroup, "Before unfolding");

            WireframeSkeleton skeleton = _skeletons[_cpTool.SelectedWireframeGroup];

            Unfolding unfolding = new Unfolding(skeleton,
                _selectedCoveringPlanes, Configuration.GridPolygonDistance);

            // The drawing that was showing is kept so EndComplexDivisionDefinition can put it
            // back.
            _originalDrawing = GdiControl.Drawing;
            GdiVisualDrawingFactory factoryGdi = new GdiVisualDrawingFactory();
            _currentDrawing = new VisualDrawingDatabase(factoryGdi);

            // Each editing session gets its own stack, so Undo and Redo only reach the 2D edits
            // made since this call.
            _divisionsCommandStack = new CommandStack();
            _divisionsCommandStack.CommandStackStateChanged += HandleDivisionsCommandStackStateChanged;

            GdiControl.Dock = DockStyle.Fill;
            GdiControl.ShowGrid = false;
            GdiControl.BackgroundColor = Configuration.ViewConfiguration.BackgroundColor;
            GdiControl.DoubleClickFitEnabled = false;

            // Removing the handler before adding it keeps a single subscription when this method
            // runs again in a later session.
            GdiControl.KeyDown -= GdiControl_KeyDown;
            GdiControl.KeyDown += GdiControl_KeyDown;

            GdiControl.Drawing = _currentDrawing;
            Configuration.CurrentDevice = GdiControl.Device;
            Configuration.CurrentDrawing = _currentDrawing;

            bool labelCPGridPolygons = true;
            bool use2dTextfile = false;

            _gridPolygonGroup =
                CPEditingGridPolygonGroup.Create(
                unfolding,
                labelCPGridPolygons,
                null,
                use2dTextfile,
                null,
                Configuration,
                skeleton);

            _gridPolygonGroup.ActiveGridPolygonsChanged += delegate(GridPolygonGroup gpg) { HandleActiveGridPolygonsChanged(); };
            // Called once directly so OnlyRoofFacesActive and the view mask are correct before any
            // change event arrives.
            HandleActiveGridPolygonsChanged();

            // Sessions start with center lines and profiles shown and infills hidden.
            ViewManager.VisibleViews = GMViewTypes.ModelObjects | GMViewTypes.Profiles;
            ViewManager.UpdateViews(true);

            GdiControl.FitInWindow();
            GdiControl.Refresh();

            RaiseResetTools();
            SetSelectionTool();

            // The state is set last, after the tools exist, and StateChanged reports
            // BeginComplexDefinition to match the earlier StateChanging.
            CurrentState = State.ComplexDivisionDefinition;
            FireStateChanged(StateTransitionType.BeginComplexDefinition);
        }

        /// <summary>
        /// Reads the roof-only flag from the group and chooses one of two fixed global view masks
        /// from it before forwarding the group to listeners.
        /// </summary>
        void HandleActiveGridPolygonsChanged()
        {
            OnlyRoofFacesActive = _gridPolygonGroup.OnlyRoofFacesActive;
            _gridPolygonGroup.ViewManager.GlobalViewMask = OnlyRoofFacesActive ? (GMViewTypes)0xfff : (GMViewTypes)0xf7f;

            if (ActiveGridPolygonsChanged != null)
                ActiveGridPolygonsChanged(_gridPolygonGroup);
        }

        /// <summary>
        /// Both saving and cancelling end in SelectingCP with an empty selection, the original
        /// drawing restored and the covering plane tool rebuilt.
        /// </summary>
        public void EndComplexDivisionDefinition(bool save)
        {
            if (CurrentState != State.ComplexDivisionDefinition)
                throw new InvalidOperationException("Invalid state for calling EndEditingDivisions2D()!");

            StateTransitionType transitionType =
                save ? StateTransitionType.SaveComplexDefinition : StateTransitionType.CancelComplexDefinition;

            FireStateChanging(transitionType);

            if (save)
            {
                // Marks each edited covering plane as manually modified before the changes are
                // applied.
                foreach (Welnevan.Wireframe.CoveringPlane cp in _selectedCoveringPlanes)
                    cp.Data[CoveringPlaneFlags.ManuallyModified] = true;

                ApplyGridManagerChangesToWireframeCommand applyChangesCommand =
                    new ApplyGridManagerChangesToWireframeCommand(_gridPolygonGroup);

                applyChangesCommand.ResourcePreservationMode = ResourcePreservationMode.DivisionsCP;

                // The group is read from the first selected plane; the selection is known to be
                // non-empty from BeginComplexDivisionDefinition.
                WireframeGroup wfGroup = _selectedCoveringPlanes.First().Group;

                // Runs on the application stack, so the whole session becomes a single entry
                // there, separate from the per-session divisions stack.
                ApplicationCommandStack.Execute(applyChangesCommand);

                _resourceValidator.Validate(wfGroup);

                Structure.UpdateViews();
                Scene.CommitChanges();
            }

            _cpTool.ClearSelection();
            _selectedCoveringPlanes = new Welnevan.Wireframe.CoveringPlane[0];

            if (_originalDrawing != null)
                GdiControl.Drawing = _originalDrawing;

            // refresh skeletons of selected wire frame group
            InitCPTool();

            CurrentState = State.SelectingCP;

            FireStateChanged(transitionType);
        }

        void DebugPrintInternalEdgeResources()
        {
        }

        void HandleDivisionsCommandStackStateChanged(CommandStack commandStack, CommandStack.StateChangeTrigger trigger, Command[] commands)
        {
            if (DivisionsCommandStackChanged != null)
                DivisionsCommandStackChanged(commandStack, trigger, commands);
        }

        /// <summary>
        /// Ctrl+Z undoes and Ctrl+Y redoes on the divisions stack; views are refreshed after any
        /// key pressed during editing, not only these two.
        /// </summary>
        void GdiControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (CurrentState == State.ComplexDivisionDefinition)
            {
                if (e.Control && e.KeyCode == Keys.Z)
                    _divisionsCommandStack.Undo();
                else if (e.Control && e.KeyCode == Keys.Y)
                    _divisionsCommandStack.Redo();

                _gridPolygonGroup.ViewManager.UpdateViews(true);
            }
        }

        void CheckComplexDefinition()
        {
            if (CurrentState != State.ComplexDivisionDefinition)
                throw new InvalidOperationException();
        }

        public bool CenterLinesVisible
        {
            get { return GetVisibility(GMViewTypes.ModelObjects); }
        }

        public bool ProfilesVisible
        {
            get { return GetVisibility(GMViewTypes.Profiles); }
        }

        public bool InfillsVisible
        {
            get { return GetVisibility(GMViewTypes.Infills); }
        }

        /// <summary>
        /// Builds the visible view mask from scratch, so any view not requested is hidden; for
        /// example true, false, true yields ModelObjects and Infills, plus NetNodes when the debug
        /// option is on.
        /// </summary>
        public void SetDivisionElementsVisibility(bool centerLinesVisible, bool profilesVisible, bool infillsVisible)
        {
            GMViewTypes newViews = 0;
            if (centerLinesVisible)
                newViews |= GMViewTypes.ModelObjects;
            if (profilesVisible)
                newViews |= GMViewTypes.Profiles;
            if (infillsVisible)
                newViews |= GMViewTypes.Infills;

            if (Configuration.ShowDebugNetNodeViews)
                newViews |= GMViewTypes.NetNodes;

            ViewManager.VisibleViews = newViews;
            ViewManager.UpdateViews(true);

            GdiControl.Refresh();
        }

        /// <summary>
        /// True when at least one flag of viewType is in the visible views.
        /// </summary>
        bool GetVisibility(GMViewTypes viewType)
        {
            return Welnevan.GridManager.GMUtils.HasAny(ViewManager.VisibleViews, viewType);
        }

        /// <summary>
        /// Detaches the orientation handler from the previous tool before the tools are cleared, so
        /// only the tool created next can trigger a rebuild, then creates a new composite tool that
        /// works with the divisions stack.
        /// </summary>
        void ResetCompositeTool()
        {
            if (_orientationTool != null)
                _orientationTool.TransformFinished -= HandleGPGTransformed;

            GdiControl.ClearTools();
            _compositeTool = CompositeGDITool.CreateAndAttach(GdiControl, _divisionsCommandStack);
        }

        /// <summary>
        /// Installs the default editing tool set. Selection and lasso act on model objects,
        /// hovering highlights profile lines, and the lasso is left out while _needLassoSelection
        /// is false.
        /// </summary>
        public void SetSelectionTool()
        {
            ResetCompositeTool();

            _selectionTool = new XGridObjectSelectionTool(ViewManager);
            _lassoSelectionTool = new XLassoSelectionTool(ViewManager);

            _lassoSelectionTool.EntityFilter = _selectionTool.EntityFilter = GMEntities.ModelObjects;
            _selectionTool.HoverableEntityFilter = GMEntities.ProfileLine;

            if (ShowToolTips)
                _selectionTool.ToolTips = TooltipTextCollection.Default;
            else _selectionTool.ToolTips = TooltipTextCollection.Empty;

            XStraightSegmentMovementTool segmentMovementTool = new XStraightSegmentMovementTool(ViewManager);
            // Selection is left to the selection tool added alongside, so the movement tool does
            // not handle it itself.
            segmentMovementTool.HandleSelection = false;
            segmentMovementTool.CalculateComplexRangeOnMove = false;

            XNetComponentMovementTool netComponentMovementTool = new XNetComponentMovementTool(ViewManager);

            XResourceChangingTool resourceChangingTool = new XResourceChangingTool(ViewManager, Configuration.ResourcePrototypes);

            XChangeDimensionsTool changeDimensionsTool = new XChangeDimensionsTool(ViewManager);

            XChangeActiveGridPolygonsTool changeActiveGridPolygonsTool = new XChangeActiveGridPolygonsTool(ViewManager);

            _orientationTool = new XOrientationChangingTool(ViewManager);
            // Each finished orientation change re-evaluates the lasso rule and rebuilds this tool
            // set.
            _orientationTool.TransformFinished += HandleGPGTransformed;

            GMTestTool testTool = new GMTestTool(ViewManager);

            _compositeTool.AddSubtool(_selectionTool);

            if (_needLassoSelection)
                _compositeTool.AddSubtool(_lassoSelectionTool);

            _compositeTool.AddSubtools(segmentMovementTool, netComponentMovementTool, resourceChangingTool, changeDimensionsTool,
                changeActiveGridPolygonsTool, _orientationTool,
                testTool);
        }

        /// <summary>
        /// Maps the points (0,1) and (0,2) through the group's hidden transform and checks whether
        /// their difference is still the unit Y vector. A shift by (5,3) gives (5,4) and (5,5),
        /// difference (0,1), so the lasso stays. A 90 degree rotation gives (-1,0) and (-2,0),
        /// difference (-1,0), so the lasso is dropped.
        /// </summary>
        void HandleGPGTransformed()
        {
            Matrix3x3 transform = GridPolygonGroup.HiddenTransform;
            Vect2 a = Vect2.UnitY, b = Vect2.UnitY * 2;
            transform.HomogeneTransform(ref a);
            transform.HomogeneTransform(ref b);

            Vect2 ab = b - a;
            Vect2 uy = Vect2.UnitY;

            ApproximateComparer apx = GridPolygonGroup.Apx;
            _needLassoSelection = apx.Equals(ref uy, ref ab);

            SetSelectionTool();
        }

        /// <summary>
        /// Replaces all current subtools with one horizontal or vertical segment placement tool;
        /// clicking away raises ResetTools so the host can return to its default tool.
        /// </summary>
        public void SetSegmentPlacementTool(Welnevan.Math.Geometry.Orientation orientation, bool cutByNearest)
        {
            ResetCompositeTool();

            XHVSegmentPlacementTool hvSegmentPlacementTool = new XHVSegmentPlacementTool(ViewManager, orientation);

            hvSegmentPlacementTool.CutByNearestSegments = cutByNearest;

            hvSegmentPlacementTool.ClickAway += RaiseResetTools;
            _compositeTool.AddSubtool(hvSegmentPlacementTool);
        }

        /// <summary>
        /// Reads the multisegment tool, so it needs SetMultiSegmentTool to have run first. KeepLast
        /// maps to ClipMode.Second and every other placement type maps to ClipMode.First.
        /// </summary>
        public XSegmentPlacementToolBase.ClipMode CurrentMultisegmentClipMode
        {
            get
            {
                return _multiSegmentTool.CurrentMultisegmentPlacementType == XMultiSegmentToolBase.MultisegmentPlacementType.KeepLast ?
                    XSegmentPlacementToolBase.ClipMode.Second : XSegmentPlacementToolBase.ClipMode.First;
            }
        }

        void CheckMultisegmentDataProvider()
        {
            if (MultisegmentDataProvider == null)
                throw new Exception("No MultisegmentDataProvider has been set!");
        }

        /// <summary>
        /// Requires MultisegmentDataProvider to be set. The tool snaps within 5 pixels, adapts
        /// clipping to the multisegment, and gets the roof-only filter below.
        /// </summary>
        public void SetMultiSegmentTool(Welnevan.Math.Geometry.Orientation orientation, bool cutByNearest)
        {
            CheckMultisegmentDataProvider();

            ResetCompositeTool();

            _multiSegmentTool = new XMultisegmentTool(ViewManager, MultisegmentDataProvider, orientation);

            _multiSegmentTool.Filters.Push(OnlyRoofPolygonsForMultisegmentToolFilter);

            _multiSegmentTool.ClickAway += RaiseResetTools;

            _multiSegmentTool.SegmentClipMode = XSegmentPlacementToolBase.ClipMode.MultisegmentAdapting;

            _multiSegmentTool.SnapRangeInPixels = 5;

            _compositeTool.AddSubtool(_multiSegmentTool);
        }

        /// <summary>
        /// Like SetMultiSegmentTool but radial, without an orientation or polygon filter, and with
        /// segment clipping turned off.
        /// </summary>
        public void SetRadialMultiSegmentTool()
        {
            CheckMultisegmentDataProvider();

            ResetCompositeTool();

            _radialMultiSegmentTool = new XRadialMultisegmentTool(ViewManager, MultisegmentDataProvider);

            _radialMultiSegmentTool.SegmentClipMode = XSegmentPlacementToolBase.ClipMode.None;
            _radialMultiSegmentTool.ClickAway += RaiseResetTools;

            _radialMultiSegmentTool.SnapRangeInPixels = 5;

            _compositeTool.AddSubtool(_radialMultiSegmentTool);
        }

        /// <summary>
        /// Pushed only onto XMultisegmentTool, so the cast holds. In KeepLast mode only grid
        /// polygons classified as roof are offered; other modes pass every polygon through.
        /// </summary>
        static IEnumerable<GridPolygon> OnlyRoofPolygonsForMultisegmentToolFilter(XGridManagerTool tool, IEnumerable<GridPolygon> gridPolygons)
        {
            if (((XMultisegmentTool)tool).CurrentMultisegmentPlacementType == XMultiSegmentToolBase.MultisegmentPlacementType.KeepLast)
                return gridPolygons.Where(gp => gp.GetClassifiaction() == CPClassification.Roof);

            return gridPolygons;
        }

        /// <summary>
        /// Works on the divisions stack of the current session, not on the application stack, and
        /// redraws afterwards.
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

        void RaiseResetTools()
        {
            if (ResetTools != null)
                ResetTools();
        }

        /// <summary>
        /// Does nothing unless the command's own check passes. Deletion covers all entity types
        /// except center lines and InternalVorteil, and goes on the divisions stack so Ctrl+Z can
        /// undo it.
        /// </summary>
        public void DeleteSelectedSegments()
        {
            if (GDeleteSelectedSegmentsCommand.Check(_gridPolygonGroup))
            {
                GDeleteSelectedSegmentsCommand comm = new GDeleteSelectedSegmentsCommand(_gridPolygonGroup, -1,
                    GMEntities.All.EntityBut(GMEntities.CenterLine).EntityBut(GMEntities.InternalVorteil));
                
                _divisionsCommandStack.Execute(comm);

                ViewManager.UpdateViews(true);
                GdiControl.Refresh();
            }
        }
    }
}
