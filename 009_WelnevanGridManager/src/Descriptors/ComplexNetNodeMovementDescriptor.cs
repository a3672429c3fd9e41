/*
 * Prepares a node move that drags whole segments with it. Init, run from the constructor, picks
 * the base lines and arcs that follow the node, and Calculate turns them into destination geometry
 * for a given point. Without a joining selected segment every inner straight and arc segment at
 * the node is used as is; otherwise each selected segment is extended through the chain of
 * selected segments continuing it, and that whole chain becomes removable. Calculate clips each
 * result against the contour polygon, GetDrawingElements draws the latest results, and
 * SegmentsVisible hides or shows the segments being replaced.
 */
using System.Collections.Generic;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using System.Collections;

namespace Welnevan.GridManager.Descriptors
{
	public class ComplexNetNodeMovementDescriptor : CommandDescriptor
	{
		private readonly NetNode mNetNode;
		public NetNode NetNode
		{
			get { return mNetNode; }
		}
		private readonly List<LineSegment2> mBaseLines = new List<LineSegment2>();
		private readonly List<Arc> mBaseArcs = new List<Arc>();

		private readonly List<LineSegment2> mStraightSegmentDestinations = new List<LineSegment2>();
		public IEnumerable<LineSegment2> StraightSegmentDestinations
		{
			get { return mStraightSegmentDestinations; }
		}

		private readonly List<Arc> mArcSegmentDestinations = new List<Arc>();
		public IEnumerable<Arc> ArcSegmentDestinations
		{
			get { return mArcSegmentDestinations; }
		}

		/// <summary>
		/// Segments that the move replaces; SegmentsVisible toggles all of them at once.
		/// </summary>
		private readonly List<Segment> mAllRemovableSegments = new List<Segment>();
		public IEnumerable<Segment> AllRemovableSegments
		{
			get { return mAllRemovableSegments; }
		}

		private bool mSegmentsVisible = true;

		public ComplexNetNodeMovementDescriptor(NetNode pNetNode) : base(pNetNode.OwnerPolygon)
		{
			mNetNode = pNetNode;
			Init();
		}

		private void Init()
		{
			if(!mNetNode.HasJoiningSelectedSegment)
			{
				foreach (StraightSegment seg in mNetNode.InnerStraightSegments)
				{
					mBaseLines.Add(seg.SegmentLine);
					mAllRemovableSegments.Add(seg);
				}
				foreach (ArcSegment seg in mNetNode.ArcSegments)
				{
					mBaseArcs.Add(seg.Arc);
					mAllRemovableSegments.Add(seg);
				}
			}
			else
			{
				NetNode lastNode;
				foreach(StraightSegment seg in mNetNode.InnerStraightSegments)
				{
					if(seg.IsSelected)
					{
						List<Segment> collection = PickContinousSet(seg, out lastNode, true);
						mAllRemovableSegments.AddRange(collection);
						// The chain of continuing selected segments collapses to one line from
						// this node to the far end of the chain.
						mBaseLines.Add(new LineSegment2(mNetNode.Position, lastNode.Position));
					}
				}
				foreach (ArcSegment seg in mNetNode.ArcSegments)
				{
					if (seg.IsSelected)
					{
						List<Segment> collection = PickContinousSet(seg, out lastNode, false);
						mAllRemovableSegments.AddRange(collection);
						Arc arc = seg.Arc;
						Arc destArc;
						// The order of the two positions passed to Move follows which end of the
						// arc lies at this node.
						if (arc.StartVect.ApproximateEquals(mNetNode.Position))
						{
							destArc = arc.Move(mNetNode.Position, lastNode.Position);
						}
						else
						{
							destArc = arc.Move(lastNode.Position, mNetNode.Position);
						}
						mBaseArcs.Add(destArc);
					}
				}
			}
		}

		private List<Segment> PickContinousSet(Segment pStart, out NetNode pLastNetNode, bool pStraight)
		{
			List<Segment> result = new List<Segment>();
			Segment currSegment = pStart;
			NetNode currNetNode = mNetNode;
			result.Add(currSegment);
			bool stopLooping;
			// At each node reached, looks for another selected segment continuing the current one,
			// with the same normalized direction for straight segments or on the same circle for
			// arcs, and stops when none is found.
			do
			{
				NetNode lastNetNode = currSegment.GetOppositeNetNode(currNetNode);
				IEnumerable<Segment> segIEnum;
				segIEnum = pStraight == true
								? lastNetNode.InnerStraightSegments
								: lastNetNode.ArcSegments;
				stopLooping = false;
				foreach(Segment seg in segIEnum)
				{
					// The segment just walked along also meets this node and must not be taken
					// again.
					if (seg == currSegment) continue;
					if(seg.IsSelected && (!pStraight || (seg as StraightSegment).SegmentLine.NormalizedDirectionVector
						.ApproximateEquals((currSegment as StraightSegment).SegmentLine.NormalizedDirectionVector)))
					{
						if (pStraight || (seg as ArcSegment).Arc.IsOnSameCircle((currSegment as ArcSegment).Arc))
						{
							stopLooping = true;
							currSegment = seg;
							result.Add(currSegment);
							break;
						}
					}
				}
				currNetNode = lastNetNode;
			} while (stopLooping == true);
			// The node where the walk stopped is the far end of the chain; with no continuation it
			// is the start segment's opposite node.
			pLastNetNode = currNetNode;
			return result;
		}

		public void Calculate(Vect2 pDestination)
		{
			mStraightSegmentDestinations.Clear();
			mArcSegmentDestinations.Clear();
			foreach (LineSegment2 l in mBaseLines)
			{
				// The end away from the node stays fixed, and the new line runs from the
				// destination to it.
				Vect2 startExtend = l.Start.ApproximateEquals(mNetNode.Position)
										? l.End
									  	: l.Start;
				LineSegment2 newLs = new LineSegment2(pDestination, startExtend);
				// Clipping returns a list of pieces, all of which are kept, so results do not
				// match base lines one to one.
				List<LineSegment2> segments = mGridPolygon.ContourPolygon.CutByContour(newLs);
				mStraightSegmentDestinations.AddRange(segments);
			}
			foreach (Arc arc in mBaseArcs)
			{
				// Here the end taken is StartVect when it lies at the node and EndVect otherwise,
				// and that point is moved onto the destination.
				Vect2 startExtend = arc.StartVect.ApproximateEquals(mNetNode.Position)
										? arc.StartVect
										: arc.EndVect;
				Arc newArc = Arc.CreateByMovingPoint(arc, startExtend, pDestination);
				List<Arc> segments = mGridPolygon.ContourPolygon.CutByContour(newArc);
				mArcSegmentDestinations.AddRange(segments);
			}
		}

		public bool SegmentsVisible
		{
			get { return mSegmentsVisible; }
			set
			{
				// Segments are only touched when the value actually changes.
				if(mSegmentsVisible != value)
				{
					mSegmentsVisible = value;
					foreach(Segment seg in mAllRemovableSegments)
					{
						seg.IsVisible = mSegmentsVisible;
					}
				}
			}
		}

    public override IEnumerable<VisualDrawingElement> GetDrawingElements()
    {
      // Yields lazily from the lists filled by the latest Calculate, straight pieces before arcs.
      foreach(LineSegment2 ls in mStraightSegmentDestinations)
      {
        yield return GMUtils.GetStraightSegmentVisualLine(ls, mGridPolygon);
      }

      foreach(Arc a in mArcSegmentDestinations)
      {
        yield return GMUtils.GetArcSegmentVisualArc(a, mGridPolygon);
      }
    }
	}
}
