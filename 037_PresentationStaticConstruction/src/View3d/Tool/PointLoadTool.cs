/*
 * Lets the user place, highlight and select point loads on beam edges in a 3D scene, driven by
 * mouse and keyboard callbacks. In add mode, a hidden cursor load follows the mouse over edges. A
 * first click attaches it to an edge and opens a measurement edit, where mouse moves slide it
 * along that edge. Return or another click copies it into a new load with its own id. In select
 * mode, hovering highlights loads and a click selects one and shows its two distances. Ids of new
 * loads are kept so ApplyChanges can write the group to the framework or ReverseChanges can remove
 * them. Initialize must run before OnToolStart, which builds the measurement manager and cursor
 * load that the handlers use until OnToolStop.
 */
using Welnevan.MathF.LinearAlgebra;
using Kernel.dotnet.SceneGraph.Picking;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using System.Collections.Generic;
using System.Windows.Forms;
using RenviRen.Structure;
using Welnevan.Wireframe;
using Welnevan.Math.LinearAlgebra;
using GlmSharp;
using System.Drawing;
using Kernel.dotnet.SceneGraph;

namespace Presentation.StaticConstruction.View3d.Tool
{
    /// <summary>
    /// The IElementMeasurementEditable members at the end let a finished text-box edit close the
    /// current placement or selection.
    /// </summary>
    public class PointLoadTool : MultiToolElement, IElementMeasurementEditable
    {

        /// <summary>
        /// SelectingElement carries the load picked by a click or by PointLoadSelect(id, true). It
        /// carries null when a click finds no load, or when a measurement edit ends on a selected
        /// load.
        /// </summary>
        public delegate void GroupModified(PointsLoadView3d element);
        public event GroupModified SelectingElement;

        public virtual PointsLoadView3dGroup PointLoads => _pointLoadGroup;
        public virtual PointsLoadView3d DefaultPointLoad => _cursorPointLoad;

        private PointsLoadView3dGroup _pointLoadGroup = null;
        /// <summary>
        /// Cursor load with id -1, created in OnToolStart. It stays in the group while the tool
        /// runs as the preview, and its id never enters _changes.
        /// </summary>
        private PointsLoadView3d _cursorPointLoad = null;
        private Static3DFramework _framework = null;
        private StaticMaterialContext _materials = null;
        /// <summary>
        /// Ids of loads created since the last ApplyChanges or ReverseChanges. ReverseChanges
        /// removes exactly these.
        /// </summary>
        private List<int> _changes = new List<int>();

        private PointsLoadView3d _selectedPointLoad = null;
        private PointsLoadView3d _highlightedPointLoad = null;
        private PointsLoadMeasurementManager _measurement = null;
        /// <summary>
        /// Stored on every move so OnMouseWheel can replay the last position.
        /// </summary>
        private Vect2F _lastMousePosition = new Vect2F();
        /// <summary>
        /// View-matrix determinant seen when a drag last failed to find a position. A different
        /// value means the camera moved, so the text boxes still need repositioning.
        /// </summary>
        private float _lastViewMatrixDet = 0;
        /// <summary>
        /// True while no load is being placed. It is false from the first click on an edge until
        /// EndMeasurementEdit or a cancel resets it.
        /// </summary>
        private bool _firstClick = true;
        /// <summary>
        /// Re-entrancy guard. Any EndMeasurementEdit call made while one is running returns at
        /// once.
        /// </summary>
        private bool _endingPointLoadEdition = false;

        #region ModeProperties
        private bool _addPointLoad = false;
        public virtual bool AddPointLoadMode
        {
            get => _addPointLoad;
            // The setter only changes the mode when the value actually differs.
            set
            {
                if (_addPointLoad == value) return;
                ChangeAddPointLoadMode(value);
            }
        }

        public bool SelectPointLoad { get; set; } = false;
        /// <summary>
        /// Forwards to the measurement manager, which exists only between OnToolStart and
        /// OnToolStop.
        /// </summary>
        public virtual bool MeasurementTextBoxesSelectionEnabled { get => _measurement.TextBoxesSelectionEnabled; set => _measurement.TextBoxesSelectionEnabled = value; }
        #endregion ModeProperties

