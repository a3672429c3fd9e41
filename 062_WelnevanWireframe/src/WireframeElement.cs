using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.Geometry;
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// Base of vertices, edges and faces: the model the element was made for, the group it lies
    /// in, its id, its wireframe resources, the covering planes it belongs to and the data that
    /// the 3-D frame attaches to it. An element is attached while the model holds it (between its
    /// Add*Impl and Remove*Impl).
    /// </summary>
    [Serializable]
    public abstract class WireframeElement : WireframeComponent, IAlu3DWireframeElement, IWireframeResourceOwner
    {
        [Ref]
        protected WireframeModel mModel;

        [Ref]
        protected WireframeGroup mGroup;

        protected WireframeElementId mCustomId;

        [WeakCollection(WeaknessMode.ContainsStrong)]
        protected List<CoveringPlane> mCoveringPlanes = new List<CoveringPlane>();

        protected WireframeResourceCollection mResourceCollection;

        protected IProjectElement mAlu3DData;

        private bool mIsAttached;

        protected internal WireframeElement()
        {
            mResourceCollection = new WireframeResourceCollection();
        }

        protected WireframeElement(WireframeModel pModel, IViewContext pViewContext, string pCustomId)
            : base(pViewContext)
        {
            mModel = pModel;
            mCustomId = new WireframeElementId(pCustomId, pModel == null ? 0 : pModel.ElementIdProvider.NewId());
            mResourceCollection = new WireframeResourceCollection();
        }

        #region Properties

        public WireframeModel Model => mModel;

        public bool IsAttached => mIsAttached;

        /// <summary>
        /// True while the element is in its model, and so in the project tree under it.
        /// </summary>
        public bool IsAttachedToProjectTree => mIsAttached && mModel != null;

        /// <summary>
        /// Whether tools may select the element; true unless a tool locks it.
        /// </summary>
        public bool IsSelectable { get; set; } = true;

        /// <summary>
        /// The object (a prism, a polygon, ...) whose group holds the element, through the
        /// parent groups; null for a loose element.
        /// </summary>
        public WireframeObject ContainerObject
        {
            get
            {
                for (WireframeGroup group = mGroup; group != null; group = group.ParentGroup)
                {
                    if (group is WireframeObject container)
                        return container;
                }
                return null;
            }
        }

        public bool IsPartOfObject => ContainerObject != null;

        public WireframeElementId CustomId => mCustomId;

        /// <summary>
        /// Setting another group moves the element through an undoable SetGroupCommand of its
        /// model; without a model the group is only recorded.
        /// </summary>
        public virtual WireframeGroup Group
        {
            get { return mGroup; }
            set
            {
                if (value == mGroup)
                {
                    return;
                }
                if (mModel == null)
                {
                    SetGroupImpl(value);
                }
                else
                {
                    mModel.Execute(new SetGroupCommand(this, value));
                }
            }
        }

        public bool IsGrouped => mGroup != null;

        public IEnumerable<CoveringPlane> CoveringPlanes => mCoveringPlanes;

        /// <summary>
        /// The covering plane of a face (a face lies in one at most); null when it has none.
        /// </summary>
        public CoveringPlane CoveringPlane => mCoveringPlanes.Count > 0 ? mCoveringPlanes[0] : null;

        public WireframeResourceCollection ResourceCollection
        {
            get { return mResourceCollection; }
            set { mResourceCollection = value; }
        }

        /// <summary>
        /// The valid resource of the element's resource collection.
        /// </summary>
        public WireframeResource ValidResource => mResourceCollection?.ValidResource;

        WireframeResourceCollection IWireframeResourceOwner.WireframeResourceCollection
        {
            get { return mResourceCollection; }
            set { mResourceCollection = value; }
        }

        public IProjectElement Alu3DData
        {
            get { return mAlu3DData; }
            set { mAlu3DData = value; }
        }

        public abstract AABB3 BoundingBox { get; }

        #endregion

        #region Internal links

        internal void SetGroupImpl(WireframeGroup pGroup)
        {
            mGroup = pGroup;
        }

        internal void SetAttached(bool pAttached)
        {
            mIsAttached = pAttached;
        }

        internal void AddCoveringPlaneRef(CoveringPlane pPlane)
        {
            mCoveringPlanes.Add(pPlane);
        }

        internal void RemoveCoveringPlaneRef(CoveringPlane pPlane)
        {
            mCoveringPlanes.Remove(pPlane);
        }

        #endregion

        #region Copy

        protected override void DeepCopyFrom(WireframeComponent other, DuplicationContext context)
        {
            base.DeepCopyFrom(other, context);
            var element = (WireframeElement)other;
            var settings = WireframeDuplicationUtils.GetWireframeDuplicationSettings(context);

            mModel = context.Duplicate(element.mModel);
            mGroup = context.Duplicate(element.mGroup);
            mCustomId = element.mCustomId;
            mCoveringPlanes = context.Duplicate(element.mCoveringPlanes);
            mIsAttached = element.mIsAttached;
            mResourceCollection = settings.DuplicateWireframeResources
                ? GetWireframeDuplicationFactory(context).GetDuplicateResource(element, context)
                : element.mResourceCollection;
            mAlu3DData = settings.DuplicateAlu3DData ? context.Duplicate(element.mAlu3DData) : element.mAlu3DData;
        }

        #endregion
    }
}
