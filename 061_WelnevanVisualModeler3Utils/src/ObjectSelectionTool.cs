/*
 * Implements a mouse-driven selection tool for a visual scene graph. A left click casts a pick
 * ray, a drag draws a lasso rectangle if a lasso-enabled handler exists, and a double click
 * activates a node and pushes it onto a stack of worlds, which limits later picks to the node on
 * top. Pluggable SelectionHandler objects decide which nodes can be selected or activated and may
 * widen one picked node into a set. The tool owns the shared selection list, passes it back to the
 * handlers through NotifySelectionChanged, and raises SelectionChanged. Selection and activation
 * are shown by registering and unregistering appearance modifiers; SetHandlers has to be called
 * before the tool is attached, because attaching, resetting and picking all use the handler list
 * and source it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Utils;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Tools;


namespace Welnevan.VisualModeler3.Utils {
    public class ObjectSelectionTool : GraphicsControlTool {
        /// <summary>
        /// Idle waits for a press, MouseDown is entered by a press from Idle, and
        /// DraggedLassoStarted follows the first mouse move while in MouseDown when lasso is
        /// allowed; releasing the button returns to Idle.
        /// </summary>
        public enum States {
            Idle,
            DraggedLassoStarted,
            MouseDown
        }
        public States CurrentState { get; private set; }

        /// <summary>
        /// The world stack starts with rootWorld alone. The other worlds are only used for
        /// activation and reset visuals, never for picking. The duplication settings apply to the
        /// feedback copies of collision-only nodes.
        /// </summary>
        public ObjectSelectionTool(VisualNode rootWorld, VisualScene scene, IAppearanceModifier selectionModifier = null, IAppearanceModifier inactiveElementsModifier = null, Func<bool> controlKeyPressedNotifier = null, params VisualNode[] otherInactivatableWorlds) : base(scene)
        {
            SelectionModifier = selectionModifier;
            InactiveElementsModifier = inactiveElementsModifier;

            _rootWorld = rootWorld;
            _worldStack.Push(_rootWorld);
            _otherInactivatableWorlds = otherInactivatableWorlds;
            CurrentSelectionHandler = null;
            ControlKeyPressedNotifier = controlKeyPressedNotifier;
            FeedbackColor = Vect4F.Black;

            _dupCtx = new DuplicationContext();
            var sceneDupSettings = _dupCtx.GetSceneDuplicationSettings();
            sceneDupSettings.DuplicateParentOfDuplicationRootVisual = sceneDupSettings.DuplicateVisualNodeData = false;
        }

        Vect4F FeedbackColor { get; }

        /// <summary>
        /// Every call runs both hooks, old state first, even when the new state equals the current
        /// one.
        /// </summary>
        public void SetState(States pState)
        {
            OnLeaveState(CurrentState);
            CurrentState = pState;
            OnEnterState(CurrentState);
        }

        public virtual void OnEnterState(States pState) { }
        public virtual void OnLeaveState(States pState) { }

        
        public event Action SelectionChanged;

        public IAppearanceModifier SelectionModifier { get; set; }
        public IAppearanceModifier InactiveElementsModifier { get; set; }
        public bool SelectionCycling { get; set; }
        public int SelectionCount => _selectedNodes.Count;
        /// <summary>
        /// Never throws on an empty stack: the constructor, Reset and RebuildWorldStack always
        /// leave at least the root world on it.
        /// </summary>
        protected VisualNode CurrentWorld => _worldStack.Peek();

        IEnumerable<VisualNode> AllWorlds
        {
            get
            {
                // Union drops duplicates, so a root world also passed among the other worlds is
                // visited only once, after the others.
                return _otherInactivatableWorlds.Union(Enumerable.Repeat(_rootWorld, 1));
            }
        }

        /// <summary>
        ///     the nodes that are currently activated
        /// </summary>
        protected Stack<VisualNode> _worldStack = new Stack<VisualNode>();

        /// <summary>
        ///     the nodes that have been selected
        /// </summary>
        readonly List<VisualNode> _selectedNodes = new List<VisualNode>();
        public IEnumerable<VisualNode> SelectedNodes => _selectedNodes;

        /// <summary>
        /// Rebuilds the stack so the last node of the path becomes CurrentWorld. For example, path
        /// [A, B] without the root gives root, A, B; path [root, A] gives root, A; an empty path
        /// gives just root. With visualizeActivation, all worlds are first reset and then the last
        /// node is shown as active.
        /// </summary>
        internal void RebuildWorldStack(IEnumerable<VisualNode> activationPath, bool visualizeActivation)
        {
            _worldStack.Clear();
            if (!activationPath.Any() || activationPath.First() != _rootWorld)
                _worldStack.Push(_rootWorld);

            foreach (VisualNode node in activationPath)
                _worldStack.Push(node);

            if (visualizeActivation)
            {
                VisualizeReset();
                if (activationPath.Any())
                    VisualizeActivation(activationPath.Last());
            }
        }

        private IHandlerSource _handlerSource;
        /// <summary>
        /// Each handler gets its back reference to this tool here; handler members that reach
        /// Scene, CurrentWorld or UpdateSelection depend on this assignment. The handler list is
        /// copied once, so later changes to the source's AllHandlers are not seen by the loops that
        /// use _selectionHandlers.
        /// </summary>
        public void SetHandlers(IHandlerSource handlerSource)
        {
            _handlerSource = handlerSource;
            foreach (SelectionHandler handler in _handlerSource.AllHandlers)
                handler._tool = this;
            _selectionHandlers = handlerSource.AllHandlers.ToList();
        }

        public void SetHandlers(params SelectionHandler[] handlers)
        {
            // Wraps the array in a set that uses every handler for both single and multi
            // selection, with the first one as the active handler.
            IHandlerSource handlerSource = new DefaultHandlerSet(handlers);
            SetHandlers(handlerSource);
        }

        protected IEnumerable<SelectionHandler> SelectionHandlers => _selectionHandlers;

        public SelectionHandler CurrentSelectionHandler { get; set; }
        /// <summary>
        /// When true, Reset remembers the current handler and OnAttached restores it if that
        /// handler is still in the list.
        /// </summary>
        public bool TryResetPreviousSelectionHandlerOnAttach { get; set; }
        /// <summary>
        ///     The used selection handlers.
        ///     Each of it can handle different kind of visual objects.
        /// </summary>
        List<SelectionHandler> _selectionHandlers;

        /// <summary>
        /// Handlers are told first. With ClearModifierInheritance, every visual object in every
        /// world then stops inheriting parent modifiers, so a modifier reaches a subtree only where
        /// VisualizeSelection turns inheritance back on.
        /// </summary>
        protected override void OnAttached()
        {
            foreach (var handler in _selectionHandlers)
                handler.OnAttached();

            if (ClearModifierInheritance)
                foreach (VisualNode world in AllWorlds)
                    SetModifiersInheritanceForSubtree(world, false);

            if(TryResetPreviousSelectionHandlerOnAttach && _prevousSelectionHandler != null && _selectionHandlers.Contains(_prevousSelectionHandler))
                CurrentSelectionHandler = _prevousSelectionHandler;
        }

        /// <summary>
        /// Detaching also clears the selection, the world stack and all selection and activation
        /// visuals through Reset.
        /// </summary>
        protected override void OnDetached()
        {
            foreach (var handler in _selectionHandlers)
                handler.OnDetached();
            Reset();
        }

        private Vect2F _lbDownMousePos;
        /// <summary>
        /// The press position is kept as the lasso's fixed corner; a press in any other state is
        /// ignored but still reported as handled.
        /// </summary>
        protected override bool OnLeftButtonDown(Vect2F mousepos)
        {
            if (CurrentState == States.Idle)
            {
                _lbDownMousePos = mousepos;
                SetState(States.MouseDown);
            }
            return true;
        }

        protected virtual bool ClearModifierInheritance => true;

        /// <summary>
        /// A release with no state change before it (still Idle) picks nothing.
        /// </summary>
        protected override bool OnLeftButtonUp(Vect2F mousepos)
        {
            switch (CurrentState)
            {
            case States.DraggedLassoStarted:
                // A lasso pick needs both axes to differ by more than one unit. For example, press
                // (10, 10) and release (10.5, 40) give |dx| = 0.5, so this falls back to a point
                // pick at the release position.
                Vect2F diff = _lbDownMousePos - mousepos;
                if (System.Math.Abs(diff.x) > 1f && System.Math.Abs(diff.y) > 1f)
                    HandlePick(new AABB2F(_lbDownMousePos, mousepos));
                else
                    HandlePick(mousepos);

                SetState(States.Idle);
                break;
            case States.MouseDown:
                HandlePick(mousepos);
                SetState(States.Idle);
                break;
            }

            return true;
        }

        /// <summary>
        /// Any move while the button is down starts the lasso, with no distance threshold, as long
        /// as at least one multi-selection handler enables lasso. Otherwise the state stays
        /// MouseDown and the release does a point pick. Feedback is redrawn on every move.
        /// </summary>
        protected override bool OnMouseMove(Vect2F mousepos, MouseButtons buttons)
        {
            switch (CurrentState)
            {
            case States.MouseDown:
                if (_handlerSource.EnumerateMultiSelectionHandlers().Any(x => x.LassoSelectionEnabled))
                    SetState(States.DraggedLassoStarted);
                break;
            }
            DrawFeedback();
            return true;
        }

        protected override void DrawFeedbackCore()
        {
            base.DrawFeedbackCore();
            if (CurrentState == States.DraggedLassoStarted)
            {
                // The rectangle spans from the press point to the last known mouse position, so it
                // follows the cursor on each redraw.
                DrawFeedbackRect(_lbDownMousePos, LastMousePos);
            }

            CreateFeedbackVisualOfIsCollisionOnlyObjects();
        }

        /// <summary>
        /// Draws four lines that close an axis-aligned rectangle: corner1, then (corner1.x,
        /// corner2.y), then corner2, then (corner2.x, corner1.y), then back.
        /// </summary>
        void DrawFeedbackRect(Vect2F corner1, Vect2F corner2)
        {
            FeedbackGroup.Add(new Line2D(corner1, new Vect2F(corner1.x, corner2.y), FeedbackColor));
            FeedbackGroup.Add(new Line2D(new Vect2F(corner1.x, corner2.y), corner2, FeedbackColor));
            FeedbackGroup.Add(new Line2D(corner2, new Vect2F(corner2.x, corner1.y), FeedbackColor));
            FeedbackGroup.Add(new Line2D(new Vect2F(corner2.x, corner1.y), corner1, FeedbackColor));
        }

        /// <summary>
        /// For each selected node, the collision-only nodes in its subtree are duplicated with the
        /// duplication context set up in the constructor. The copies have the collision-only flag
        /// cleared and go into the feedback group, so the originals stay unchanged.
        /// </summary>
        void CreateFeedbackVisualOfIsCollisionOnlyObjects()
        {
            IEnumerable<VisualNode> collsionOnlyObjects =
                SelectedNodes.SelectMany(node => SceneGraphUtils.AllChildrenInSubtree(node).Where(e => e.IsCollisionOnly));
            //Just cloning data for now
            foreach (VisualNode oldObject in collsionOnlyObjects)
            {
                var feedbackObj = (VisualNode)oldObject.Duplicate(_dupCtx);
                feedbackObj.IsCollisionOnly = false;
                FeedbackGroup.Add(feedbackObj);
            }
        }

        /// <summary>
        /// Without the modifier key the lasso replaces the selection; with it, the lasso adds to
        /// it. For each hit, the first lasso-enabled multi-selection handler that finds a node
        /// inside CurrentWorld becomes the current handler. CurrentSelectionHandler therefore ends
        /// up as the handler of the last matching hit.
        /// </summary>
        private void HandlePick(AABB2F rect)
        {
            if (!SelectionModifierKeyPressed)
            {
                _selectedNodes.Clear();
            }

            IList<Hit> hits = Scene.Pick(rect, Renderer);

            foreach (Hit hit in hits)
            {
                VisualNode selectedNode = null;
                foreach (SelectionHandler multiSelectionHandler in _handlerSource.EnumerateMultiSelectionHandlers())
                {
                        if (!multiSelectionHandler.LassoSelectionEnabled)
                            continue;
                    bool multiSelectionModifierEnabled = multiSelectionHandler.MultiSelectionEnabled;
                    selectedNode = hit.FindTopDown(n => multiSelectionHandler.CanSelect(n, multiSelectionModifierEnabled, isLasso: true), CurrentWorld);
                    if (selectedNode != null)
                    {
                        CurrentSelectionHandler = multiSelectionHandler;
                        break;
                    }
                }
                if (selectedNode != null)
                {
                    bool clear;
                    List<VisualNode> nodesToSelect = CurrentSelectionHandler.ModifySelection(selectedNode, out clear).ToList();
                    // A handler asking to clear also drops nodes gathered from earlier hits of the
                    // same rectangle.
                    if(clear)
                        _selectedNodes.Clear();


                    // Nodes already selected are not added again, so overlapping expansions from
                    // several hits stay unique.
                    foreach (VisualNode ntos in nodesToSelect)
                        if (!_selectedNodes.Contains(ntos))
                            _selectedNodes.Add(ntos);
                }
            }
            // Listeners are notified once, after all hits, and also when nothing was hit.
            NotifySelectionChanged();
            VisualizeSelection(_selectedNodes);
            Scene.CommitChanges();
            Control.Invalidate();
        }

        /// <summary>
        /// Hook for subclasses: returning true consumes the click before any selection change,
        /// visualization or redraw.
        /// </summary>
        protected virtual bool TryPickDimension(IList<Hit> hits)
        {
            return false;
        }

        /// <summary>
        /// Hits are gathered from the root world through PickImpl; FindTopDown then limits
        /// candidates to CurrentWorld. There are three search modes: modifier multi-selection with
        /// the current handler, selection cycling, or a plain first match over hits and handlers.
        /// </summary>
        void HandlePick(Vect2F mousepos)
        {
            RayF ray = Renderer.PickRay(mousepos);
            IList<Hit> hits = PickImpl(_rootWorld, ray);

            if (TryPickDimension(hits))
                return;

            // Needs a current handler that allows multi-selection and the modifier key held; only
            // then does a miss keep the existing selection.
            bool multiSelectionModifierEnabled = CurrentSelectionHandler != null && CurrentSelectionHandler.MultiSelectionEnabled &&  SelectionModifierKeyPressed;

            SelectionHandler selectionHandler = null;
            VisualNode nextSelectionNode = null, cycleSelectionNode = null;
            if (hits.Count > 0)
            {
                if(multiSelectionModifierEnabled)
                {
                    foreach (Hit hit in hits)
                    {
                        nextSelectionNode = hit.FindTopDown(n => CurrentSelectionHandler.CanSelect(n, true, isLasso: false), CurrentWorld);
                        if (nextSelectionNode != null)
                        {
                            selectionHandler = CurrentSelectionHandler;
                            break;
                        }
                    }
                }
                else if(SelectionCycling)
                {
                    // With nothing selected, cycling starts with the active handler.
                    if (_selectedNodes.Count == 0)
                    {
                            nextSelectionNode = FindNodeInHits(hits, _handlerSource.ActiveSelectionHandler);
                            if(nextSelectionNode != null)
                                selectionHandler = _handlerSource.ActiveSelectionHandler;
                    }
                    if (nextSelectionNode == null)
                    {
                        // Cycling walks the handlers and their hits. A candidate is taken if its
                        // expanded selection differs from the current one, or if it belongs to a
                        // different handler than the current one. A candidate equal to the current
                        // selection under the current handler is kept as a fallback, and the
                        // search goes on.
                        foreach (SelectionHandler handler in _handlerSource.EnumerateSingleSelectionHandlers())
                        {
                            foreach (Hit hit in hits)
                            {
                                nextSelectionNode = FindNodeInHit(hit, handler) ;
                                if (nextSelectionNode != null)
                                {
                                    // Once a fallback exists, further hits of the current handler
                                    // are skipped, so the search moves on to other handlers. For
                                    // example, with hits h1 and h2 for current handler H where h1
                                    // yields the selected node, h1 becomes the fallback, h2 is
                                    // skipped, and the next handler's first match is chosen.
                                    if(cycleSelectionNode != null && handler == CurrentSelectionHandler)
                                    {
                                        nextSelectionNode = null;
                                        continue;
                                    }

                                    // SelectionEquals compares in order, so the same nodes in a
                                    // different order count as a change.
                                    if (!SelectionEquals(handler.ModifySelection(nextSelectionNode)))
                                    {
                                        selectionHandler = handler;
                                        break;
                                    }
                                    if(handler != CurrentSelectionHandler)
                                    {
                                        selectionHandler = handler;
                                        break;
                                    }

                                    cycleSelectionNode = nextSelectionNode;
                                    nextSelectionNode = null;
                                }
                            }
                            if (nextSelectionNode != null)
                                break;
                        }
                    }
                }
                else
                    nextSelectionNode = FindNodeInHits(hits, _handlerSource.EnumerateSingleSelectionHandlers(), out selectionHandler);

                // If no other candidate turned up, the click falls back to the node that matches
                // the current selection.
                if(SelectionCycling && cycleSelectionNode != null && nextSelectionNode == null)
                    nextSelectionNode = cycleSelectionNode;

                if (nextSelectionNode != null)
                {
                    // Falls back to the current handler; with no handler at all the click returns
                    // without redrawing.
                    if (selectionHandler == null)
                        selectionHandler = CurrentSelectionHandler;
                    if (selectionHandler == null)
                        return;

                    // Switching handlers drops the old selection. Because CurrentSelectionHandler
                    // is not yet replaced, the old handler is the one notified.
                    if (CurrentSelectionHandler != null && CurrentSelectionHandler != selectionHandler && _selectedNodes.Any())
                    {
                        _selectedNodes.Clear();
                        NotifySelectionChanged();
                    }
                    CurrentSelectionHandler = selectionHandler;

                    // The selection is kept only when the handler allows multi-selection and
                    // either the modifier key is held or the control-key callback returns true.
                    // Without a callback, only the modifier key counts.
                    if (!selectionHandler.MultiSelectionEnabled || (!SelectionModifierKeyPressed && ControlKeyPressedNotifier == null) || (!SelectionModifierKeyPressed && ControlKeyPressedNotifier != null && !ControlKeyPressedNotifier()))
                        _selectedNodes.Clear();

                    bool clear;
                    // Handlers must include the clicked node in their expansion; the add-or-toggle
                    // decision below relies on it.
                    List<VisualNode> modifiedNodes = selectionHandler.ModifySelection(nextSelectionNode, out clear).ToList();
                    if (!modifiedNodes.Contains(nextSelectionNode))
                        throw new Exception("ModifySelection() has to enumerate the input node too!");
                    // Clearing replaces the selection with the expansion. If the clicked node was
                    // not yet selected, the missing expanded nodes are added. Otherwise the click
                    // toggles the expanded set off.
                    if (clear)
                    {
                        _selectedNodes.Clear();
                        _selectedNodes.AddRange(modifiedNodes);
                    }
                    else if (!_selectedNodes.Contains(nextSelectionNode))
                        _selectedNodes.AddRange(modifiedNodes.Where(n => !_selectedNodes.Contains(n)));
                    else
                        _selectedNodes.RemoveRange(modifiedNodes, true);

                    NotifySelectionChanged();
                }
            }

            // A click that selects nothing clears the selection, except during modifier
            // multi-selection, where a miss leaves it unchanged.
            if (nextSelectionNode == null && !multiSelectionModifierEnabled)
            {
                _selectedNodes.Clear();
                NotifySelectionChanged();
            }

            VisualizeSelection(_selectedNodes);
            Scene.CommitChanges();
            Control.Invalidate();
        }

        /// <summary>
        /// Same search as the overload below with a single handler; the matching handler is
        /// discarded.
        /// </summary>
        VisualNode FindNodeInHits(IEnumerable<Hit> hits, SelectionHandler handler)
        {
            SelectionHandler callSelectionHandler;
            return FindNodeInHits(hits, new[] { handler }, out callSelectionHandler);
        }

        /// <summary>
        /// Earlier hits win over later ones. Within one hit, the handler order decides.
        /// </summary>
        VisualNode FindNodeInHits(IEnumerable<Hit> hits, IEnumerable<SelectionHandler> handlers, out SelectionHandler matchHandler)
        {
            matchHandler = null;
            VisualNode nextSelectionNode = null;
            foreach (Hit hit in hits)
            {
                    foreach (SelectionHandler handler in handlers)
                    {
                        nextSelectionNode = FindNodeInHit(hit, handler);
                        if (nextSelectionNode != null)
                        {
                            matchHandler = handler;
                            break;
                        }
                    }
                if (nextSelectionNode != null)
                    break;
            }
            return nextSelectionNode;
        }

        VisualNode FindNodeInHit(Hit hit, SelectionHandler handler)
        {
            // The multi-selection flag given to CanSelect reflects this handler's setting and the
            // modifier key, not the current handler.
            bool multiSelectionModifierEnabled = handler.MultiSelectionEnabled && SelectionModifierKeyPressed;
            return hit.FindTopDown(n => handler.CanSelect(n, multiSelectionModifierEnabled, isLasso: false), CurrentWorld);
        }

        /// <summary>
        /// Order-sensitive comparison against the tool's current selection list.
        /// </summary>
        bool SelectionEquals(IEnumerable<VisualNode> selectedNodes)
        {
            return _selectedNodes.SequenceEqual(selectedNodes);
        }

        /// <summary>
        /// Virtual so subclasses can change how a point pick gathers hits; double clicks do not use
        /// it and always pick the root world directly.
        /// </summary>
        protected virtual IList<Hit> PickImpl(VisualNode world, RayF ray)
        {
            return world.Pick(ray, Renderer.Camera);
        }

        /// <summary>
        /// Only the current handler is told, followed by the public event; with no current handler
        /// only the event fires.
        /// </summary>
        void NotifySelectionChanged()
        {
            CurrentSelectionHandler?.NotifySelectionChanged(_selectedNodes);
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// Activates the first node, over hits in order and handlers in list order, that the
        /// handler accepts.
        /// </summary>
        protected override bool OnDoubleClick(Vect2F mousepos)
        {
            RayF ray = Renderer.PickRay(mousepos);
            IList<Hit> hits = _rootWorld.Pick(ray, Renderer.Camera);

            if (hits.Count > 0)
            {
                SelectionHandler handlerToActivate = null;
                VisualNode nextActivation = null;
                foreach (Hit hit in hits)
                {
                    foreach (SelectionHandler handler in _selectionHandlers)
                    {
                        // The search also stops at selectable nodes, but the node it returns must
                        // itself be activatable. If it is only selectable, this handler is skipped
                        // for the hit.
                        nextActivation = hit.FindTopDown(n => handler.CanActivate(n) || handler.CanSelect(n, false, false), CurrentWorld);
                        if (nextActivation != null && handler.CanActivate(nextActivation))
                        {
                            handlerToActivate = handler;
                            break;
                        }
                        nextActivation = null;
                    }
                    if (nextActivation != null)
                        break;
                }
                if (nextActivation != null)
                {
                    // The selection is cleared and the old handler notified before the activating
                    // handler takes over.
                    _selectedNodes.Clear();
                    NotifySelectionChanged();
                    CurrentSelectionHandler = handlerToActivate;

                    VisualizeActivation(nextActivation);

                    // The handler returns the node that becomes the new CurrentWorld (by default
                    // the activated node itself), so later picks stay within it.
                    VisualNode newWorld = handlerToActivate.Activate(nextActivation);
                    _worldStack.Push(newWorld);
                    CurrentSelectionHandler = handlerToActivate;
                }
            }
            else
            {
                // A double click on empty space leaves every activated world and clears everything
                // through Reset.
                Reset();
            }

            Scene.CommitChanges();
            Control.Invalidate();

            return true;
        }

        /// <summary>
        /// Sets the inherit flag on every VisualObject found in the subtree.
        /// </summary>
        static void SetModifiersInheritanceForSubtree(VisualNode node, bool value)
        {
            foreach (VisualObject visual in node.AllNodesInSubtree(false).OfType<VisualObject>())
                visual.Appearance.InheritParentGlobalModifiers = value; 
        }

        void VisualizeSelection(IEnumerable<VisualNode> selectedNodes)
        {
            VisualizeSelection(CurrentWorld, selectedNodes);
        }

        /// <summary>
        /// Walks down from a node. A selected node gets the selection modifier and stops inheriting
        /// from its parent, and its subtree inherits again so the modifier reaches its descendants;
        /// the walk does not descend below it. An unselected node loses the modifier and the walk
        /// continues into its children. Nodes outside the current world are never touched.
        /// </summary>
        void VisualizeSelection(VisualNode current, IEnumerable<VisualNode> selectedNodes)
        {
            bool isNodeSelected = selectedNodes.Contains(current);
            var internalAppearance = current.TryGetInternalAppearance();

            if (isNodeSelected)
            {
                if (internalAppearance != null)
                {
                    internalAppearance.InheritParentGlobalModifiers = false;
                    if (SelectionModifier != null)
                        internalAppearance.RegisterGlobalModifier(SelectionModifier);
                }
                SetModifiersInheritanceForSubtree(current, true);
            }
            else 
            {
                if (internalAppearance != null && SelectionModifier != null)
                    internalAppearance.UnregisterGlobalModifier(SelectionModifier);

                foreach (VisualNode child in current.Children)
                    VisualizeSelection(child, selectedNodes);
            }
        }

        /// <summary>
        /// Notifies every handler and updates visuals, but does not commit the scene or redraw.
        /// </summary>
        public void ClearSelection()
        {
            UpdateSelection(Enumerable.Empty<VisualNode>(), SelectionHandler.InvokeSelectionChanged.InvokeAllHandlers, true, null);
        }

        /// <summary>
        /// Replaces the whole selection without changing CurrentSelectionHandler. Handlers are
        /// notified according to the mode: none, all, or only actingHandler (any other value,
        /// including InvokeThisHandler). The public event is raised in every mode.
        /// </summary>
        internal void UpdateSelection(IEnumerable<VisualNode> visuals, SelectionHandler.InvokeSelectionChanged invokeSelectionChanged, bool visualize, SelectionHandler actingHandler)
        {
            _selectedNodes.Clear();
            _selectedNodes.AddRange(visuals);

            if (visualize)
                VisualizeSelection(_selectedNodes);

            IEnumerable<SelectionHandler> handlersToNotify;
            switch (invokeSelectionChanged)
            {
            case SelectionHandler.InvokeSelectionChanged.InvokeNothing:
                handlersToNotify = Enumerable.Empty<SelectionHandler>();
                break;
            case SelectionHandler.InvokeSelectionChanged.InvokeAllHandlers:
                handlersToNotify = _selectionHandlers;
                break;
            default:
                handlersToNotify = Enumerable.Repeat(actingHandler, 1);
                break;
            }

            foreach (SelectionHandler handler in handlersToNotify)
                handler.NotifySelectionChanged(_selectedNodes);

            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// Every world, not only the current one, is visited so that nodes outside the activated
        /// node are shown as inactive.
        /// </summary>
        void VisualizeActivation(VisualNode node)
        {
            foreach (VisualNode world in AllWorlds)
                VisualizeActivation(world, node, true);
        }

        /// <summary>
        /// Nodes on the way to the active node get the inactive modifier and lose the selection
        /// modifier. World roots stop inheriting, while inner nodes inherit. At the active node the
        /// walk stops: it loses the inactive modifier, and the selection modifier is removed from
        /// its whole subtree. If the active node is not in a world, that whole world is shown as
        /// inactive.
        /// </summary>
        void VisualizeActivation(VisualNode current, VisualNode activeNode, bool currentIsWorld)
        {
            var internalAppearance = current.TryGetInternalAppearance();
            if(current != activeNode)
            {
                if (internalAppearance != null)
                {
                    internalAppearance.InheritParentGlobalModifiers = !currentIsWorld;
                    if (SelectionModifier != null)
                        internalAppearance.UnregisterGlobalModifier(SelectionModifier);
                    if (InactiveElementsModifier != null)
                        internalAppearance.RegisterGlobalModifier(InactiveElementsModifier);
                }
                foreach (VisualNode child in current.Children)
                    VisualizeActivation(child, activeNode, false);
            }
            else
            {
                if (internalAppearance != null)
                {
                    internalAppearance.InheritParentGlobalModifiers = false;
                    if (InactiveElementsModifier != null)
                        internalAppearance.UnregisterGlobalModifier(InactiveElementsModifier);
                }
                if(SelectionModifier != null)
                {
                    foreach (VisualObject visual in current.AllNodesInSubtree(true).OfType<VisualObject>())
                        visual.Appearance.UnregisterGlobalModifier(SelectionModifier);
                }
            }
        }

        /// <summary>
        /// Strips both modifiers from every node of every world, leaving no activation or selection
        /// visuals.
        /// </summary>
        void VisualizeReset()
        {
            foreach (VisualNode world in AllWorlds)
                VisualizeReset(world); 
        }

        void VisualizeReset(VisualNode node)
        {
            var internalAppearance = node.TryGetInternalAppearance();
            if (internalAppearance != null)
            {
                if (SelectionModifier != null)
                    internalAppearance.UnregisterGlobalModifier(SelectionModifier);
                if (InactiveElementsModifier != null) 
                    internalAppearance.UnregisterGlobalModifier(InactiveElementsModifier);
                // Inheritance is switched off again so a later selection starts from the state
                // OnAttached sets up.
                if (ClearModifierInheritance)
                    internalAppearance.InheritParentGlobalModifiers = false;
            }
            
            foreach (VisualNode child in node.Children)
                VisualizeReset(child);
        }

        /// <summary>
        /// Returns to the root world with an empty selection. Handlers are reset and told of the
        /// empty selection directly, so the public SelectionChanged event is not raised. No scene
        /// commit happens here; callers such as OnDoubleClick commit afterwards.
        /// </summary>
        public override void Reset()
        {
            _worldStack.Clear();
            _worldStack.Push(_rootWorld);
            _selectedNodes.Clear();

            if (TryResetPreviousSelectionHandlerOnAttach)
                _prevousSelectionHandler = CurrentSelectionHandler; 
            CurrentSelectionHandler = null;
            foreach (SelectionHandler selectionHandler in _selectionHandlers)
            {
                selectionHandler.Reset();
                selectionHandler.NotifySelectionChanged(_selectedNodes);
            }

            VisualizeReset();
        }

        /// <summary>
        /// Selects the root world's direct children, not those of the current world. Each handler
        /// is made current in turn and notified, so afterwards CurrentSelectionHandler is the last
        /// handler in the list, and SelectionChanged fires once per handler plus once from
        /// ClearSelection.
        /// </summary>
        public void SelectAll()
        {
            ClearSelection();
            _selectedNodes.AddRange(_rootWorld.Children);
            foreach (SelectionHandler selectionHandler in _selectionHandlers)
            {
                CurrentSelectionHandler = selectionHandler;
                NotifySelectionChanged();
            }
            VisualizeSelection(_selectedNodes);
            Scene.CommitChanges();
            Control.Invalidate();
        }

        /// <summary>
        /// Default source used by the array overload of SetHandlers.
        /// </summary>
        private class DefaultHandlerSet : IHandlerSource
        {
            public DefaultHandlerSet(IEnumerable<SelectionHandler> allHandlers)
            {
                AllHandlers = allHandlers;
            }

            public IEnumerable<SelectionHandler> AllHandlers { get; }

            public IEnumerable<SelectionHandler> EnumerateSingleSelectionHandlers()
            {
                return AllHandlers;
            }

            public IEnumerable<SelectionHandler> EnumerateMultiSelectionHandlers()
            {
                return AllHandlers;
            }

            /// <summary>
            /// The first handler, or null when the set is empty.
            /// </summary>
            public SelectionHandler ActiveSelectionHandler => EnumerateSingleSelectionHandlers().FirstOrDefault();
        }

        /// <summary>
        /// Base handler: it can select any node, activate none, and leaves a picked node
        /// unexpanded. It keeps its own copy of the last selection it was told about.
        /// </summary>
        public class SelectionHandler
        {
            private static readonly ILog Log = Welnevan.Utils.Log.ForClass<SelectionHandler>(true);

            /// <summary>
            /// Set by SetHandlers; every member that goes through the tool needs it assigned first.
            /// </summary>
            internal ObjectSelectionTool _tool;
            protected VisualScene Scene => _tool.Scene;
            protected VisualNode RootWorld => _tool._rootWorld;
            protected VisualNode CurrentWorld => _tool.CurrentWorld;
            VisualNode[] _selectedVisuals = new VisualNode[0];

            protected void ClearSelection(InvokeSelectionChanged invokeSelectionChanged = InvokeSelectionChanged.InvokeThisHandler, bool deselectVisuals = true)
            {
                UpdateSelection(Enumerable.Empty<VisualNode>(), invokeSelectionChanged, deselectVisuals);
            }

            /// <summary>
            /// A passed array is kept as is, other sequences are copied. With the default mode, the
            /// tool calls back NotifySelectionChanged on this handler, which replaces
            /// _selectedVisuals with a copy of the tool's list.
            /// </summary>
            protected void UpdateSelection(IEnumerable<VisualNode> visuals, InvokeSelectionChanged invokeSelectionChanged = InvokeSelectionChanged.InvokeThisHandler, bool visualize = true)
            {
                _selectedVisuals = visuals as VisualNode[] ?? visuals.ToArray();
                _tool.UpdateSelection(_selectedVisuals, invokeSelectionChanged, visualize, this);
            }

            /// <summary>
            /// Commits the scene and redraws the control if there is one.
            /// </summary>
            protected void UpdateVisualization()
            {
                Scene.CommitChanges();
                _tool.Control?.Invalidate();
            }

            protected void RebuildWorldStack(IEnumerable<VisualNode> activationPath, bool visualizeActivation)
            {
                _tool.RebuildWorldStack(activationPath, visualizeActivation);
            }

            /// <summary>
            /// Used by the tool to decide whether a click may add to the selection instead of
            /// replacing it.
            /// </summary>
            public virtual bool MultiSelectionEnabled => true;
            /// <summary>
            /// Defaults to false, so lasso dragging stays off unless at least one handler turns it
            /// on.
            /// </summary>
            public bool LassoSelectionEnabled { get; set; }

            public IEnumerable<VisualNode> SelectedVisuals => _selectedVisuals;
            public int SelectionCount => _selectedVisuals.Length;

            protected internal virtual bool CanSelect(VisualNode node, bool multiselection, bool isLasso)
            {
                return true;
            }

            protected internal virtual bool CanActivate(VisualNode node)
            {
                return false;
            }

            /// <summary>
            /// Runs before the SelectionChanged hook, after the new selection has been stored.
            /// </summary>
            internal virtual void __PrepareSelectionChanged() { }

            protected virtual void SelectionChanged() {}

            protected internal virtual void Reset() { }

            protected internal virtual void OnAttached()
            {
                Log.Info("selection handler attached: {0}", GetType().Name);
            }

            protected internal virtual void OnDetached() { }

            /// <summary>
            /// Overrides must include selectedNode in the result, or a point pick throws. Setting
            /// clearPreviousSelection makes the result replace the selection instead of being added
            /// or toggled.
            /// </summary>
            protected internal virtual IEnumerable<VisualNode> ModifySelection(VisualNode selectedNode, out bool clearPreviousSelection)
            {
                clearPreviousSelection = false;
                return Enumerable.Repeat<VisualNode>(selectedNode, 1);
            }

            /// <summary>
            /// Drops the clear flag; selection cycling uses it to compare the would-be selection
            /// with the current one.
            /// </summary>
            internal IEnumerable<VisualNode> ModifySelection(VisualNode selectedNode)
            {
                bool dummy;
                return ModifySelection(selectedNode, out dummy);
            }

            /// <summary>
            /// The returned node becomes the new CurrentWorld on the tool's world stack.
            /// </summary>
            protected internal virtual VisualNode Activate(VisualNode selectedNode)
            {
                return selectedNode;
            }

            /// <summary>
            /// Copies the tool's list so later changes to it don't show through SelectedVisuals,
            /// then runs both hooks.
            /// </summary>
            internal void NotifySelectionChanged(IEnumerable<VisualNode> selectedNodes)
            {
                _selectedVisuals = selectedNodes.ToArray();
                __PrepareSelectionChanged();
                SelectionChanged();
            }

            public virtual void RecreateSelectionVisuals() {}

            public enum InvokeSelectionChanged
            {
                InvokeNothing,
                InvokeThisHandler,
                InvokeAllHandlers
            }
        }

        /// <summary>
        /// Always the bottom of the world stack, and the node point picks and double clicks are
        /// cast against.
        /// </summary>
        private readonly VisualNode _rootWorld;
        readonly VisualNode[] _otherInactivatableWorlds;
        readonly DuplicationContext _dupCtx;
        /// <summary>
        /// Remembered by Reset and restored by OnAttached when
        /// TryResetPreviousSelectionHandlerOnAttach is set.
        /// </summary>
        SelectionHandler _prevousSelectionHandler;
        /// <summary>
        /// Optional callback that lets multi-selection add to the selection even when the modifier
        /// key is not held.
        /// </summary>
        readonly Func<bool> ControlKeyPressedNotifier;
    }
}
