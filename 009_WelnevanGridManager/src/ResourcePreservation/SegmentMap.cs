using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Collections;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;

namespace Welnevan.GridManager.ResourcePreservation {
	/// <summary>
	/// A memento may match several segments and the reverse, which covers split or merged segments.
	/// </summary>
	internal class SegmentMap : Many2ManyMapping<SegmentMemento, Segment> {

		public SegmentMap(ResourceMap resourceMap, GridPolygonGroup gpGroup) {
			Builder builder = new Builder();
			// Exact matches are found first. The builder then skips them during the geometric
			// pass.
			builder.FindExactMatchings(resourceMap, gpGroup, this);
			builder.Build(resourceMap.NetNodeMap, this);
		}

		/// <summary>
        /// Since Segment class have simple geometry, our template class must be adapted.
        /// As a first step this builder finds the exact matchings, and ignore them during the wireframe checks.
		/// </summary>
		private class Builder : SegmentMappingBuilder2D<NetNode, NetNodeMemento, Segment, SegmentMemento> {
            private HashSet<Segment> _exactlyMatchedSegments = new HashSet<Segment>();
            private Dictionary<NetNode, int> _nodeRanks;

			public void FindExactMatchings(ResourceMap resourceMap, GridPolygonGroup gpg, SegmentMap segmentMap) {

                // Counts straight segments per node. Each exact match lowers the count at both
                // ends, and zero means the node has nothing left to match.
                _nodeRanks = gpg.AllNetNodes.ToDictionary(nn => nn, nn => nn.StraightSegmentCount);

				foreach (SegmentMemento memento in resourceMap.Snapshot.Segments) {
					NetNode nn1 = resourceMap.NetNodeMap[memento.StartNodeStub];
					NetNode nn2 = resourceMap.NetNodeMap[memento.EndNodeStub];
					// Both end nodes must already be mapped. Otherwise the memento is left to the
					// geometric pass.
					if (nn1 != null &&  nn2 != null) {
                        // try to find the same segment with exact matching of its end points
                        StraightSegment segment = nn1.FindCommonStraightSegment(nn2);
						if (segment != null) {
							_exactlyMatchedSegments.Add(segment);
							segmentMap.AddAssociation(memento, segment);

                            --_nodeRanks[nn1];
                            --_nodeRanks[nn2];
                        }
					}
				}
			}
            
            protected override ICurve2 GetEdgeGeometry(Segment edge) {
                ArcSegment asg = edge as ArcSegment;
                if (asg != null) {
                    // An arc is compared by its full circle, so arcs on the same circle can match.
                    return asg.Arc.Circle;
                }

                return new Line2(edge);
            }

            protected override ICurve2 GetEdgeMementoGeometry(SegmentMemento edgeMemento) {
                return edgeMemento.ContinousGeometric;
            }

            protected override bool SkipEdge(Segment edge) {
                return _exactlyMatchedSegments.Contains(edge);
            }

            protected override bool SkipVertex(NetNode vertex) {
                return _nodeRanks[vertex] == 0; // all straight segments attached to this net node are exactly mapped
            }
		}
	}
}
