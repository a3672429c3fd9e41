/*
 * Prepares drawing an arc over a run of straight segments: CreateBaseNodes gathers their distinct
 * end nodes in order along the run, CreateCuttingLines puts a line perpendicular to the base line
 * through each inner node, and FindFullyJoinedArcSegments collects arc segments lying wholly on
 * that base line. The drag starts at zero.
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
	// Represents "drawing" of an ArcSegment
	public class CreateArcSegmentDescriptor : ArcSegmentOperationDescriptor
	{
		public CreateArcSegmentDescriptor(GridPolygon pGridPolygon,
			IEnumerable<Segment> pBaseSegments) : base(pGridPolygon, pBaseSegments)
		{
		}

		protected CreateArcSegmentDescriptor(GridPolygon pGridPolygon) : base(pGridPolygon)
		{
		}

		/// <summary>
		/// Each collection set here is copied into a new one; mArc is cloned and mBaseLine is
		/// shared.
		/// </summary>
		public CreateArcSegmentDescriptor Clone()
		{
			return new CreateArcSegmentDescriptor(mGridPolygon)
			{
				mArc = mArc == null
							? null
							: (Arc)mArc.Clone(),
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
				mDrag = mDrag,
			};
		}

		protected override double GetInitialDrag()
		{
			return 0.0;
		}

		protected override void FindFullyJoinedArcSegments()
		{
			foreach (NetNode nn in mBaseNodes)
			{
				foreach (ArcSegment seg in nn.ArcSegments)
				{
					// Both ends of an arc segment must lie on the base line for it to count as
					// fully joined.
					if(!mFullyJoinedArcSegments.Contains(seg) && mBaseLine.ContainsPoint(seg.Start)
						&& mBaseLine.ContainsPoint(seg.End) && !mFullyJoinedArcSegments.Contains(seg))
					{
						mFullyJoinedArcSegments.Add(seg);
					}
				}
			}
		}

		protected override void CreateCuttingLines()
		{
			// The base line's normal is the direction of every cutting line, so each crosses the
			// base line at right angles through an inner node.
			Vect2 direction = mBaseLine.NormalVector;
			mCuttingLines.Clear();
			for(int i = 1; i < mBaseNodes.Count - 1; i++)
			{
				Line2 line = new Line2(mBaseNodes[i].Position, direction);
				mCuttingLines.Add(line);
			}

		}


		protected override void CreateBaseNodes()
		{
			// The dictionary serves as a set, so a node shared by adjacent segments is listed
			// once; three segments in a row give four nodes.
			Dictionary<NetNode, int> newSet = new Dictionary<NetNode, int>();
			foreach (StraightSegment seg in mBaseSegments)
			{
				if (!newSet.ContainsKey(seg.StartNetNode))
				{
					newSet.Add(seg.StartNetNode, 0);
				}
				if (!newSet.ContainsKey(seg.EndNetNode))
				{
					newSet.Add(seg.EndNetNode, 0);
				}
			}
			mBaseNodes = new List<NetNode>(newSet.Keys);
			IEnumerator<Segment> enumerator = mBaseSegments.GetEnumerator();
			if(!enumerator.MoveNext())
			{
				throw new Exception("Base segment list is empty!");
			}
			// Sorting by y for a vertical first segment and by x otherwise lists the nodes in
			// order along the run.
			if((enumerator.Current as StraightSegment).IsVertical)
			{
				mBaseNodes.Sort(NetNode.CompareByY);
			}
			else
			{
				mBaseNodes.Sort(NetNode.CompareByX);
			}
		}
	}
}
