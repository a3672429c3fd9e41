/*
 * Base for objects kept in a GridPolygonGroup: it holds the owning group, its approximate comparer
 * and the selection and visibility flags, and reaches the group's drawing database and
 * configurators through the group. Derived objects join the group through PostConstruct, which
 * calls Register. Register either adds the object persistently and synchronises the entity kinds
 * named by ObjectsToSynchronizeOnAdd, or buffers the object when the group defers updates. CopyTo
 * carries the flags over and points the copy at the duplicated group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.GridObjects
{
    using ViewManagement;
    using Configuration;
    using Welnevan.GridManager;
    using Welnevan.AppFwExt.ProjectFramework;

    public abstract class GridObject : ProjectElement
    {
        protected bool mIsSelected;
        /// <summary>
        /// Taken from the owner group so tolerance checks match the group's; CopyTo reassigns it
        /// from the copy's group.
        /// </summary>
        protected ApproximateComparer Apx;

        public abstract GMEntities EntityType { get; }

        /// <summary>
        /// The entities that carry wireframe resources.
        /// </summary>
        public const GMEntities AllGridPolygonResources = GMEntities.NetNodes | GMEntities.Segments | GMEntities.Infills;
        public GridPolygonGroup OwnerGroup { get; private set; }

        public IEnumerable<GridObjectView> ProfiledViews
        {
            // Keeps only the element's views that are GridObjectView instances.
            get { return this.Views.Where(v => v is GridObjectView).Cast<GridObjectView>(); }
        }

        public GMViewTypes AssignedViewTypes
        {
            get
            {
                // ORs the profiled types of those views together; with no such views the result is
                // None.
                return ProfiledViews.Aggregate(GMViewTypes.None, (current, view) => current | view.ProfiledType);
            }
        }

        protected VisualDrawing.VisualDrawingDatabase Drawing { get { return this.OwnerGroup.Drawing; } }
        protected GridObjectConfigurator ObjectFactory { get { return OwnerGroup.GridObjectConfigurator; } }
        #region Derived Properties
        protected Configuration.ViewConfiguratorFactory ViewConfigurator { get { return OwnerGroup.GridObjectConfigurator.ViewConfigurator; } }
        #endregion

        protected bool mIsVisble = true;

        /// <summary>
        /// Leaves OwnerGroup and Apx unset; CopyTo fills both.
        /// </summary>
        protected GridObject() { }

        protected GridObject(GridPolygonGroup pOwnerGroup)
        {
            this.OwnerGroup = pOwnerGroup;
            this.Apx = pOwnerGroup.Apx;
        }

        public virtual bool IsVisible { get { return mIsVisble; } set { mIsVisble = value; } }

        public virtual bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                mIsSelected = value;
            }
        }

        /// <summary>
        /// Entity kinds the group synchronises right after this object is added persistently; the
        /// base asks for none.
        /// </summary>
        protected internal virtual GMEntities ObjectsToSynchronizeOnAdd
        {
            get { return GMEntities.None; }
        }

        internal bool IsOwnerOfDrawingElement(VisualDrawingElement pElement)
        {
            return false;
        }

        public virtual void Remove()
        {
            OwnerGroup.Remove(this);
        }

        /// <summary>
        /// With immediate updates on, the object is added and synchronised at once; otherwise it
        /// waits in the group's permanent buffer.
        /// </summary>
        protected void Register()
        {
            if (this.OwnerGroup.ImmediateUpdateOn)
            {
                OwnerGroup.AddPersistent(this);
                OwnerGroup.ExecSynchronizeObjects(ObjectsToSynchronizeOnAdd);
            }
            else
            {
                OwnerGroup.AddToPermanentBuffer(this);
            }
        }

        internal void ApplyTransformOnDrawingElements(Matrix3x3 pTransform)
        {
        }

        protected internal virtual void OnAddedPersistent()
        {
            OwnerGroup.CallGridObjectAdded(this);
        }

        protected internal virtual void OnRemoved()
        {
            OwnerGroup.CallGridObjectRemoved(this);
        }

        public virtual bool IsSelectable
        {
            get
            {
                return true;
            }
        }

        public virtual GridObject PostConstruct()
        {
            this.Register();
            return this;
        }

        public void SetGridObjectVisibility(bool visible, GMViewTypes viewFilter = GMViewTypes.All, bool changeObjectVisibleProperty = true)
        {
            // With changeObjectVisibleProperty false, the object's own flag is left as it is while
            // the views matching viewFilter are still updated.
            if (changeObjectVisibleProperty)
                this.IsVisible = visible;
            base.SetVisibility(visible, viewFilter, true);
        }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            GridObject o = (GridObject)other;
            o.mIsSelected = mIsSelected;
            o.mIsVisble = mIsVisble;

            // The group comes from the duplication context, so copies made in one duplication
            // share the same copied group.
            o.OwnerGroup = ctx.Duplicate(OwnerGroup);
            o.Apx = o.OwnerGroup.Apx;
        }
    }
}
