/*
 * Builds the state for bending a chain of arc segments. CreateBaseNodes first orders the segments
 * end to end and lists their nodes from left to right, or bottom to top when both ends share an x,
 * and the other overrides read that ordered list. GetInitialDrag merges the chained arcs and signs
 * their drag by which end touches the first node. FindFullyJoinedArcSegments takes the sub-arc
 * spanned by the first and last nodes. Cutting lines run from the arc center through each inner
 * node, and ReviewCuttingLines rebuilds them around mArc when it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.Descriptors
{
	// Represents moving of an ArcSegment
	public class BendArcSegmentDescriptor : ArcSegmentOperationDescriptor
	{
		/// <summary>
		/// Span of the base chain between FirstNode and LastNode, set by FindFullyJoinedArcSegments
		/// and copied on Clone.
		/// </summary>
		private Arc mBaseArc;
		/// <summary>
		/// FirstNode and LastNode read the ordered list from CreateBaseNodes, so they need it built
		/// and non-empty.
		/// </summary>
		private NetNode FirstNode { get { return mBaseNodes[0]; } }
		private NetNode LastNode { get { return mBaseNodes[mBaseNodes.Count - 1]; } }

		public BendArcSegmentDescriptor(GridPolygon pGridPolygon,
			IEnumerable<Segment> pBaseArces) : base(pGridPolygon, pBaseArces)
		{
		}

		protected BendArcSegmentDescriptor(GridPolygon pGridPolygon) : base(pGridPolygon)
		{
		}

		/// <summary>
		/// Each collection set here is copied into a new one, so the clone can change its lists
		/// without touching this instance, while the elements inside them and mBaseLine stay
		/// shared.
		/// </summary>
		public BendArcSegmentDescriptor Clone()
		{
			return new BendArcSegmentDescriptor(mGridPolygon)
					   {
						   mArc = mArc == null
									  ? null
									  : (Arc) mArc.Clone(),
						   mClippedArces = new List<Arc>(mClippedArces),
						   mBaseLine = mBaseLine,
						   mBaseNodes = new List<NetNode>(mBaseNodes),
						   mBaseSegments = new List<Segment>(mBaseSegments),
						   mCuttingLines = new List<LineBase2>(mCuttingLines),
						   mIsValid = mIsValid,
						   mJoiningSegments = new Dictionary<Segment, int>(mJoiningSegments),
						   mJoiningSegmentsVisible = mJoiningSegmentsVisible,
						   mNnDescriptors = new List<NnMovementDescriptor>(mNnDescriptors),
						   mFJASDestinations = new List<Arc>(mFJASDestinations),
						   mBaseArc = new Arc(mBaseArc),
						   mDrag = mDrag,
					   };
		}

		protected override double GetInitialDrag()
		{
			// mBaseSegments must be already ordered
			Arc arc = ((ArcSegment) mBaseSegments[0]).Arc;
			for(int i = 1; i < mBaseSegments.Count; i++)
			{
				Arc nextArc = ((ArcSegment) mBaseSegments[i]).Arc;
				// Chained arcs are merged one after another, so arcs A, B, C give Union(Union(A,
				// B), C), covering the whole chain.
				arc = Arc.Union(arc, nextArc);
			}
			// If the merged arc begins at the first base node the drag is negated; otherwise it is
			// returned as is.
			if(Math.ApproximateComparer.Default.Equals(arc.Start, mBaseNodes[0].Position))
			{
				return -arc.Drag;
			}
			else
			{
				return arc.Drag;
			}
		}

		protected override bool CalculateImpl(double pDrag)
		{
			return base.CalculateImpl(pDrag);
		}

		protected override void CreateCuttingLines()
		{
			mCuttingLines.Clear();
			// The first arc's center serves for every ray, and the loop skips the two end nodes,
			// so three chained segments (four nodes) yield two rays.
			Vect2 center = (mBaseSegments[0] as ArcSegment).Arc.Center;
			for(int i = 1; i < mBaseNodes.Count - 1; i++)
			{
				Ray2 ray = new Ray2(center, mBaseNodes[i].Position);
				mCuttingLines.Add(ray);
			}
		}


		protected override void ReviewCuttingLines()
		{
			if(mArc != null)
			{
				mCuttingLines.Clear();
				Vect2 center = mArc.Center;
				// A positive drag points the rays at the inner nodes reflected across mBaseLine
				// rather than at the nodes themselves.
				bool inverted = mDrag > 0;
				for (int i = 1; i < mBaseNodes.Count - 1; i++)
				{
					Vect2 destination = mBaseNodes[i].Position;
					if(inverted)
					{
						destination = mBaseLine.Mirror(destination);
					}
					Ray2 ray = new Ray2(center, destination);
					mCuttingLines.Add(ray);
				}
			}
		}

		private void SortBaseSegments()
		{
			// The first segment seeds the chain and is removed from the pool; each later pass
			// finds one segment that attaches at either end of the chain.
			List<Segment> newSortedSegments = new List<Segment>()
								  {
									  mBaseSegments[0]
								  };
			mBaseSegments.RemoveAt(0);
			for(int i = 0; i < mBaseSegments.Count; i++)
			{
				Vect2 start = (newSortedSegments[0] as ArcSegment).Arc.StartVect;
				Vect2 end = (newSortedSegments[newSortedSegments.Count - 1] as ArcSegment).Arc.EndVect;
				int j = i;
				// Only indices from i onward are searched, because the swap below moves each used
				// segment before i. Example: pool [C(p2-p3), B(p1-p2)] after seeding A(p0-p1): B
				// matches at j = 1, is appended and swapped to index 0; next pass C matches at j =
				// 1, giving A, B, C.
				for (; j < mBaseSegments.Count; j++)
				{
					Arc arc = (mBaseSegments[j] as ArcSegment).Arc;
					if(arc.StartVect.ApproximateEquals(ref end))
					{
						newSortedSegments.Add(mBaseSegments[j]);
						break;
					}
					else if(arc.EndVect.ApproximateEquals(ref start))
					{
						newSortedSegments.Insert(0, mBaseSegments[j]);
						break;
					}
				}
				// No remaining segment touches either end of the chain, so the segments do not
				// form one connected run.
				if (j >= mBaseSegments.Count)
				{
					throw new Exception("Error sorting Base ArcSegments!");
				}
				Segment found = mBaseSegments[j];
				mBaseSegments[j] = mBaseSegments[i];
				mBaseSegments[i] = found;
			}
			mBaseSegments = newSortedSegments;
		}

		protected override void CreateBaseNodes()
		{
			// Ordering base segments first...
			SortBaseSegments();

			mBaseNodes = new List<NetNode>();
			for(int i = 0; i < mBaseSegments.Count; i++)
			{
				// Each segment contributes its start node and the last also its end node, so n
				// chained segments give n + 1 nodes.
				mBaseNodes.Add((mBaseSegments[i] as ArcSegment).ArcStartNetNode);
			}
			mBaseNodes.Add((mBaseSegments[mBaseSegments.Count - 1] as ArcSegment).ArcEndNetNode);
			Vect2 firstPos = mBaseNodes[0].Position;
			Vect2 lastPos = mBaseNodes[mBaseNodes.Count - 1].Position;
			// Reversing when needed puts the nodes left to right, or bottom to top when both ends
			// share an x coordinate.
			if (Math.ApproximateComparer.Default.Equals(firstPos.x, lastPos.x))
			{
				if (firstPos.y > lastPos.y) mBaseNodes.Reverse();
			}
			else if (firstPos.x > lastPos.x) mBaseNodes.Reverse();
		}

		protected override void FindFullyJoinedArcSegments()
		{
			IEnumerator<Segment> enumerator = mBaseSegments.GetEnumerator();
			if(!enumerator.MoveNext())
			{
				throw new Exception("Empty Segment set!");
			}
			Arc arc = (enumerator.Current as ArcSegment).Arc;
			// The sub-arc between the ordered end nodes is the region in which another arc segment
			// counts as fully joined.
			mBaseArc = arc.SubArc(FirstNode.Position, LastNode.Position);
			foreach(NetNode nn in mBaseNodes)
			{
				foreach(ArcSegment seg in nn.ArcSegments)
				{
					// An arc segment met at any base node is collected once if both its ends lie
					// on that sub-arc and it is not itself a base segment.
					if (mBaseArc.ContainsPoint(seg.Start) && mBaseArc.ContainsPoint(seg.End)
						&& !mFullyJoinedArcSegments.Contains(seg) && !mBaseSegments.Contains(seg))
					{
						mFullyJoinedArcSegments.Add(seg);
					}
				}
			}
		}

	}
}