        #region public methods

        /// <summary>
        /// Only resets state. The group, framework and materials arrive later through Initialize.
        /// </summary>
        internal PointLoadTool(MultiTool multiTool)
            : base(MultiToolElementType.PointLoad, multiTool)
        {
            _cursorPointLoad = null;
            _framework = null;
            _pointLoadGroup = null;
            _changes = new List<int>();
            _selectedPointLoad = null;
            _highlightedPointLoad = null;

            AddPointLoadMode = false;
            SelectPointLoad = false;
            _measurement = null;
            _lastMousePosition = new Vect2F();
            _lastViewMatrixDet = 0;
    }

    /// <summary>
    /// Must be called before OnToolStart, which needs the framework's wireframe group, the
    /// materials and the load group.
    /// </summary>
    internal void Initialize(PointsLoadView3dGroup pointLoadGroup, Static3DFramework framework, StaticMaterialContext materials)
        {
            _pointLoadGroup = pointLoadGroup;
            _framework = framework;
            _materials = materials;
        }

        private void ChangeAddPointLoadMode(bool value)
        {
            _addPointLoad = value;
        }

        /// <summary>
        /// Writes the whole group to the framework as a static list. Clearing _changes means these
        /// loads can no longer be reversed. Any placement in progress is cancelled and the cursor
        /// is hidden.
        /// </summary>
        public void ApplyChanges()
        {
            _changes.Clear();
            _framework.PointLoads = _pointLoadGroup.ToStaticList();

            if (!_firstClick)
            {
                _firstClick = true;
                _measurement.Enabled = false;
            }

            if (_cursorPointLoad != null)
            {
                _cursorPointLoad.IsVisible = false;
                _cursorPointLoad.Measurement.Visible = false;
                CommitChanges();
            }
        }

        /// <summary>
        /// Removes every load created since the last apply, then cancels any placement in progress.
        /// The framework list is not rewritten here.
        /// </summary>
        public void ReverseChanges()
        {
            foreach (var change in _changes)
            {
                _pointLoadGroup.RemoveLoad(change, true);
            }
            _changes.Clear();

            if (!_firstClick)
            {
                _firstClick = true;
                _measurement.Enabled = false;

                if (_cursorPointLoad != null)
                {
                    _cursorPointLoad.IsVisible = false;
                    _cursorPointLoad.Measurement.Visible = false;
                }
            }

            CommitChanges();
        }

        /// <summary>
        /// If the measurement editor is showing the load being removed, it is closed first so it
        /// does not keep pointing at a load that has left the group.
        /// </summary>
        public void PointLoadRemove(int id)
        {
            if (_measurement != null && _measurement.Enabled && _measurement.SelectedPointLoad != null && _measurement.SelectedPointLoad.ID == id)
            {
                _measurement.SelectedPointLoad.Selected = false;
                _measurement.SelectedPointLoad.Measurement.Visible = false;
                _measurement.Enabled = false;
            }

            _pointLoadGroup.RemoveLoad(id, true);
            CommitChanges();
        }

        /// <summary>
        /// Always clears the current selection first. An id of zero or less, or one not in the
        /// group, leaves nothing selected. The id &gt; 0 test also keeps the cursor load (-1) from
        /// being selected this way.
        /// </summary>
        public void PointLoadSelect(int id, bool withEvent = false)
        {
            if (_selectedPointLoad != null)
            {
                _selectedPointLoad.Selected = false;
                _selectedPointLoad.Measurement.Visible = false;
                _selectedPointLoad = null;
                if (_measurement != null)
                {
                    _measurement.Enabled = false;
                }
            }

            if (id > 0 && _pointLoadGroup.TryGetPointLoad(id, out _selectedPointLoad))
            {
                _selectedPointLoad.Selected = true;
                _selectedPointLoad.Measurement.Visible = true;

                // A load without an edge gets its edge from the wireframe edge whose custom id is
                // "edge" plus its BeamId, keeping its distance. Without an edge,
                // PointLoadPositionPreview would return at once.
                if (_selectedPointLoad.Edge == null)
                {
                    var edge = GetEdgeById("edge" + _selectedPointLoad.BeamId);
                    if (edge != null)
                    {
                        _selectedPointLoad.UpdateEdge(edge, _selectedPointLoad.Distance);
                    }
                }

                if (_measurement != null)
                {
                    _measurement.SetPointLoad(_selectedPointLoad);
                    _measurement.Enabled = true;
                }

                // With setNewLoadPosition false the mouse position is unused, so Zero only
                // refreshes the measurement values and text-box positions.
                PointLoadPositionPreview(Vect2F.Zero, _selectedPointLoad, false, true);
            }
            else
            {
                CommitChanges();
            }

            if (withEvent)
            {
                SelectingElement?.Invoke(_selectedPointLoad);
            }
        }

