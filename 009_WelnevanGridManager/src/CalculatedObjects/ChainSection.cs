/*
 * Describes a run of consecutive chain nodes on one side of a segment chain, between two indices
 * that may run in either direction, and derives its profile geometry. The constructor stores the
 * chain, side, indices and cut nodes, then calls PostConstruct, which registers the section on
 * each of its segments as their left or right section. CalculateProfiledData fills Dimensions and
 * the two edge curves, and GetDimensionGap reads Dimensions, so it depends on that call having
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;
using Welnevan.GridManager.Commands;

namespace Welnevan.GridManager.CalculatedObjects{
	public class ChainSection:GridObject{
		public Side Side{get; private set;}
		public int FirstNodeIdx{get; private set;}
		public int LastNodeIdx{get; private set;}
		public SegmentChain Chain{get; private set;}
		
		public HalfprofileDimensions Dimensions{get; private set;}
		public ICurve2 ProfileEdgeCurve{get; private set;}
		public ICurve2 GlassEdgeCurve{get; private set;}
		
		public ChainSection(){}
		
		public NetNode FirstNode{
			get{return Chain.GetNode(FirstNodeIdx);}
		}
		
		public NetNode LastNode{
			get{return Chain.GetNode(LastNodeIdx);}
		}
		
		public Vect2 Direction{
			get{return LastNode.Position - FirstNode.Position;}
		}
		public NetNode FirstNodeCutNode{get; private set;}
		public NetNode LastNodeCutNode{get; private set;}
		/// <summary>
		/// Counts ignore direction: first index 5 and last index 2 give 4 nodes and 3 segments.
		/// </summary>
		public int NodeCount {
			get { return System.Math.Abs(LastNodeIdx-FirstNodeIdx) + 1; }
		}
		public int SegmentCount {
			get { return System.Math.Abs(LastNodeIdx - FirstNodeIdx); }
		}
		/// <summary>
		/// Walks from FirstNodeIdx to LastNodeIdx inclusive, counting down when the first index is
		/// larger; equal indices yield the single node.
		/// </summary>
		public IEnumerable<NetNode> Nodes{
			get{
				if ( FirstNodeIdx < LastNodeIdx ) {
					for ( int i = FirstNodeIdx; i <= LastNodeIdx; i++ ) {
						yield return Chain.GetNode(i);
					}
				} else {
					for ( int i = FirstNodeIdx; i >= LastNodeIdx; i-- ) {
						yield return Chain.GetNode(i);
					}
				}
			}
		}
		
		public IEnumerable<Segment> Segments {
			get {
				if ( FirstNodeIdx < LastNodeIdx ) {
					for ( int i = FirstNodeIdx; i < LastNodeIdx; i++ ) {
						yield return Chain.GetSegment(i);
					}
				} else {
					// Descending, the walk starts at FirstNodeIdx-1, so first 5 and last 2 yield
					// segments 4, 3, 2, the same indices as the ascending walk from 2 to 5 but
					// reversed; equal indices yield no segment.
					for ( int i = FirstNodeIdx-1; i >= LastNodeIdx; i-- ) {
						yield return Chain.GetSegment(i);
					}
				}
			}
		}
		
		public ChainSection(SegmentChain chain, Side side, int firstNodeIdx, int lastNodeIdx, NetNode startCutNode, NetNode endCutNode):base(chain.OwnerGroup){
			// Only left sections must have ascending indices; a right section is accepted in
			// either direction.
			if( side == Side.Left &&  firstNodeIdx > lastNodeIdx) {
				throw new ArgumentException("SegmentChainSection: inconsistent args!");
			}
			
			this.Side = side;
			this.Chain = chain;
			this.FirstNodeIdx = firstNodeIdx;
			this.LastNodeIdx = lastNodeIdx;
			this.FirstNodeCutNode = startCutNode;
			this.LastNodeCutNode = endCutNode;
			// PostConstruct comes last because Segments needs Chain and both indices to be set.
			PostConstruct();
		}
		
		public override GridObject PostConstruct() {
			foreach ( Segment seg in this.Segments  ) {
				if( this.Side == Side.Left )
					seg.LeftChainSection = this;
				else
					seg.RightChainSection = this;
			}
			return base.PostConstruct();
		}
		
		internal void CalculateProfiledData() {
			// The section takes one set of half-profile dimensions for all its segments, combined
			// by HalfprofileDimensions.Max from the per-segment values for this side.
			Dimensions = HalfprofileDimensions.Max(this.Segments.Select(seg=>ObjectFactory.GetHalfprofileDimensions(seg, Side)));
			
			// Both edge curves are offsets of the straight chord between the end nodes, not of the
			// individual segments.
			LineSegment2 refLine = new LineSegment2(FirstNode.Position, LastNode.Position);
			ProfileEdgeCurve = refLine.Offseted(Dimensions.ProfileWidth).Line;
			GlassEdgeCurve = refLine.Offseted(Dimensions.GlassOffset).Line;
		}
		
		public int SegmentCountToEnd(NetNode from) {
			// Counts the nodes before from in walk order: for nodes A, B, C, D and from B, skipLen
			// is 1 and the result is 3 - 1 = 2. A node outside the section makes skipLen equal
			// NodeCount, giving -1.
			int skipLen = Nodes.TakeWhile(nn=>from != nn).Count();
			return this.SegmentCount - skipLen;
		}
		
		public override GMEntities EntityType {
			get { return GMEntities.SegmentChainSections; }
		}
		
		#region OVERRIDES
			public override string ToString () {
				StringBuilder sb = new StringBuilder();
				sb.Append("[ScSec ");
				NetNode[] nnodes = Nodes.ToArray();
				for ( int c=0; c<nnodes.Length; c++) {
					sb.Append(nnodes[c]);
					if( c < nnodes.Length-1)
						sb.Append(", ");
				}
				sb.Append("]");
				return sb.ToString();
			}
		#endregion OVERRIDEN STUFF

		internal double GetDimensionGap(Dimensions.XDimensionTargets target, Orientation nchOrientation) {
			double gap;
			if( target == XDimensionTargets.Profiles )
				gap = Dimensions.ProfileWidth;
			else if( target == XDimensionTargets.Infills )
				gap = Dimensions.GlassOffset;
			else
				gap = 0;
			// For Profiles with a width of 40, a vertical handle on the Left side gets +40
			// (negated twice) and on the Right side -40; CenterLines and any other target give 0.
			if( nchOrientation == Orientation.Vertical && Side == Side.Left 
				|| nchOrientation == Orientation.Horizontal && Side == Side.Right )
				gap = -gap;
			return -gap;
		}

		public override void CopyTo(ProjectElement other, DuplicationContext ctx) {
			base.CopyTo(other, ctx);
			var other_ = (ChainSection)other;
			// Indices, Side and Dimensions are assigned as they stand, while chain, cut nodes and
			// curves go through the duplication context.
			other_.Chain = ctx.Duplicate(Chain);
			other_.Dimensions = Dimensions;
			other_.FirstNodeCutNode = ctx.Duplicate(FirstNodeCutNode);
			other_.FirstNodeIdx = FirstNodeIdx;
			other_.GlassEdgeCurve = ctx.Duplicate(GlassEdgeCurve);
			other_.LastNodeCutNode = ctx.Duplicate(LastNodeCutNode);
			other_.LastNodeIdx = LastNodeIdx;
			other_.ProfileEdgeCurve = ctx.Duplicate(ProfileEdgeCurve);
			other_.Side = Side;
		}
	}
}
