/*
 * Abstract base for dimension annotations placed around a box in a grid polygon group. It builds
 * the line and label visuals on the owner group's global layer at the dimension drawing priority.
 * Subclasses supply the style parameters and graphics resource that every visual here uses.
 */
using Welnevan.GridManager.Configuration;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace Welnevan.GridManager.GridObjects
{
    public abstract class DimensionBase : BoxSurroundingObject
    {
        protected new GridPolygonGroup OwnerGroup => base.OwnerGroup;

        protected DimensionBase()
        {
        }

        protected DimensionBase(GridPolygonGroup pOwnerGroup, Orientation pOrientation) : base(pOwnerGroup, pOrientation)
        {
        }

        /// <summary>
        /// Dimensions keep the placement they are given unchanged.
        /// </summary>
        protected override BoxPlacementType DeterminePlacementType(BoxPlacementType pNCHPlacementType)
        {
            return pNCHPlacementType;
        }

        protected VisualLine CreateVisualLine(Vect2 start, Vect2 end)
        {
            return Drawing.Factory.GetVisualLine(OwnerGroup.GlobalLayerId, ViewConfigurator.DrawingPriorities.DimensionPriority, null, Matrix3x3.Identity, GraphicsResource, start, end);
        }

        protected VisualText CreateVisualText(double length, Matrix3x3 textMatrix)
        {
            // The text sits at the origin with MM alignment, so the matrix alone sets its position
            // and rotation.
            var dimensionText = Drawing.Factory.GetVisualText(OwnerGroup.GlobalLayerId, ViewConfigurator.DrawingPriorities.DimensionPriority, null, textMatrix,
                GraphicsResource, GetDimensionLabelText(length), Vect2.Zero, CurrentDimensionParameters.TextScale, VisualText.Align.MM, ViewConfigurator.Device);
            dimensionText.IsSelectable = true;
            return dimensionText;
        }

        protected string GetDimensionLabelText(double length)
        {
            // For example, the format "{0:0.0}" with multiplier 1000 turns a length of 2.5 into
            // "2500.0".
            return string.Format(CurrentDimensionParameters.DimensionFormat, length * CurrentDimensionParameters.DimensionMultiplier);
        }

        protected Matrix3x3 GetTextMatrix(Vect2 pTextPosition)
        {
            double angle;
            // Horizontal labels are not rotated, while vertical labels turn +90 degrees for
            // LeftOrBottom placement and -90 degrees otherwise.
            if (Orientation == Orientation.Horizontal)
            {
                angle = 0;
            }
            else if (PlacementType == BoxPlacementType.LeftOrBottom)
            {
                angle = 90;
            }
            else
            {
                angle = -90;
            }
            // The angle is converted from degrees to radians before the transform is built.
            return Matrix3x3.CreateAffineTransform(pTextPosition, BaseMath.Deg2Rad(angle));
        }

        protected abstract GraphicDimensionParameters CurrentDimensionParameters { get; }

        protected abstract VisualGraphicsResource GraphicsResource { get; }
    }
}
