using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Serialization.Attributes;
using RenviRen.Structure.GridManager;

namespace RenviRen.Structure.Templates
{
    /// <summary>
    /// A template drawn as a 2D grid (<see cref="Create2D"/>) that the curved template product
    /// folds into the wireframe.
    /// </summary>
    public abstract class CurvedTemplateDefinition : TemplateDefinition<CurvedTemplateProduct>
    {
        [Skip]
        public RenviRenCurvedGridObjectFactory GridObjectFactory { get; private set; }

        protected CurvedTemplateDefinition()
        {
            GridObjectFactory = new RenviRenCurvedGridObjectFactory();
        }

        protected CurvedTemplateDefinition(RenviRenCurvedGridObjectFactory gridObjectFactory)
        {
            GridObjectFactory = gridObjectFactory ?? new RenviRenCurvedGridObjectFactory();
        }

        /// <summary>
        /// Builds the template's grid in its own 2D coordinates.
        /// </summary>
        protected internal abstract RenviRenCurvedGpGroup Create2D();

        protected override CurvedTemplateProduct CreateTemplateProduct(ICommandProcessor commandProcessor)
        {
            return new CurvedTemplateProduct();
        }

        /// <summary>
        /// Adds a vertical bar at x across the grid polygon.
        /// </summary>
        protected void AddVLine(GridPolygon gp, double x)
        {
            new GAddStraightSegmentCommand(gp.OwnerGroup, -1, new Line2(Orientation.Vertical, x)).Execute();
        }

        /// <summary>
        /// Adds a horizontal bar at y across the grid polygon.
        /// </summary>
        protected void AddHLine(GridPolygon gp, double y)
        {
            new GAddStraightSegmentCommand(gp.OwnerGroup, -1, new Line2(Orientation.Horizontal, y)).Execute();
        }
    }
}
