/*
 * Manages a node in a wireframe tree: it holds its own vertices, edges and faces, its covering
 * planes and its nested subgroups, all inside one WireframeModel. Public add and remove methods
 * either set an element's Group or execute a command on the model, while the internal Impl methods
 * do the list bookkeeping and keep the query executor in step with the element list. Covering
 * planes are cached and rebuilt on the next read after invalidation. The query executor is not
 * serialized, so it is rebuilt in the constructor, after deep copy, after deserialization and on
 * request. The recursive accessors walk the subgroup tree lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling;
using Welnevan.Math;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe.Queries;

namespace Welnevan.Wireframe {
    [Serializable]
	public class WireframeGroup : WireframeComponent, IWireframeElementSource {
        public IdProvider IdProvider = new IdProvider();

        /// <summary>
        /// Holds vertices, edges and faces together in insertion order; the typed accessors below
        /// filter this one list by runtime type.
        /// </summary>
        [WeakCollection(WeaknessMode.DontBreakOwnLinksInOtherHalt)]
        protected List<WireframeElement> mElements = new List<WireframeElement>();
        /// <summary>
        /// Only current while mCoveringPlanesValid is true; CoveringPlaneCount may still count
        /// planes in the Invalidated state.
        /// </summary>
        protected List<CoveringPlane> mCoveringPlanes = new List<CoveringPlane>();
        protected List<WireframeGroup> mSubGroups = new List<WireframeGroup>();

        [Ref]
        protected WireframeModel mWireframe;
        [Ref]
        protected WireframeGroup mParent;
        /// <summary>
        /// Starts false, so the first read of CoveringPlanes builds the planes.
        /// </summary>
        protected bool mCoveringPlanesValid = false;

        /// <summary>
        /// Marked Skip for serialization, so every path that produces a group (constructor,
        /// DeepCopyFrom, AfterFullDeserializationImpl, RecreateQueryExecutor) assigns a new
        /// AdvancedQueryExecutor.
        /// </summary>
        [Skip]
        public IWireframeQueryExecutor QueryExecutor { get; internal set; }

        #region Construction, Basics

        /// <summary>
        /// Should not be called directly, but from WireframeModel.
        /// Group property needs to be set otherwise.
        /// </summary>
        protected internal WireframeGroup() {
            QueryExecutor = new AdvancedQueryExecutor(this);
        }        

        public WireframeModel Wireframe { get { return mWireframe; } internal set { mWireframe = value; } }
        public WireframeGroup ParentGroup { get { return mParent; } internal set { mParent = value; } }

        /// <summary>
        /// Only sets the element's Group; this method does not touch mElements or the query
        /// executor itself.
        /// </summary>
        public virtual void AddElement(WireframeElement pElement) {
            // base auto-adds to model
            pElement.Group = this;
        }

        public virtual void RemoveElement(WireframeElement pElement) {
            // base auto-removes from model
            pElement.Group = null;
        }

        /// <summary>
        /// Assigns this group to the face, each of its vertices and each edge in its AllEdges, so
        /// the whole face moves together rather than leaving its vertices or edges in another
        /// group.
        /// </summary>
        public void AddRecursive(WireframeFace face) {
            face.Group = this;
            foreach (var v in face.Verts) v.Group = this;
            foreach (var e in face.AllEdges) e.Group = this;
        }

        /// <summary>
        /// Appends first, then registers the element with the executor by concrete type, testing
        /// vertex, then edge, then face. Any other element type is only listed. Adding the same
        /// element twice lists it twice, because List.Add does not check.
        /// </summary>
        internal void AddElementImpl(WireframeElement pElement) {
            mElements.Add(pElement);
            var vertex = pElement as WireframeVertex;
            if (vertex != null) {
                QueryExecutor.AddVertex(vertex);
                return;
            }
            var edge = pElement as WireframeEdge;
            if (edge != null) {
                QueryExecutor.AddEdge(edge);
                return;
            }
            var face = pElement as WireframeFace;
            if (face != null) QueryExecutor.AddFace(face);
        }

        /// <summary>
        /// List.Remove drops only the first occurrence. The executor is told to remove the element
        /// even when the element was not in the list.
        /// </summary>
        internal void RemoveElementImpl(WireframeElement pElement) {
            mElements.Remove(pElement);
            var vertex = pElement as WireframeVertex;
            if (vertex != null) {
                QueryExecutor.RemoveVertex(vertex);
                return;
            }
            var edge = pElement as WireframeEdge;
            if (edge != null) {
                QueryExecutor.RemoveEdge(edge);
                return;
            }
            var face = pElement as WireframeFace;
            if (face != null) QueryExecutor.RemoveFace(face);
        }
        #endregion Construction, Basics

        #region Accessors
        protected IEnumerable<WireframeElement> LocalElements { get { return mElements; } }
        protected IEnumerable<WireframeVertex> LocalVertices { get { return mElements.OfType<WireframeVertex>(); } }
        protected IEnumerable<WireframeEdge> AllLocalEdges { get { return mElements.OfType<WireframeEdge>(); } }
        /// <summary>
        /// Excludes edges whose IsHidden is true; AllLocalEdges keeps them. LocalFaces applies the
        /// same rule to faces.
        /// </summary>
        protected IEnumerable<WireframeEdge> LocalEdges { get { return mElements.Where(element => element is WireframeEdge && !((WireframeEdge)element).IsHidden).Select(element => element as WireframeEdge); } }
        protected IEnumerable<WireframeFace> AllLocalFaces { get { return mElements.OfType<WireframeFace>(); } }
        protected IEnumerable<WireframeFace> LocalFaces { get { return mElements.Where(element => element is WireframeFace && !((WireframeFace)element).IsHidden).Select(element => element as WireframeFace); } }

        public bool IsAttached { get { return mWireframe != null; } }

        /// <summary>
        /// Takes the arcs of all local edges, hidden ones included, so several edges that share one
        /// arc yield it once.
        /// </summary>
        public IEnumerable<WireframeSegmentedArc> Arcs { get { return AllLocalEdges.Where(e => e.Arc != null).Select(e => e.Arc).Distinct(); } }
        public int IntID { get; set; }

        public AABB3 LocalBoundingBox {
            // Unions every element's own box; LocalVertexBoundingBox below uses vertex coordinates
            // only.
            get { return AABB3.Union(mElements.Select(element => element.BoundingBox)); }
        }
        public AABB3 LocalVertexBoundingBox {
            get { return new AABB3(LocalVertices.Select(vx => vx.Coords)); }
        }

        public override System.Collections.Generic.IEnumerable<Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement> AdditionalDAGDescendants
        {
            get
            {
                // Reports only this group's own elements; subgroups and covering planes are not
                // listed here.
                return LocalElements;
            }
        }
        public override int DAGPriority
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Union drops duplicates across levels and is re-evaluated on each enumeration.
        /// EdgesRecursive and FacesRecursive include hidden elements, unlike Edges and Faces.
        /// </summary>
        public IEnumerable<WireframeElement> ElementsRecursive { get { return LocalElements.Union(mSubGroups.SelectMany(x => x.ElementsRecursive)); } }
        public IEnumerable<WireframeVertex> VerticesRecursive { get { return LocalVertices.Union(mSubGroups.SelectMany(x => x.VerticesRecursive)); } }
        public IEnumerable<WireframeEdge> EdgesRecursive { get { return AllLocalEdges.Union(mSubGroups.SelectMany(x => x.EdgesRecursive)); } }
        public IEnumerable<WireframeFace> FacesRecursive { get { return AllLocalFaces.Union(mSubGroups.SelectMany(x => x.FacesRecursive)); } }
        /// <summary>
        /// Built from vertex coordinates only, across this group and all subgroups.
        /// </summary>
        public AABB3 BoundingBoxRecursive { get { return new AABB3(VerticesRecursive.Select(v => v.Coords)); } }
        #endregion Accessors

        #region Visible vs. All - hidden vs. non-hidden

        /// <summary>
        /// Elements and Verts cover this group only, not its subgroups, and have no hidden filter.
        /// </summary>
        public IEnumerable<WireframeElement> Elements { get { return LocalElements; } }
        public IEnumerable<WireframeVertex> Verts { get { return LocalVertices; } }

        /// <summary>
        /// Whole group, but only to this of visible edges. Useful for offset-components.
        /// </summary>
        public IEnumerable<WireframeEdge> Edges { get { return LocalEdges; } }
        /// <summary>
        /// Whole group, including hidden edges
        /// </summary>
        public IEnumerable<WireframeEdge> AllEdges { get { return AllLocalEdges; } }

        /// <summary>
        /// Whole group, but only to this of visible faces. Useful for offset-components.
        /// </summary>
        public IEnumerable<WireframeFace> Faces { get { return LocalFaces; } }
        /// <summary>
        /// Whole group, including hidden faces
        /// </summary>
        public IEnumerable<WireframeFace> AllFaces { get { return AllLocalFaces; } }
        #endregion Visible vs. All - hidden vs. non-hidden

        #region Finding Elements

        /// <summary>
        /// Searches the linked Wireframe model for the specified vertex. If it doesn't exist, null is returned.
        /// </summary>
        public WireframeVertex FindVertex(Vect3 position) {
            // Requires the group to be attached (IsAttached), since the lookup is delegated to
            // Wireframe with this group as scope.
            return Wireframe.FindVertex(position, this);
        }

        /// <summary>
        /// Searches the linked Wireframe model for the specified face. If it doesn't exist, null is returned.
        /// </summary>
        public WireframeFace FindFace(IEnumerable<WireframeVertex> vertices) {
            return Wireframe.FindFace(vertices, this);
        }
        #endregion Finding Elements

        #region Copyable

        /// <summary>
        /// Each reference goes through the context, so links to the model, the parent, elements and
        /// subgroups point into the duplicate set.
        /// </summary>
        protected override void DeepCopyFrom(WireframeComponent other, DuplicationContext context) {
            base.DeepCopyFrom(other, context);
            WireframeGroup otherGroup = (WireframeGroup)other;

            mWireframe = context.Duplicate(otherGroup.mWireframe);
            mParent = context.Duplicate(otherGroup.mParent);
            mElements = context.Duplicate(otherGroup.mElements);
            mSubGroups = context.Duplicate(otherGroup.mSubGroups);
            // The validity flag is copied before the planes are re-added. AddCoveringPlaneImpl
            // makes each copied plane a child and binds its elements.
            mCoveringPlanesValid = otherGroup.mCoveringPlanesValid;
            foreach (var cp in context.Duplicate(otherGroup.mCoveringPlanes)) AddCoveringPlaneImpl(cp);

            WireframeDuplicationSettings duplSettings = WireframeDuplicationUtils.GetWireframeDuplicationSettings(context);
            // Copied subgroups become children only when the duplication settings ask for it;
            // mSubGroups holds them either way.
            if (duplSettings.AddCloneChildren) AddChildren(mSubGroups);

            // The executor is rebuilt only after the element and subgroup lists are in place.
            QueryExecutor = new AdvancedQueryExecutor(this);
            IsDirty = otherGroup.IsDirty;
        }
        #endregion Copyable

        #region Covering Planes
        
		/// <summary>
		/// Returns actual status, updates if necessary
		/// </summary>
		public IEnumerable<CoveringPlane> CoveringPlanes { 
			get {
                // Reading can execute update, add and remove commands on the model, so this getter
                // has side effects.
                if (!mCoveringPlanesValid) UpdateCoveringPlanes();
				return mCoveringPlanes;
			}
		}

		/// <summary>
		/// Returns actual status without updating, i.e., it can return Invalid planes.
		/// </summary>
		public int CoveringPlaneCount {
			get { 
				return mCoveringPlanes.Count; 
				
			}
		}

        /// <summary>
        /// Marks the covering planes as invalid. They are updated on the next access to
        /// <see cref="CoveringPlanes"/>.
        /// </summary>
        public void InvalidateCoveringPlanes() {
            // The guard means only a valid set is marked Invalidated; repeated calls do nothing.
            if (mCoveringPlanesValid) {
                mCoveringPlanesValid = false;
                mCoveringPlanes.ForEach(cp => cp.ValidityState = CoveringPlane.CoveringPlaneStates.Invalidated);
            }
        }

        /// <summary>
        /// Forces an immediate update of all covering planes (e.g. for a valid welding seam detection on copied objects).
        /// </summary>
        public void ForceUpdateCoveringPlanes() {
            UpdateCoveringPlanes();
        }

		/// <summary>
		/// Drops all covering planes. Use with care.
		/// </summary>
		public void ForceDropCoveringPlanes()
		{
			DropAllCoveringPlanes();
		}
        
        protected internal void UpdateCoveringPlanes() {
			// Starts from visible faces only. Each existing plane is either updated from its
			// driver face, with its faces struck from the pending list, or dropped. The ToArray
			// snapshot is needed because dropping executes a command that can change
			// mCoveringPlanes during the loop.
			List<WireframeFace> facesWithoutCoveringPlanes = Faces.ToList();
            foreach (var cp in mCoveringPlanes.ToArray()) {
                WireframeFace driverFace;
                if (cp.CanUpdate(out driverFace)) {
                    Wireframe.Execute(
                        new UpdateCoveringPlaneCommand(cp, driverFace));
                    foreach (var f in cp.Faces) facesWithoutCoveringPlanes.Remove(f);
                } else DropCoveringPlane(cp);
            }

            // Seeds a new plane from the first pending face. Example: pending A, B, C; a plane
            // seeded from A covers A and B, so C remains and seeds a second plane. The loop ends
            // only if each new plane's Faces includes its seed.
            while (facesWithoutCoveringPlanes.Count > 0) {
                var cp = new CoveringPlane(facesWithoutCoveringPlanes[0], ViewContext, true);
                Wireframe.Execute(new AddCoveringPlaneCommand(cp, this));
                foreach (var f in cp.Faces) facesWithoutCoveringPlanes.Remove(f);
            }

            // Set last, so a read during the rebuild would see the flag still false.
            mCoveringPlanesValid = true;
        }

        protected internal void DropCoveringPlane(CoveringPlane cp) {
            Wireframe.Execute(new RemoveCoveringPlaneCommand(cp, this));
        }

        protected internal void DropAllCoveringPlanes() {
            // Always takes index 0, so each drop command must remove that plane from
            // mCoveringPlanes for the loop to end.
            mCoveringPlanesValid = false; // need no explicit invalidation
            while (mCoveringPlanes.Count > 0) DropCoveringPlane(mCoveringPlanes[0]);
        }

        /// <summary>
        /// Order is list, then child, then binding; RemoveCoveringPlaneImpl undoes these steps in
        /// reverse order.
        /// </summary>
        internal void AddCoveringPlaneImpl(CoveringPlane cp) {
            mCoveringPlanes.Add(cp);
            AddChild(cp);
            cp.BindElements();
        }

        internal void RemoveCoveringPlaneImpl(CoveringPlane cp) {
            cp.ReleaseElements();
            RemoveChild(cp);
            mCoveringPlanes.Remove(cp);
        }
        #endregion Covering Planes

        #region SubGroups
        /// <summary>
        /// Yields this group first, then each subgroup tree depth-first in list order.
        /// </summary>
        public IEnumerable<WireframeGroup> SubGroupsRecursive { get { return new WireframeGroup[] { this }.Concat(mSubGroups.SelectMany(sg => sg.SubGroupsRecursive)); } }
        public IEnumerable<WireframeGroup> SubGroups { get { return mSubGroups; } }
        public int SubGroupCount { get { return mSubGroups.Count; } }

        public IEnumerable<WireframeObject> WfObjects { get { return mSubGroups.OfType<WireframeObject>(); } }

        /// <summary>
        /// Ignores covering planes; only elements and subgroups count.
        /// </summary>
        public bool IsEmpty { get {
            return mElements.Count == 0 && mSubGroups.Count == 0;
        } }

        public bool HasSubGroup(WireframeGroup pGroup) {
            return mSubGroups.Contains(pGroup);
        }

        /// <summary>
        /// The hooks run before and after the command. The group must be attached, since mWireframe
        /// is used directly.
        /// </summary>
        public void AddGroup(WireframeGroup pGroup) {
			pGroup.OnAdding();
            mWireframe.Execute(new AddGroupCommand(pGroup, this));
			pGroup.OnAdded();
        }

        public void RemoveGroup(WireframeGroup pGroup) {
			pGroup.OnRemoving();
            mWireframe.Execute(new RemoveGroupCommand(pGroup, this));
			pGroup.OnRemoved();
        }

		protected internal virtual void OnAdding() { }
		protected internal virtual void OnAdded() { }
		protected internal virtual void OnRemoving() { }
		protected internal virtual void OnRemoved() { }

        protected internal void AddGroupImpl(WireframeGroup pGroup) {
			// Draws a fresh id from the model on each add, so a group that is removed and added
			// again gets a new IntID.
			pGroup.IntID = mWireframe.GroupIdProvider.NewId();
            pGroup.Wireframe = mWireframe;
            pGroup.ParentGroup = this;
            mSubGroups.Add(pGroup);
			AddChild(pGroup);
			mWireframe.OnGroupAdded(pGroup);
        }

        protected internal void RemoveGroupImpl(WireframeGroup pGroup) {
            pGroup.Wireframe = null;
            pGroup.ParentGroup = null;
            mSubGroups.Remove(pGroup);
            // Parent is the inherited child link, separate from ParentGroup, which was just
            // cleared; RemoveChild runs only while that link is set.
            if (pGroup.Parent != null) {
                RemoveChild(pGroup);
            }
			mWireframe.OnGroupRemoved(pGroup);
        }
        #endregion SubGroups

        #region Dirty Flag - for update management
        internal bool IsDirty { get; private set; }
        internal void SetIsDirtyImpl(bool val) { IsDirty = val; }
        #endregion Dirty Flag - for update management

        #region Validate Resources
        public void ValidateResources(IWireframeResourceValidator validator) {
            var command = new ValidateResourcesCommand(this, validator);
            Wireframe.Execute(command);
        }
        #endregion Validate Resources

        #region Get separate models
        /// <summary>
        /// One box per connected vertex set, from vertex coordinates.
        /// </summary>
        public IEnumerable<AABB3> GetSeparateModelBoundingBoxes() {
            return GetSeparateModels().Select(verts => new AABB3(verts.Select(v => v.Coords)));
        }

        /// <summary>
        /// Finds connected vertex sets by breadth-first search over Neighbours. Example: a–b linked
        /// and c alone gives [[a, b], [c]]; an empty group gives an empty list. Every neighbour
        /// must be a local vertex, or the dictionary lookup throws.
        /// </summary>
        public IEnumerable<IEnumerable<WireframeVertex>> GetSeparateModels() {
            var dict = new Dictionary<WireframeVertex, bool>();
            foreach (WireframeVertex v in Verts) dict[v] = false;
            var models = new List<List<WireframeVertex>>();
            while (!dict.All(p => p.Value)) {
                WireframeVertex first = dict.First(p => !p.Value).Key;
                var worked = new List<WireframeVertex>();
                models.Add(worked);
                var nextRound = new Queue<WireframeVertex>();
                nextRound.Enqueue(first);
                while (nextRound.Any()) {
                    WireframeVertex vx = nextRound.Dequeue();
                    // A vertex can be queued more than once before it is visited; this skip keeps
                    // it in only one set.
                    if (dict[vx]) continue;
                    dict[vx] = true;
                    worked.Add(vx);
                    foreach (WireframeVertex vxNB in vx.Neighbours)
                        if (!dict[vxNB]) nextRound.Enqueue(vxNB);
                }
            }
            return models;
        }
        #endregion Get separate models

        /// <summary>
        /// Faces which form a cyclic face path (e.g. the sides of a welding seam) are implemented as 
        /// (possibly weakly) linked list. Query executors are not part of the serialization process,
        /// since they are somewhat complex objects involved in recursion loops. Therefore, a halted or
        /// disassembled (and later reassembled) linked list will have no query executor. Therefore, when
        /// such lists can be halted / disassembled, query executors need to be recreated when opening
        /// the file again. Simple call RecreateQueryExecutor() for the model framework if halting 
        /// is possible.
        /// </summary>
        internal void RecreateQueryExecutor() {
            QueryExecutor = new AdvancedQueryExecutor(this);
        }

        protected override void AfterFullDeserializationImpl(DeserializationContext ctx) {
            base.AfterFullDeserializationImpl(ctx);
            // Runs after the base step so the executor is built on the deserialized state.
            QueryExecutor = new AdvancedQueryExecutor(this);
        }
    }
}
