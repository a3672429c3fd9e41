/*
 * Builds a one-to-one mapping between snapshot node mementos and the net nodes of a target group.
 * MapContour, run first and only when the robust option is chosen, scales the target contour onto
 * the snapshot's bounding box, pairs each target corner with the nearest snapshot corner, and then
 * walks each contour edge, pairing the inner nodes along it. Init then fills the gaps with nodes
 * whose horizontal and vertical handle mementos meet at a snapshot node. Neither pass replaces a
 * pairing that already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Welnevan.Collections;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;

namespace Welnevan.GridManager.ResourcePreservation {
    internal class NetNodeMap : One2OneMapping<NetNodeMemento, NetNode> {
        GridPolygonGroup _gpGroup;
        ResourceMap _resourceMap;

		public NetNodeMap(ResourceMap resourceMap, GridPolygonGroup gpGroup) { 
			_resourceMap = resourceMap;
			_gpGroup = gpGroup;
        }

        public void MapContour() {
            GridPolygonGroupSnapshot snapshot = _resourceMap.Snapshot;

            // Only the first polygon of each group takes part.
            GridPolygon gp1 = snapshot.GridPolygonGroup.First();
            GridPolygon gp2 = _gpGroup.First();

            // The snapshot polygon's comparer is used for both sides.
            ApproximateComparer apx = gp1.Apx;
            SimplePolygon2 poly1 = gp1.ContourPolygon;
            SimplePolygon2 poly2 = gp2.ContourPolygon;

            // Contours with different corner counts are left unmapped, so all node matching falls
            // to Init.
            if (poly1.Vertices.Count != poly2.Vertices.Count) {
                return;
            }

            AABB2 bb1 = poly1.BoundingBox;
            AABB2 bb2 = poly2.BoundingBox;

            // Per-axis scale from the target box to the snapshot box; e.g. a snapshot 200 wide and
            // a target 100 wide give an x scale of 2.
            Vect2 scales = new Vect2(bb1.Width / bb2.Width, bb1.Height / bb2.Height);
            // Composed from a translation by minus the target box minimum, the per-axis scale and
            // a translation by the snapshot box minimum.
            Matrix3x3 mat = Matrix3x3.CreateTranslation(-bb2.Min) * Matrix3x3.CreateScale(scales) * Matrix3x3.CreateTranslation(bb1.Min);

            Vect2[] v2 = poly2.GetVerticesFirstNotRepeated();
            mat.HomogeneTransformAllInplace(v2);

            // map the contours
            for (int i = 0; i < v2.Length; ++i) {
                Vect2 v1Pos = poly1.FindNearestApex(v2[i]);
                NetNodeMemento memento = snapshot.FindNetNodeMemento(v1Pos);
                NetNode nn = gp2.FindNetNode(poly2.Vertices[i]);
                // Pairs the target corner with the nearest snapshot corner only when neither side
                // is mapped yet, so the first match wins.
                if (!Contains(memento) && !Contains(nn)) {
                    Add(memento, nn);
                }
            }

            // map the above created margin net nodes of poly2
            NetNode startNode = gp2.FindNetNode(poly2.Vertices.First()); // this is the first net node that has been mapped by default
            // Looks for the snapshot corner whose memento maps to the target's first corner,
            // giving the offset between the two contours' vertex orders.
            int foundIdx = 0;
            for (; foundIdx < poly2.Vertices.Count - 1; ++foundIdx) {
                NetNodeMemento memento = snapshot.FindNetNodeMemento(poly1.Vertices[foundIdx]);
                if (this[memento] == startNode) {
                    break;
                }
            }

            // Reaching the last index means no match; the closing repeated vertex is never tested.
            if (foundIdx >= poly2.Vertices.Count - 1) {
                throw new Exception("MapContour failed!"); // default initialized net nodes not found, programmatic error
            }

            // Counts distinct snapshot corners, since the vertex list repeats the first at its
            // end.
            int nodeCount1 = poly1.Vertices.Count - 1;
            
            for (int i = 0; i < poly2.Vertices.Count - 1; ++i) { // iterate only the poly2 vertices without the duplicated first
                NetNode nn1 = gp2.FindNetNode(poly2.Vertices[i]);
                NetNode nn2 = gp2.FindNetNode(poly2.Vertices[i + 1]);

                // Wraps the offset index; e.g. with 4 corners, offset 3 and i 2, the edge runs
                // from snapshot corner 1 to corner 2.
                int idx1 = (i + foundIdx) % nodeCount1;
                int idx2 = (i + foundIdx + 1) % nodeCount1;

                NetNodeMemento nnMemento1 = snapshot.FindNetNodeMemento(poly1.Vertices[idx1]);
                NetNodeMemento nnMemento2 = snapshot.FindNetNodeMemento(poly1.Vertices[idx2]);

                // Collects the nodes lying on the corner-to-corner line in each graph.
                IList<NetNode> nnList = TopologyUtils.GetVerticesBetween(gp2, nn1, nn2, new LineSegment2(nn1, nn2), ref apx);
                IList<NetNodeMemento> nnmList = TopologyUtils.GetVerticesBetween(snapshot, nnMemento1, nnMemento2, new LineSegment2(nnMemento1, nnMemento2), ref apx);

                // Nodes are paired by list position only when both edges hold the same number;
                // otherwise the inner nodes of this edge are left for Init.
                if (nnList.Count == nnmList.Count) {
                    for (int j = 0; j < nnList.Count; ++j) {
                        NetNode nn3 = nnList[j];
                        NetNodeMemento nnMemento3 = nnmList[j];
                        if (!Contains(nn3) && !Contains(nnMemento3)) {
                            Add(nnMemento3, nn3);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is a less robust way of mapping than MapContour method. Uses only wireframe information and grid, 
        /// but if several different changes are made, can fail sometimes.
        /// </summary>
		public void Init() { 
			foreach (NetNode nn in _gpGroup.AllNetNodes) {
				NCHMemento horizontalMemento = _resourceMap.HorizontalNchMap.GetMemento(nn.HorizontalNetComponent.Handle);
				NCHMemento verticalMemento = _resourceMap.VerticalNchMap.GetMemento(nn.VerticalNetComponent.Handle);
				// FindNetNodeStub returns null when either handle memento is null or no node lies
				// at their crossing.
				NetNodeMemento nnMemento = _resourceMap.Snapshot.FindNetNodeStub(horizontalMemento, verticalMemento);
				// add if not already present
				if (nnMemento != null && this[nnMemento] == null && this[nn] == null) {
					Add(nnMemento, nn);
				}
			}
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Lists pairs from the backward direction of the mapping, keyed by net node.
            foreach (KeyValuePair<NetNode, NetNodeMemento> pair in BackwardPairs)
            {
                sb.AppendFormat("{0} -> {1} |", pair.Key.Position, pair.Value);
            }

            return sb.ToString();
        }

		internal NetNode GetNetNode(NetNodeMemento m) { 
			return this[m];
		}

		internal NetNodeMemento GetMemento(NetNode nn) { 
			return this[nn];
		}

		/// <summary>
		/// Null when the node has no memento, and the memento's own collection may also be null.
		/// </summary>
		public WireframeResourceCollection GetPreservedResourceCollection(NetNode nn) { 
			NetNodeMemento memento = GetMemento(nn);
			if (memento == null) {
				return null;
			}
			
			return memento.WireframeResourceCollection;
		}
	}
}
