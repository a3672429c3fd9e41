/*
 * Computes the geometry of an overall dimension drawn alongside a grid polygon group's leading
 * bounding box. The geometry is a main line spanning the box, two perpendicular edge ticks at its
 * ends, a text anchor and the measured length. The drawing resource and dimension parameters are
 * read from the shared view configuration. The dimension is shown only when the owning group has
 * more than one bay handle in the opposite orientation.
 */
using System;
using Welnevan.GridManager.GridObjects;
using VisualDrawing.Graphics;
using VisualDrawing.Elements;
using Welnevan.GridManager.Configuration;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System.Drawing;
using PointF = Welnevan.Math.LinearAlgebra.Vect2;

namespace Welnevan.GridManager.GridObjects
{
    public class OverallDimension : DimensionBase
    {
        #region protected members

        protected VisualLine mMainLine;

        protected VisualLine mEdgeLine1;

        protected VisualLine mEdgeLine2;

        protected VisualText mText;

        protected Matrix3x3 mLastTextMatrix;

        #endregion

        #region constructors

        protected internal OverallDimension(GridPolygonGroup pOwnerGroup, Orientation pOrientation)
            : base(pOwnerGroup, pOrientation)
        {
        }

        public OverallDimension()
        {
        }

        #endregion

        #region implementation of abstract and virtual properties

        public override GMEntities EntityType
        {
            get { return GMEntities.OverallDimensions; }
        }

        #endregion

        #region protected properties

        protected override VisualDrawing.Graphics.VisualGraphicsResource GraphicsResource
        {
            get { return ViewConfigurator.OverallDimensionRsc; }
        }

        protected override GraphicDimensionParameters CurrentDimensionParameters
        {
            get { return ViewConfigurator.GraphicOverallDimensionParameters; }
        }

        #endregion

        #region protected methods

        protected internal virtual void UpdateVisibility()
        {
            // With zero or one bay handle across the dimension's direction, the dimension is
            // hidden.
            IsVisible = OwnerGroup.BayHandleCount(BaseMath.OppositeOrientation(Orientation)) > 1;
        }

        protected void CalcPositions(out LineSegment2 mainLineSegment,
            out LineSegment2 edgeSegment1, out LineSegment2 edgeSegment2, out PointF textPosition,
            out double length)
        {
            GraphicDimensionParameters param = ViewConfigurator.GraphicOverallDimensionParameters;

            PointF lPoint1 = new PointF();
            PointF lPoint2 = new PointF();
            if (Orientation == Orientation.Horizontal)
            {
                lPoint1.x = LeadingBoundingBox.Min.x;
                lPoint2.x = LeadingBoundingBox.Max.x;
                // The line sits outside the box, below it for LeftOrBottom and above it otherwise;
                // e.g. Min.y 0, Max.y 10 and DistanceFromBox 2 give y = -2 or y = 12.
                double lY = (PlacementType == BoxPlacementType.LeftOrBottom) ? LeadingBoundingBox.Min.y - param.DistanceFromBox : LeadingBoundingBox.Max.y + param.DistanceFromBox;
                lPoint1.y = lPoint2.y = lY;
                // The main line overshoots each endpoint by HangOut; e.g. x from 0 to 100 with
                // HangOut 5 gives a segment from -5 to 105.
                mainLineSegment = new LineSegment2(lPoint1 - new PointF(param.HangOut, 0.0),
                    lPoint2 + new PointF(param.HangOut, 0.0));
                // Each edge tick is centred on an unextended endpoint and runs perpendicular to
                // the main line, 2 × EdgeHangOut long.
                edgeSegment1 = new LineSegment2(lPoint1 - new PointF(0.0, param.EdgeHangOut), lPoint1 + new PointF(0.0, param.EdgeHangOut));
                edgeSegment2 = new LineSegment2(lPoint2 - new PointF(0.0, param.EdgeHangOut), lPoint2 + new PointF(0.0, param.EdgeHangOut));
            }
            else
            {
                lPoint1.y = LeadingBoundingBox.Min.y;
                lPoint2.y = LeadingBoundingBox.Max.y;
                // This mirrors the horizontal case: the line sits left of the box for LeftOrBottom
                // and right of it otherwise.
                double lX = (PlacementType == BoxPlacementType.LeftOrBottom) ? LeadingBoundingBox.Min.x - param.DistanceFromBox : LeadingBoundingBox.Max.x + param.DistanceFromBox;
                lPoint1.x = lPoint2.x = lX;
                mainLineSegment = new LineSegment2(lPoint1 - new PointF(0.0, param.HangOut),
                    lPoint2 + new PointF(0.0, param.HangOut));
                edgeSegment1 = new LineSegment2(lPoint1 - new PointF(param.EdgeHangOut, 0.0), lPoint1 + new PointF(param.EdgeHangOut, 0.0));
                edgeSegment2 = new LineSegment2(lPoint2 - new PointF(param.EdgeHangOut, 0.0), lPoint2 + new PointF(param.EdgeHangOut, 0.0));
            }
            // The length is taken between the unextended endpoints, so HangOut never changes the
            // reported value; in the example above it is 100.
            length = PointF.Distance(lPoint1, lPoint2);
            // HangOut is added equally at both ends, so the centre is also the midpoint of the box
            // span, 50 in the example.
            textPosition = mainLineSegment.Center;
        }
        #endregion
    }
}
