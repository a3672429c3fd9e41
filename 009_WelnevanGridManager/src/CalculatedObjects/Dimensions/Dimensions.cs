/*
 * Builds horizontal measurement dimensions for a grid polygon group and merges them into curves.
 * Line sources list candidate ExposedGridLine objects. XDimensionsSource walks those lines, skips
 * any it has already seen, and turns each new one into an XDimension. Each XDimension resolves its
 * two ends through DimensionTermination, using the line's first incoming edge group and its last
 * outgoing edge group. XDimensionCurve collects dimensions over a widening [Min, Max] range,
 * gathers every matching edge position into a sorted set, and keeps the dimension that overlaps
 * the range most as the one to show. The line sources and XDimensionsSource return lazy iterators,
 * so their work runs again on each enumeration.
 */
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Welnevan.GridManager.CalculatedObjects.Dimensions
{
    /// <summary>
    /// One end of a dimension: the coordinate it measures to, plus the edge positions that could
    /// stand for that coordinate.
    /// </summary>
    public class DimensionTermination
    {
        public IExtent Extent { get; private set; }
        public IGrouping<double, GridEdge> Edges { get; private set; }
        public Orientation Orientation { get; private set; }

		public double DimensionPos { get; private set; }
        /// <summary>
        /// Holds only the extent position when an edge lies exactly on it; otherwise it holds the
        /// positions of all edges in the group.
        /// </summary>
        public IEnumerable<double> MatchingPositions { get; private set; }

        public bool IsExact
        {
            get
            {
                // Also true for a non-exact termination whose group has a single edge; in the
                // non-exact case Count() re-runs a lazy Select on each call.
                return (MatchingPositions.Count() == 1);
            }
        }

		private DimensionTermination (IExtent extent, IGrouping<double, GridEdge> edges, Orientation orientation, double dimensionPos, IEnumerable<double> matchingPositions)
		{
			Extent = extent;
			Edges = edges;
			DimensionPos = dimensionPos;
			MatchingPositions = matchingPositions;
			Orientation = orientation;
		}

		public static DimensionTermination Create (IExtent extent, IGrouping<double, GridEdge> edges, Orientation orientation)
		{
			// Smallest distance from any edge to the extent coordinate; Min throws on an empty
			// group. Example: extent at 5 with edges at 5 and 7 gives 0, while edges at 4 and 7
			// give 1.
			double minDiff = edges.Select (edge => System.Math.Abs (edge.Position - extent.DimensionPos)).Min ();
			// Exact floating-point compare: only an edge at precisely the extent coordinate takes
			// this branch, and one at 4.9999 against 5 does not.
			if (minDiff == 0)
			{
				return new DimensionTermination (extent, edges, orientation, extent.DimensionPos, new[] { extent.DimensionPos });
			}
			// With no exact hit, the grouping key becomes the position and every edge position
			// stays a candidate.
			return new DimensionTermination (extent, edges, orientation, edges.Key, edges.Select (edge => edge.Position));
		}
	}

    public enum XDimensionTargets
    {
        CenterLines,
        BoundingBoxes
    }

    /// <summary>
    /// A dimension along one grid line between two terminations; Create keeps StartInfo at or below
    /// EndInfo.
    /// </summary>
    public class XDimension
    {
        public GridPolygonGroup Group { get; private set; }
        public Orientation Orientation { get; private set; }
        public ExposedGridLine Line { get; private set; }
        public DimensionTermination StartInfo { get; private set; }
        public DimensionTermination EndInfo { get; private set; }

        /// <summary>
        /// Set only by the Create overload that takes text; through the other overloads Text stays
        /// null and IsComment false.
        /// </summary>
        public string Text { get; private set; }

        public bool IsComment
        {
            get;
            private set;
        }

        public double Length
        {
            get
            {
                // Never negative, because Create orders the terminations.
                return (EndInfo.DimensionPos - StartInfo.DimensionPos);
            }
        }

        private XDimension (GridPolygonGroup group, Orientation orientation, ExposedGridLine line, DimensionTermination startInfo, DimensionTermination endInfo)
        {
            Group = group;
            Orientation = orientation;
            Line = line;
            StartInfo = startInfo;
            EndInfo = endInfo;
        }

        public static XDimension Create (GridPolygonGroup group, Orientation orientation, ExposedGridLine line, IEnumerable<bool> firstEdgesMask, IEnumerable<bool> lastEdgesMask)
        {
            // Horizontal dimensions measure from the group's own coordinate and others from the
            // line's; First and Last throw if the line has no incoming or outgoing edge groups.
            DimensionTermination startInfo = DimensionTermination.Create ((orientation == Orientation.Horizontal ? (IExtent)group : line), line.IncomingEdges ().First (), orientation);
            DimensionTermination endInfo = DimensionTermination.Create ((orientation == Orientation.Horizontal ? (IExtent)group : line), line.OutgoingEdges ().Last (), orientation);
			// Swapping keeps StartInfo at the lower coordinate, which Length,
			// XDimensionCurve.Min/Max and IsWithinRange rely on. Example: start 8 and end 3 give
			// StartInfo 3 and EndInfo 8.
			if (startInfo.DimensionPos > endInfo.DimensionPos)
				return new XDimension (group, orientation, line, endInfo, startInfo);

			return new XDimension (group, orientation, line, startInfo, endInfo);
        }

        public static XDimension Create (GridPolygonGroup group, Orientation orientation, ExposedGridLine line, IEnumerable<bool> firstEdgesMask, IEnumerable<bool> lastEdgesMask, string text, bool isComment)
        {
            XDimension result = Create (group, orientation, line, firstEdgesMask, lastEdgesMask);
            result.Text = text;
            result.IsComment = isComment;
            return result;
        }

		/// <summary>
		/// Creates a dimension from points P and Q. The orientation describes the orientation of the dimension!
		/// </summary>
		public static XDimension Create (GridPolygonGroup group, Orientation orientation, double xyCoordP, double xyCoordQ, Func<double, IEnumerable<IGrouping<double, GridEdge>>> findIncomingEdges, Func<double, IEnumerable<IGrouping<double, GridEdge>>> findOutgoingEdges)
		{
			// For a non-horizontal orientation the group's bounding box stands in for a line; the
			// two callbacks supply the edge groups at P and at Q.
			DimensionTermination startInfo = DimensionTermination.Create ((orientation == Orientation.Horizontal ? (IExtent)group : group.BoundingBox), findIncomingEdges (xyCoordP).First (), orientation);
			DimensionTermination endInfo = DimensionTermination.Create ((orientation == Orientation.Horizontal ? (IExtent)group : group.BoundingBox), findOutgoingEdges (xyCoordQ).Last (), orientation);
			if (startInfo.DimensionPos > endInfo.DimensionPos)
			{
				// The line is built horizontal at P whichever orientation is passed.
				return new XDimension (group, orientation, new ExposedGridLine (group, Orientation.Horizontal, xyCoordP), endInfo, startInfo);
			}
			return new XDimension (group, orientation, new ExposedGridLine (group, Orientation.Horizontal, xyCoordP), startInfo, endInfo);
		}
	}

    /// <summary>
    /// Supplies candidate grid lines to XDimensionsSource, together with the orientation to
    /// dimension them in.
    /// </summary>
    public interface ILineSource
    {
        Orientation Orientation { get; }

        IEnumerable<ExposedGridLine> GetLines ();
    }
    public class XAllLineSource : ILineSource
    {
        private GridPolygonGroup _group;

        public XAllLineSource (GridPolygonGroup group)
        {
            _group = group;
        }

        public Orientation Orientation { get { return Orientation.Horizontal; } }

        public IEnumerable<ExposedGridLine> GetLines ()
        {
            // One exposed line per grid line key of the group.
            foreach (IGrouping<double, GridEdge> gridLine in _group.GetGridLines ())
            {
                ExposedGridLine egl = new ExposedGridLine (_group, Orientation.Horizontal, gridLine.Key);
                if (true || egl.IsExtern ())
                {
                    yield return egl;
                }
            }
            yield break;
        }
    }
	public class XExternalLineSource : ILineSource
	{
		private GridPolygonGroup _group;

		public XExternalLineSource (GridPolygonGroup group)
		{
			_group = group;
		}

		public Orientation Orientation { get { return Orientation.Horizontal; } }

		public IEnumerable<ExposedGridLine> GetLines ()
		{
			foreach (IGrouping<double, GridEdge> gridLine in _group.GetGridLines ())
			{
				ExposedGridLine egl = new ExposedGridLine (_group, Orientation.Horizontal, gridLine.Key);
				// Keeps only lines where IsExtern finds no incoming edge covered by an outgoing
				// one.
				if (egl.IsExtern ())
				{
					yield return egl;
				}
			}
		}
	}
	public class XSegmentCenterLinesSource : ILineSource
    {
        private GridSegment _segment;

        public XSegmentCenterLinesSource (GridSegment segment)
        {
            _segment = segment;
        }

        public Orientation Orientation { get { return Orientation.Horizontal; } }

        public IEnumerable<ExposedGridLine> GetLines ()
        {
            // Lines come from the segment's grid lines but are exposed on the segment's owning
            // group.
            foreach (IGrouping<double, GridEdge> gridLine in _segment.GetGridLines ())
            {
                ExposedGridLine egl = new ExposedGridLine (_segment.OwnerGroup, Orientation.Horizontal, gridLine.Key);
                if (true || egl.IsExtern ())
                {
                    yield return egl;
                }
            }
            yield break;
        }
    }
    public class XSegmentBoundsLinesSource : ILineSource
    {
        private GridSegment _segment;

        public XSegmentBoundsLinesSource (GridSegment segment)
        {
            _segment = segment;
        }

        public Orientation Orientation { get { return Orientation.Horizontal; } }

        public IEnumerable<ExposedGridLine> GetLines ()
        {
            // Left and right bounding-box edges of the segment; a zero-width box yields two lines
            // at the same coordinate.
            yield return new ExposedGridLine (_segment.OwnerGroup, Orientation.Horizontal, _segment.BoundingBox.Min.x);
            yield return new ExposedGridLine (_segment.OwnerGroup, Orientation.Horizontal, _segment.BoundingBox.Max.x);
            yield break;
        }
    }

    /// <summary>
    /// Collects dimensions from several line sources and emits one per distinct line.
    /// </summary>
    public class XDimensionsSource
    {
        private GridPolygonGroup _group;
        private IEnumerable<bool> _firstEdgesMask;
        private IEnumerable<bool> _lastEdgesMask;
        private IEnumerable<ILineSource> _lineSources;

        public XDimensionsSource (GridPolygonGroup group, IEnumerable<bool> firstEdgesMask, IEnumerable<bool> lastEdgesMask, params ILineSource[] lineSources)
        {
            _group = group;
            _firstEdgesMask = firstEdgesMask;
            _lastEdgesMask = lastEdgesMask;
            _lineSources = lineSources;
        }

        /// <summary>
        /// we always(!) find the smaller x coordinate on the left side!
        /// </summary>
        public IEnumerable<XDimension> GetXDimensions ()
        {
            // Lines already emitted, compared with ExposedGridLine equality by linear search; a
            // line that a later source finds again is skipped, so the first source's orientation
            // wins.
            List<ExposedGridLine> lsDone = new List<ExposedGridLine>();
            foreach (ILineSource ls in _lineSources)
			{
				foreach (ExposedGridLine eg in ls.GetLines())
				{
					if (true || eg.IsExtern())
					{
						if (!lsDone.Contains(eg))
						{
							lsDone.Add(eg);
							// Yields lazily, so each enumeration rebuilds lsDone and creates new
							// XDimension objects.
							yield return XDimension.Create(_group, ls.Orientation, eg, _firstEdgesMask, _lastEdgesMask);
						}
					}
				}
			}
        }

		public IEnumerable<XDimension> GetExtendedXDimensions ()
		{
			return GetXDimensions ();
		}
	}

	/// <summary>
	/// Holds all dimensions of one orientation (of the group) and one line!
	/// </summary>
	public class XDimensionCurve : IEnumerable<XDimension>, INotifyPropertyChanged
    {
        private List <XDimension> _dims;
		private XDimension _viewDimension;
        public bool IsForMultipleSpans { get; private set; }
        public double Max { get; private set; }
        public double Min { get; private set; }
        /// <summary>
        /// Sorted and without duplicates, so a position shared by several dimensions appears once.
        /// </summary>
        public SortedSet<double> DimensionPositions { get; private set; }
        public Orientation Orientation { get; private set; }

		public ExposedGridLine Line
		{
			get { return _viewDimension.Line; }
		}

        public double Length
        {
            get
            {
                return (Max - Min);
            }
        }

		public XDimension LengthViewDimension
		{
			get
			{
				return _viewDimension;
			}
			internal set
			{
				// Null is rejected so that Line and any listener always have a dimension to read.
				if (value == null)
				{
					throw new ArgumentException ("WHAT'S UP DOG");
				}
				if (_viewDimension != value)
				{
					_viewDimension = value;
					// CallerMemberName fills in LengthViewDimension as the changed property's
					// name.
					PropChanged ();
				}
			}
		}

		public XDimensionCurve (XDimension initialDimension)
        {
            // Seeds the range and the positions from the first dimension, so a curve is never
            // empty.
            _dims = new List<XDimension> { initialDimension };
			_viewDimension = initialDimension;
            Min = initialDimension.StartInfo.DimensionPos;
            Max = initialDimension.EndInfo.DimensionPos;
            DimensionPositions = new SortedSet<double> { Min, Max };
            // Always horizontal; the orientation of the initial dimension is not read.
            Orientation = Orientation.Horizontal;
        }

		private void PropChanged ([CallerMemberName]string name = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged (this, new PropertyChangedEventArgs (name));
			}
		}

		public bool IsWithinRange (XDimension dim)
        {
            // Inclusive test that is true when either end lies in [Min, Max] or the dimension
            // spans the whole range. Example with Min 0 and Max 10: [-2, 3] and [-5, 15] pass,
            // [12, 15] fails.
            return ((dim.StartInfo.DimensionPos >= Min && dim.StartInfo.DimensionPos <= Max) || (dim.EndInfo.DimensionPos >= Min && dim.EndInfo.DimensionPos <= Max) || (dim.StartInfo.DimensionPos <= Min && dim.EndInfo.DimensionPos >= Max));
        }

        /// <summary>
        /// A dimension that starts below Min or ends beyond Max widens the range to take it in.
        /// </summary>
        public void Add (XDimension dim)
        {
            Debug.Assert (dim.StartInfo.DimensionPos >= Min ? dim.StartInfo.DimensionPos < Max : dim.StartInfo.DimensionPos + dim.EndInfo.DimensionPos >= Min);
            Debug.Assert (dim.EndInfo.DimensionPos <= Max ? dim.EndInfo.DimensionPos > Min : dim.StartInfo.DimensionPos + dim.EndInfo.DimensionPos <= Max);
            // Added without checking IsWithinRange or duplicates, and the range grows to cover it
            // even when it is disjoint.
            _dims.Add (dim);
            Min = System.Math.Min (Min, dim.StartInfo.DimensionPos);
			Max = System.Math.Max (Max, dim.EndInfo.DimensionPos);
            // Both ends' candidate positions go into the sorted set, so an inexact termination
            // contributes all of its edge positions.
            dim.StartInfo.MatchingPositions.ForEach (pos => DimensionPositions.Add (pos));
            dim.EndInfo.MatchingPositions.ForEach (pos => DimensionPositions.Add (pos));
            
			//we select the dimension with the biggest overlapping as a representation for the this one
			List<XDimension> ldims = _dims.Where (d => IsWithinRange (d)).OrderBy (d =>
			{
				double xVal = 0;
				// Scores each dimension by its overlap with the widened [Min, Max], and any
				// overlap under epsilon scores -1 so it ranks below every real overlap. Example
				// with Min 0 and Max 10: [0, 4] scores 4 and [2, 10] scores 8.
				double start = System.Math.Max (Min, d.StartInfo.DimensionPos);
				double end = System.Math.Min (Max, d.EndInfo.DimensionPos);
				if (end - start < Precision.DefaultEpsilon)
				{
					if (end - start < Precision.DefaultEpsilon)
					{
						xVal = -1;
					}
				}
				else
				{
					xVal = end - start;
				}
				return xVal;
			}).ToList ();

			// The list is never empty, because the dimension just added lies inside the widened
			// range. OrderBy is stable, so among equal overlaps the one added latest is chosen.
			LengthViewDimension = ldims.Last ();
		}

		#region IEnumerable Implementation
		IEnumerator IEnumerable.GetEnumerator ()
		{
			return ((IEnumerable<XDimension>)this).GetEnumerator ();
		}

		IEnumerator<XDimension> IEnumerable<XDimension>.GetEnumerator ()
		{
			// Enumerates in insertion order, not by position.
			return _dims.GetEnumerator ();
		}
		#endregion

		#region INotifyPropertyChanged Implementation
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}

	public class XDimensionsCurves
	{

	}

}
