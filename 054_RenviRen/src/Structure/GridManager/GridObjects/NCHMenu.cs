/*
 * Menu subobject of a net component handle that reports the generic handle subobject entity type.
 * It builds its lines with the factory's handle resource on the owner group's layer and is shown
 * only while its owner handle is visible.
 */
using Welnevan.GridManager.GridObjects;
using VisualDrawing.Elements;
using Welnevan.GridManager;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;

namespace RenviRen.Structure.GridManager.GridObjects
{
    public class NCHMenu
        : NCHSubobject
    {
        public NCHMenu(RenviRenNetComponentHandle pOwnerHandle)
            : base(pOwnerHandle)
        {
        }

        public override GMEntities EntityType
        {
            get { return GMEntities.HANDLESUBOBJECT; }
        }

        private VisualLine CreateVisualLine(Vect2 start, Vect2 end, VisualShape parent)
        {
            // Unlike CreateRowLine, this takes a parent shape and uses the base handle priority.
            return Drawing.Factory.GetVisualLine(this.OwnerGroup.GlobalLayerId, ViewConfigurator.DrawingPriorities.NetComponentHandlePriority, parent, Matrix3x3.Identity, ViewConfigurator.NetComponentHandleRsc, start, end);
        }

        private VisualLine CreateRowLine(Vect2 start, Vect2 end)
        {
            // Row lines get a priority one above the other menu lines, and no parent shape.
            return Drawing.Factory.GetVisualLine(this.OwnerGroup.GlobalLayerId, ViewConfigurator.DrawingPriorities.NetComponentHandlePriority + 1, null, Matrix3x3.Identity, ViewConfigurator.NetComponentHandleRsc, start, end);
        }

        internal void ReviewVisibility()
        {
            IsVisible = OwnerHandle.IsVisible;
        }
    }
}
