/*
 * Holds a 2D drawing: the top-level elements in an ordered list inherited from the element
 * collection, Guid-keyed dictionaries of layers, groups and graphics resources, and a list of
 * visible layer ids. Changes to elements and layers all pass through OnChanged, which raises
 * Changed at once or, inside nested BeginOperation and EndOperation calls, once at the outermost
 * end. Drawing, extents, picking and snapping filter the ordered list by layer, so its order is
 * the drawing order and picking walks it backwards. Selection and hovering act on a grouped
 * element's whole group unless groups are suspended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using VisualDrawing.Events;
using VisualDrawing.Graphics;

namespace VisualDrawing
{
    /// <summary>
    /// The drawing document: all top-level elements sorted by drawing priority, the layers they lie
    /// on, the groups, the graphics resources, and the render and pick stacks that the elements
    /// use while they are drawn and picked. The factory given to the constructor creates the
    /// elements of this drawing.
    /// </summary>
    public class VisualDrawingDatabase : VisualDrawingElementCollection
    {
        /// <summary>
        /// OperationState reports Active while at least one BeginOperation is unmatched.
        /// </summary>
        public enum OperationStates
        {
            Inactive,
            Active
        }

        /// <summary>
        /// Each layer holds its own element list beside the drawing's ordered list; AddElement,
        /// RemoveElement, MoveOntoLayers and Clear keep the two in step.
        /// </summary>
        private readonly Dictionary<Guid, VisualDrawingLayer> mLayers = new Dictionary<Guid, VisualDrawingLayer>();
        /// <summary>
        /// Holds only ids of existing layers, each once. CreateEmptyLayer throws on a known id
        /// before adding here, ShowLayer skips unknown or listed ids, and RemoveLayer takes the id
        /// out.
        /// </summary>
        private readonly List<Guid> mVisibleLayers = new List<Guid>();
        /// <summary>
        /// Groups stay here when their elements are removed one by one, so a group can be left
        /// empty.
        /// </summary>
        private readonly Dictionary<Guid, VisualDrawingGroup> mGroups = new Dictionary<Guid, VisualDrawingGroup>();
        private readonly Dictionary<Guid, VisualGraphicsResource> mResources = new Dictionary<Guid, VisualGraphicsResource>();
        /// <summary>
        /// Nesting depth of operations; EndOperation never takes it below zero.
        /// </summary>
        private int mOperationDepth;
        /// <summary>
        /// Set when a change happens inside an operation, cleared when the outermost EndOperation
        /// raises Changed.
        /// </summary>
        private bool mChangedDuringOperation;

        /// <summary>
        /// Raised after elements or layers were added, removed, shown or hidden; inside an
        /// operation it is raised once, by the outermost EndOperation.
        /// </summary>
        public event Action Changed;
        /// <summary>
        /// Raised for every selection report from an element, even when the element was already in
        /// the selection list.
        /// </summary>
        public event VisualElementEventHandler ElementSelected;
        public event VisualElementEventHandler ElementDeselected;

        /// <summary>
        /// The drawing starts with one empty, visible layer, the ActualLayer.
        /// </summary>
        public VisualDrawingDatabase(VisualDrawingFactory pFactory) : base(IdProvider.Provider.NewGuid())
        {
            // Factory.Drawing is set before the first layer exists, so the factory already refers
            // to this drawing when CreateEmptyLayer calls OnChanged. Afterwards LayerCount is 1
            // and ActualLayer equals DefaultLayerID.
            Validator.Check(pFactory, "pFactory");
            Factory = pFactory;
            Factory.Drawing = this;
            RenderStack = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
            PickStack = new TransformationStack2d(TransformationStack2d.TransformationType.Pick);
            ActualLayer = DefaultLayerID = CreateEmptyLayer();
        }

        #region Properties
        public VisualDrawingFactory Factory { get; }
        public TransformationStack2d RenderStack { get; }
        public TransformationStack2d PickStack { get; }

        /// <summary>
        /// The layer and drawing priority that tools give the elements they create.
        /// </summary>
        public Guid ActualLayer { get; set; }

        /// <summary>
        /// The layer the drawing starts with.
        /// </summary>
        public Guid DefaultLayerID { get; }
        public int ActualDrawingPriority { get; set; }

        /// <summary>
        /// Returns the live dictionary: changes made through it raise no Changed and leave the
        /// elements' group ids untouched.
        /// </summary>
        public Dictionary<Guid, VisualDrawingGroup> Groups => mGroups;
        public OperationStates OperationState => mOperationDepth > 0 ? OperationStates.Active : OperationStates.Inactive;

        /// <summary>
        /// A copy of the keys, so RemoveEmptyLayers and RemoveAllLayers can remove layers while
        /// they iterate it.
        /// </summary>
        public IEnumerable<Guid> AllLayerIds => mLayers.Keys.ToList();
        public int LayerCount => mLayers.Count;
        /// <summary>
        /// A copy, so callers can iterate it while showing or hiding layers.
        /// </summary>
        public List<Guid> VisibleLayers => new List<Guid>(mVisibleLayers);
        public bool HasVisibleLayer => mVisibleLayers.Count > 0;
        #endregion

        #region Operations
        /// <summary>
        /// Every call needs a matching EndOperation; until the depth is back at zero, Changed stays
        /// deferred.
        /// </summary>
        public void BeginOperation()
        {
            mOperationDepth++;
        }

        public void EndOperation()
        {
            // An EndOperation without a matching BeginOperation is ignored.
            if (mOperationDepth == 0)
            {
                return;
            }
            mOperationDepth--;
            // Example: Begin, Begin, AddElement, End leaves the depth at 1 with no event; the
            // second End brings it to 0 and raises Changed once.
            if (mOperationDepth == 0 && mChangedDuringOperation)
            {
                // The flag is cleared before raising, so a handler that changes the drawing now
                // raises its own Changed at once instead of being swallowed.
                mChangedDuringOperation = false;
                Changed?.Invoke();
            }
        }

        /// <summary>
        /// Every element and layer change ends here, so Changed is raised directly outside an
        /// operation and deferred inside one.
        /// </summary>
        private void OnChanged()
        {
            if (mOperationDepth > 0)
            {
                mChangedDuringOperation = true;
            }
            else
            {
                Changed?.Invoke();
            }
        }
        #endregion

        #region Elements
        /// <summary>
        /// An element whose layer is not in the drawing brings its layer back (the undo of
        /// RemoveLayerCommand adds its elements so).
        /// </summary>
        public override void AddElement(VisualDrawingElement pElement)
        {
            Validator.Check(pElement, "pElement");
            // The layer is found or created first. Creating it also makes it visible and calls
            // OnChanged, so outside an operation, adding onto a new layer raises Changed twice.
            VisualDrawingLayer layer = GetOrCreateLayer(pElement.LayerId);
            pElement.OwnerDrawing = this;
            base.AddElement(pElement);
            layer.AddElement(pElement);
            OnChanged();
        }

        /// <summary>
        /// Same as AddElement, which already creates a missing layer.
        /// </summary>
        public void AddElementAndCreateLayer(VisualDrawingElement pElement)
        {
            AddElement(pElement);
        }

        public void AddElementsAndCreateLayer(IEnumerable<VisualDrawingElement> pElements)
        {
            // Each element calls OnChanged; wrap the loop in BeginOperation and EndOperation to
            // get a single Changed.
            foreach (VisualDrawingElement element in pElements)
            {
                AddElementAndCreateLayer(element);
            }
        }

        /// <summary>
        /// Returns false when the element is not a top-level element of this drawing. A grouped
        /// element also leaves its group.
        /// </summary>
        public override bool RemoveElement(VisualDrawingElement pElement)
        {
            Validator.Check(pElement, "pElement");
            VisualDrawingLayer layer;
            // An unknown layer, or an element its layer does not hold, returns false before the
            // group or the ordered list is touched.
            if (!mLayers.TryGetValue(pElement.LayerId, out layer) || !layer.RemoveElement(pElement))
            {
                return false;
            }
            VisualDrawingGroup group;
            // A group whose id is not in the dictionary is skipped.
            if (pElement.IsGrouped && mGroups.TryGetValue(pElement.GroupId, out group))
            {
                group.RemoveElement(pElement);
            }
            // Changed is raised even when the base removal reports false, since the layer has
            // already lost the element.
            bool removed = base.RemoveElement(pElement);
            OnChanged();
            return removed;
        }

        public bool RemoveElement(Guid pElementId)
        {
            // A null result from the indexer gives false without any removal.
            VisualDrawingElement element = this[pElementId];
            return element != null && RemoveElement(element);
        }

        public void RemoveAllElements()
        {
            // Each element goes through RemoveElement so its layer and group are updated; groups
            // are dropped afterwards, and the layers stay, empty.
            foreach (VisualDrawingElement element in Elements)
            {
                RemoveElement(element);
            }
            mGroups.Clear();
        }

        public void RemoveAllElements(Guid pLayerId)
        {
            ClearLayer(pLayerId);
        }

        /// <summary>
        /// Removes all elements and groups; the layers stay, empty.
        /// </summary>
        public override void Clear()
        {
            // Unlike RemoveAllElements, this clears the lists directly and raises Changed only
            // once. The elements keep their own layer and group ids, and the layers and their
            // visibility stay as they were.
            base.Clear();
            foreach (VisualDrawingLayer layer in mLayers.Values)
            {
                layer.Elements.Clear();
            }
            mGroups.Clear();
            OnChanged();
        }

        /// <summary>
        /// Keeps the element list sorted: the element is moved behind the last element whose
        /// priority does not exceed the new one.
        /// </summary>
        public void ChangeDrawingPriority(VisualDrawingElement pElement, int pPriority)
        {
            // An element not in the list only gets its new priority, and no Changed is raised in
            // either case.
            bool contained = mElements.Remove(pElement);
            pElement.SetDrawingPriority(pPriority);
            if (contained)
            {
                // FindLastIndex gives -1 when every element has a higher priority, so the element
                // goes to the front. Example: removing D from [A1, B2, C2, D5] and setting 2 finds
                // index 2, so D is inserted at 3, after the existing priority-2 elements.
                mElements.Insert(mElements.FindLastIndex(element => element.DrawingPriority <= pPriority) + 1, pElement);
            }
        }
        #endregion

        #region Layers
        public bool ContainsLayer(Guid pLayerId)
        {
            return mLayers.ContainsKey(pLayerId);
        }

        /// <summary>
        /// Same as ContainsLayer.
        /// </summary>
        public bool ExistsLayer(Guid pLayerId)
        {
            return ContainsLayer(pLayerId);
        }

        public Guid CreateEmptyLayer()
        {
            Guid layerId = IdProvider.Provider.NewGuid();
            CreateEmptyLayer(layerId);
            return layerId;
        }

        /// <summary>
        /// A new layer is visible.
        /// </summary>
        public void CreateEmptyLayer(Guid pLayerId)
        {
            Validator.Check(pLayerId, "pLayerId");
            // Dictionary.Add throws ArgumentException for an id already present, before the
            // visible list or Changed are touched.
            mLayers.Add(pLayerId, new VisualDrawingLayer(pLayerId, false));
            mVisibleLayers.Add(pLayerId);
            OnChanged();
        }

        private VisualDrawingLayer GetOrCreateLayer(Guid pLayerId)
        {
            // Only missing layers are created, so an existing hidden layer stays hidden.
            if (!ContainsLayer(pLayerId))
            {
                CreateEmptyLayer(pLayerId);
            }
            return mLayers[pLayerId];
        }

        public void CreateEmptyLayers(IEnumerable<Guid> pLayerIds)
        {
            foreach (Guid layerId in pLayerIds)
            {
                // An existing id throws and stops the loop, leaving the layers created before it
                // in place.
                CreateEmptyLayer(layerId);
            }
        }

        /// <summary>
        /// Creates the layer and moves the given elements onto it.
        /// </summary>
        public void CreateLayer(Guid pLayerId, IEnumerable<Guid> pElementIds)
        {
            // Throws if the layer exists; each moved element raises its own Changed unless inside
            // an operation.
            CreateEmptyLayer(pLayerId);
            foreach (Guid elementId in pElementIds)
            {
                MoveOntoLayers(elementId, pLayerId);
            }
        }

        public void MoveOntoLayers(Guid pElementId, Guid pLayerId)
        {
            // Only the layer lists change: the element keeps its place in the drawing's ordered
            // list, so its drawing order is kept.
            VisualDrawingElement element = this[pElementId];
            VisualDrawingLayer target = GetOrCreateLayer(pLayerId);
            VisualDrawingLayer source;
            // If the element's old layer was removed, there is nothing to take it out of.
            if (mLayers.TryGetValue(element.LayerId, out source))
            {
                source.RemoveElement(element);
            }
            element.SetLayerId(pLayerId);
            target.AddElement(element);
            OnChanged();
        }

        public List<VisualDrawingElement> GetElementsFromLayer(Guid pLayerId)
        {
            // The indexer throws KeyNotFoundException for an unknown layer. ToList returns a copy,
            // which ClearLayer and RemoveLayer need because they remove elements while iterating.
            return mLayers[pLayerId].ToList();
        }

        /// <summary>
        /// Removes the layer's elements; the layer stays.
        /// </summary>
        public void ClearLayer(Guid pLayerId)
        {
            // Each element goes through RemoveElement, so it also leaves its group.
            foreach (VisualDrawingElement element in GetElementsFromLayer(pLayerId))
            {
                RemoveElement(element);
            }
        }

        /// <summary>
        /// Removes the layer with its elements.
        /// </summary>
        public void RemoveLayer(Guid pLayerId)
        {
            // An unknown id throws from ClearLayer. ActualLayer and DefaultLayerID are not
            // changed, so they can still name the removed layer, and adding an element with that
            // layer id brings the layer back.
            ClearLayer(pLayerId);
            mLayers.Remove(pLayerId);
            mVisibleLayers.Remove(pLayerId);
            OnChanged();
        }

        /// <summary>
        /// Moves the layer's elements onto pDestLayerId, then removes the layer.
        /// </summary>
        public void RemoveLayer(Guid pLayerId, Guid pDestLayerId)
        {
            // The destination is created, and shown, if missing; each move raises Changed unless
            // inside an operation.
            foreach (VisualDrawingElement element in GetElementsFromLayer(pLayerId))
            {
                MoveOntoLayers(element.Id, pDestLayerId);
            }
            RemoveLayer(pLayerId);
        }

        public void RemoveLayerIfEmpty(Guid pLayerId)
        {
            VisualDrawingLayer layer;
            // An unknown id, or a layer that still holds elements, is left alone.
            if (mLayers.TryGetValue(pLayerId, out layer) && layer.Count == 0)
            {
                RemoveLayer(pLayerId);
            }
        }

        public void RemoveEmptyLayers()
        {
            foreach (Guid layerId in AllLayerIds)
            {
                RemoveLayerIfEmpty(layerId);
            }
        }

        public void RemoveAllLayers()
        {
            // Removes the default layer too, leaving no layer and none visible until AddElement or
            // CreateEmptyLayer makes one.
            foreach (Guid layerId in AllLayerIds)
            {
                RemoveLayer(layerId);
            }
        }

        public void ShowLayer(Guid pLayerId)
        {
            // Unknown or already visible layers are ignored without raising Changed.
            if (ContainsLayer(pLayerId) && !mVisibleLayers.Contains(pLayerId))
            {
                mVisibleLayers.Add(pLayerId);
                OnChanged();
            }
        }

        public void HideLayer(Guid pLayerId)
        {
            // Changed is raised only when the layer was visible.
            if (mVisibleLayers.Remove(pLayerId))
            {
                OnChanged();
            }
        }

        public void ShowLayers(IEnumerable<Guid> pLayerIds)
        {
            foreach (Guid layerId in pLayerIds)
            {
                ShowLayer(layerId);
            }
        }

        public void HideAllLayers()
        {
            if (mVisibleLayers.Count > 0)
            {
                mVisibleLayers.Clear();
                OnChanged();
            }
        }

        public bool IsLayerVisible(Guid pLayerId)
        {
            // False for an unknown layer as well as a hidden one.
            return mVisibleLayers.Contains(pLayerId);
        }

        /// <summary>
        /// The top-level elements on the given layers, in drawing order.
        /// </summary>
        private List<VisualDrawingElement> ElementsOnLayers(IEnumerable<Guid> pLayerIds)
        {
            // The set makes each membership test constant-time and collapses repeated ids.
            // Filtering mElements keeps drawing-priority order whatever order the layer ids come
            // in.
            var layers = new HashSet<Guid>(pLayerIds);
            return mElements.Where(element => layers.Contains(element.LayerId)).ToList();
        }
        #endregion

        #region Groups
        public void AddGroup(Guid pGroupId, List<Guid> pElementIds)
        {
            // Dictionary.Add throws for an existing group id; unlike the other overload, this one
            // does not set the elements' group ids.
            mGroups.Add(pGroupId, new VisualDrawingGroup(pGroupId, pElementIds.Select(id => this[id]).ToList()));
        }

        /// <summary>
        /// Elements of the group that are not in the drawing are added, with their layer.
        /// </summary>
        public void AddGroup(Guid pGroupId, VisualDrawingGroup pGroup)
        {
            foreach (VisualDrawingElement element in pGroup.Elements)
            {
                // Missing elements are added, recreating their layer if needed, before every
                // element gets the group id.
                if (!Contains(element.Id))
                {
                    AddElementAndCreateLayer(element);
                }
                element.SetGroupId(pGroupId);
            }
            // The indexer replaces any group already stored under this id.
            mGroups[pGroupId] = pGroup;
        }

        /// <summary>
        /// Ungroups; the elements stay in the drawing.
        /// </summary>
        public void RemoveGroup(Guid pGroupId)
        {
            VisualDrawingGroup group;
            // An unknown group id is ignored.
            if (mGroups.TryGetValue(pGroupId, out group))
            {
                foreach (VisualDrawingElement element in group.Elements)
                {
                    element.UnGroup();
                }
                mGroups.Remove(pGroupId);
            }
        }

        public void RemoveGroupWithElements(Guid pGroupId)
        {
            VisualDrawingGroup group;
            if (mGroups.TryGetValue(pGroupId, out group))
            {
                // The group leaves the dictionary first, so RemoveElement finds no group for these
                // elements and does not change the group's list while it is being iterated.
                mGroups.Remove(pGroupId);
                foreach (VisualDrawingElement element in group.Elements.Elements)
                {
                    RemoveElement(element);
                }
            }
        }

        public void SuspendGroups(bool pSuspend)
        {
            // Only groups present now are changed; a group added later keeps its own flag.
            foreach (VisualDrawingGroup group in mGroups.Values)
            {
                group.IsSuspended = pSuspend;
            }
        }

        /// <summary>
        /// The group of a grouped element, unless groups are suspended.
        /// </summary>
        private VisualDrawingGroup ActiveGroupOf(VisualDrawingElement pElement)
        {
            VisualDrawingGroup group;
            // Null for an ungrouped element, for a group id not in the dictionary, or for a
            // suspended group.
            return pElement.IsGrouped && mGroups.TryGetValue(pElement.GroupId, out group) && !group.IsSuspended ? group : null;
        }
        #endregion

        #region Selection and hovering
        /// <summary>
        /// A grouped element selects its whole group.
        /// </summary>
        public void SelectElement(VisualDrawingElement pElement, bool pVal)
        {
            // With groups suspended, only the element itself changes.
            VisualDrawingGroup group = ActiveGroupOf(pElement);
            if (group != null)
            {
                group.SelectAll(pVal);
            }
            else
            {
                pElement.Select(pVal);
            }
        }

        public void SelectElement(Guid pElementId, bool pVal)
        {
            SelectElement(this[pElementId], pVal);
        }

        public void SelectElement(Hit pHit, bool pVal)
        {
            SelectElement(pHit.Top, pVal);
        }

        public void SelectElements(IEnumerable<Hit> pHits, bool pVal)
        {
            foreach (Hit hit in pHits)
            {
                SelectElement(hit, pVal);
            }
        }

        public void SelectElements(IEnumerable<Guid> pElementIds, bool pVal)
        {
            foreach (Guid elementId in pElementIds)
            {
                SelectElement(elementId, pVal);
            }
        }

        public void SelectLayer(Guid pLayerId, bool pVal)
        {
            SelectAll(pVal, pLayerId);
        }

        public void SelectVisibleLayers(bool pVal)
        {
            // Iterates a copy of the visible layer ids.
            foreach (Guid layerId in VisibleLayers)
            {
                SelectLayer(layerId, pVal);
            }
        }

        /// <summary>
        /// Called by a top-level element whose selection changed: keeps the selection list and
        /// raises ElementSelected or ElementDeselected.
        /// </summary>
        internal void RaiseElementSelectionEvent(VisualDrawingElement pElement, bool pSelected)
        {
            if (pSelected)
            {
                // Keeps the selection list free of duplicates.
                if (!mSelectedElements.Contains(pElement))
                {
                    mSelectedElements.Add(pElement);
                }
                ElementSelected?.Invoke(pElement);
            }
            else
            {
                // An element not in the list is still reported through ElementDeselected.
                mSelectedElements.Remove(pElement);
                ElementDeselected?.Invoke(pElement);
            }
        }

        public void HoverElement(VisualDrawingElement pElement, bool pVal)
        {
            // Same group rule as SelectElement: an active group hovers all its elements.
            VisualDrawingGroup group = ActiveGroupOf(pElement);
            if (group != null)
            {
                group.HoverAll(pVal);
            }
            else
            {
                pElement.Hover(pVal);
            }
        }

        public void HoverElement(Guid pElementId, bool pVal)
        {
            HoverElement(this[pElementId], pVal);
        }

        public void HoverElement(Hit pHit, bool pVal)
        {
            HoverElement(pHit.Top, pVal);
        }
        #endregion

        #region Resources
        public void AddResource(VisualGraphicsResource pResource)
        {
            Validator.Check(pResource, "pResource");
            // A resource with an id already present replaces the stored one.
            mResources[pResource.Id] = pResource;
        }

        public bool ContainsResource(Guid pResourceId)
        {
            return mResources.ContainsKey(pResourceId);
        }

        public void SetResource(Guid pElementId, Guid pResourceId)
        {
            // Throws KeyNotFoundException for a resource id never added; check ContainsResource
            // first.
            this[pElementId].GraphicsResource = mResources[pResourceId];
        }
        #endregion

        #region Drawing
        public void DrawLayers(IEnumerable<Guid> pLayerIds, VisualDrawingDevice pDevice)
        {
            // Elements come in drawing order, lowest priority first, so later ones are drawn over
            // earlier ones; hidden layers are drawn when named.
            foreach (VisualDrawingElement element in ElementsOnLayers(pLayerIds))
            {
                element.Draw(pDevice);
            }
        }

        public void DrawVisibleLayers(VisualDrawingDevice pDevice)
        {
            DrawLayers(mVisibleLayers, pDevice);
        }

        public void DrawAllLayers(VisualDrawingDevice pDevice)
        {
            // Goes through the inherited Draw instead of the layer filter used by DrawLayers.
            Draw(pDevice);
        }

        public AABB2 GetExtent(Guid pLayerId)
        {
            return GetExtent(new[] { pLayerId });
        }

        /// <summary>
        /// Like GetExtent(), a drawing with no element on the layers gives a zero box at the origin.
        /// </summary>
        public AABB2 GetExtent(IEnumerable<Guid> pLayerIds)
        {
            List<VisualDrawingElement> elements = ElementsOnLayers(pLayerIds);
            if (elements.Count == 0)
            {
                return new AABB2(new Vect2(0, 0), new Vect2(0, 0));
            }
            return AABB2.Union(elements.Select(element => element.BoundingBox).ToArray());
        }
        #endregion

        #region Picking and snapping
        // Like the element list, picking walks from the topmost element down and only reports hits
        // whose top element is selectable.

        public Hit PickFirst(Vect2 pP, Guid pLayerId, VisualDrawingDevice pDevice)
        {
            return PickFirst(pP, new[] { pLayerId }, pDevice);
        }

        public Hit PickFirst(Vect2 pP, IEnumerable<Guid> pLayerIds, VisualDrawingDevice pDevice)
        {
            // FirstOrDefault stops the lazy walk at the first qualifying hit, so elements below it
            // are never picked; the result is null when nothing is hit.
            return Pick(pLayerIds, element => element.Pick(pP, pDevice)).FirstOrDefault();
        }

        public Hit PickVisibleFirst(Vect2 pP, VisualDrawingDevice pDevice)
        {
            return PickFirst(pP, mVisibleLayers, pDevice);
        }

        public List<Hit> Pick(Vect2 pP, Guid pLayerId, VisualDrawingDevice pDevice)
        {
            return Pick(pP, new[] { pLayerId }, pDevice);
        }

        public List<Hit> Pick(Vect2 pP, IEnumerable<Guid> pLayerIds, VisualDrawingDevice pDevice)
        {
            // Hits come topmost first.
            return Pick(pLayerIds, element => element.Pick(pP, pDevice)).ToList();
        }

        public List<Hit> PickVisible(Vect2 pP, VisualDrawingDevice pDevice)
        {
            return Pick(pP, mVisibleLayers, pDevice);
        }

        public List<Hit> Pick(Rectangle pRect, bool pStrict, Guid pLayerId, VisualDrawingDevice pDevice)
        {
            return Pick(pRect, pStrict, new[] { pLayerId }, pDevice);
        }

        public List<Hit> Pick(Rectangle pRect, bool pStrict, IEnumerable<Guid> pLayerIds, VisualDrawingDevice pDevice)
        {
            // pStrict is handed to each element's rectangle pick unchanged.
            return Pick(pLayerIds, element => element.Pick(pRect, pStrict, pDevice)).ToList();
        }

        public List<Hit> PickVisible(Rectangle pRect, bool pStrict, VisualDrawingDevice pDevice)
        {
            return Pick(pRect, pStrict, mVisibleLayers, pDevice);
        }

        public List<Hit> Pick(List<Vect2> pPolyVertices, IEnumerable<Guid> pLayerIds, VisualDrawingDevice pDevice)
        {
            return Pick(pLayerIds, element => element.Pick(pPolyVertices, pDevice)).ToList();
        }

        private IEnumerable<Hit> Pick(IEnumerable<Guid> pLayerIds, Func<VisualDrawingElement, Hit> pPick)
        {
            List<VisualDrawingElement> elements = ElementsOnLayers(pLayerIds);
            // Walks from the end of the ordered list, so the topmost element is tried first.
            // Example: with A at priority 1 and B at 3 both under the point, B's hit comes first;
            // a hit whose top element is not selectable is skipped and the walk goes on.
            for (int i = elements.Count - 1; i >= 0; i--)
            {
                Hit hit = pPick(elements[i]);
                if (hit != null && hit.Top.IsSelectable)
                {
                    yield return hit;
                }
            }
        }

        /// <summary>
        /// The first element on the layers, in drawing order, that gives a snap result wins.
        /// </summary>
        public SnapResult Snap(Vect2 pPoint, double pSnapRange, IEnumerable<Guid> pLayerIds, VisualDrawingDevice pDevice)
        {
            // Walks front to back, the opposite of picking: where elements at priority 1 and 5
            // both snap, the priority-1 result is returned.
            foreach (VisualDrawingElement element in ElementsOnLayers(pLayerIds))
            {
                SnapResult result = element.Snap(pPoint, pSnapRange, pDevice);
                if (result.IsNotNull)
                {
                    return result;
                }
            }
            // SnapResult.Null, not a null reference, when nothing snaps.
            return SnapResult.Null;
        }
        #endregion
    }
}