        #endregion public methods

        #region private methods
        protected override void OnEnabledChanged(bool enabled)
        {

        }

        /// <summary>
        /// A new measurement manager is built for each tool session. An old cursor is removed
        /// before its replacement is added, so the group never holds two cursors.
        /// </summary>
        public override void OnToolStart()
        {
            _measurement = new PointsLoadMeasurementManager(this, Control);
            if (_cursorPointLoad != null)
                _pointLoadGroup.RemoveLoad(_cursorPointLoad.ID, true);
            _cursorPointLoad = new PointsLoadView3d(_materials, -1);
            _cursorPointLoad.SetFrameworkEdgeGroup(_framework.WireframeModelSceneGroup);
            _cursorPointLoad.IsVisible = false;
            _cursorPointLoad.Measurement.Visible = false;
            _pointLoadGroup.AddNewLoad(_cursorPointLoad, true);
            // Unsubscribed in OnToolStop before the manager is disposed.
            _measurement.MeasurementChanged += _measurement_MeasurementChanged;
        }

        /// <summary>
        /// The cursor is removed before ApplyChanges, so the list written to the framework never
        /// contains the preview load. ApplyChanges then skips its own cursor handling because the
        /// cursor is null.
        /// </summary>
        public override void OnToolStop()
        {
            if (_cursorPointLoad != null)
            {
                _cursorPointLoad.IsVisible = false;
                _cursorPointLoad.Measurement.Visible = false;
                _pointLoadGroup.RemoveLoad(_cursorPointLoad.ID, true);
                _cursorPointLoad = null;
            }

            ApplyChanges();
            if (_highlightedPointLoad != null)
            {
                _highlightedPointLoad.Highlighted = false;
                _highlightedPointLoad = null;
            }

            if (_selectedPointLoad != null)
            {
                _selectedPointLoad.Selected = false;
                _selectedPointLoad.Measurement.Visible = false;
                _selectedPointLoad = null;
            }

            // The manager is disposed and cleared. A later OnToolStart builds a fresh one.
            _measurement.Enabled = false;
            _firstClick = true;
            _measurement.MeasurementChanged -= _measurement_MeasurementChanged;
            _measurement.Dispose();
            _measurement = null;

            CommitChanges();
        }

        /// <summary>
        /// Both modes are checked independently, so with both flags on a single move does both the
        /// add-mode preview and the highlight.
        /// </summary>
        public override void OnMouseMove(Vect2F mousepos, MouseButtons buttons)
        {
            _lastMousePosition = mousepos;
            if (_framework == null || _pointLoadGroup == null) return;

            if (AddPointLoadMode)
            {
                if (_firstClick)
                {
                    PointLoadPreview(mousepos);
                }
                else // update measurement in last created point load
                {
                    // Second phase of placement: the attached cursor slides along its edge and
                    // both distances update.
                    PointLoadPositionPreview(mousepos, _cursorPointLoad, true, true);
                }
            }
            if (SelectPointLoad)
            {
                PointLoadHighlight(mousepos);
                // Only repositions the selected load's text boxes, for example after a camera
                // change. The load itself is not moved.
                PointLoadPositionPreview(mousepos, _selectedPointLoad, false, false);
            }

        }

