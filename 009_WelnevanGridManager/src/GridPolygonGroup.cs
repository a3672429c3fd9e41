namespace Welnevan.GridManager
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using VisualDrawing;
    using Welnevan.AppFwExt.ProjectFramework;
    using Welnevan.GridManager.CalculatedObjects;
    using Welnevan.GridManager.CalculatedObjects.Dimensions;
    using Welnevan.GridManager.Configuration;
    using Welnevan.GridManager.GridObjects;
    using Welnevan.GridManager.ViewManagement;
    using Welnevan.Math;
    using Welnevan.Math.Geometry;
    using Welnevan.Math.LinearAlgebra;
    using Welnevan.Math.Topology;
    using Welnevan.ProductModeling;

    /// <summary>
    /// The grid polygons edited together, each in a command group, with the net component
    /// handles and bay handles they share. Lines at one position in several polygons share one
    /// handle. Only the active polygons are edited; all polygons are active when added.
    /// </summary>
    public class GridPolygonGroup : GridObjectContainer, IEnumerable<GridPolygon>
    {
        public delegate void GridPolygonGroupDelegate(GridPolygonGroup gpGroup);

        /// <summary>
        /// Raised when another set of polygons is made active.
        /// </summary>
        public event GridPolygonGroupDelegate ActiveGridPolygonsChanged;

        /// <summary>
        /// Each polygon with its command group.
        /// </summary>
        protected Dictionary<GridPolygon, int> _gridPolygons = new Dictionary<GridPolygon, int>();

        /// <summary>
        /// Set when the infills no longer match the grid; CalculateInfills clears it.
        /// </summary>
        protected bool mInfillsDirty = true;

        private List<GridPolygon> _activeGridPolygons = new List<GridPolygon>();
        private NCHandleCollection _verticalHandles;
        private NCHandleCollection _horizontalHandles;
        private List<BayHandle> _verticalBayHandles = new List<BayHandle>();
        private List<BayHandle> _horizontalBayHandles = new List<BayHandle>();
        private Dictionary<Orientation, OverallDimension> _overallDimensions = new Dictionary<Orientation, OverallDimension>();
        private Dictionary<Orientation, DetailedDimension> _detailedDimensions = new Dictionary<Orientation, DetailedDimension>();

        /// <summary>
        /// Used for duplication; CopyTo fills the fields.
        /// </summary>
        public GridPolygonGroup()
        {
        }

        public GridPolygonGroup(GridObjectConfigurator configurator)
            : this(null, configurator)
        {
        }

        public GridPolygonGroup(VisualDrawingDatabase drawing, GridObjectConfigurator configurator)
            : base(drawing, configurator)
        {
            _verticalHandles = new NCHandleCollection(Orientation.Vertical, this);
            _horizontalHandles = new NCHandleCollection(Orientation.Horizontal, this);
            HiddenTransform = Matrix3x3.Identity;
        }

        #region Polygons

        public IEnumerable<GridPolygon> Polygons
        {
            get { return _gridPolygons.Keys; }
        }

        public int Count
        {
            get { return _gridPolygons.Count; }
        }

        /// <summary>
        /// Setting it raises ActiveGridPolygonsChanged; polygons not in the group are ignored.
        /// </summary>
        public IEnumerable<GridPolygon> ActiveGridPolygons
        {
            get { return _activeGridPolygons; }
            set
            {
                _activeGridPolygons = value.Where(gp => _gridPolygons.ContainsKey(gp)).Distinct().ToList();
                ActiveGridPolygonsChanged?.Invoke(this);
            }
        }

        /// <summary>
        /// The one selected polygon, or null when none or several are selected.
        /// </summary>
        public GridPolygon SelectedGridPolygon
        {
            get
            {
                GridPolygon selected;
                return _gridPolygons.Keys.Where(gp => gp.IsSelected).TryGetOnlyElement(out selected) ? selected : null;
            }
        }

        public GridPolygon AddGridPolygon(IEnumerable<Vect2> contour)
        {
            return new GridPolygon(this, contour);
        }

        /// <summary>
        /// Called by a new polygon while it initialises, before its contour exists.
        /// </summary>
        internal void Add(GridPolygon gridPolygon, int cmdGroupId)
        {
            _gridPolygons.Add(gridPolygon, cmdGroupId);
            _activeGridPolygons.Add(gridPolygon);
            AddChild(gridPolygon);
        }

        internal void SetCommandGroupFor(GridPolygon gridPolygon, int cmdGroupId)
        {
            _gridPolygons[gridPolygon] = cmdGroupId;
        }

        /// <summary>
        /// The command group of a polygon, or -1 for null or a polygon not in the group.
        /// </summary>
        public int CommandGroupOf(GridPolygon gridPolygon)
        {
            int cmdGroup;
            return gridPolygon != null && _gridPolygons.TryGetValue(gridPolygon, out cmdGroup) ? cmdGroup : -1;
        }

        /// <summary>
        /// The polygons of a command group, or all of them for a negative group.
        /// </summary>
        public IEnumerable<GridPolygon> GetGridPolygonsInCmdGroup(int cmdGroup, bool onlyActive)
        {
            IEnumerable<GridPolygon> polygons = onlyActive ? _activeGridPolygons : _gridPolygons.Keys;
            return polygons.Where(gp => cmdGroup < 0 || _gridPolygons[gp] == cmdGroup);
        }

        /// <summary>
        /// The first polygon of the command group that holds the position inside or on its contour.
        /// </summary>
        public GridPolygon GetGridPolygonOnPosition(Vect2 position, int cmdGroup = -1)
        {
            return GetGridPolygonsInCmdGroup(cmdGroup, false)
                .FirstOrDefault(gp => gp.PointInsideGridPolygon(position) || gp.IsOnContour(position));
        }

        /// <summary>
        /// The polygon holding the position, else the one whose contour is nearest, if it is
        /// nearer than snapEps. gridPolygonIndex is a command group; negative means all.
        /// </summary>
        public GridPolygon GetNearestGridPolygon(Vect2 position, int gridPolygonIndex, double snapEps)
        {
            GridPolygon inside = GetGridPolygonOnPosition(position, gridPolygonIndex);
            if (inside != null)
                return inside;

            GridPolygon nearest = null;
            double distance = snapEps;
            foreach (GridPolygon gp in GetGridPolygonsInCmdGroup(gridPolygonIndex, false))
            {
                foreach (LineSegment2 line in gp.ContourLines)
                {
                    double d = line.Distance(position);
                    if (d < distance)
                    {
                        distance = d;
                        nearest = gp;
                    }
                }
            }
            return nearest;
        }

        public IEnumerator<GridPolygon> GetEnumerator()
        {
            return _gridPolygons.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Geometry

        public override AABB2 BoundingBox
        {
            get { return AABB2.Union(_gridPolygons.Keys.Select(gp => gp.BoundingBox)); }
        }

        /// <summary>
        /// The bounding box of the active polygons, or of all when none is active.
        /// </summary>
        public AABB2 ActiveBB
        {
            get { return _activeGridPolygons.Count == 0 ? BoundingBox : AABB2.Union(_activeGridPolygons.Select(gp => gp.BoundingBox)); }
        }

        /// <summary>
        /// The transform the group's commands have applied so far; identity at the start.
        /// </summary>
        public Matrix3x3 HiddenTransform { get; set; }

        public bool IsMirrored { get; set; }

        /// <summary>
        /// The pieces of the line inside the polygons of the command group.
        /// </summary>
        public List<LineSegment2> CutByContour(LineBase2 line, int cmdGroup, bool cutAtLastSegment)
        {
            return GetGridPolygonsInCmdGroup(cmdGroup, true)
                .SelectMany(gp => gp.ContourPolygon.CutByContour(line, cutAtLastSegment))
                .ToList();
        }

        public List<LineSegment2> CutByContourAndSelectedNetComponents(LineBase2 line, int cmdGroup, Vect2 actPos, Orientation ncOrientation)
        {
            return GetGridPolygonsInCmdGroup(cmdGroup, true)
                .SelectMany(gp => gp.CutByContourAndSelectedNetComponents(line, actPos, ncOrientation))
                .ToList();
        }

        /// <summary>
        /// The first snap point that a polygon of the command group gives.
        /// </summary>
        public Intersection Snap(Vect2 worldPosition, GMEntities snapFlags, double epsInWorld, int cmdGroup = -1, Orientation? orientation = null)
        {
            foreach (GridPolygon gp in GetGridPolygonsInCmdGroup(cmdGroup, true))
            {
                Intersection snap = gp.Snap(worldPosition, snapFlags, epsInWorld, orientation);
                if (snap != IntersectionType.None)
                    return snap;
            }
            return Intersection.None;
        }

        public NetNode PickNetNode(Vect2 position, int cmdGroup, double epsInWorld)
        {
            return GetGridPolygonsInCmdGroup(cmdGroup, true)
                .Select(gp => gp.PickNetNode(position, epsInWorld))
                .FirstOrDefault(nn => nn != null);
        }

        public NetNode FindNetNode(Vect2 position, int cmdGroup)
        {
            return GetGridPolygonsInCmdGroup(cmdGroup, false)
                .Select(gp => gp.FindNetNode(position))
                .FirstOrDefault(nn => nn != null);
        }

        /// <summary>
        /// The straight or arc segment with the given geometry, in any polygon.
        /// </summary>
        public Segment FindSegment(IBoundedCurve2 geometry)
        {
            var arc = geometry as Arc;
            foreach (GridPolygon gp in _gridPolygons.Keys)
            {
                Segment found = arc != null ? gp.FindArcSegment(arc) : gp.FindStraightSegment((LineSegment2)geometry);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The infill, in any polygon, whose corners are at the given positions.
        /// </summary>
        public GridPolygonInfill FindInfill(IList<Vect2> positions, AABB2 positionsBB)
        {
            return AllInfills.FirstOrDefault(infill => infill.SameGeometry(positions, ref positionsBB));
        }

        #endregion

        #region Objects

        public IEnumerable<NetNode> AllNetNodes
        {
            get { return _gridPolygons.Keys.SelectMany(gp => gp.NetNodes); }
        }

        /// <summary>
        /// The infills of the polygons whose infills are calculated.
        /// </summary>
        public IEnumerable<GridPolygonInfill> AllInfills
        {
            get { return _gridPolygons.Keys.Where(gp => gp.InfillsCalculated).SelectMany(gp => gp.Infills); }
        }

        public IEnumerable<GridObject> GetObjects(GMEntities entities)
        {
            return GetObjects(entities, -1, false);
        }

        /// <summary>
        /// The objects of the group whose entity type is among the given ones, limited to the
        /// polygons of a command group (all for a negative group), and to the active ones.
        /// </summary>
        public IEnumerable<GridObject> GetObjects(GMEntities entities, int cmdGroup, bool onlyActive)
        {
            HashSet<GridPolygon> polygons = new HashSet<GridPolygon>(GetGridPolygonsInCmdGroup(cmdGroup, onlyActive));
            return AllObjects.Union(GetUserObjects(onlyActive)).Where(obj =>
            {
                if ((obj.EntityType & entities) == 0)
                    return false;
                var gpObj = obj as GridPolygonObject;
                return gpObj == null || polygons.Contains(gpObj.OwnerPolygon);
            });
        }

        /// <summary>
        /// The objects a derived group adds to its own (pickers of its handles); none here.
        /// </summary>
        protected virtual IEnumerable<GridObject> GetUserObjects(bool activeGridPolygonsOnly)
        {
            return Enumerable.Empty<GridObject>();
        }

        public IEnumerable<GridObject> GetSelectedObjects(GMEntities entities)
        {
            return GetObjects(entities).Where(obj => obj.IsSelected);
        }

        public bool HasSelected(GMEntities entities, int cmdGroup)
        {
            return GetObjects(entities, cmdGroup, false).Any(obj => obj.IsSelected);
        }

        public void SelectAll(int cmdGroup, GMEntities entities, bool selected = false)
        {
            foreach (GridObject obj in GetObjects(entities, cmdGroup, false).ToList())
                obj.IsSelected = selected;
        }

        #endregion

        #region Handles

        public IEnumerable<NetComponentHandle> VerticalNCHandles
        {
            get { return _verticalHandles; }
        }

        public IEnumerable<NetComponentHandle> HoriziontalNCHandles
        {
            get { return _horizontalHandles; }
        }

        public IEnumerable<NetComponentHandle> AllNCHandles
        {
            get { return _verticalHandles.Concat(_horizontalHandles); }
        }

        public NCHandleCollection GetHandleCollectionByOrientation(Orientation orientation)
        {
            return orientation == Orientation.Vertical ? _verticalHandles : _horizontalHandles;
        }

        /// <summary>
        /// The handle at the position within the grid tolerance, or null.
        /// </summary>
        public NetComponentHandle GetHandle(Orientation orientation, double position)
        {
            return GetHandleCollectionByOrientation(orientation)[position];
        }

        public NetComponentHandle FindOrCreateHandle(Orientation orientation, double position)
        {
            return GetHandleCollectionByOrientation(orientation).FindOrAddNew(position);
        }

        /// <summary>
        /// A handle that no net component uses any more leaves the group.
        /// </summary>
        public void RemoveHandleIfUnattached(NetComponentHandle handle)
        {
            if (handle.AttachedNcCount > 0)
                return;
            GetHandleCollectionByOrientation(handle.Orientation).Remove(handle);
            handle.Remove();
        }

        /// <summary>
        /// The handles before and after the given one in its orientation; null where there is none.
        /// </summary>
        public void GetNeighbours(NetComponentHandle handle, out NetComponentHandle prev, out NetComponentHandle next)
        {
            GetHandleCollectionByOrientation(handle.Orientation).GetNeighbours(handle.Position, out prev, out next);
        }

        /// <summary>
        /// The ascending positions of the handles across the dimension's orientation that bound
        /// the given polygons: the handles shown, and those on the polygons' outer extent.
        /// </summary>
        public double[] GetVisibleHandlePositions(Orientation dimensionOrientation, IEnumerable<GridPolygon> gridPolygons)
        {
            Orientation handleOrientation = dimensionOrientation.OppositeOrientation();
            var polygons = new HashSet<GridPolygon>(gridPolygons);
            if (polygons.Count == 0)
                return new double[0];

            Interval extent = AABB2.Union(polygons.Select(gp => gp.BoundingBox))
                .IntervalOnAxis(handleOrientation == Orientation.Vertical ? Axis.X : Axis.Y);
            return GetHandleCollectionByOrientation(handleOrientation)
                .Where(nch => nch.AttachedNetComponents.Any(nc => polygons.Contains(nc.OwnerPolygon)))
                .Where(nch => nch.NeedShowHandle || Apx.Equals(nch.Position, extent.Min) || Apx.Equals(nch.Position, extent.Max))
                .Select(nch => nch.Position)
                .ToArray();
        }

        public IEnumerable<BayHandle> GetBayHandles(Orientation orientation)
        {
            return orientation == Orientation.Vertical ? _verticalBayHandles : _horizontalBayHandles;
        }

        public int BayHandleCount(Orientation orientation)
        {
            return GetBayHandles(orientation).Count();
        }

        /// <summary>
        /// The bays on both sides of a handle: the one ending at it and the one starting at it;
        /// null where the handle is at the end of the grid.
        /// </summary>
        public BayHandle[] BayHandlesNextTo(NetComponentHandle handle)
        {
            var bays = GetBayHandles(handle.Orientation).ToList();
            return new[]
            {
                bays.FirstOrDefault(bh => Apx.Equals(bh.BayEnd, handle.Position)),
                bays.FirstOrDefault(bh => Apx.Equals(bh.BayStart, handle.Position))
            };
        }

        public DetailedDimension GetDetailedDimension(Orientation orientation)
        {
            DetailedDimension dimension;
            return _detailedDimensions.TryGetValue(orientation, out dimension) ? dimension : null;
        }

        /// <summary>
        /// Draws the views of the objects of the given entities on the device; nothing without a
        /// view manager.
        /// </summary>
        public void RenderObjects(GMEntities entities, VisualDrawing.Graphics.VisualDrawingDevice device)
        {
            if (ViewManager == null)
                return;
            foreach (GridObjectView view in ViewManager.GetViews(GMViewTypes.All, entities))
            {
                foreach (var element in view.DrawingElements)
                    element.Draw(device);
            }
        }

        #endregion

        #region Synchronization

        /// <summary>
        /// The extension objects the group keeps: the configurator's choice by default.
        /// </summary>
        public virtual GMEntities EnabledExtensionEntities
        {
            get { return GridObjectConfigurator.EnabledExtensionEntities; }
        }

        /// <summary>
        /// With this set, every synchronization that touches infills calculates them again.
        /// </summary>
        public bool AutoCalculateInfills { get; set; }

        /// <summary>
        /// With this set, every synchronization that touches the grid calculates the extended
        /// model again.
        /// </summary>
        public bool AutoCalculateExtendedModel { get; set; }

        /// <summary>
        /// The dimensions the extended model builds.
        /// </summary>
        public XDimensionTargets Dimensions2Calculate { get; set; }

        /// <summary>
        /// Segment chains, profile outlines and dimensions; null until calculated.
        /// </summary>
        public ExtendedModel ExtendedModel { get; private set; }

        public ViewManager ViewManager
        {
            get { return ViewManager.GetViewManager(this); }
        }

        public void CalculateInfills()
        {
            foreach (GridPolygon gp in _gridPolygons.Keys)
                gp.CalculateInfills();
            mInfillsDirty = false;
        }

        public void RecalculateExtendedModel()
        {
            ExtendedModel?.Destroy();
            ExtendedModel = new ExtendedModel(this);
            ExtendedModel.Calculate();
        }

        /// <summary>
        /// Brings everything in line with the nodes after they were moved: the contours and
        /// infill outlines, then all calculated objects, then the views.
        /// </summary>
        public void ExecuteDefaultUpdate()
        {
            foreach (GridPolygon gp in _gridPolygons.Keys)
            {
                gp.UpdateContour();
                if (gp.InfillsCalculated)
                {
                    foreach (GridPolygonInfill infill in gp.Infills)
                        infill.UpdateContourPolygon();
                }
            }
            ExecSynchronizeObjects(GMEntities.All);
            InvalidateViews();
        }

        protected override void SynchronizeObjects(GMEntities pObjectsToSynchronize)
        {
            // Objects made while synchronizing come back here with nothing to synchronize.
            if (pObjectsToSynchronize == GMEntities.None)
                return;

            if (pObjectsToSynchronize.HasAny(GMEntities.NetComponents))
            {
                foreach (NetComponentHandle handle in _verticalHandles.Concat(_horizontalHandles).ToList())
                {
                    if (handle.AttachedNcCount == 0)
                        RemoveHandleIfUnattached(handle);
                    else
                        handle.ReviewClassification();
                }
            }

            if (pObjectsToSynchronize.HasAny(GMEntities.BayHandles))
                UpdateBayHandles();

            if (pObjectsToSynchronize.HasAny(GMEntities.Infills))
            {
                mInfillsDirty = true;
                if (AutoCalculateInfills)
                    CalculateInfills();
            }

            if (pObjectsToSynchronize.HasAny(GMEntities.Dimensions))
                UpdateDimensions();

            if (AutoCalculateExtendedModel && pObjectsToSynchronize.HasAny(GMEntities.Segments | GMEntities.NetComponents | GMEntities.Infills))
                RecalculateExtendedModel();
        }

        /// <summary>
        /// One bay handle for each gap between neighbouring net component handles of an
        /// orientation, when the configurator enables them.
        /// </summary>
        private void UpdateBayHandles()
        {
            UpdateBayHandles(Orientation.Vertical, _verticalHandles, _verticalBayHandles, GMEntities.VerticalBayHandles);
            UpdateBayHandles(Orientation.Horizontal, _horizontalHandles, _horizontalBayHandles, GMEntities.HorizontalBayHandles);
        }

        private void UpdateBayHandles(Orientation orientation, NCHandleCollection handles, List<BayHandle> bayHandles, GMEntities entity)
        {
            foreach (BayHandle bayHandle in bayHandles)
                bayHandle.Remove();
            bayHandles.Clear();

            if (!EnabledExtensionEntities.HasAny(entity))
                return;

            double[] positions = handles.Select(h => h.Position).ToArray();
            for (int i = 0; i < positions.Length - 1; i++)
                bayHandles.Add(GridObjectConfigurator.CreateBayHandle(this, orientation, i, positions[i], positions[i + 1]));
        }

        /// <summary>
        /// The overall and detailed dimensions of both orientations, made once when enabled.
        /// </summary>
        private void UpdateDimensions()
        {
            foreach (Orientation orientation in new[] { Orientation.Horizontal, Orientation.Vertical })
            {
                if (EnabledExtensionEntities.HasAny(GMEntities.OverallDimensions))
                {
                    OverallDimension overall;
                    if (!_overallDimensions.TryGetValue(orientation, out overall))
                        _overallDimensions[orientation] = overall = GridObjectConfigurator.CreateOverallDimension(this, orientation);
                    overall.UpdateVisibility();
                }
                if (EnabledExtensionEntities.HasAny(GMEntities.DetailedDimensions) && !_detailedDimensions.ContainsKey(orientation))
                    _detailedDimensions[orientation] = GridObjectConfigurator.CreateDetailedDimension(this, orientation);
            }
        }

        #endregion

        #region Transformation support

        internal void KillNetComponents()
        {
            foreach (GridPolygon gp in _gridPolygons.Keys)
                gp.KillNetComponents();
        }

        internal void ResurrectNetComponents()
        {
            foreach (GridPolygon gp in _gridPolygons.Keys)
                gp.ResurrectNetComponents();
        }

        #endregion

        public override void Clear()
        {
            base.Clear();
            foreach (GridObject obj in AllObjects.ToList())
                RemoveChild(obj);
            foreach (GridPolygon gp in _gridPolygons.Keys.ToList())
                RemoveChild(gp);
            _gridPolygons.Clear();
            _activeGridPolygons.Clear();
            _verticalHandles.Clear();
            _horizontalHandles.Clear();
            _verticalBayHandles.Clear();
            _horizontalBayHandles.Clear();
            _overallDimensions.Clear();
            _detailedDimensions.Clear();
            ExtendedModel = null;
        }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            var o = (GridPolygonGroup)other;
            o._gridPolygons = new Dictionary<GridPolygon, int>();
            foreach (var pair in _gridPolygons)
            {
                GridPolygon clone = ctx.Duplicate(pair.Key);
                o._gridPolygons.Add(clone, pair.Value);
                o.AddChild(clone);
            }
            o._activeGridPolygons = _activeGridPolygons.Select(ctx.Duplicate).ToList();
            o._verticalHandles = ctx.Duplicate(_verticalHandles);
            o._horizontalHandles = ctx.Duplicate(_horizontalHandles);
            o._verticalBayHandles = ctx.DuplicateAddChildAll(_verticalBayHandles, o);
            o._horizontalBayHandles = ctx.DuplicateAddChildAll(_horizontalBayHandles, o);
            o.mInfillsDirty = mInfillsDirty;
            o.HiddenTransform = HiddenTransform;
            o.IsMirrored = IsMirrored;
            o.AutoCalculateInfills = AutoCalculateInfills;
            o.AutoCalculateExtendedModel = AutoCalculateExtendedModel;
            o.Dimensions2Calculate = Dimensions2Calculate;
            o.ExtendedModel = ctx.Duplicate(ExtendedModel);
        }
    }
}
