using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.Descriptors
{
	/// <summary>
	/// Base for commands that bend a chain of base segments into one arc over the line between the
	/// first and last base node. Subclasses supply the inner nodes, one cutting line per inner
	/// node, the arc segments dragged along, and the starting drag.
	/// </summary>
	public abstract class ArcSegmentOperationDescriptor : CommandDescriptor
	{
		protected LineSegment2 mBaseLine;
		protected List<NetNode> mBaseNodes;
		protected Arc mArc;
		protected List<Segment> mBaseSegments;
		protected double mDrag;

		protected abstract double GetInitialDrag();
		protected abstract void CreateCuttingLines();
		protected abstract void CreateBaseNodes();
		protected abstract void FindFullyJoinedArcSegments();

		protected Dictionary<Segment,int> mJoiningSegments = new Dictionary<Segment,int>();
		protected bool mJoiningSegmentsVisible = true;
		protected List<ArcSegment> mFullyJoinedArcSegments = new List<ArcSegment>();
		protected List<Arc> mFJASDestinations = new List<Arc>();
		
		protected List<LineBase2> mCuttingLines = new List<LineBase2>();
		protected List<NnMovementDescriptor> mNnDescriptors = new List<NnMovementDescriptor>();
		protected List<Arc> mClippedArces = new List<Arc>();

		protected ArcSegmentOperationDescriptor(GridPolygon pGridPolygon, IEnumerable<Segment> pBaseSegments): base(pGridPolygon)
		{
			// The segments are copied first because CreateBaseNodes relies on them. mBaseLine
			// needs the nodes, so at least one node must exist after this call.
			mBaseSegments = new List<Segment>(pBaseSegments);
			
			CreateBaseNodes();
			mBaseLine = new LineSegment2(mBaseNodes[0].Position, mBaseNodes[mBaseNodes.Count-1].Position);
			
			CreateCuttingLines();
			FindFullyJoinedArcSegments();
			mDrag = GetInitialDrag();
		}
		
		protected ArcSegmentOperationDescriptor(GridPolygon pGridPolygon): base(pGridPolygon)
		{
		}
		
		public double CurrentDrag
		{
			get { return mDrag; }
		}
		
		public IEnumerable<Segment> BaseSegments
		{
			get { return mBaseSegments; }
		}
		
		public Arc Arc 
		{
			get { return mArc; }
		}
		
		public LineSegment2 BaseLine 
		{
			get { return mBaseLine; }
		}
		
		public IEnumerable<Arc> FullyJoinedArcSegmentDestinations
		{
			get { return mFJASDestinations; }
		}
		
		public IEnumerable<ArcSegment> FullyJoinedArcSegments
		{
			get { return mFullyJoinedArcSegments; }
		}
		
		public IEnumerable<NnMovementDescriptor> NnDescriptors
		{
			get { return mNnDescriptors; }
		}
		
		public IEnumerable<Segment> JoiningSegments
		{
			get { return mJoiningSegments.Keys; }
		}

		public IEnumerable<LineSegment2> StraightSegmentDestinations
		{
			get 
			{ 
				if(mArc == null)
				{
					yield return mBaseLine;
				}
				foreach(NnMovementDescriptor desc in mNnDescriptors)
				{
					foreach(LineSegment2 ls in desc.StraightSegmentDestinations)
					{
						yield return ls;
					}
				}
			}
		}
		
		public IEnumerable<Arc> ArcSegmentDestinations
		{
			get
			{
				if(Arc != null)
					yield return Arc;
				foreach(NnMovementDescriptor desc in mNnDescriptors)
				{
					foreach(Arc arc in desc.ArcSegmentDestinations)
					{
						yield return arc;
					}
				}
				foreach(Arc arc in mFJASDestinations)
				{
					yield return arc;
				}
			}
		}
		
		public bool JoiningSegmentsVisible
		{
			get 
			{
				return mJoiningSegmentsVisible; 
			}
			set
			{
				if(mJoiningSegmentsVisible!=value)
				{
					// The loop runs only when visibility actually changes, which avoids rewriting
					// every segment with the same value.
					foreach(Segment seg in mJoiningSegments.Keys)
					{
						seg.IsVisible = value;
					}
				}
				mJoiningSegmentsVisible = value;
			}
		}
		
		/// <param name="pMousepos">Current mouse position. This ArcSegmentOperation is moved, pulled with this cursor position.</param>
		/// <returns>Distance of the arc from the base line, with flag (+ -) whether to right direction.</returns>
		public double GetDrag(Vect2 pMousepos, double pSnapEps)
		{
			// distance from the base line (side direction independent)
			double dist = new Line2(mBaseLine).Distance(pMousepos);
			
			// snap the arc to that direction when mouse gets close the perpendicular bisector
			double halfLength = mBaseLine.Length*0.5;
			// The mouse snaps when it is within pSnapEps of half the base length. At that distance
			// the arc becomes a half circle. For example, a base of length 10 snaps at about 5.
			if(BaseMath.NearZero(halfLength-dist, pSnapEps))
				dist = halfLength;

			// this code block sets if the arc (the mouse) should be on the left or right hand side
			if(mBaseLine.IsRight(pMousepos))
				dist = -dist;
			
			return dist;
		}
		
		public void Calculate(double pDrag)
		{
			mDrag = pDrag;
			mIsValid = CalculateImpl(pDrag);
		}
		
		/// <summary>
		/// Recomputes the preview for the given drag and returns whether it is valid. A zero drag
		/// is treated as a straight line, so mArc stays null and everything follows the base line.
		/// The steps run in order: the arc first, then node descriptors (which intersect that arc),
		/// then joining segments (which read those descriptors), and last the arc segment
		/// destinations (which look up descriptor destinations).
		/// </summary>
		protected virtual bool CalculateImpl(double pDrag)
		{
			mDrag = pDrag;
			
			// get the arc that is the preview for the operation
			mArc = ApproximateComparer.Default.IsZero(pDrag) 
				? null
				: new Arc(mBaseLine, pDrag); //assumed BaseLine.A == mBaseNodes.FirstElement, mBaseLine.B == mBaseNodes.LastElement
			
			// arcs of over 180° must not be considred networkarc
			if(mArc != null && ApproximateComparer.Default.IsGreater(mArc.SweepAngle, System.Math.PI))
			{
				return false; // returns false => mIsValid := false
			}

			//	cut the arc by the contour then store
			if(mArc != null)
			{
				// The contour may split the arc into several pieces, or remove it entirely. Only
				// these pieces are drawn.
				mClippedArces = mGridPolygon.ContourPolygon.CutByContour(mArc);
			}
			else
			{
				mClippedArces.Clear();
			}
			
			// calculate descriptors for net nodes
			if(!CreateNetNodeDescriptors())
			{
				return false;
			}
			
			// find the segment crossed by the arc, store them
			FindJoiningSegments();
			
			// store destinations of arcsegments affecting
			CreateFJASDestinations();
			
			return true; // returns true => mIsValid := true
		}
		
		/// <summary>
		/// Precondition: CuttingLines calculated
		/// Postcondition: NetNodeDescriptors calculated
		/// </summary>
		/// <returns>If the calculation was succesful</returns>
		protected bool CreateNetNodeDescriptors()
		{
			ReviewCuttingLines();
			
			// Descriptors from the previous calculation are kept, keyed by node. A node whose
			// cutting line no longer meets the arc in a single point keeps its last descriptor and
			// is not dropped.
			var oldDescriptorMap = mNnDescriptors
				.ToDictionary(desc=>desc.NetNode, desc=>desc);
			
			mNnDescriptors.Clear();
			
			// foreach outer NetNode prepare corresponding NnMovementDescriptor, store in mNnDescriptors
			for(int counter=1; counter<mBaseNodes.Count-1; ++counter)
			{
				// The cutting lines are indexed from the first inner node, so inner node i uses
				// line i-1. CreateCuttingLines must provide one line per inner node.
				LineBase2 cuttingLine = mCuttingLines[counter-1]; //from 1. node to (n-1)th node
				
				// calculate intersection
				Intersection intersection = mArc != null
					? IntersectionUtil.Intersect(mArc, cuttingLine)
					: IntersectionUtil.Intersect(mBaseLine, cuttingLine);
				
				// if (the intersection is a single dot) Then {
				if(intersection == IntersectionType.Single)
				{
					// calculate the new position of the node provided
					Vect2 newPos = intersection.GetVect2();

					// Each node descriptor gets the list of fully joined arc segments, so it can
					// take those segments into account when the node moves.
					NnMovementDescriptor desc = new NnMovementDescriptor(mBaseNodes[counter], null, mFullyJoinedArcSegments, true);
					desc.Calculate(newPos);
					
					// One node that cannot move makes the whole operation invalid. mNnDescriptors
					// is then left holding only the descriptors rebuilt so far.
					if(!desc.IsValid)
					{
						return false;
					}

					// remove descriptors for the same net nodes, store new descriptors
					oldDescriptorMap.Remove(desc.NetNode);
					oldDescriptorMap.Add(desc.NetNode, desc);
				}
			}
			
			mNnDescriptors.AddRange(oldDescriptorMap.Values);
			
			return true;
		}

		protected virtual void ReviewCuttingLines()
		{
		}
		
		public override IEnumerable<VisualDrawingElement> GetDrawingElements()
		{
			// Callers must check validity first, because an invalid state may hold partial
			// results.
			if(!mIsValid)
			{
				throw new Exception("No drawing elements for an invalid descriptor!");
			}
			
			// draw the clipped versions of the base geometry
			GridPolygon gp = mGridPolygon;
			if(mArc != null)
			{
				foreach(Arc arc in mClippedArces)
				{
					yield return GMUtils.GetArcSegmentVisualArc(arc, mGridPolygon);
				}
			}
			else
			{
				yield return GMUtils.GetStraightSegmentVisualLine(mBaseLine, mGridPolygon);
			}
			
			// draw the elements of the net node descriptors
			foreach(NnMovementDescriptor desc in mNnDescriptors)
			{
				foreach(VisualDrawingElement element in desc.GetDrawingElements())
				{
					yield return element;
				}
			}
			
			// draw the clipped versions of the FJASes
			foreach(Arc arc in mFJASDestinations)
			{
				yield return GMUtils.GetArcSegmentVisualArc(arc, gp);
			}
		}

		protected void CreateFJASDestinations()
		{
			mFJASDestinations.Clear();
			
			foreach(ArcSegment fjas in mFullyJoinedArcSegments)
			{
				// find descriptors for the base geometry
				NnMovementDescriptor descStart = FindDescriptorFor(fjas.StartNetNode);
				NnMovementDescriptor descEnd = FindDescriptorFor(fjas.EndNetNode);
				
				// find new positions for the endpoints
				Vect2 newStart = (descStart == null ? fjas.Start : descStart.Destination);
				Vect2 newEnd = (descEnd == null ? fjas.End : descEnd.Destination);
				
				// move the basic arc geometry
				Arc fjasArc = fjas.Arc.Move(newStart, newEnd);
				
				// If the arc cannot be moved to the new endpoints, it is left out of the preview
				// instead of failing the operation.
				if(fjasArc == null)
				{
					continue;
				}
				
				// clip the fjas by the generator polygon
				List<Arc> clippedFjases = mGridPolygon.ContourPolygon.CutByContour(fjasArc);
				
				// register the remaining pieces
				foreach(Arc clippedFjas in clippedFjases)
				{
					mFJASDestinations.Add(clippedFjas);
				}
			}
		}
		
		/// <summary>
		/// Precondition: NnDescriptors calculated
		/// Postcondition: JoiningSegments calculated
		/// </summary>
		protected void FindJoiningSegments()
		{
			mJoiningSegments.Clear();
			
			// collect all segments and variants 
			foreach(Segment seg in mBaseSegments)
			{
				// Base segments and fully joined arc segments are added without a duplicate check.
				// If one segment were in both lists, Add would throw an ArgumentException.
				mJoiningSegments.Add(seg, 0);
			}
			foreach(NnMovementDescriptor desc in mNnDescriptors)
			{
				foreach(Segment seg in desc.JoiningSegments)
				{
					if(!mJoiningSegments.ContainsKey(seg))
						mJoiningSegments.Add(seg, 0);
				}
			}
			foreach(ArcSegment seg in mFullyJoinedArcSegments)
			{
				mJoiningSegments.Add(seg, 0);
			}
		}
		
		protected NnMovementDescriptor FindDescriptorFor(NetNode pNetNode)
		{
			// Returns null when the node has no descriptor, meaning the node does not move.
			return mNnDescriptors.Find(desc=>desc.NetNode==pNetNode);
		}
	}
}
