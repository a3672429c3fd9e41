/*
 * Angle picker subobject of a curved net component handle, reporting itself as the angle picker
 * entity. Its accessors recast the owner handle, view configurator and owner group inherited from
 * the base to their RenviRen types. That lets visibility read the handle's location and
 * orientation, and lets line building reach the angle picker resource and the group's layer.
 */
using System;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using VisualDrawing.Elements;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using NCLocation = RenviRen.Structure.GridManager.GridObjects.RenviRenCurvedNetComponentHandle.LocationType;

namespace RenviRen.Structure.GridManager.GridObjects
{
    /// <summary>
    /// A handle subobject that draws its lines with the angle picker resource of the RenviRen
    /// factory.
    /// </summary>
    public class AnglePicker
        : NCHSubobject
    {
        /// <summary>
        /// The cast holds because the only constructor takes a curved handle and the base stores
        /// that same object.
        /// </summary>
        public new RenviRenCurvedNetComponentHandle OwnerHandle { get { return (RenviRenCurvedNetComponentHandle)base.OwnerHandle; } }


        public AnglePicker(RenviRenCurvedNetComponentHandle pOwnerHandle)
            : base(pOwnerHandle)
        {
        }

        public override GMEntities EntityType
        {
            get { return GMEntities.ANGLEPICKER; }
        }

        /// <summary>
        /// Requires the grid to be configured with RenviRenViewFactory, or the cast throws.
        /// </summary>
        protected new RenviRenViewFactory ViewConfigurator { get { return (RenviRenViewFactory)base.ViewConfigurator; } }

        /// <summary>
        /// Throws if the group passed in by the base constructor, taken from the owner handle, is
        /// not a curved group.
        /// </summary>
        protected new RenviRenCurvedGpGroup OwnerGroup { get { return (RenviRenCurvedGpGroup)base.OwnerGroup; } }

        private Boolean mIsActive = true;

        internal void ReviewVisibility()
        {
            // && binds tighter than ||. A front, clockwise handle shows the picker even when the
            // handle is hidden or incomplete; any other handle needs to be both visible and
            // complete.
            IsVisible = OwnerHandle.IsVisible && OwnerHandle.IsComplete || OwnerHandle.Location == NCLocation.FRONT && OwnerHandle.Orientation == Orientation.CLOCKWISE;
        }

        private VisualLine GetLine(Vect2 p1, Vect2 p2)
        {
            // Takes the layer from the owner group and the handle priority from the factory, so
            // picker lines share the priority of other handle lines.
            return Drawing.Factory.GetVisualLine(OwnerGroup.GlobalLayerId, ViewConfigurator.DrawingPriorities.NetComponentHandlePriority, null, Matrix3x3.Identity, ViewConfigurator.AnglePickerRsc, p1, p2);
        }

        internal void ExecUpdateDrawingElements()
        {
            
        }

        
        public override bool IsVisible
        {
            get
            {
                return base.IsVisible;
            }
            set
            {
                base.IsVisible = value;
            }
        }

        public bool IsActive
        {
            get { return mIsActive; }
            set { if (value != mIsActive) { mIsActive = value; } }
        }
    }
}