        /// <summary>
        /// Refreshes the measurement of one load and places its text boxes on screen. When
        /// setNewLoadPosition is true, it first tries to move the load to the mouse. On failure it
        /// still repositions the text boxes, but only if the camera changed since the last failure.
        /// Skipped entirely for loads without an edge or when the editor is in text-box-only mode.
        /// </summary>
        private void PointLoadPositionPreview(Vect2F mousepos, PointsLoadView3d targetPointLoad, bool setNewLoadPosition, bool updateMeasurmentValues)
        {
            if (targetPointLoad == null || targetPointLoad.Edge == null || _measurement == null || _measurement.TbOnlyMode)
                return;

            targetPointLoad.Measurement.Visible = true;
            Vect3 newPosition = Vect3.Zero;

            if (setNewLoadPosition && !MovePointLoad(mousepos, targetPointLoad, out newPosition))
            {
                if (_lastViewMatrixDet != Scene.Camera.ViewMatrix.Determinant)
                {
                    _lastViewMatrixDet = Scene.Camera.ViewMatrix.Determinant;
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Example: an edge from (0,0,0) to (4,0,0) has length 4. A pick at (1,0,0) gives
                // d0 = 1, so the measurements become 1 and 4 - 1 = 3. Any pick farther than 4 from
                // the start is capped to 4.
                double edgeLength = (targetPointLoad.Edge.StartVertex.Coords - targetPointLoad.Edge.EndVertex.Coords).Length;

                if (setNewLoadPosition)
                {
                    // d0 is the straight distance from the edge start to the picked point, capped
                    // at the edge length.
                    double d0 = (newPosition - targetPointLoad.Edge.StartVertex.Coords).Length;
                    if (d0 > edgeLength) d0 = edgeLength;
                    targetPointLoad.UpdateEdge(targetPointLoad.Edge, d0);
                }

                targetPointLoad.Measurement.UpdateValues();

                if (updateMeasurmentValues)
                {
                    _measurement.SetMeasurment1(targetPointLoad.Distance);
                    _measurement.SetMeasurment2(edgeLength - targetPointLoad.Distance);
                }
            }

            // Text anchors are projected to the screen on every call, so the text boxes follow the
            // load as the camera moves.
            var text1pos = targetPointLoad.Measurement.GetText1Position();
            var text2pos = targetPointLoad.Measurement.GetText2Position();

            var screen1Pos = GetPositionOnScreen(text1pos);
            var screen2Pos = GetPositionOnScreen(text2pos);

            _measurement.UpdatePosition(screen1Pos, screen2Pos, true);
            CommitChanges();
        }

        /// <summary>
        /// Projects the edge ends to the screen, then rejects mouse positions that fall beyond
        /// either end along that screen line. Otherwise it casts a ray and returns the world point
        /// of the first hit that is not a point load. It returns false with Zero when no such hit
        /// exists.
        /// </summary>
        private bool MovePointLoad(Vect2F mousepos, PointsLoadView3d targetPointLoad, out Vect3 newPosition)
        {
            newPosition = Vect3.Zero;
            var start = targetPointLoad.Edge.StartVertex.Coords;
            var end = targetPointLoad.Edge.EndVertex.Coords;

            var startOnScreen = GetPositionOnScreen(start);
            var endOnScreen = GetPositionOnScreen(end);
            Vect2 dir = startOnScreen - endOnScreen;
            dir.NormalizeInplace();

            Vect2F dirF = new Vect2F(dir);
            Vect2F startOnScreenF = new Vect2F(startOnScreen);
            Vect2F endOnScreenF = new Vect2F(endOnScreen);


            var nearest = GetIntersectionPointOfLineAndPoint(startOnScreenF, dirF, mousepos);

            // The nearest screen point lies on the segment only when the directions from it to
            // the two ends point away from each other. Otherwise the mouse projects outside the
            // beam, so the move is refused.
            if (Vect2F.Dot(startOnScreenF - nearest, endOnScreenF - nearest) > 0)
            {
                return false;
            }
            
            Ray ray = Scene.Camera.Cast(new Point((int)mousepos.x, (int)mousepos.y));
            List<Hit> hits = Hit.FromList(Scene.DistPick(ray));

            foreach (var hit in hits)
            {
                // Hits on point loads, including the one being dragged, are skipped so the load
                // cannot land on its own glyph.
                if (hit.Element != null && hit.Element.WireframeRef != null && !(hit.Element.WireframeRef is PointsLoadView3d))
                {
                    // World point = camera position + ray direction × hit distance, converted to
                    // the Vect3 type.
                    newPosition = SConv.Vect(Scene.Camera.Position + ray.Direction * hit.Distance);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// First phase of placement: shows the cursor at the first scene-graph edge under the
        /// mouse. It only sets a free position; the cursor is not attached to the edge until the
        /// click. When no edge is hit, the cursor is hidden, and it commits only if it was visible.
        /// </summary>
        private void PointLoadPreview(Vect2F mousepos)
        {
            Ray ray = Scene.Camera.Cast(new Point((int)mousepos.x, (int)mousepos.y));
            List<Hit> hits = Hit.FromList(Scene.DistPick(ray));

            if (hits.Count == 0)
            {
                if (_cursorPointLoad.IsVisible && _firstClick)
                {
                    _cursorPointLoad.IsVisible = false;
                    CommitChanges();
                }
                return;
            }

            foreach (var hit in hits)
            {
                // Only scene-graph Edge hits count. Any other element in the hit list is passed
                // over.
                if (hit.Element is Kernel.dotnet.SceneGraph.Edge)
                {
                    // hit.Distance is ray length
                    // move camera direction by ray length to get mouse P3 position
                    vec3 position = Scene.Camera.Position + ray.Direction * hit.Distance;
                    _cursorPointLoad.SetPosition(position);
                    _cursorPointLoad.Measurement.Visible = false;
                    _cursorPointLoad.IsVisible = true;
                    CommitChanges();
                    return;
                }
            }

            if (_cursorPointLoad.IsVisible && _firstClick)
            {
                _cursorPointLoad.IsVisible = false;
                CommitChanges();
            }
        }

        /// <summary>
        /// Highlights the first hit whose wireframe is a point load and clears the previous
        /// highlight. When no hit is a point load, the highlight is cleared. An unchanged highlight
        /// is still reset and committed.
        /// </summary>
        private void PointLoadHighlight(Vect2F mousepos)
        {
            var hits = Hit.FromScreen(Scene, mousepos);

            if (hits.Count != 0)
            {
                foreach (var hit in hits)
                {
                    if (hit.Element != null && hit.Element.WireframeRef != null)
                    {
                        var pointLoad = hit.Element.WireframeRef as PointsLoadView3d;
                        if (pointLoad != null)
                        {
                            if (_highlightedPointLoad != null)
                            {
                                _highlightedPointLoad.Highlighted = false;
                            }

                            _highlightedPointLoad = pointLoad;
                            _highlightedPointLoad.Highlighted = true;
                            CommitChanges();

                            return;
                        }
                    }
                }
            }

            if (_highlightedPointLoad != null)
            {
                _highlightedPointLoad.Highlighted = false;
                _highlightedPointLoad = null;
                CommitChanges();
            }
        }

        /// <summary>
        /// Acts on button release. The cursor's measurement is hidden on every click, so
        /// _cursorPointLoad must exist, which holds between OnToolStart and OnToolStop.
        /// </summary>
        public override void OnLeftButtonUp(Vect2F pMousepos)
        {
            if (_framework != null && _pointLoadGroup != null)
            {
                _cursorPointLoad.Measurement.Visible = false;

                if (AddPointLoadMode)
                {
                    if (!_firstClick)
                    {
                        // A second click in add mode applies the edit, which creates the new load
                        // and resets _firstClick.
                        EndMeasurementEdit(true);
                        PointLoadPositionPreview(pMousepos, _cursorPointLoad, true, true);
                    }
                    else
                    {
                        PointLoadAdd(pMousepos);
                    }
                }
                if (SelectPointLoad)
                {
                    PointLoadSelect(pMousepos);
                }
            }
        }

        /// <summary>
        /// Attaches the cursor to the first hit whose wireframe is a RenviRenWireframeEdge at
        /// distance 0, then moves it straight to the mouse position. A click that hits no such edge
        /// leaves _firstClick true.
        /// </summary>
        private void PointLoadAdd(Vect2F pMousepos)
        {
            var hits = Hit.FromScreen(Scene, pMousepos);
            foreach (var hit in hits)
            {
                if (hit.Element != null && hit.Element.WireframeRef != null)
                {
                    var edge = hit.Element.WireframeRef as RenviRenWireframeEdge;
                    if (edge != null)
                    {
                        _cursorPointLoad.UpdateEdge(edge, 0);
                        _cursorPointLoad.Measurement.Visible = true;
                        _firstClick = false;
                        _measurement.SetPointLoad(_cursorPointLoad);
                        _measurement.Enabled = true;
                        PointLoadPositionPreview(pMousepos, _cursorPointLoad, true, true);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the cursor's edge, distance and all six force and moment components into a new
        /// load that gets its id from the framework. The id is recorded for ReverseChanges, and the
        /// cursor is only hidden so it can be reused.
        /// </summary>
        private void CreatePointLoad()
        {
            if (_cursorPointLoad == null || _cursorPointLoad.Edge == null)
                return;

            _cursorPointLoad.IsVisible = false;

            // The id passed here is overwritten two lines later.
            var pointLoad = new PointsLoadView3d(_materials, 0);
            pointLoad.SetFrameworkEdgeGroup(_framework.WireframeModelSceneGroup);

            pointLoad.ID = _framework.GetNextLoadId();

            pointLoad.UpdateEdge(_cursorPointLoad.Edge, _cursorPointLoad.Distance);
            pointLoad.FX = _cursorPointLoad.FX;
            pointLoad.FY = _cursorPointLoad.FY;
            pointLoad.FZ = _cursorPointLoad.FZ;

            pointLoad.MX = _cursorPointLoad.MX;
            pointLoad.MY = _cursorPointLoad.MY;
            pointLoad.MZ = _cursorPointLoad.MZ;
            _pointLoadGroup.AddNewLoad(pointLoad, true);
            pointLoad.Refresh();

            _changes.Add(pointLoad.ID);

            CommitChanges();
        }

        /// <summary>
        /// Click selection reuses the highlight search, so the selected load is always the one
        /// under the mouse. The event fires before the selection flags are set, and fires with null
        /// when no load is under the mouse.
        /// </summary>
        private void PointLoadSelect(Vect2F pMousepos)
        {
            if (_selectedPointLoad != null)
            {
                _selectedPointLoad.Selected = false;
                _selectedPointLoad.Measurement.Visible = false;
                _selectedPointLoad = null;
            }
            PointLoadHighlight(pMousepos);
            SelectingElement?.Invoke(_highlightedPointLoad);
            if (_highlightedPointLoad != null)
            {
                _highlightedPointLoad.Selected = true;
                _selectedPointLoad = _highlightedPointLoad;

                if (_selectedPointLoad.Edge == null)
                {
                    var edge = GetEdgeById("edge" + _selectedPointLoad.BeamId);
                    if (edge != null)
                    {
                        _selectedPointLoad.UpdateEdge(edge, _selectedPointLoad.Distance);
                    }
                }

                _measurement.SetPointLoad(_selectedPointLoad);
                _measurement.Enabled = true;
                _selectedPointLoad.Measurement.Visible = true;
                PointLoadPositionPreview(pMousepos, _selectedPointLoad, false, true);
            }
            else
            {
                _measurement.Enabled = false;
            }
            CommitChanges();
        }

        /// <summary>
        /// Scans the children of the framework's wireframe group for an edge whose custom id
        /// matches. It returns null when the scene is missing or nothing matches.
        /// </summary>
        private WireframeEdge GetEdgeById(string id)
        {
            if (Scene == null || Scene.Root.Children == null)
                return default;
            foreach(GraphElement element in _framework.WireframeModelSceneGroup.Children)
            {
                Kernel.dotnet.SceneGraph.Edge edge = element as Kernel.dotnet.SceneGraph.Edge;
                if (edge != null && edge.WireframeRef != null)
                {
                    WireframeEdge wireframe = element.WireframeRef as WireframeEdge;
                    if (wireframe != null && wireframe.CustomId.Id == id)
                    {
                        return wireframe;
                    }
                }
            }
            return default;
        }

        /// <summary>
        /// Keys only count while a load is being placed or one is selected. Return applies and
        /// Escape cancels. Digit keys are mapped to their digit and passed on as a character.
        /// Example: NumPad7 is 103, which becomes 7 and then '7'. With Shift held, KeyData includes
        /// the modifier flag and falls outside both ranges, so the key is ignored.
        /// </summary>
        public override void OnKeyDown(KeyEventArgs e)
        {
            if (!_firstClick || _selectedPointLoad != null)
            {
                if (e.KeyData == Keys.Return)
                {
                    EndMeasurementEdit(true);
                    return;
                }

                if (e.KeyData == Keys.Escape)
                {
                    EndMeasurementEdit(false);
                    return;
                }

                int key = (int)e.KeyData;
                if (key >= 96 && key <= 105)
                {
                    key = key - 96;
                }
                else if (key >= 48 && key <= 57)
                {
                    key = key - 48;
                }
                else
                {
                    return;
                }

                _measurement.KeyPress(key.ToString()[0]);
            }
        }

        /// <summary>
        /// Zooming changes the projection, so the last mouse position is replayed through
        /// OnMouseMove to keep the previews and text boxes in place. OnMouseMove stores the
        /// position again.
        /// </summary>
        public override void OnMouseWheel(int delta)
        {
            Vect2F temp = _lastMousePosition;
            _lastMousePosition = Vect2F.Zero;
            OnMouseMove(temp, MouseButtons.None);
        }

        /// <summary>
        /// Does nothing outside add mode, so Return and Escape only work there. Applying with no
        /// selection creates the load. With a selection, applying or cancelling only deselects and
        /// raises the event with null. Cancelling with no selection hides the cursor without
        /// creating anything.
        /// </summary>
        private void EndMeasurementEdit(bool apply)
        {
            if (_endingPointLoadEdition || !_addPointLoad)
                return;

            _endingPointLoadEdition = true;
            if (apply)
            {
                if (_selectedPointLoad == null)
                {
                    CreatePointLoad();
                }
                else
                {
                    _selectedPointLoad.Selected = false;
                    _selectedPointLoad.Measurement.Visible = false;
                    _selectedPointLoad = null;
                    SelectingElement?.Invoke(null);
                }
            }
            else
            {
                if (_selectedPointLoad == null)
                {
                    if (_cursorPointLoad != null)
                    {
                        _cursorPointLoad.IsVisible = false;
                    }
                }
                else
                {
                    _selectedPointLoad.Selected = false;
                    _selectedPointLoad.Measurement.Visible = false;
                    _selectedPointLoad = null;
                    SelectingElement?.Invoke(null);
                }
            }
            _firstClick = true;
            _measurement.Enabled = false;
            _endingPointLoadEdition = false;
            CommitChanges();
        }

        /// <summary>
        /// Repositions the text boxes of the given load, but only in select mode with a load
        /// selected. The text positions come from the argument, not from _selectedPointLoad.
        /// </summary>
        internal void OnMeasurementValueChanged(PointsLoadView3d targetPointLoad)
        {
            if (SelectPointLoad && _selectedPointLoad != null)
            {
                var text1pos = targetPointLoad.Measurement.GetText1Position();
                var text2pos = targetPointLoad.Measurement.GetText2Position();

                var screen1Pos = GetPositionOnScreen(text1pos);
                var screen2Pos = GetPositionOnScreen(text2pos);

                _measurement.UpdatePosition(screen1Pos, screen2Pos, false);
                CommitChanges();
            }
        }

        #region IElementMeasurementEditable
        public void MeasurementTbEdited()
        {

        }

        /// <summary>
        /// Ends the edit, then clears any selection and raises SelectingElement with null, because
        /// -1 never passes the id check.
        /// </summary>
        public void MeasurementTbEditEnd(bool apply)
        {
            EndMeasurementEdit(apply);
            PointLoadSelect(-1, true);
        }

        /// <summary>
        /// Every change reported by the measurement manager is committed at once.
        /// </summary>
        private void _measurement_MeasurementChanged()
        {
            CommitChanges();
        }
        #endregion IElementMeasurementEditable
        #endregion private methods
    }
}
