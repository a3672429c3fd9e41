/*
 * Computes where a straight grid segment may be moved when it is dragged to a destination point,
 * and draws the preview line. Calculate must run before GetDrawingElements. It clips a line
 * through the point, parallel to the segment, against the contour polygon. It then splits that
 * line at its intersections with every segment of the grid polygon and keeps the piece that holds
 * the point. The outcome sets the validity, at-start and extreme flags and the destination line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Topology;

namespace Welnevan.GridManager.Descriptors
{
	public class SsMovementDescriptor :
		CommandDescriptor
	{
		public SsMovementDescriptor(
			StraightSegment pStraightSegment, 
			bool pCalculateComplexRange) :

			base (pStraightSegment.OwnerPolygon)
		{
			if (pStraightSegment is ContourSegment)
				throw new System.Exception("Can not move a contour!");

			mSegment	=	pStraightSegment;
			// The range is taken once, from the owner polygon's contour, at construction time.
			mRange		=	mGridPolygon.ContourPolygon;
		}

		public LineSegment2 Destintation
		{
			get
			{
				return mDestLine;
			}
		}

		public StraightSegment MovedSegment
		{
			get
			{
				return mSegment;
			}
		}

		public SimplePolygon2 Range
		{
			get
			{
				return mRange;
			}
		}

		public bool IsAtStart
		{
			get
			{
				return mIsAtStart;
			}
		}

		public bool IsExtreme
		{
			get
			{
				return mIsExtreame;
			}
		}

		public void Calculate(
			Vect2 pDestPoint)
		{
			// Reset on each call, so IsExtreme reflects only the latest destination.
			mIsExtreame = false;

			// A point outside the contour is invalid, and IsExtreme stays false.
			if (!mRange.ContainsPoint(pDestPoint))
			{
				mIsAtStart	=	false;
				mIsValid	=	false;
				return;
			}

			// A point on the current segment line is a valid move to the segment's own position,
			// and the destination is the existing line.
			if (mSegment.SegmentLine.ContainsPoint(pDestPoint))
			{
				mIsValid	=	true;
				mIsAtStart	=	true;
				mDestLine	=	mSegment.SegmentLine;
				return;
			}

			mIsAtStart	=	false;

			var destLine	=	new Line2(
									pDestPoint,
									mSegment.SegmentLine.DirectionVector);

			// The line through the point with the segment's direction is cut by the contour into
			// pieces that lie inside it.
			List<LineSegment2> vOnLine	=	mRange.CutByContour(destLine);

			///
			/// find the created subsegment
			/// in witch the destpoint is enclosed
			///
			
			LineSegment2 yDestLine = null;
			foreach (var segment in vOnLine)
			{
				if (segment.ContainsPoint(pDestPoint))
				{
					yDestLine = segment;
					break;
				}
			}

			// The point is inside the range but on none of the clipped pieces, so the result is
			// marked invalid and extreme.
			if (yDestLine == null)
			{
				mIsValid		=	false;
				mIsExtreame		=	true;
				return;
			}

			///
			/// Now find all intersections
			/// with all stright segments
			/// on the selected line
			///

			var yNodes = new List<Vect2>();			
			foreach (var segment in mGridPolygon.AllSegments)
			{
				var yStright = segment as StraightSegment;
				var yIntr = yStright != null ? 
						IntersectionUtil.Intersect(yDestLine, yStright.SegmentLine) :
						IntersectionUtil.Intersect(yDestLine, (segment as ArcSegment).Arc);

				// A point hit adds one node and an overlap adds both of its ends; any other result
				// adds nothing.
				if (yIntr == IntersectionType.Point)
				{
					yNodes.Add(yIntr.GetVect2());
				}
				else if (yIntr == IntersectionType.LineSegment2)
				{
					var yLs = yIntr.GetLineSegment2();
					yNodes.Add(yLs.Start);
					yNodes.Add(yLs.End);
				}
			}

			// Fewer than two nodes cannot split the line, so the whole contour piece becomes the
			// destination.
			if (yNodes.Count < 2)
			{
				mIsValid	=	true;
				mDestLine	=	yDestLine;
				return;
			}

			///
			/// now re-define the valid line.
			///

			yNodes = Vect2.SortOnLine(destLine, yNodes);

			// Consecutive sorted nodes form the candidate pieces, and coincident neighbours are
			// skipped so shared nodes add no zero-length piece. For example, nodes at 0, 4, 4 and
			// 9 give [0,4] and [4,9]. A point beyond the outermost node matches no piece and ends
			// invalid.
			var vLines = new List<LineSegment2>();
			for (int i = 0; i < yNodes.Count-1; ++i)
			{
				var yStart	=	yNodes[i];
				var yEnd	=	yNodes[i+1];
				if (!yStart.ApproximateEquals(yEnd))
				vLines.Add(new LineSegment2(yStart, yEnd));
			}


			foreach (var line in vLines)
			{
				if (line.ContainsPoint(pDestPoint))
				{
					mIsValid	=	true;
					mDestLine	=	line;
					return;
				}
			}

			mIsValid		=	false;
			mDestLine		=	null;
		}

		public override IEnumerable<VisualDrawingElement> GetDrawingElements()
		{
			// Needs a Calculate call that left the state valid.
			if (!mIsValid)
				throw new System.Exception("No drawings for an invalid state!");

			var visPen	=	mGridPolygon.ViewConfigurator.StraightSegmentRsc;

			// Drawn with the owner polygon's id, the straight segment priority and resource, and
			// an identity transform.
			VisualDrawingElement visualStraightSegment = 
				mGridPolygon.Drawing.Factory.GetVisualLine(
					mGridPolygon.Id,
					mGridPolygon.ViewConfigurator.DrawingPriorities.StraightSegmentPriority,
					null,
					Matrix3x3.Identity,
					visPen,
					mDestLine.Start,
					mDestLine.End);

			yield return visualStraightSegment;
		}

		private Welnevan.Math.Geometry.SimplePolygon2		mRange;
		private Welnevan.Math.Geometry.LineSegment2			mDestLine;
		private StraightSegment									mSegment;
		private bool											mIsExtreame;
		
		/// <summary>
		/// Starts as true, so IsAtStart reports true until the first call to Calculate.
		/// </summary>
		private bool											mIsAtStart					=	true;
	}
}
