/*
 * Holds a structural model as lists of nodes, beams, panels, supports and point and line loads,
 * together with a scene graph, a wireframe model with a Structure built over it, and a grid.
 * CommitChanges brings the model back into a consistent state in a fixed order of passes: beams,
 * edges, node connections, generated support fixations, beam merging at collinear joints, loads,
 * panels, and finally node precision. For support fixations to be generated, GetFixationDef must
 * first fill the per-panel definition lists. UpdateHydroWireframeModel then rebuilds the wireframe
 * from the committed nodes and beams. ID counters are reseeded from existing elements by
 * CalculateIDs and handed out one at a time by the GetNext*Id methods. Dispose releases the scene
 * group, the scene and the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlmSharp;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using RenviRen.Structure;
using SceneScene = Kernel.dotnet.SceneGraph.Scene;
using SceneEdge = Kernel.dotnet.SceneGraph.Edge;
using SceneGrid = Kernel.dotnet.SceneGraph.Grid;
using SceneInfill = Kernel.dotnet.SceneGraph.Infill;
using SceneGraphElement = Kernel.dotnet.SceneGraph.GraphElement;
using SceneSupport = Kernel.dotnet.SceneGraph.Support;
using SceneMaterial = Kernel.dotnet.SceneGraph.Material;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    public partial class Static3DFramework : IDisposable
    {
        /// <summary>
        /// Holds user supports and also the fixation supports generated by CommitChanges, so
        /// removing a generated fixation has to happen here as well as in _supportFixations.
        /// </summary>
        private List<StaticSupport> _supports;
        /// <summary>
        /// Supports generated by the previous CommitChanges; the next CommitChanges removes each of
        /// them from _supports and from its node before generating new ones.
        /// </summary>
        private List<StaticViewSupportFixation> _supportFixations;
        private List<StaticPointLoad> _pointLoads;
        private List<StaticLineLoad> _lineLoads;
        private List<StaticPanel> _panels;
        private List<StaticBeam> _beams;
        private List<StaticNode> _nodes;
        /// <summary>
        /// Each counter stores the highest ID handed out so far; the matching GetNext*Id increments
        /// it before returning, and CalculateIDs reseeds it. _loadId is shared by point loads and
        /// line loads, and the edge counter also covers edges owned by beams.
        /// </summary>
        private int _nodeId;
        private int _beamId;
        private int _panelId;
        private int _edgeId;
        private int _supportId;
        private int _loadId;
        private SceneScene _scene;
        private RenviRenWireframeModel _wireframe;
        private Structure _structure;
        private SceneGrid _grid;
        private SceneGraphElement _wireframeModelSceneGroup;
        /// <summary>
        /// True while a wireframe BeginOperation has not yet been matched by an EndOperation, so
        /// UpdateHydroWireframeModel can close a pending operation before opening a new one.
        /// </summary>
        private bool _operationBegun;
        /// <summary>
        /// Materials for infills, edges and nodes, each created once in the constructor.
        /// </summary>
        private SceneMaterial _matInfill;
        private SceneMaterial _matEdge;
        private SceneMaterial _matNode;
        /// <summary>
        /// Starts empty and is exposed read-only through BeamResults.
        /// </summary>
        internal List<StaticBeamResult> beamResults;
        /// <summary>
        /// Use only for BeanPanel shapes!
        /// If null - shapeModel default fixation will be used
        /// </summary>
        internal List<StaticInternalSupportFixation> supportFixationsDefPanel1;
        /// <summary>
        /// Use only for BeanPanel shapes!
        /// If null - shapeModel default fixation will be used
        /// </summary>
        internal List<StaticInternalSupportFixation> supportFixationsDefPanel2;
        /// <summary>
        /// Lets code in the same assembly read or override the pending-operation flag that
        /// UpdateHydroWireframeModel maintains.
        /// </summary>
        internal bool OperationBegun
        {
            get
            {
                return _operationBegun;
            }
            set
            {
                _operationBegun = value;
            }
        }
        /// <summary>
        /// Builds the materials, empty element lists and zeroed counters, then creates the scene
        /// with its wireframe group under the root, a wireframe model with a Structure wrapped
        /// around that same instance, and a grid.
        /// </summary>
        public Static3DFramework()
        {
            vec3 col1 = new vec3(0.5f, 0.6f, 0.6f);
            vec3 col2 = new vec3(0.2f, 0.8f, 0.9f);
            _matInfill = new SceneMaterial(
                0.3f, 
                col2,
                col1, 
                8
            );
            vec3 col3 = new vec3(0.41f, 0.41f, 0.41f);
            vec3 col4 = new vec3(0.41f, 0.41f, 0.41f);
            _matEdge = new SceneMaterial(1.0f, col4, col3, 4);
            vec3 col5 = new vec3(0, 0, 0);
            vec3 col6 = new vec3(0.8f, 0.8f, 0.8f);
            _matNode = new SceneMaterial(1.0f, col6, col5, 0);

            _supports = new List<StaticSupport>();
            _supportFixations = new List<StaticViewSupportFixation>();
            _pointLoads = new List<StaticPointLoad>();
            _lineLoads = new List<StaticLineLoad>();
            _panels = new List<StaticPanel>();
            _beams = new List<StaticBeam>();
            _nodes = new List<StaticNode>();
            beamResults = new List<StaticBeamResult>();
            supportFixationsDefPanel1 = null;
            supportFixationsDefPanel2 = null;

            // Zero means the first GetNext*Id call for each kind returns 1.
            _nodeId = 0;
            _beamId = 0;
            _edgeId = 0;
            _panelId = 0;
            _supportId = 0;
            _loadId = 0;

            _scene = new SceneScene();
            // The group is created with false and later flagged releasable in
            // ReleaseSceneResources, before the scene itself is released.
            var wreiframeModelSceneGroup = new StaticView3DGroup(false);
            this._wireframeModelSceneGroup = wreiframeModelSceneGroup;
            _scene.Root.Children.Add(wreiframeModelSceneGroup);

            // Structure is built over this same wireframe instance, so the Wireframe and Structure
            // properties expose two views of one model.
            RenviRenWireframeModel wireframe = new RenviRenWireframeModel();
            this._wireframe = wireframe;
            Structure structure = new Structure(wireframe);
            _structure = structure;
            _grid = new SceneGrid();

            this._operationBegun = false;
        }
        /// <summary>
        /// Releases in a fixed order: the wireframe group is marked releasable, then the scene is
        /// released, then the grid is post-rendered and released.
        /// </summary>
        private void ReleaseSceneResources()
        {
            ((StaticView3DGroup)this._wireframeModelSceneGroup).SetCanBeReleased(true);
            ((ISceneReleasable)this._scene).Release();
            this._grid.Postrender();
            ((IGridReleasable)this._grid).Release();

        }
        #region Dispose
        /// <summary>
        /// Deterministic dispose
        /// </summary>
        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Call the Dispose method with true.
            Dispose(true);
            // Use SupressFinalize in case a subclass 
            // of this type implements a finalizer.
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Deterministic dispose
        /// </summary>
        /// <param name="disposing"></param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in ReleaseSceneResources; the disposing branch only routes through
            // DisposeResources.
            if (disposing)
            {
                // Call the private method.
                DisposeResources();
            }
            else
            {
                ReleaseSceneResources();
            }
        }
        /// <summary>
        /// Releases the scene, the wireframe scene group and the grid
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private void DisposeResources()
        {
            ReleaseSceneResources();
        }
        #endregion
        #region FillModelData Members
        /// <summary>
        /// Runs the model through ordered passes, where later passes depend on the earlier ones.
        /// Beams update first, then every beam's edges are cleared and rebuilt around node
        /// connection refreshes, previously generated fixations are dropped, and nodes update
        /// again. Collinear beams are merged, point loads update, line loads are detached, panels
        /// update, new fixations are generated from the panel definitions, and nodes are snapped to
        /// panel lines.
        /// </summary>
        public void CommitChanges()
        {
            // Pass 1: each beam updates itself and may shrink _beams. When the count drops, the
            // index steps back once, so the element that slid into slot i is not skipped. For
            // example, with beams [A,B,C], if A removes itself the count goes from 3 to 2, i goes
            // to -1 and then 0, and B is processed next. The count guard before do-while makes an
            // empty list skip the pass.
            int i = 0;
            if (0 < this._beams.Count)
            {
                do
                {
                    int beamCountBefore = this._beams.Count;
                    this._beams[i].Update(this);
                    if (beamCountBefore > this._beams.Count)
                    {
                        i--;
                    }
                    i++;
                }
                while (i < this._beams.Count);
            }
            // Pass 2: every beam's edge list is emptied, and nothing reads edges until pass 4
            // rebuilds them.
            int j = 0;
            if (0 < this._beams.Count)
            {
                do
                {
                    var beam = this._beams[j];
                    beam.Edges.Clear();
                    j++;
                }
                while (j < this._beams.Count);
            }
            // Pass 3: each node first recomputes its connections against the current beam list and
            // then updates itself. It uses the same step-back on shrink as pass 1, because a node
            // update can remove nodes.
            int k = 0;
            if (0 < this._nodes.Count)
            {
                do
                {
                    int nodeCountBefore = this._nodes.Count;
                    var node = this._nodes[k];
                    var allBeams = this._beams;
                    node.UpdateConnections(allBeams);
                    this._nodes[k].Update(this);
                    if (nodeCountBefore > this._nodes.Count)
                    {
                        k--;
                    }
                    k++;
                }
                while (k < this._nodes.Count);
            }
            // Pass 4: rebuilds the edges cleared in pass 2, now that node connections reflect the
            // current beams.
            int l = 0;
            if (0 < this._beams.Count)
            {
                do
                {
                    this._beams[l].UpdateEdges(this);
                    l++;
                }
                while (l < this._beams.Count);
            }
            // Pass 5: nodes link to the freshly built edges; MergeBeams later relies on
            // ConnectedEdges from this pass.
            int m = 0;
            if (0 < this._nodes.Count)
            {
                do
                {
                    var allBeams = this._beams;
                    this._nodes[m].UpdateEdgesConnections(allBeams);
                    m++;
                }
                while (m < this._nodes.Count);
            }

            // Pass 6: undoes the previous commit's generated fixations in both places they were
            // registered, so regenerating them later in this method does not duplicate supports.
            foreach (StaticViewSupportFixation fixation in this._supportFixations)
            {
                this._supports.Remove(fixation);
                if (fixation.Node.ConnectedSupports.Contains(fixation))
                    fixation.Node.ConnectedSupports.Remove(fixation);
            }
            this._supportFixations.Clear();

            // Pass 7: a second node update, this time given the node's index, after the generated
            // fixations have been removed. It uses the same step-back on removal.
            int x = 0;
            if (0 < this._nodes.Count)
            {
                do
                {
                    int nodeCountBefore = this._nodes.Count;
                    var nodex = _nodes[x];
                    nodex.Update(this, x);
                    if (nodeCountBefore > this._nodes.Count)
                    {
                        x--;
                    }
                    x++;
                }
                while (x < this._nodes.Count);
            }

            // Pass 8: tries to merge the two beams meeting at each node. A successful merge
            // removes that node from _nodes, so the index steps back to revisit the slot.
            int ij = 0;
            if (0 < this._nodes.Count)
            {
                do
                {
                    int nodeCountBefore = this._nodes.Count;
                    var node = this._nodes[ij];
                    MergeBeams(node);
                    if (nodeCountBefore > this._nodes.Count)
                    {
                        ij--;
                    }
                    ij++;
                }
                while (ij < this._nodes.Count);
            }

            // Pass 9: point loads update against the merged beams, with the same step-back if a
            // load removes itself.
            int i2 = 0;
            if (0 < this._pointLoads.Count)
            {
                do
                {
                    int pointLoadCountBefore = this._pointLoads.Count;
                    this._pointLoads[i2].Update(this);
                    if (pointLoadCountBefore > this._pointLoads.Count)
                    {
                        i2--;
                    }
                    i2++;
                }
                while (i2 < this._pointLoads.Count);
            }
            // Pass 10: every line load is detached from its parent beam and the list is emptied,
            // so after CommitChanges the model has no line loads until LineLoads is assigned
            // again.
            foreach (StaticLineLoad lineLoad in this._lineLoads)
            {
                lineLoad.Parent.LineLoads.Remove(lineLoad);
            }
            this._lineLoads.Clear();

            // Pass 11: panels update in order; unlike the earlier passes there is no step-back if
            // the panel list shrinks.
            int i3 = 0;
            if (0 < this._panels.Count)
            {
                do
                {
                    this._panels[i3].Update(this);
                    i3++;
                }
                while (i3 < this._panels.Count);
            }

            List<StaticViewSupportFixation> supportFixations = new List<StaticViewSupportFixation>();
            // Fixations are generated only when at least one panel exists and at least one
            // definition list is non-empty; && binds tighter than ||, so either list alone is
            // enough.
            if (_panels.Count > 0)
            {
                if (this.supportFixationsDefPanel1 != null && this.supportFixationsDefPanel1.Count > 0
                    || this.supportFixationsDefPanel2 != null && this.supportFixationsDefPanel2.Count > 0)
                {
                    supportFixations = new List<StaticViewSupportFixation>();
                    // Panel 0 pairs with the first definition list and panel 1 with the second,
                    // and a null list is passed through as is. The node list and the node and
                    // support counters are passed by reference so new nodes and supports get fresh
                    // IDs.
                    supportFixations.AddRange(ShapeGeometryHelper.MakeSupportFixations(this._panels[0], this.supportFixationsDefPanel1, this._nodes, ref _nodeId, ref _supportId));
                    if (this._panels.Count > 1)
                    {
                        supportFixations.AddRange(ShapeGeometryHelper.MakeSupportFixations(this._panels[1], this.supportFixationsDefPanel2, this._nodes, ref _nodeId, ref _supportId));
                    }
                    // Each generated fixation is registered both as a support and in
                    // _supportFixations, so pass 6 of the next commit can find and remove it.
                    foreach (StaticViewSupportFixation supportFixture in supportFixations)
                    {
                        this._supports.Add(supportFixture);
                        this._supportFixations.Add(supportFixture);
                    }

                }
            }

            // Runs last, so it sees the final merged beams and their panel IDs.
            IncreaseNodesPrecision();
        }

        /// <summary>
        /// Rebuilds the wireframe from scratch. A pending operation is closed, a new one is opened,
        /// and the wireframe is cleared. Each node with at least one connected beam or edge becomes
        /// a vertex, and each beam adds its own wireframe parts using the node-ID-to-vertex map.
        /// The operation is then closed with a task set that depends on the shape.
        /// </summary>
        public void UpdateHydroWireframeModel(ShapeType shape)
        {
            if (_operationBegun)
            {
                _operationBegun = false;
                _wireframe.EndOperation();
            }
            _wireframe.BeginOperation();
            _operationBegun = true;
            ClearWireframe();

            //Add nodes
            Dictionary<int, WireframeVertex> nodeDictionary = new Dictionary<int, WireframeVertex>();
            foreach (var item in _nodes)
            {
                StaticNode node = item;
                // Nodes with no connected beams or edges get no vertex, so beams can only
                // reference vertices of connected nodes through the dictionary.
                if ((node.ConnectedBeams.Count != 0) || (node.ConnectedEdges.Count != 0))
                {
                    int id = node.ID;
                    // Node y and z are swapped on the way in; node (1, 2, 3) becomes wireframe
                    // vertex (1, 3, 2).
                    Vect3 coords = new Vect3(node.x,node.z,node.y);
                    WireframeVertex vertex = _wireframe.AddVertex(coords, "node" + id);
                    // Dictionary.Add throws ArgumentException if two nodes share an ID.
                    nodeDictionary.Add(node.ID, vertex);
                }
            }
            //Add Edges
            foreach (StaticBeam beam in _beams)
            {
                var structure = this._wireframe;
                beam.ToWireframe(structure, nodeDictionary);
            }
            EndOperationTasks tasks = EndOperationTasks.DrawContours | EndOperationTasks.CreateInfills | EndOperationTasks.DetectFaces | EndOperationTasks.CookEdgeToFacesConnection;
            // For Veranda the default task set is replaced with one that omits
            // CookEdgeToFacesConnection. Faces are detected immediately so that faces with no
            // extent along wireframe Y (node z, because of the swap) can be removed before the
            // operation ends.
            if (shape == ShapeType.Veranda)
            {
                tasks = EndOperationTasks.DetectFaces | EndOperationTasks.DrawContours | EndOperationTasks.CreateInfills;
                _wireframe.DetectFaces(false);
                // Faces are collected first and removed in a second loop, so the Faces collection
                // is not modified while it is being enumerated.
                List<WireframeFace> list = new List<WireframeFace>();
                foreach (WireframeFace face in this._wireframe.Faces)
                {
                    AABB3 bb = face.BoundingBox;
                    if (bb.SizeY < 0.00001)
                    {
                        list.Add(face);
                    }
                }
                foreach (var item in list)
                {
                    _wireframe.RemoveFace(item);
                }
            }
            // The flag is cleared before EndOperation runs.
            _operationBegun = false;
            _wireframe.EndOperation(tasks);
        }
        
        /// <summary>
        /// Sets supportFixationsDefPanel1 and supportFixationsDefPanel2 (StaticInternalSupportFixation) variable definition,
        /// based on ShapeModel shape type.
        /// </summary>
        /// <param name="shapeModel"></param>
        public void GetFixationDef(ShapeModel shapeModel)
        {
            // OnePane, TwoPanes, SloppedFacade and Veranda store references to the model's own
            // lists, so later changes are shared with the shape model. Facade copies its list
            // before appending two entries, which leaves the model's list unchanged. Any other
            // shape clears both definitions.
            switch (shapeModel.ShapeType)
            {
                #region ShapeType == ONE PANE
                case ShapeType.OnePane:
                    StaticSupportsFixations a = ((OnePaneModel)shapeModel).SupportFixation;
                    supportFixationsDefPanel1 = a.Panel1InternalSupports;
                    supportFixationsDefPanel2 = null;
                    break;
                #endregion
                #region ShapeType == TWO PANES
                case ShapeType.TwoPanes:
                    StaticSupportsFixations b = ((TwoPanesModel)shapeModel).SupportFixation;
                    supportFixationsDefPanel1 = b.Panel1InternalSupports;
                    supportFixationsDefPanel2 = b.Panel2InternalSupports;
                    break;
                #endregion
                #region ShapeType == FACADE
                case ShapeType.Facade:
                    FacadeModel c = (FacadeModel)shapeModel;
                    supportFixationsDefPanel1 = new List<StaticInternalSupportFixation>(c.SupportFixation.Panel1InternalSupports);
                    supportFixationsDefPanel2 = null;
                    //Add top and bottom supports - get Maximum Y and minimum Y
                    StaticNode heighestNode = null;
                    StaticNode minimumNode = null;
                    // The first node seeds both extremes; strict comparisons keep the earliest
                    // node on ties. With no nodes both stay null and are passed on as null. This
                    // case reads _nodes, so it needs nodes to be populated before it runs.
                    foreach (StaticNode node in this._nodes)
                    {
                        if (heighestNode == null)
                        {
                            heighestNode = node;
                            minimumNode = node;
                            continue;
                        }
                        if (heighestNode.y < node.y)
                        {
                            heighestNode = node;
                        }
                        if (minimumNode.y > node.y)
                        {
                            minimumNode = node;
                        }
                    }
                    
                    // Appends the bottom support entry from the model's bottom support type,
                    // followed by a top entry built from the highest and lowest nodes found above.
                    supportFixationsDefPanel1.Add(new StaticInternalSupportFixation(
                        c.SupportFixation.BottomSupportsType,
                        0.0d,
                        -200)
                    );
                    supportFixationsDefPanel1.Add(new StaticInternalSupportFixation(c.SupportFixation.TopSupportsType, heighestNode, minimumNode, -100));
                    break;
                #endregion
                #region ShapeType == SLOPED FACADE
                case ShapeType.SloppedFacade:
                    StaticSupportsFixations e = ((SloppedFacadeModel)shapeModel).SupportFixation;
                    supportFixationsDefPanel1 = e.Panel1InternalSupports;
                    supportFixationsDefPanel2 = e.Panel2InternalSupports;
                    break;
                #endregion
                #region ShapeType == VERANDA
                case ShapeType.Veranda:
                    StaticSupportsFixations f = ((VerandaModel)shapeModel).SupportFixation;
                    supportFixationsDefPanel1 = f.Panel1InternalSupports;
                    supportFixationsDefPanel2 = f.Panel2InternalSupports;
                    break;
                #endregion
                #region SHAPE undefined
                default:
                    supportFixationsDefPanel1 = null;
                    supportFixationsDefPanel2 = null;
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Empties the root group by dropping covering planes, then removing every vertex and every
        /// subgroup, and finally detaches the root group from any parent group.
        /// </summary>
        public void ClearWireframe()
        {
            _wireframe.RootGroup.ForceDropCoveringPlanes();
            // Verts is copied into a new list first, so removing vertices does not change the
            // collection being iterated; SubGroups is handled the same way below.
            foreach (WireframeVertex item in new List<WireframeVertex>(_wireframe.RootGroup.Verts))
            {
                _wireframe.RemoveVertex(item);
            }
            foreach (WireframeGroup item in new List<WireframeGroup>(_wireframe.RootGroup.SubGroups))
            {
                _wireframe.RemoveGroup(item);
            }
            //disconnect from RootGroup
            if (this._wireframe.RootGroup.ParentGroup != null)
            {
                // x and x2 both refer to the same wireframe, so this removes the root group from
                // its own parent.
                var x = this._wireframe;
                var x2 = x;
                x.RootGroup.ParentGroup.RemoveGroup(x2.RootGroup);
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// The setter replaces the list reference without touching nodes or fixations.
        /// </summary>
        public List<StaticSupport> Supports
        {
            get
            {
                return this._supports;
            }
            set
            {
                this._supports = value;
            }
        }
        public List<StaticPointLoad> PointLoads
        {
            get
            {
                return this._pointLoads;
            }
            // Re-links loads to beams. Every beam's point loads are cleared, and each load is
            // attached to the beam owning the edge whose ID matches load.EdgeId. A load's parent
            // is set only if it has none. Edge lookup scans the current beam edges, so edges must
            // already be built, as CommitChanges does.
            set
            {
                StaticEdge edge = null;
                foreach (var item in _beams)
                {
                    item.PointLoads.Clear();

                }
                foreach (StaticPointLoad load in value)
                {
                    edge = null;
                    if (TryGetEdge(load.EdgeId, out edge))
                    {
                        edge.GetParent().PointLoads.Add(load);
                        if (!load.HaveParent)
                        {
                            load.SetParent(edge.GetParent());
                        }
                    }
                    // The position is saved for every load, including loads whose edge was not
                    // found.
                    Vect3 pos = load.GetPosition();
                    load._savedPosition = pos;
                }
                this._pointLoads = value;
            }
        }
        public List<StaticLineLoad> LineLoads
        {
            get
            {
                return this._lineLoads;
            }
            // Clears every beam's line loads, then adopts the given list itself and edits it in
            // place. A load is kept only if it has a parent that does not already hold it. For
            // example, [L1 on B, L2 with no parent, L3 on B] leads to L1 added, L2 removed with i
            // stepped back, and L3, now at index 1, added. A load listed twice keeps only its
            // first occurrence.
            set
            {
                //clear beams' lineLoads

                foreach (var item in _beams)
                {
                    item.LineLoads.Clear();

                }
                _lineLoads = value;
                // value and _lineLoads are the same list, so the loop bound tracks removals made
                // by RemoveAt.
                for (int i = 0; i < value.Count; i++)
                {
                    var lineLoad = _lineLoads[i];
                    if (lineLoad.Parent != null && !lineLoad.Parent.LineLoads.Contains(lineLoad))
                    {
                        lineLoad.Parent.LineLoads.Add(lineLoad);
                    }
                    else
                    {
                        _lineLoads.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
        /// <summary>
        /// Panels, Beams and Nodes setters only swap the list reference; nothing is re-linked until
        /// CommitChanges runs.
        /// </summary>
        public List<StaticPanel> Panels
        {
            get
            {
                return this._panels;
            }
            set
            {
                this._panels = value;
            }
        }
        public List<StaticBeam> Beams
        {
            get
            {
                return this._beams;
            }
            set
            {
                this._beams = value;
            }
        }
        public List<StaticNode> Nodes
        {
            get
            {
                return this._nodes;
            }
            set
            {
                this._nodes = value;
            }
        }
        public List<StaticBeamResult> BeamResults
        {
            get
            {
                return this.beamResults;
            }
        }
        public SceneScene Scene
        {
            get
            {
                return this._scene;
            }
        }
        public RenviRenWireframeModel Wireframe
        {
            get
            {
                return this._wireframe;
            }
        }
        public Structure Structure
        {
            get
            {
                return this._structure;
            }
        }
        public SceneGrid Grid
        {
            get
            {
                return this._grid;
            }
        }
        public SceneGraphElement WireframeModelSceneGroup
        {
            get
            {
                return this._wireframeModelSceneGroup;
            }
        }
        public List<StaticViewSupportFixation> SupportFixations
        {
            get
            {
                return this._supportFixations;
            }
            set
            {
                this._supportFixations = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Computes the axis-aligned bounds of all nodes, cast to float. With no nodes the outputs
        /// stay at their seeds, so min is float.MaxValue and max is float.MinValue on every axis,
        /// leaving min greater than max.
        /// </summary>
        public void SceneNodesMinMax(ref vec3 outMin, ref vec3 outMax)
        {
            outMin = new vec3(float.MaxValue, float.MaxValue, float.MaxValue);
            outMax = new vec3(float.MinValue, float.MinValue, float.MinValue);

            foreach (StaticNode node in this._nodes)
            {
                if (node.x > outMax.x)
                {
                    outMax.x = (float)node.x;
                }
                if (node.x < outMin.x)
                {
                    outMin.x = (float)node.x;
                }
                if (node.y > outMax.y)
                {
                    outMax.y = (float)node.y;
                }
                if (node.y < outMin.y)
                {
                    outMin.y = (float)node.y;
                }
                if (node.z > outMax.z)
                {
                    outMax.z = (float)node.z;
                }
                if (node.z < outMin.z)
                {
                    outMin.z = (float)node.z;
                }
            }
        }

        /// <summary>
        /// Reseeds every counter to the largest existing ID of its kind, so the next GetNext*Id
        /// returns max + 1. For example, node IDs {3, 7, 5} make _nodeId 7 and the next node ID 8.
        /// If every ID is zero or negative, the counter stays 0. Edges count only if they are
        /// currently in some beam's Edges.
        /// </summary>
        public void CalculateIDs()
        {
            _nodeId = 0;
            foreach (StaticNode node in _nodes)
            {
                if (node.ID > _nodeId)
                {
                    _nodeId = node.ID;
                }
            }
            
            _beamId = 0;
            _edgeId = 0;
            foreach (StaticBeam beam in _beams)
            {
                if (beam.ID > _beamId)
                {
                    _beamId = beam.ID;
                }
                foreach (StaticEdge edge in beam.Edges)
                {
                    if (edge.ID > _edgeId)
                    {
                        _edgeId = edge.ID;
                    }
                }
            }

            _panelId = 0;
            foreach (StaticPanel panel in _panels)
            {
                if (panel.ID > _panelId)
                {
                    _panelId = panel.ID;
                }
            }

            _supportId = 0;
            foreach (StaticSupport support in _supports)
            {
                if (support.ID > _supportId)
                {
                    _supportId = support.ID;
                }
            }

            this._loadId = 0;
            foreach (StaticPointLoad load in _pointLoads)
            {
                if (load.ID > _loadId)
                {
                    _loadId = load.ID;
                }
            }
            // Line loads share _loadId with point loads, so the counter ends at the maximum across
            // both lists.
            foreach (StaticLineLoad load in _lineLoads)
            {
                if (load.ID > this._loadId)
                {
                    this._loadId = load.ID;
                }
            }
        }

        /// <summary>
        /// At int.MaxValue the counter resets to 0, so the next ID is 1 rather than overflowing to
        /// int.MinValue. Otherwise, for example, 5 becomes 6, which is stored and returned. The
        /// other GetNext*Id methods follow the same pattern for their own counters.
        /// </summary>
        public int GetNextNodeId()
        {
            if (this._nodeId >= int.MaxValue)
            {
                this._nodeId = 0;
            }
            int id = this._nodeId + 1;
            int result = id;
            this._nodeId = id;
            return result;
        }

        public int GetNextBeamId()
        {
            if (this._beamId >= int.MaxValue)
            {
                this._beamId = 0;
            }
            int id = this._beamId + 1;
            int result = id;
            this._beamId = id;
            return result;
        }

        public int GetNextEdgeId()
        {
            if (this._edgeId >= int.MaxValue)
            {
                this._edgeId = 0;
            }
            int id = this._edgeId + 1;
            int result = id;
            this._edgeId = id;
            return result;
        }
        public int GetNextPanelId()
        {
            if (this._panelId >= int.MaxValue)
            {
                this._panelId = 0;
            }
            int id = this._panelId + 1;
            int result = id;
            this._panelId = id;
            return result;
        }

        public int GetNextSupportId()
        {
            if (this._supportId >= int.MaxValue)
            {
                this._supportId = 0;
            }
            int id = this._supportId + 1;
            int result = id;
            this._supportId = id;
            return result;
        }


        public int GetNextLoadId()
        {
            if (this._loadId >= int.MaxValue)
            {
                this._loadId = 0;
            }
            int id = this._loadId + 1;
            int result = id;
            this._loadId = id;
            return result;
        }
        #endregion
        /// <summary>
        /// Merges the two beams meeting at a node into one beam when the node joins exactly two
        /// beams through exactly two edges, has no supports, and lies on the straight line between
        /// the two far ends. The node is removed, the nodes touched by the merge are refreshed, the
        /// new beam's edges are rebuilt and registered on their end nodes, and then both ends of
        /// the new beam are tried again so collinear chains collapse.
        /// </summary>
        private void MergeBeams(StaticNode node)
        {
            if ((node.ConnectedBeams.Count == 2) && (node.ConnectedEdges.Count == 2) && node.ConnectedSupports.Count <= 0)
            {
                StaticEdge replacementEdge;
                List<StaticNode> updateConnectionsList;
                StaticBeam newBeam;

                // The far endpoint of each beam is whichever of its begin or end nodes is not this
                // node.
                StaticBeam secondBeam = node.ConnectedEdges[0].GetParent();
                StaticBeam firstBeam = node.ConnectedEdges[1].GetParent();

                Vect3 secondNodePosition;
                if (secondBeam._begin.ID == node.ID)
                {
                    secondNodePosition = secondBeam._end.GetPosition();
                }
                else
                {
                    secondNodePosition = secondBeam._begin.GetPosition();
                }

                Vect3 firstNodePosition;
                if (firstBeam._begin.ID != node.ID)
                {
                    firstNodePosition = firstBeam._begin.GetPosition();
                }
                else
                {
                    firstNodePosition = firstBeam._end.GetPosition();
                }

                Vect3 middleNodePosition = node.GetPosition();
                // The node is passed as both middle points, so the middle segment has length 0 and
                // the test becomes |a-n| + |n-b| - |a-b| ≈ 0. For example, a = (0,0,0), n =
                // (1,0,0), b = (3,0,0) gives 1 + 2 - 3 = 0, so the beams merge. With n = (1,1,0)
                // the result is about 1.41 + 2.24 - 3 = 0.65, so they do not.
                if (ArePointsInLine(secondNodePosition, node.GetPosition(), middleNodePosition, firstNodePosition))
                {
                    newBeam = new StaticBeam(secondBeam, firstBeam);
                    updateConnectionsList = new List<StaticNode>();         
                    
                    // Nodes are gathered from the edges the new beam holds right after
                    // construction, before those edges are cleared, so their connections can be
                    // refreshed afterwards.
                    foreach (StaticEdge edgeToRemoveBeamRef in newBeam.Edges)
                    {
                        if (!updateConnectionsList.Contains(edgeToRemoveBeamRef.BeginNode))
                        {
                            updateConnectionsList.Add(edgeToRemoveBeamRef.BeginNode);
                        }
                        if (!updateConnectionsList.Contains(edgeToRemoveBeamRef.EndNode))
                        {
                            updateConnectionsList.Add(edgeToRemoveBeamRef.EndNode);
                        }
                    }

                    _beams.Remove(secondBeam);
                    _beams.Remove(firstBeam);
                    _beams.Add(newBeam);
                    _nodes.Remove(node);

                    newBeam.Edges.Clear();

                    // Each gathered node recomputes its connections against the list that already
                    // contains the new beam and no longer holds the two old ones.
                    for (int j = 0; j < updateConnectionsList.Count; j++)
                    {
                        updateConnectionsList[j].UpdateConnections(_beams);
                        updateConnectionsList[j].Update(this);
                    }
                    newBeam.UpdateEdges(this);

                    // Registers each rebuilt edge on both end nodes if it is missing, so the
                    // recursive calls below see correct ConnectedEdges counts.
                    foreach (StaticEdge edgeToUpdateConnections in newBeam.Edges)
                    {
                        if (!edgeToUpdateConnections.BeginNode.ConnectedEdges.Contains(edgeToUpdateConnections))
                        {
                            edgeToUpdateConnections.BeginNode.ConnectedEdges.Add(edgeToUpdateConnections);
                        }
                        if (!edgeToUpdateConnections.EndNode.ConnectedEdges.Contains(edgeToUpdateConnections))
                        {
                            edgeToUpdateConnections.EndNode.ConnectedEdges.Add(edgeToUpdateConnections);
                        }
                    }

                    MergeBeams(newBeam._begin);
                    MergeBeams(newBeam._end);
                }
            }
        }

        /// <summary>
        /// Linear scan over all beams and their current edges; the first edge with a matching ID
        /// wins. If none matches, it returns false with edge set to null.
        /// </summary>
        private bool TryGetEdge(int id, out StaticEdge edge)
        {
            foreach (var beam in _beams)
            {
                foreach (var beamEdge in beam.Edges)
                {
                    if (beamEdge.ID == id)
                    {
                        edge = beamEdge;
                        return true;
                    }
                }
            }
            edge = null;
            return false;
        }

        /// <summary>
        /// Returns null when the key is absent; a stored value of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private static SceneInfill GetInfill(WireframeComponent component, string propName)
        {
            object value = null;
            if (component.Data.TryGetValue(propName, out value))
            {
                return (SceneInfill)value;
            }
            return null;
        }

        /// <summary>
        /// Adds the lengths of the three consecutive segments p1-p2, p2-p3 and p3-p4 and subtracts
        /// the direct distance p1-p4. By the triangle inequality the sum is never shorter than the
        /// direct distance, so the result is about zero only when the points lie on one line in
        /// that order. The tolerance is an absolute 1e-5 in coordinate units, and a negative result
        /// can only come from rounding.
        /// </summary>
        private bool ArePointsInLine(Vect3 p1, Vect3 p2, Vect3 p3, Vect3 p4)
        {
            double outDouble;
            bool outBool;
            Vect3 vect1 = new Vect3(p1.x - p2.x, p1.y - p2.y, p1.z - p2.z);
            double outDouble2 = vect1.Length;
            Vect3 vect2 = new Vect3(p2.x - p3.x, p2.y - p3.y, p2.z - p3.z);
            double outDouble3 = vect2.Length;
            Vect3 vect3 = new Vect3(p3.x - p4.x, p3.y - p4.y, p3.z - p4.z);
            double outDouble4 = vect3.Length;
            Vect3 vect4 = new Vect3(p1.x - p4.x, p1.y - p4.y, p1.z - p4.z);
            outDouble = outDouble3 + outDouble2 + outDouble4 - vect4.Length;
            if (outDouble < 0.00001 && outDouble > -0.00001)
            {
                outBool = true;
            }
            else
            {
                outBool = false;
            }
            return outBool;
        }

        /// <summary>
        /// This method purpose is to increase accuracy of panel position for structural reasons
        /// </summary>
        private void IncreaseNodesPrecision()
        {
            #region obtain panels rectangles (ID, start point, direction)          
            // For each panel, the first beam whose begin and end x differ by less than 1e-10 (a
            // beam with constant x) supplies the panel's start point and unit direction in the YZ
            // plane. Panels without such a beam get no entry.
            List<Tuple<int, Vect2, Vect2>> panelsRectangles = new List<Tuple<int, Vect2, Vect2>>();
            foreach (StaticPanel panel in _panels)
            {
                StaticBeam verticalBeam = null;
                foreach (StaticBeam beam in panel.Beams)
                {
                    if (Math.Abs(beam._begin.x - beam._end.x) < 1e-10)
                    {
                        verticalBeam = beam;
                        break;
                    }
                }
                if (verticalBeam != null)
                {
                    Vect2 a = new Vect2(verticalBeam._end.y - verticalBeam._begin.y, verticalBeam._end.z - verticalBeam._begin.z);
                    Vect2 max = Vect2.Normalize(a);

                    StaticNode node = verticalBeam._begin;
                    Vect2 min = new Vect2(node.y, node.z);

                    panelsRectangles.Add(new Tuple<int, Vect2, Vect2>(panel.ID, min, max));
                }
            }
            #endregion

            // A node is adjusted only when all of its connected beams carry the same panel ID.
            // Beams from two panels, or no beams at all, leave panelID at -1 and the node
            // untouched.
            foreach (StaticNode node in _nodes)
            {
                int panelID = -1;
                foreach (StaticBeam beam in node.ConnectedBeams)
                {
                    if (panelID == -1)
                    {
                        panelID = beam._panelID;
                    }
                    else if(beam._panelID != panelID)
                    {
                        panelID = -1;
                        break;
                    }
                }
                if (panelID != -1)
                {
                    // The first rectangle with the matching panel ID is used, passing its start
                    // point and direction to the node.
                    foreach (Tuple<int, Vect2, Vect2> rectangle in panelsRectangles)
                    {
                        if (rectangle.Item1 == panelID)
                        {
                            Vect2 min = rectangle.Item2;
                            Vect2 max = rectangle.Item3;
                            node.IncreasePrecisionYZ(min, max);
                            break;
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Takes the first VertexCountFirstNotRepeated vertices of the face's 2D polygon.
        /// Horizontal faces are rotated 90 degrees, so (x, y) becomes (-y, x); for example, (2, 5)
        /// becomes (-5, 2). Other faces keep (x, y). Both paths cast to float, and both local
        /// vectors read the same vertex.
        /// </summary>
        private static List<vec2> GetFaceVertexCoordinates(WireframeFace face)
        {
            int i;
            List<vec2> outList = new List<vec2>();
            vec2 va;
            vec2 va2;
            Vect2 outVect2;
            Vect2 outVect3;
            if (face.IsHorizontal)
            {
                i = 0;
                if (0 < face.Polygon2D.VertexCountFirstNotRepeated)
                {
                    do
                    {
                        Vect2 outVect2_2 = face.Polygon2D.Vertices[i];
                        outVect3 = face.Polygon2D.Vertices[i];
                        va2 = new vec2(-(float)outVect3.y, (float)outVect2_2.x);
                        outList.Add(va2);
                        i++;
                    }
                    while (i < face.Polygon2D.VertexCountFirstNotRepeated);
                }
            }
            else
            {
                int index = 0;
                if (0 < face.Polygon2D.VertexCountFirstNotRepeated)
                {
                    do
                    {
                        outVect3 = face.Polygon2D.Vertices[index];
                        outVect2 = face.Polygon2D.Vertices[index];
                        va = new vec2((float)outVect2.x, (float)outVect3.y);
                        outList.Add(va);
                        index++;
                    }
                    while (index < face.Polygon2D.VertexCountFirstNotRepeated);
                }
            }
            return outList;
        }

        /// <summary>
        /// Always returns one triangular outline with points (-15,-15), (15,-15) and (0,15),
        /// whatever edge is passed; the outer list allows more than one outline.
        /// </summary>
        private static List<List<vec2>> GetEdgeCrossSection(WireframeEdge edge)
        {
            List<List<vec2>> crossSectionsList = new List<List<vec2>>();
            List<vec2> list;
            list = new List<vec2>();
            list.Add(new vec2(-15, -15));
            list.Add(new vec2(15, -15));
            list.Add(new vec2(0, 15));
            crossSectionsList.Add(list);
            return crossSectionsList;
        }

        /// <summary>
        /// Testing purpose - octagon cross-section to look like wooden beam
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        private static List<List<vec2>> GetEdgeOctagonCrossSection(WireframeEdge edge)
        {
            // The eight points span 48 units along the first axis and 40 along the second, in a
            // single outline; the edge argument is not read.
            List<List<vec2>> crossSectionsList = new List<List<vec2>>();
            List<vec2> list;
            list = new List<vec2>();
            list.Add(new vec2(-24, 0));
            list.Add(new vec2(-20, -15));
            list.Add(new vec2(  0, -20));
            list.Add(new vec2( 20, -15));
            list.Add(new vec2( 24,   0));
            list.Add(new vec2( 20,  15));
            list.Add(new vec2(  0,  20));
            list.Add(new vec2(-20,  15));
            crossSectionsList.Add(list);

            return crossSectionsList;
        }
        #region MIGRATION - shape to model convertion
        /// <summary>
        /// Builds a frame at the edge's start vertex. The four argument groups of the matrix are,
        /// in order, the fixed axis (0, -1, 0), the normalized cross product of the edge direction
        /// with that axis, the normalized edge direction, and the start vertex with w = 1.
        /// mat4.RotateZ(0) is the identity rotation, so the product equals mat.
        /// </summary>
        private static mat4 GetEdgeMatrix(WireframeEdge edge)
        {
            vec3 vector3;
            mat4 mata2;
            mat4 mat;
            Vect3 vect;
            Vect3 outVect2;
            Vect3 outVect3;
            mat4 mata;
            vec3 vector;
            vec3 vector2;
            vec3 vector4;
            vec3 vector5;
            Vect3 vect3;
            Vect3 vect4;
            vec3 vect5;
            vec3 vect6;
            mata = default(mat4);
            vector3 = default(vec3);
            vect3 = edge.StartVertex.Coords;
            outVect2 = edge.EndVertex.Coords - vect3;
            vector = new vec3((float)outVect2.x, (float)outVect2.y, (float)outVect2.z);
            vector3 = vector;
            vector3 = vector3.Normalized;
            vector5 = default(vec3);
            vector2 = new vec3(0, -1, 0);
            vector5 = vector2;
            vector4 = vector5.Normalized;
            vector5 = vector4;
            vect6 = vec3.Cross(vector3, vector4);
            vect5 = vect6.Normalized;
            vect4 = edge.StartVertex.Coords;
            vect = edge.StartVertex.Coords;
            outVect3 = edge.StartVertex.Coords;
            mat = new mat4(vector5.x, vector5.y, vector5.z, 0f,
                vect5.x, vect5.y, vect5.z, 0f,
                vector3.x, vector3.y, vector3.z, 0f,
                (float)outVect3.x, (float)vect.y, (float)vect4.z, 1f);
            mata2 = mat4.RotateZ(0);
            return mat * mata2;
        }

        /// <summary>
        /// Straight-line distance from start to end vertex, narrowed to float.
        /// </summary>
        private static float GetEdgeLength(WireframeEdge edge)
        {
            Vect3 vect = edge.StartVertex.Coords;
            Vect3 vect2 = edge.EndVertex.Coords - vect;
            return (float)vect2.Length;
        }

        /// <summary>
        /// Returns tuple list of vec3 origin and vec3 normal from list of Welnevan Math Matrix4x4
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        private static List<Tuple<vec3, vec3>> GetEdgeStartCutPlaneList(WireframeEdge edge)
        {   
            // An edge without the key gets an empty list rather than null; a stored value that is
            // not a List<Matrix4x4> makes the cast throw.
            object value = null;
            if (!edge.Data.TryGetValue("BeginEdgeCutPlaneList", out value))
            {
                return new List<Tuple<vec3, vec3>>();
            }
            return GetPlaneList((List<Matrix4x4>)value);

        }

        /// <summary>
        /// Returns tuple list of vec3 origin and vec3 normal from list of Welnevan Math Matrix4x4
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        private static List<Tuple<vec3, vec3>> GetEdgeEndCutPlaneList(WireframeEdge edge)
        {
            object value = null;
            if (!edge.Data.TryGetValue("EndEdgeCutPlaneList", out value))
            {
                return new List<Tuple<vec3, vec3>>();
            }
            return GetPlaneList((List<Matrix4x4>)value);
        }

        /// <summary>
        /// Converts each matrix to an (origin, normal) pair in list order, narrowing the
        /// coordinates to float.
        /// </summary>
        private static List<Tuple<vec3, vec3>> GetPlaneList(List<Matrix4x4> EdgeCutList)
        {
            Matrix4x4 matrixa2;
            List<Tuple<vec3, vec3>> outList = new List<Tuple<vec3, vec3>>();
            vec3 originVector;
            vec3 normalVector;
            Vect3 normal;
            Vect3 origin;
            foreach (Matrix4x4 matrix in EdgeCutList)
            {
                origin = GetOrigin(matrix);
                normal = GetNormal(matrix);
                normalVector = new vec3((float)normal.x, (float)normal.y, (float)normal.z);
                originVector = new vec3((float)origin.x, (float)origin.y, (float)origin.z);
                outList.Add(new Tuple<vec3, vec3>(originVector, normalVector));
            }
            return outList;
        }

        /// <summary>
        /// Returns Vect3 origin from Matrix4x4
        /// </summary>
        /// <param name="matrix4x4"></param>
        /// <returns></returns>
        private static Vect3 GetOrigin(Matrix4x4 matrix4x4)
        {
            // Reads the translation from the fourth row, m41 to m43.
            return new Vect3(matrix4x4.m41, matrix4x4.m42, matrix4x4.m43);
        }

        /// <summary>
        /// Returns Vect3 normal from Matrix4x4
        /// </summary>
        /// <param name="matrix4x4"></param>
        /// <returns></returns>
        private static Vect3 GetNormal(Matrix4x4 matrix4x4)
        {
            // Reads the third row, m31 to m33, as the plane normal.
            return new Vect3(matrix4x4.m31, matrix4x4.m32, matrix4x4.m33);
        }

        /// <summary>
        /// Returns null when the key is absent; a stored value that is not a scene edge makes the
        /// cast throw.
        /// </summary>
        private static SceneEdge GetSceneEdge(WireframeComponent component, string propName)
        {
            object value = null;
            if (!component.Data.TryGetValue(propName, out value))
            {
                return null;
            }
            return (SceneEdge)value;
        }
        #endregion
    }
}
