/*
 * Builds a set of parallel grid line segments between a start point and an end point, spaced
 * either by a fixed distance or so that a given number of lines fits. The constructor stores the
 * start point, the mode and its value. Calculate then takes the end point, fixes the orientation,
 * derives the coordinates _first and _last and the step _delta, and CalculateImpl walks from
 * _first to _last, cutting each line against the group contour or a clip polygon. The profile
 * offset hooks return zero here and can be overridden to reserve profile thickness between lines.
 * First, Last, ToRight and DestinationSegments only hold results after Calculate has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.GridObjects;
using VisualDrawing.Elements;


namespace Welnevan.GridManager.Descriptors
{
	public class MultiSegmentPlacementDescriptor : GroupCommandDescriptor
	{
		public enum PlacementType
		{
			Count,
			Distance,
			// The names 039's grid manager dialog uses.
			NumberOfSegments = Count,
			Dimension = Distance
		}

		// context
		protected ApproximateComparer _apx;

		// direction from start
		protected bool _autoOrient;
		protected Orientation _orientation;

		// distribution
		protected PlacementType _placementType;
		protected double _segmentDistance; // in case of distance distribution type
		protected int _count; // in case of count distribution type

		// parameters
		protected Vect2 _from;
		protected double _first; // first line
		protected double _last;  // last line

		// invisible properties
		protected double _delta;

		// output
		protected List<LineSegment2> _destinationSegments = new List<LineSegment2>();


		// c-tor:
		public MultiSegmentPlacementDescriptor(GridPolygonGroup pGpGroup, int pCmdGroup, PlacementType pPlacementType, Vect2 pFromPos, double pVal, Orientation? orientation)
			: base(pGpGroup, pCmdGroup)
		{
			_apx = pGpGroup.Apx;

			// A null orientation lets Calculate pick one from the drag direction on every call; a
			// given orientation stays fixed.
			_autoOrient = orientation == null;
			if (orientation != null)
				_orientation = (Orientation)orientation;

			// A negative command group is rejected before any placement data is stored.
			if (CommandGroup < 0)
				throw new Exception("The given point is not inside GridPolygon-s!");

			if (pPlacementType == PlacementType.Count)
			{
				// Count mode accepts only whole values: 3.0 passes, while 3.5 throws.
				if (pVal % 1d != 0d)
					throw new Exception("PlacementType is Count, but pVal is not an integer value!");
				_count = (int)pVal;
			}
			else
			{
				// The stored distance gets its sign later, in CalculateDistanceDistribution, from
				// the drag direction.
				_segmentDistance = pVal;
			}

			_from = pFromPos;
			_placementType = pPlacementType;
		}


		// props:

		public new int CommandGroup
		{
			get { return base.CommandGroup; }
			set { base.CommandGroup = value; }
		}

		public double First
		{
			get { return _first; }
		}

		public double Last
		{
			get { return _last; }
		}

		public Orientation Orientation
		{
			get { return _orientation;  }
		}

        public bool HasSegments
        {
            get { return _destinationSegments.Count > 0; }
        }


		public IEnumerable<LineSegment2> DestinationSegments
		{
			get { return _destinationSegments; }
		}

		public Vect2 FromPos
		{
			get { return _from; }
		}


		// command:
		protected static double ABS(double x)
		{
			return System.Math.Abs(x);
		}

		public void Calculate(Vect2 pToPos, GridPolygon pClipPolygon)
		{
			var v = pToPos - _from;

			if (_autoOrient)
				_orientation = (ABS(v.y) < ABS(v.x)) ? Orientation.Vertical : Orientation.Horizontal;

			// Vertical lines are positioned by x and horizontal lines by y, so _first and _last
			// are coordinates on the placement axis.
			if (_orientation == Orientation.Vertical)
			{
				_first = _from.x;
				_last = pToPos.x;
			}
			else
			{
				_first = _from.y;
				_last = pToPos.y;
			}
			
			_delta = _placementType == PlacementType.Count ? CalculateCountDistribution() : CalculateDistanceDistribution();

			// Old segments are cleared before the zero-step check, so an invalid result leaves no
			// stale output.
			_destinationSegments.Clear();


			// With a zero step the loop condition in CalculateImpl can never hold, so the result
			// is marked invalid directly.
			if (_apx.IsZero(_delta))
			{
				IsValid = false;
				return;
			}

			IsValid = CalculateImpl(pClipPolygon);
		}

        public bool ToRight
        {
            get
            {
                // True when the coordinate grows; for horizontal lines the result is inverted.
                var toRight = _last > _first;
                if (Orientation == Orientation.Horizontal)
                    toRight = !toRight;
                return toRight;
            }
        }

        private Side FirstSide
        {
            get
            {
                if (!ToRight)
                    return Side.Left;
                else
                    return Side.Right;
            }

        }

        protected virtual double CalculateCountDistribution()
        {
            var firstSide = FirstSide;
            var lastSide = BaseMath.OppositeSide(firstSide);

            
            // The sign makes the offsets point the same way as the placement, so they shrink the
            // distance in either direction.
            var sign = System.Math.Sign(_last - _first);
            double firstOffset = sign * GetProfileOffsetAt(firstSide, _first);
            double lastOffset = sign * GetProfileOffsetAt(lastSide, _last);
            double inBetweenDefaultOffset = sign * GetDefaultProfileOffset(Side.Left);

            double lastDefaultOffset = sign * GetDefaultProfileOffset(Side.Right);
            var completeDistance = _last - _first;

            var count = (double)_count;

            // The distance left after both end offsets and the two default side offsets of each of
            // the count-2 inner lines is shared among count-1 gaps. For example, 0 to 100 with
            // count 5, end offsets 5 and default offsets 2 gives (100-(10+3*4))/4 = 19.5.
            return (completeDistance-(firstOffset+lastOffset+(count-2)*(lastDefaultOffset+inBetweenDefaultOffset))) / (count - 1);
        }


        protected virtual double CalculateDistanceDistribution()
        {
            // The step follows the drag direction, so a distance of 50 from 0 to -200 gives -50.
            return _last > _first ? _segmentDistance : -_segmentDistance;
        }

        /// <summary>
        /// With these zero hooks the lines are spaced by _delta alone.
        /// </summary>
        protected virtual double GetProfileOffsetAt(Welnevan.Math.Geometry.Side side, double position)
        {
            return 0;
        }

        protected virtual double GetDefaultProfileOffset(Welnevan.Math.Geometry.Side side)
        {
            return 0;
        }


        protected bool CalculateImpl(GridPolygon pClipPolygon)
		{
			var firstSide = FirstSide;
			var lastSide = BaseMath.OppositeSide(firstSide);

			int counter = 0;
			// The approximate comparisons keep a line that lands on _last despite rounding, and
			// the sign of _delta decides which comparison applies.
			for (double pos = _first; (_delta > 0 && _apx.IsLessOrEqual(pos, _last)) || (_delta < 0 && _apx.IsGreaterOrEqual(pos, _last)); pos += _delta )
			{
				Line2 aLine = new Line2(_orientation, pos);

			    // Without a clip polygon each line is cut by the contours of the current command
			    // group.
			    if (pClipPolygon == null)
			    {
			        _destinationSegments.AddRange(GpGroup.CutByContour(aLine, CommandGroup, true));
			    }
			    else
			    {
                    _destinationSegments.AddRange(
                        pClipPolygon.ContourPolygon.CutByContour(aLine));
			    }
                var sign = System.Math.Sign(_delta);
                // After each line, pos also moves past the first-side offset and the last-side
                // offset. Summed over count-1 steps this gives the same total that
                // CalculateCountDistribution subtracts, so in count mode the final line lands on
                // _last.
                if (counter==0)
                {
                    pos+=sign*GetProfileOffsetAt(firstSide, _first);
                }
                else
                {
                    pos+=sign*GetDefaultProfileOffset(firstSide);
                }

                if (counter == _count-2)
                {
                    pos += sign * GetProfileOffsetAt(lastSide, _last);
                }
                else
                {
                    pos += sign * GetDefaultProfileOffset(lastSide);
                }
                counter++;
			}
		    // The result counts as valid only if at least one segment was produced.
		    return HasSegments;
		}


		public override IEnumerable<VisualDrawingElement> GetDrawingElements()
		{
			return null;
		}
    }
}
