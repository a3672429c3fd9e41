/*
 * Records wireframe resource collections before and after a geometry edit and attaches both states
 * to a DynamicBatchCommand for undo and redo. BeginFirstExecOn must run before the edit: Init
 * clones every element's resources, builds vertex mementos and contour-edge mementos, and takes
 * one grid snapshot per covering plane. EndFirstExecOn runs after the edit: it rebuilds grid
 * groups for the current planes, restores the snapshots into them, maps mementos onto new vertices
 * and edges, and collects the result in _finalResources. Exec applies the final resources and
 * unexec applies the initial ones. Planes already held by a watched group take their data from
 * that group rather than from a snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;
using System.Windows.Forms;
using Welnevan.GridManager.ResourcePreservation;
using Welnevan.GridManager.GridObjects;
using RenviRen.Structure.GridManager;
using Welnevan.Collections;
using Welnevan.Commands;

namespace Presentation.Winforms.Framework.Tools.GridManager.ResourcePreservation {
	/// <summary>
	/// Detached copy of a contour edge at snapshot time, joining two vertex mementos, so graph code
	/// can treat the old contour as IEdge3 edges.
	/// </summary>
	internal class EdgeMemento : IEdge3 , IWireframeResourceOwner {
		public WireframeResourceCollection WireframeResourceCollection { get; set; }

		public VertexMemento StartVertex { get; private set; }
		IVertex3 IEdge3.StartVertex { get { return StartVertex; } }
		IGraphVertex IGraphEdge.StartVertex { get { return StartVertex; } }

		public VertexMemento EndVertex { get; private set; }
		IVertex3 IEdge3.EndVertex { get { return EndVertex; } }
		IGraphVertex IGraphEdge.EndVertex { get { return EndVertex; } }

		public double Length { get { return Vect3.Distance(StartVertex.Coords, EndVertex.Coords); } }

		/// <summary>
		/// Both endpoint mementos must already exist, because GetVertexMemento indexes the
		/// dictionary directly; CollectMementos creates the vertices first for this reason.
		/// </summary>
		public EdgeMemento(WireframeEdge edge, WireframeGroupResourceSnapshot snapshot) {
			StartVertex = snapshot.GetVertexMemento(edge.StartVertex);
			EndVertex = snapshot.GetVertexMemento(edge.EndVertex);
			WireframeResourceCollection = edge.ResourceCollection.Clone();
			StartVertex.LinkEdge(this);
			EndVertex.LinkEdge(this);
		}

		public override string ToString() {
			return string.Format("[EMEM {0} -> {1}]", StartVertex.Coords, EndVertex.Coords);
		}
	}

	/// <summary>
	/// Resource placed on a vertex memento that points back to it and carries a clone of the
	/// vertex's original resources.
	/// </summary>
	internal class ProxyVertexResource : WireframeResource {
		public VertexMemento VertexMemento { get; private set; }
		public WireframeResourceCollection OriginalResources { get; private set; }

		public ProxyVertexResource(VertexMemento memento, WireframeResourceCollection originalResources) {
			VertexMemento = memento;
			OriginalResources = originalResources;
		}

		public override WireframeResource Clone() {
			return new ProxyVertexResource(VertexMemento, OriginalResources);
		}

		/// <summary>
		/// Equality depends only on the memento reference, so two proxies for the same memento are
		/// equal even if their OriginalResources differ.
		/// </summary>
		public override bool Equals(WireframeResource other) {
			if(GetType() != other.GetType()) return false;
			var o = (ProxyVertexResource) other;
			return VertexMemento == o.VertexMemento;
		}

		public override int GetHashCode() {
			return GetType().GetHashCode()*31 + VertexMemento.GetHashCode();
		}
	}

	internal class VertexMemento : IVertex3 , IWireframeResourceOwner {
		private List<EdgeMemento> _edges = new List<EdgeMemento>();

		public WireframeResourceCollection WireframeResourceCollection { get; set; }

		public Vect3 Coords { get; private set; }

		public IEnumerable<EdgeMemento> Edges { get { return _edges; } }
		IEnumerable<IEdge3> IVertex3.Edges { get { return _edges; } }
		public int EdgeCount { get { return _edges.Count; } }
		IEnumerable<IGraphEdge> IGraphVertex.Edges { get { return _edges; } }

		/// <summary>
		/// The memento's own collection holds only the proxy; the real resources travel inside it,
		/// and the original view context is kept.
		/// </summary>
		public VertexMemento(WireframeVertex vertex) {
			Coords = vertex.Coords;
			var pr = new ProxyVertexResource(this, vertex.ResourceCollection.Clone());
			WireframeResourceCollection = new WireframeResourceCollection(vertex.ResourceCollection.ViewContext, new WireframeResource[] {pr});
		}

		internal void LinkEdge(EdgeMemento edge) {
			_edges.Add(edge);
		}

		public override string ToString() {
			return string.Format("[VMEMENTO {0}]", Coords);
		}
	}

	public class WireframeGroupResourceSnapshot {
		private readonly WireframeGroup _wireframeGroup;
		private readonly CoveringPlaneIdentificationMode _mode;
		private readonly CPEditingGridPolygonGroup _watchedGroup;

		/// <summary>
		/// The key type depends on the mode; see GetCpIndex.
		/// </summary>
		private readonly Dictionary<object, GridPolygonGroupSnapshot> _cp2Snapshot = new Dictionary<object, GridPolygonGroupSnapshot>();
		
		private readonly Dictionary<string, CoveringPlane> _prevCPs = new Dictionary<string, CoveringPlane>();

		private readonly Dictionary<WireframeElement, WireframeResourceCollection> _initialResources = new Dictionary<WireframeElement, WireframeResourceCollection>();
		private readonly Dictionary<WireframeElement, WireframeResourceCollection> _finalResources = new Dictionary<WireframeElement, WireframeResourceCollection>();

		private readonly Dictionary<WireframeVertex, VertexMemento> _vertexMementos = new Dictionary<WireframeVertex, VertexMemento>();
		private readonly List<EdgeMemento> _contourEdgeMementos = new List<EdgeMemento>();

		/// <summary>
		/// Both mappings are filled in CopyContourEdgeResourcesIntoSnapshot when EndFirstExecOn
		/// runs.
		/// </summary>
		internal One2OneMapping<VertexMemento, WireframeVertex> VertexMementos2FinalObjects { get; private set; }
		internal Many2ManyMapping<EdgeMemento, WireframeEdge> ContourEdgeMementos2FinalObjects { get; private set; }

		/// <summary>
		/// In ByReference mode a plane is keyed by the object itself, otherwise by its initial face id,
		/// so a rebuilt plane with the same id still finds its snapshot.
		/// </summary>
		private object GetCpIndex(CoveringPlane cp) {
			return _mode == CoveringPlaneIdentificationMode.ByReference ? cp : cp.InitialFaceId;
		}

		/// <summary>
		/// Throws for a vertex that did not exist at Init; TryGetVertexMemento returns null
		/// instead.
		/// </summary>
		internal VertexMemento GetVertexMemento(WireframeVertex vertex) {
			return _vertexMementos[vertex];
		}

		internal VertexMemento TryGetVertexMemento(WireframeVertex vertex) {
			VertexMemento res;
			_vertexMementos.TryGetValue(vertex, out res);
			return res;
		}

		public WireframeGroupResourceSnapshot(WireframeGroup group, CoveringPlaneIdentificationMode mode, CPEditingGridPolygonGroup watchedGroup = null) {
			_wireframeGroup = group;
			_mode = mode;
			VertexMementos2FinalObjects = new One2OneMapping<VertexMemento, WireframeVertex>();
			ContourEdgeMementos2FinalObjects = new Many2ManyMapping<EdgeMemento, WireframeEdge>();
			_watchedGroup = watchedGroup;
		}

		/// <summary>
		/// Mementos must exist before the plane groups are created, because the GetProxyResources
		/// callback reads _vertexMementos.
		/// </summary>
		private void Init() {
			_cp2Snapshot.Clear();
			_prevCPs.Clear();
			CollectMementos();
			foreach(var e in _wireframeGroup.ElementsRecursive) {
				// Elements with no collection are not recorded, so undo leaves them untouched.
				if(e.ResourceCollection == null) continue;
				_initialResources[e] = e.ResourceCollection.Clone();
			}
			foreach(var cp in _wireframeGroup.CoveringPlanes) {
				if(_watchedGroup != null && _watchedGroup.FindCpData(cp, GetCpIndex) != null) continue;
				// Passing GetProxyResources makes the snapshot's vertices carry the memento
				// proxies instead of the live resources.
				var gr = CPEditingGridPolygonGroup.Create(cp,true, null, true, GetProxyResources);
				_cp2Snapshot[GetCpIndex(cp)] = gr.Snapshot;
				_prevCPs[cp.InitialFaceId] = cp;
			}
		}

		private WireframeResourceCollection GetProxyResources(WireframeVertex v) {
			return _vertexMementos[v].WireframeResourceCollection;
		}

		private void CollectMementos() {
			foreach(var v in _wireframeGroup.VerticesRecursive) {
				_vertexMementos[v] = new VertexMemento(v);
			}
			foreach(var e in GetCurrentContourEdges()) {
				var m = new EdgeMemento(e, this);
				_contourEdgeMementos.Add(m);
			}
		}

		private HashSet<WireframeEdge> GetCurrentContourEdges() {
			// The HashSet removes duplicates, so an edge on two planes' contours gets one memento.
			return new HashSet<WireframeEdge>(_wireframeGroup.CoveringPlanes.SelectMany(cp => cp.ContourEdges,(cp,e) => e));
		}

		/// <summary>
		/// Order matters: vertex resources for every plane go in first, then contour edges, then
		/// inner edges and faces for each plane.
		/// </summary>
		private void FillFinalResources(IDictionary<CoveringPlane, CoveringPlane> dontHurtUsWeAreSoValid) {
			if (dontHurtUsWeAreSoValid == null) dontHurtUsWeAreSoValid = new Dictionary<CoveringPlane, CoveringPlane>();
			var famous = new List<CPData>();
			foreach(var cp in _wireframeGroup.CoveringPlanes) {
				CPEditingGridPolygonGroup gr;
				if (_watchedGroup != null) {
					var watched = _watchedGroup.FindCpData(cp, GetCpIndex);
					if(watched != null) {
						famous.Add(watched);
						continue;
					}
				}
				// Built without a proxy callback, so it reflects the current vertices.
				gr = CPEditingGridPolygonGroup.Create(cp, true, null, false, null);
				var cpIndex = GetCpIndex(cp);
				// A plane whose key has no snapshot, such as one that is new since Init, gets no
				// restored resources.
				if(_cp2Snapshot.ContainsKey(cpIndex)) {
					var sn = gr.FirstCPData.GridPolygon.InnerStraightSegments.ToArray();
					if (sn.Length != 0) {
						Console.WriteLine("Hah!");
					}
					_cp2Snapshot[GetCpIndex(cp)].RestoreResourcesInto(gr, true);
					famous.Add(gr.FirstCPData);
				}
			}
			foreach (var cpData in famous) {
				cpData.CopyVertexResourcesIntoSnapshot(this);
			}
			// Runs after every plane's vertex resources are copied, and the builder receives
			// VertexMementos2FinalObjects.
			CopyContourEdgeResourcesIntoSnapshot();
			foreach (var cpData in famous) {
				cpData.CopyInnerEdgeResourcesIntoSnapshot(this);
				cpData.CopyFaceResourcesIntoSnapshot(this);
			}
		}

		/// <summary>
		/// After the per-pair restore, each final edge also gets the union of all non-null
		/// collections from its mapped mementos. For example, an edge mapped from two old edges
		/// carrying A and B receives A∪B.
		/// </summary>
		private void CopyContourEdgeResourcesIntoSnapshot() {
			new ContourEdgeMappingBuilder(GetCurrentContourEdges()).Build(VertexMementos2FinalObjects, ContourEdgeMementos2FinalObjects);
			ContourEdgeMementos2FinalObjects.RestoreResources(AddFinalResourceData);
			foreach (var edge in ContourEdgeMementos2FinalObjects.BackKeys) {
				var colls = ContourEdgeMementos2FinalObjects[edge].Where(s => s.WireframeResourceCollection != null).Select(s => s.WireframeResourceCollection).ToArray();
				if(colls.Length == 0)  continue;
				var resColl = WireframeResourceCollection.Union(colls);
				AddFinalResourceData(edge, resColl);
			}
		}

		/// <summary>
		/// Throws if an element has left the group. Each value is cloned, so repeated exec and
		/// unexec never share or change the stored collections.
		/// </summary>
		private void SetResources(Dictionary<WireframeElement, WireframeResourceCollection> data, string dbgInfo) {
			foreach (var kvp in data) {
				if(!_wireframeGroup.ElementsRecursive.Contains(kvp.Key)) throw new Exception("Something went wrong");
				kvp.Key.ResourceCollection = kvp.Value.Clone();
			}
		}

		public void BeginFirstExecOn(DynamicBatchCommand cmd) {
			Init();
			// Exec does nothing here; only the undo that restores the initial resources is
			// registered.
			cmd.ProcessAction(() => { }, () => SetResources(_initialResources, "Unexec"));
		}

		public void EndFirstExecOn(DynamicBatchCommand cmd, IDictionary<CoveringPlane, CoveringPlane> dontHurtUsWeAreSoValid = null) {
			FillFinalResources(dontHurtUsWeAreSoValid);
			cmd.ProcessAction(() => SetResources(_finalResources, "Exec"));
		}

		/// <summary>
		/// The first call for an element stores a clone, and later calls merge into it, so
		/// resources from several sources add up.
		/// </summary>
		internal void AddFinalResourceData(WireframeElement element, WireframeResourceCollection wireframeResourceCollection) {
			WireframeResourceCollection coll;
			if(!_finalResources.TryGetValue(element, out coll)) {
				coll = wireframeResourceCollection.Clone();
				_finalResources[element] = coll;
				return;
			}
			coll.UnionWith(wireframeResourceCollection);
		}
	}
}
