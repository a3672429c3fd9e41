/*
 * Records wireframe resources around an editing command so they can be undone and redone. Call
 * BeginFirstExecOn before the geometry edit: Init takes vertex and contour-edge mementos and
 * clones every element's resources. It also stores a grid polygon group snapshot for each
 * unwatched covering plane and registers an undo action that restores the initial resources. Call
 * EndFirstExecOn after the edit: FillFinalResources rebuilds per-plane groups, restores the
 * snapshots into them and gathers vertex, contour-edge, inner-edge and face resources into
 * _finalResources. A redo action then applies them. Planes are matched across the edit by instance
 * or by InitialFaceId, depending on the mode.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Commands;
using Welnevan.Wireframe;
using Welnevan.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager.ResourcePreservation;
using Welnevan.GridManager.GridObjects;

namespace RenviRen.Tools.GridManager.ResourcePreservation
{
    /// <summary>
    ///[FSA2.4] 
    /// </summary>
    public class WireframeGroupResourceSnapshot
    {
        /// <summary>
        /// Keyed by GetCpIndex, so keys are plane instances or InitialFaceId values depending on
        /// _mode.
        /// </summary>
        private readonly Dictionary<object, GridPolygonGroupSnapshot> _cp2Snapshot = new Dictionary<object, GridPolygonGroupSnapshot>();
        private readonly Dictionary<string, CoveringPlane> _prevCPs = new Dictionary<string, CoveringPlane>();
        private readonly WireframeGroup _wireframeGroup;
        /// <summary>
        /// Clones taken in Init; restored on unexec.
        /// </summary>
        private readonly Dictionary<WireframeElement, WireframeResourceCollection> _initialResources = new Dictionary<WireframeElement, WireframeResourceCollection>();
        /// <summary>
        /// Accumulated by AddFinalResourceData; applied on exec.
        /// </summary>
        private readonly Dictionary<WireframeElement, WireframeResourceCollection> _finalResources = new Dictionary<WireframeElement, WireframeResourceCollection>();
        private readonly Dictionary<WireframeVertex, VertexMemento> _vertexMementos = new Dictionary<WireframeVertex, VertexMemento>();
        private readonly List<EdgeMemento> _contourEdgeMementos = new List<EdgeMemento>();
        private readonly CoveringPlaneIdentificationMode _mode;

        public WireframeGroupResourceSnapshot(WireframeGroup group, CoveringPlaneIdentificationMode mode, CPEditingGridPolygonGroup watchedGroup=null)
        {
            _wireframeGroup = group;
            _mode = mode;
            VertexMementos2FinalObjects = new One2OneMapping<VertexMemento, WireframeVertex>();
            ContourEdgeMementos2FinalObjects = new Many2ManyMapping<EdgeMemento, WireframeEdge>();
            _watchedGroup = watchedGroup;
        }

        /// <summary>
        /// With ByInstance only the very same plane matches. Otherwise a plane recreated by the
        /// edit with the same InitialFaceId finds the pre-edit snapshot.
        /// </summary>
        object GetCpIndex( CoveringPlane cp)
        {
            return _mode == CoveringPlaneIdentificationMode.ByInstance? cp : cp.InitialFaceId;
        }

        internal One2OneMapping<VertexMemento, WireframeVertex> VertexMementos2FinalObjects { get; }
        internal Many2ManyMapping<EdgeMemento, WireframeEdge> ContourEdgeMementos2FinalObjects { get; }

        internal VertexMemento GetVertexMemento(WireframeVertex vertex)
        {
            return _vertexMementos[vertex];
        }

        /// <summary>
        /// Returns null for an unknown vertex, whereas GetVertexMemento throws.
        /// </summary>
        internal VertexMemento TryGetVertexMemento(WireframeVertex vertex)
        {
            VertexMemento result;
            _vertexMementos.TryGetValue(vertex, out result);
            return result;
        }

        // WG init: goes over all CP-ies, creates snapshots of undercovered GridPolygonGroups
        private void Init()
        {
            _cp2Snapshot.Clear();
            _prevCPs.Clear();

            // Must run before the groups are created, because GetProxyResources reads
            // _vertexMementos during CPEditingGridPolygonGroup.Create.
            CollectMementos();

            foreach (var element in _wireframeGroup.ElementsRecursive)
            {
                if (element.ResourceCollection == null) continue;
                _initialResources[element] = element.ResourceCollection.Clone();
            }

            foreach (var cp in _wireframeGroup.CoveringPlanes)
            {
                // Planes the watched group already tracks get no separate snapshot.
                if (_watchedGroup != null && _watchedGroup.FindCpData(cp, GetCpIndex) != null) continue;

                // Passing GetProxyResources makes the snapshot hold the mementos' cloned resources
                // rather than the live ones.
                var group = CPEditingGridPolygonGroup.Create(cp, true, null, true, GetProxyResources);
                _cp2Snapshot[GetCpIndex(cp)] = group.Snapshot;
                _prevCPs[cp.InitialFaceId] = cp;
            }
        }

        #region FSA1.4 Code duplication - see [FSA1.2]

        private readonly CPEditingGridPolygonGroup _watchedGroup;

        private WireframeResourceCollection GetProxyResources(WireframeVertex v)
        {
            return _vertexMementos[v].WireframeResourceCollection;
        }

        #endregion

        /// <summary>
        /// Creates memento image for every vertex with saved coords and resources
        /// and creates ante-established edges - just collected together to assign connected resources later
        /// </summary>
        private void CollectMementos()
        {
            foreach (var wv in _wireframeGroup.VerticesRecursive)
            {
                _vertexMementos[wv] = new VertexMemento(wv);
            }

            foreach(var edge in GetCurrentContourEdges())
            {
                var memento = new EdgeMemento(edge, this);
                _contourEdgeMementos.Add(memento);
            }
        }

        private HashSet<WireframeEdge> GetCurrentContourEdges()
        {
            var edges = _wireframeGroup.CoveringPlanes.SelectMany(cp => cp.ContourEdges, (cp, e) => e);
            // The set collapses edges shared by two planes into one entry, so each gets one
            // memento.
            return new HashSet<WireframeEdge> (edges);
        }

        /// <summary>
        /// This function is just to collect data, not to figure out the best possible resource
        /// for every element. Resource sorting is done using GetResourceFor[Vertex| Edge] call
        /// </summary>
        void FillFinalResources( IDictionary<CoveringPlane, CoveringPlane> dontHurtUsWeAreSoValid=null)
        {
            // The planes mapping is not read further in this method.
            dontHurtUsWeAreSoValid = dontHurtUsWeAreSoValid ?? new Dictionary<CoveringPlane, CoveringPlane>();
            var datas = new List<CPData>();
            foreach ( var cp in _wireframeGroup.CoveringPlanes)
            {
                if (_watchedGroup != null)
                {
                    var cpData = _watchedGroup.FindCpData(cp, GetCpIndex);
                    if (cpData != null)
                    {
                        datas.Add(cpData);
                        continue;
                    }
                }
                var newGroup = CPEditingGridPolygonGroup.Create(cp, true, null, false, null);
                var index = GetCpIndex(cp);
                // Planes with no pre-edit snapshot under their index contribute no resources.
                if (!_cp2Snapshot.ContainsKey(index))
                {
                    continue;
                }
                var innerSegments = newGroup.FirstCPData.GridPolygon.InnerStraightSegments.ToArray();
                if (innerSegments.Length != 0)
                {
                    Console.WriteLine("Hah!");
                }

                var snapshot = _cp2Snapshot[index];
                snapshot.RestoreResourcesInto(newGroup, true);
                datas.Add(newGroup.FirstCPData);
            }

            // Copy undercoveredNewPolygonGroup Resources Into Snapshot
            foreach (var data in datas)
            {
                data.CopyVertexResourcesIntoSnapshot(this);
            }
            CopyContourEdgeResourcesIntoSnapshot();
            foreach (var data in datas)
            {
                data.CopyInnerEdgeResourcesIntoSnapshot(this);
                data.CopyFaceResourcesIntoSnapshot(this);
            }
        }

        private void CopyContourEdgeResourcesIntoSnapshot()
        {
            var edges = GetCurrentContourEdges();
            // The mapping is built against the post-edit contour edges, so one final edge may map
            // to several mementos.
            var mapBuilder= new ContourEdgeMappingBuilder(edges);

            mapBuilder.Build(VertexMementos2FinalObjects, ContourEdgeMementos2FinalObjects);

            WireframeResourceUtils.RestoreResources(ContourEdgeMementos2FinalObjects, AddFinalResourceData);
            // Every non-null memento collection mapped to a final edge is merged into one union
            // before being recorded.
            foreach (var edge in ContourEdgeMementos2FinalObjects.BackKeys)
            {
                var edgeData = ContourEdgeMementos2FinalObjects[edge];
                var resourceCollectionsToMerge = edgeData.Where(s => s.WireframeResourceCollection != null)
                    .Select(s => s.WireframeResourceCollection).ToArray();
                if (resourceCollectionsToMerge.Length > 0)
                {
                    var resourceCollection = WireframeResourceCollection.Union(resourceCollectionsToMerge);
                    AddFinalResourceData(edge, resourceCollection);
                }
            }
        }

        /// <summary>
        /// Throws if an element was removed from the group. Each element receives a fresh clone so
        /// repeated exec and unexec never share collection instances.
        /// </summary>
        private void SetResources(Dictionary<WireframeElement, WireframeResourceCollection> data, string dbgInfo)
        {
            foreach( var kvp in data)
            {
                if( !_wireframeGroup.ElementsRecursive.Contains(kvp.Key))
                    throw new Exception("Something went wrong");
                kvp.Key.ResourceCollection = kvp.Value.Clone();
            }
        }


        public void BeginFirstExecOn( DynamicBatchCommand cmd)
        {
            Init();
            // First execution does nothing here; only the undo action restoring initial resources
            // is registered.
            cmd.ProcessAction( ()=>{ }, ()=>
                                            {
                SetResources(_initialResources, "Unexec");
                            });
        }

        public void EndFirstExecOn( DynamicBatchCommand cmd, IDictionary<CoveringPlane, CoveringPlane> dontHurtUsWeAreSoValid=null)
        {
            FillFinalResources(dontHurtUsWeAreSoValid);
            // The final resources must be gathered before the exec action is registered, because
            // the action applies _finalResources.
            cmd.ProcessAction(()=>SetResources(_finalResources, "Exec"));
        }

        /// <summary>
        /// The first contribution is cloned so that later UnionWith calls never modify the caller's
        /// collection; later ones are merged into it.
        /// </summary>
        internal void AddFinalResourceData(WireframeElement element, WireframeResourceCollection wireframeResourceCollection)
        {
            WireframeResourceCollection acc;
            if (!_finalResources.TryGetValue(element, out acc))
            {
                acc = wireframeResourceCollection.Clone();
                _finalResources[element] = acc;
            }
            else
            {
                acc.UnionWith(wireframeResourceCollection);    
            }
            
        }

    }
}
