/*
 * Builds a detached copy of a grid polygon group as mementos: grid handles, net nodes, straight
 * and arc segments, and infills, each keeping a clone of any wireframe resources its object held.
 * The constructor creates them in a fixed order because later mementos look up earlier ones
 * through the initial-to-memento map, which is dropped once construction ends. Node mementos are
 * also indexed by position for exact and nearest lookups. The snapshot exposes itself as a planar
 * graph, and restoring builds a ResourceMap against a target group to copy the saved resources
 * onto matched objects.
 */
using System;
using System.Collections;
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
    public class GridPolygonGroupSnapshot : IPlanarGeometricGraph {
		// this map is needed due to possible grid modification this map works like the real objects but once saved they will bind separatedly to their primitives
        private Dictionary<GridObject, ResourcePreservationMemento> _initial2Memento = new Dictionary<GridObject, ResourcePreservationMemento>();
        
		/// <summary>
		/// Keyed with the group's approximate comparer, so position lookups go through its
		/// comparison rather than exact equality.
		/// </summary>
		private VectorMap<Vect2, NetNodeMemento> _nodeMap;
        private int _nodeIdCounter;
        
        public GridPolygonGroup GridPolygonGroup { get; private set; }

        private List<NetNodeMemento> _nodes = new List<NetNodeMemento>();
        private List<SegmentMemento> _segments = new List<SegmentMemento>();
        private List<InfillMemento> _infills = new List<InfillMemento>();

		internal NCHMementoGrid HorizontalGrid { get; private set; }
		internal NCHMementoGrid VerticalGrid { get; private set; }
        
        internal IEnumerable<NetNodeMemento> Nodes { get { return _nodes; } }
        internal IEnumerable<InfillMemento> Infills { get { return _infills; } }
		internal IEnumerable<SegmentMemento> Segments { get { return _segments; } }

        /// <summary>
        /// Returns the current counter and then increments it, so ids start at 0 and rise by one
        /// per call.
        /// </summary>
        internal int GenerateNodeId() { 
            return _nodeIdCounter++;
        }

		/// <summary>
		/// A second call for the same grid object overwrites the first entry.
		/// </summary>
		internal void StoreInitial(GridObject initial, ResourcePreservationMemento stub) { 
			_initial2Memento[initial] = stub; // a limited validity map until new grid object or modification 
		}

		/// <summary>
		/// Throws when the object has no memento yet or its memento is of another type, and fails
		/// after construction because the map is then null.
		/// </summary>
		internal TStub GetStubByInitial<TStub>(GridObject initial) where TStub : ResourcePreservationMemento { 
			return (TStub)_initial2Memento[initial];
		}

		/// <summary>
		/// The vertical handle supplies x and the horizontal one supplies y; e.g. vertical at 3 and
		/// horizontal at 5 give (3, 5).
		/// </summary>
		internal NetNodeMemento FindNetNodeStub(NCHMemento horizontal, NCHMemento vertical) {
			if (horizontal == null || vertical == null) {
				return null;
			}

			// order!
			Vect2 pos = new Vect2(vertical.Position, horizontal.Position);
            return FindNetNodeMemento(pos);
        }

        public IVertex2 _TestFindNetNodeMemento(Vect2 position)
        {
            return FindNetNodeMemento(position);
        }

        /// <summary>
        /// Returns null when the map has no entry for the position.
        /// </summary>
        internal NetNodeMemento FindNetNodeMemento(Vect2 position)
        {
            NetNodeMemento ret;
            _nodeMap.TryGetValue(position, out ret);
            return ret;
        }

        public GridPolygonGroupSnapshot(GridPolygonGroup initialGpg) {
			_nodeMap = new VectorMap<Vect2, NetNodeMemento>(initialGpg.Apx);
            GridPolygonGroup = initialGpg;

            HorizontalGrid = new NCHMementoGrid(Math.Geometry.Orientation.Horizontal, initialGpg.GridObjectConfigurator);
            VerticalGrid = new NCHMementoGrid(Math.Geometry.Orientation.Vertical, initialGpg.GridObjectConfigurator);

            foreach (NetComponentHandle nch in initialGpg.HoriziontalNCHandles) {
                NCHMemento nchStub = new NCHMemento(nch, this);
				HorizontalGrid.Add(nchStub);
            }

            foreach (NetComponentHandle nch in initialGpg.VerticalNCHandles) {
                NCHMemento nchStub = new NCHMemento(nch, this);
				VerticalGrid.Add(nchStub);
            }

            foreach (NetNode nn in initialGpg.AllNetNodes) {
                NetNodeMemento nnStub = new NetNodeMemento(nn, this);
                _nodes.Add(nnStub);
				// A later node at an equal position replaces the earlier one in the map, though
				// both stay in the node list.
				_nodeMap[nnStub.Position] = nnStub;
            }

			foreach (GridObject go in initialGpg.GetObjects(GMEntities.StraightSegments)) {
				Segment s = (Segment)go;
				// Registers itself on both end node mementos, so all node mementos must exist
				// before this loop.
				SegmentMemento segStub = new SegmentMemento(s, this);
				_segments.Add(segStub);
            }

            foreach (GridObject go in initialGpg.GetObjects(GMEntities.ArcSegments)) { 
                ArcSegment a = (ArcSegment)go;
                // Arc mementos share the segment list with straight ones and follow them in it.
                ArcSegmentStub arcStub = new ArcSegmentStub(a, this);
				_segments.Add(arcStub);
			}

            foreach (GridPolygonInfill f in initialGpg.AllInfills) {
                InfillMemento infillStub = new InfillMemento(f, this);
                _infills.Add(infillStub);
            }
			
			// it was used to create the snapshot only
			_initial2Memento = null;
        }

        public string PrintNetComponentMementos() {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("NCH stubs:");

			sb.AppendLine(PrintNetComponentMementos(Math.Geometry.Orientation.Horizontal));
			sb.AppendLine(PrintNetComponentMementos(Math.Geometry.Orientation.Vertical));

            return sb.ToString();
        }

		public string PrintNetComponentMementos(Math.Geometry.Orientation orientation) { 
            // Any orientation other than horizontal prints the vertical grid.
            NCHMementoGrid nchMementos = orientation == Math.Geometry.Orientation.Horizontal ? HorizontalGrid : VerticalGrid;
			StringBuilder sb = new StringBuilder();

			sb.AppendLine("Orientation: " + orientation.ToString());
			
			foreach (NCHMemento nchStub in nchMementos) {
				sb.Append(nchStub.Position);
				sb.Append("  ");
			}
			sb.Append(Environment.NewLine);
			
			return sb.ToString();
		}

		/// <summary>
		/// The flag makes the map align the outer contours before the handle-based node matching.
		/// </summary>
		public void RestoreResourcesInto(GridPolygonGroup gpg, bool applyRoboustContourMapping = false) {
			ResourceMap map = new ResourceMap(this, gpg, applyRoboustContourMapping);
			map.RestoreResources();
		}

		#region IPlanarGeometricGraph Members
		
		/// <summary>
		/// These explicit members expose the same lists as graph vertices, edges and regions, which
		/// lets topology utilities walk the snapshot.
		/// </summary>
		IEnumerable<IVertex2> IPlanarGeometricGraph.Vertices { get { return _nodes; } }
		IEnumerable<IEdge2> IPlanarGeometricGraph.Edges { get { return _segments; } }
		IEnumerable<IRegion2> IPlanarGeometricGraph.Regions { get { return _infills; } }
		int IPlanarGeometricGraph.VertexCount { get { return _nodes.Count; } }
		int IPlanarGeometricGraph.EdgeCount { get { return _segments.Count; } }
		int IPlanarGeometricGraph.RegionCount { get { return _infills.Count; } }
		
		#endregion

		/// <summary>
		/// Delegates to the position map's nearest search.
		/// </summary>
		internal NetNodeMemento FindNearestNode(Vect2 position) {
			return _nodeMap.FindNearest(position);
		}
	}
}
