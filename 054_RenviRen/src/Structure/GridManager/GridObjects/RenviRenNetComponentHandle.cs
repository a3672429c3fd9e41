/*
 * The RenviRen net component handle, which owns an NCHMenu. The menu is created by the group's
 * object factory and registered with the owning group when the handle is added persistently, and
 * it is unregistered and removed when the handle is removed. When a view manager exists for the
 * owner group the handle is drawn by the base class; otherwise it is wrapped in its own visual
 * symbol. Feedback does nothing at this level; the curved subclass overrides it.
 */
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;
using Welnevan.Math.Geometry;
using VisualDrawing.Elements;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.ViewManagement;

namespace RenviRen.Structure.GridManager.GridObjects
{
    /// <summary>
    /// The RenviRen implementation of the handle that attaches to the GP Net components
    /// </summary>
    public class RenviRenNetComponentHandle : NetComponentHandle
    {
        #region Properties
        /// <summary>
        /// Null until OnAddedPersistent runs.
        /// </summary>
        public NCHMenu Menu { get; protected set; }
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor of the RenviRen representation of Net Component Handle
        /// </summary>
        /// <param name="pOwnerGroup">The parent Gp Group containing this net component handle</param>
        /// <param name="pOrientation">Whether the attached net component is horizontal or vertical</param>
        /// <param name="pPosition">The position (y coordinate for horizontal NC, x coordinate for vertical NC)</param>
        /// <param name="pParams">Parameters that configure the display attributes of the Net Component Handle</param>
        public RenviRenNetComponentHandle(GridPolygonGroup pOwnerGroup, Orientation pOrientation, double pPosition,
                                        GraphicNCHandleParameters pParams) : base(pOwnerGroup, pOrientation, pPosition, pParams)
        {

        }

        /// <summary>
        /// Used by CreateClone; it sets no owner group, orientation, position or parameters itself.
        /// </summary>
        protected RenviRenNetComponentHandle()
        {
        }

        protected override ProjectElement CreateClone(DuplicationContext ctx)
        {
            // Returns a bare instance and does not read ctx, so nothing of this handle is copied
            // here.
            return new RenviRenNetComponentHandle();
        }

        #endregion
        #region Properties

        /// <summary>
        /// These casts mean the handle only works when the factory is a RenviRenGridObjectFactory
        /// and the owner is a RenviRenGridPolygonGroup.
        /// </summary>
        protected new RenviRenGridObjectFactory ObjectFactory
        {
            get { return (RenviRenGridObjectFactory)base.ObjectFactory; }
        }

        protected new RenviRenGridPolygonGroup OwnerGroup
        {
            get { return (RenviRenGridPolygonGroup)base.OwnerGroup; }
        }

        /// <summary>
        /// Exposes the base's mParams field under the concrete parameter type for the subclass and
        /// the grid code.
        /// </summary>
        protected internal new GraphicNCHandleParameters Params
        {
            get { return mParams; }
        }

        protected internal new BoxPlacementType PlacementType => base.PlacementType;
        #endregion
        #region Methods
        public override VisualDrawingElement[] GetDrawingElements(double pOffset, bool feedback)
        {
            // When a view manager exists for the owner group, the base drawing is returned as it
            // is; the symbol below is built only when there is none.
            if (ViewManager.GetViewManager(OwnerGroup) != null)
            {
                return base.GetDrawingElements(pOffset, feedback);
            }
            var symbol = Drawing.Factory.GetVisualSymbol(mGpGroup.GlobalLayerId,
                ViewConfigurator.DrawingPriorities.NetComponentHandlePriority,
                    null, Matrix3x3.Identity, ViewConfigurator.NetComponentHandleRsc);

            var subElements = base.GetDrawingElements(pOffset, symbol);
            var shape = subElements[1] as VisualShape;
            var contoursEnum = shape.Contours.GetEnumerator();
            contoursEnum.MoveNext();
            var contours = contoursEnum.Current;
            var ellipicArc = contours[0] as VisualEllipticalArc;
            var center = ellipicArc.Center;
            Vect2 offset;
            if (Orientation == Orientation.Vertical)
            {
                offset = new Vect2((Params.HandleCircleRadius * 2.0) + Params.HandleLineLength, 0.0);
            }
            else
            {
                offset = new Vect2(0.0, (Params.HandleCircleRadius * 2.0) + Params.HandleLineLength);
            }
            var radius = ellipicArc.XRadius;

            // Only the first two base elements are placed into the symbol, which is returned as
            // the single drawing element.
            List<VisualDrawingElement> nchCollection = new List<VisualDrawingElement>(new[] { subElements[0], subElements[1]});

            symbol.Collection.AddElements(nchCollection);
            return new VisualDrawingElement[] { symbol };
        }

        protected VisualLine GetCrossLine(Vect2 pStart, Vect2 pEnd, VisualSymbol FUCKING_PARENT)
        {
            var start = pStart;
            var end = pEnd;
            // Cross lines are drawn at ten above the handle priority, with the given symbol as
            // their parent.
            int priority = ViewConfigurator.DrawingPriorities.NetComponentHandlePriority + 10;

            return Drawing.Factory.GetVisualLine(mGpGroup.GlobalLayerId, priority, FUCKING_PARENT,
                Matrix3x3.Identity, ViewConfigurator.NetComponentHandleRsc, start, end);
        }

        protected override void OnAddedPersistent()
        {
            base.OnAddedPersistent();
            // The menu is created and registered after the base work, so Menu is available from
            // here until OnRemoved.
            Menu = ObjectFactory.CreateNCHMenu(this);
            OwnerGroup.AddNCHMenu(Menu);
        }

        protected override void OnRemoved()
        {
            base.OnRemoved();
            // Unregisters the menu before removing it, mirroring OnAddedPersistent.
            OwnerGroup.RemoveNCHMenu(Menu);
            Menu.Remove();
        }

        public bool IsComplete
        {
            get
            {
                // An empty AttachedNetComponents gives true.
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
        }

        public override void EndFeedback()
        {
        }
        #endregion

    }
}
