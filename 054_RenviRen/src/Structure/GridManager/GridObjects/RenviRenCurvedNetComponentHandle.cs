/*
 * A grid handle for curved net components that carries a bend angle and owns an angle picker. The
 * picker is created and registered with the owning group when the handle is added persistently,
 * and unregistered and removed when the handle is removed. Selection and feedback are forwarded to
 * the picker, so those members need the handle to have been added first. Drawing the handle also
 * works out AnglePickCenter, the point where the picker sits, from the handle circle's center.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling;
using Welnevan.Math.Geometry;
using VisualDrawing.Elements;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Wireframe;

namespace RenviRen.Structure.GridManager.GridObjects
{
    /// <summary>
    /// Curved Net Component Handle
    /// </summary>
    public class RenviRenCurvedNetComponentHandle : RenviRenNetComponentHandle
    {
        #region Enum

        /// <summary>
        /// Where the handle's position lies on the owner group's bounding box: on its minimum edge,
        /// on its maximum edge or in between. FRONT is the same value as Min.
        /// </summary>
        internal enum LocationType
        {
            Min, Inner, Max,
            // The name the angle picker uses: the first handle.
            FRONT = Min
        }
        #endregion
        #region Class Members
        #region Private Members
        private AnglePicker mAnglePicker;
        /// <summary>
        /// Holds Angle Variable.
        /// </summary>
        /// <remarks>Angle (Default = 180 degrees)</remarks>
        private double mAngle = Math.PI;
        /// <summary>
        /// Angle Picker Center point
        /// </summary>
        internal Vect2 AnglePickCenter;
        #endregion
        #region Protected Members
        #endregion
        #endregion

        #region Class Constructor

        /// <summary>
        /// Constructor of Curved Net Component Handle object
        /// </summary>
        /// <param name="pOwnerGroup">The Owner Group</param>
        /// <param name="pOrientation">Orientation of the Curved Net Component Handle</param>
        /// <param name="pPosition">The position of the Curved Net Component Handle </param>
        /// <param name="pParams">The Parameters</param>
        public RenviRenCurvedNetComponentHandle(GridPolygonGroup pOwnerGroup, Orientation pOrientation, double pPosition,
                                     GraphicNCHandleParameters pParams) : base(pOwnerGroup, pOrientation, pPosition, pParams) { }
        #endregion

        #region Properties

        /// <summary>
        /// Return Angle.
        /// </summary>
        public double Angle
        {
            get { return mAngle; }
            set { mAngle = value; }
        }

        public AnglePicker AnglePicker
        {
            get { return mAnglePicker; }
        }

        protected new RenviRenCurvedGridObjectFactory ObjectFactory
        {
            get { return (RenviRenCurvedGridObjectFactory)base.ObjectFactory; }
        }

        protected new RenviRenCurvedGpGroup OwnerGroup
        {
            get { return (RenviRenCurvedGpGroup)base.OwnerGroup; }
        }

        protected internal new BoxPlacementType PlacementType => base.PlacementType;

        #endregion

        #region Methods
        public override VisualDrawingElement[] GetDrawingElements(double pOffset, bool feedback)
        {
            var symbol = Drawing.Factory.GetVisualSymbol(mGpGroup.GlobalLayerId,
                ViewConfigurator.DrawingPriorities.NetComponentHandlePriority,
                    null, Matrix3x3.Identity, ViewConfigurator.NetComponentHandleRsc);

            // Expects the base drawing to return at least two elements, the second being a shape
            // whose first contour begins with an elliptical arc. That arc's center is the handle
            // circle's center.
            var subElements = base.GetDrawingElements(pOffset, symbol);
            var shape = subElements[1] as VisualShape;
            var contoursEnum = shape.Contours.GetEnumerator();
            contoursEnum.MoveNext();
            var contours = contoursEnum.Current;
            var ellipicArc = contours[0] as VisualEllipticalArc;
            var center = ellipicArc.Center;
            Vect2 offset;
            // The picker is set off from the circle by one diameter plus the handle line length,
            // along x for Vertical handles and along y otherwise. Example: radius 5 and line
            // length 10 give an offset of 20, so a Vertical handle with Positive placement and
            // circle center (100, 50) gets AnglePickCenter (80, 50), and any other placement gets
            // (120, 50).
            if (Orientation == Orientation.Vertical)
            {
                offset = new Vect2((Params.HandleCircleRadius * 2.0) + Params.HandleLineLength, 0.0);
            }
            else
            {
                offset = new Vect2(0.0,
                (Params.HandleCircleRadius * 2.0) +
                Params.HandleLineLength);
            }
            if (PlacementType == BoxPlacementType.Positive)
            {
                AnglePickCenter = center - offset;
            }
            else
            {
                AnglePickCenter = center + offset;
            }
            var radius = ellipicArc.XRadius;

            // Only the first two base elements go into the symbol; any further ones are left out.
            List<VisualDrawingElement> nchCollection = new List<VisualDrawingElement>(new[] { subElements[0], subElements[1] });

            symbol.Collection.AddElements(nchCollection);
            return new VisualDrawingElement[] { symbol };
        }

        protected override void OnAddedPersistent()
        {
            base.OnAddedPersistent();

            // The picker is created only here, so AnglePicker is null until the handle is added
            // persistently.
            mAnglePicker = ObjectFactory.CreateAnglePicker(this);
            OwnerGroup.AddAnglePicker(mAnglePicker);
        }

        protected override void OnRemoved()
        {
            base.OnRemoved();

            // Reverses OnAddedPersistent: the picker is unregistered from the group first, then
            // removed itself.
            OwnerGroup.RemoveAnglePicker(mAnglePicker);
            mAnglePicker.Remove();
        }

        internal LocationType Location
        {
            get
            {
                var bb = OwnerGroup.BoundingBox;
                // For Vertical handles Position is compared with the box's y extent, otherwise
                // with its x extent, using approximate equality. Min is tested first, so on a box
                // with zero extent in that direction the handle reports Min.
                if (Orientation == Orientation.Vertical)
                {
                    if (ApproximateComparer.Default.Equals(bb.Min.y, Position))
                    {
                        return LocationType.Min;
                    }
                    else if (ApproximateComparer.Default.Equals(bb.Max.y, Position))
                    {
                        return LocationType.Max;
                    }
                    return LocationType.Inner;
                }
                if (ApproximateComparer.Default.Equals(bb.Min.x, Position))
                {
                    return LocationType.Min;
                }
                else if (ApproximateComparer.Default.Equals(bb.Max.x, Position))
                {
                    return LocationType.Max;
                }
                return LocationType.Inner;
            }
        }

        /// <summary>
        /// Determines whether this GridObject is selected.
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                base.IsSelected = value;
                // Keeps the picker's selection in step with the handle by reading back the value
                // the base accepted.
                mAnglePicker.IsSelected = IsSelected;
            }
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

        public bool IsComplete
        {
            get
            {
                // True when no net components are attached; a single incomplete component makes it
                // false.
                foreach (NetComponent nc in AttachedNetComponents)
                {
                    if (!nc.IsComplete)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public override void BeginFeedback()
        {
        }

        public override void DoFeedback(double pOffset)
        {
            // While the picker is hidden, feedback moves neither the picker nor the inherited
            // menu.
            if (mAnglePicker.IsVisible)
            {
                mAnglePicker.DoFeedback(pOffset);
                Menu.DoFeedback(pOffset);
            }
        }

        public override void EndFeedback()
        {
            // Ends feedback by giving the picker an offset of 0.0; the menu is not reset here.
            mAnglePicker.DoFeedback(0.0);
        }
        #endregion
    }
}
