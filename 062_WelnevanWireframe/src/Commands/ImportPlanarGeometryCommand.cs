/*
 * Imports a planar graph into a wireframe model as an undoable command. The first run brackets the
 * converter between Init and FinalizeIt. It creates vertices, then edges, then faces, registers
 * each with the model and the target object, and records it in one of three lists. Later runs
 * re-add the recorded elements without calling the converter, and undo removes them in reverse
 * order: faces, then edges, then vertices. A flag read by all three paths records whether the
 * command created the target object, so only such an object is attached to and detached from the
 * root group.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Topology;

namespace Welnevan.Wireframe.Commands
{
    public class ImportPlanarGeometryCommand<TVertex>
        : WireframeCommand where TVertex : IVertex2
    {
        private readonly IPlanarGeometricGraphExt<TVertex> _sourceGraph;
        private readonly IPlanarGeometryConverter _converter;
        /// <summary>
        /// True only when FirstExecuteCore created the object; a destination passed in by the
        /// caller is never attached to or detached from the root group by this command.
        /// </summary>
        private bool _ownsObject;
        /// <summary>
        /// Elements created on the first run, kept so that re-execution and undo act on the same
        /// instances.
        /// </summary>
        private readonly List<WireframeVertex> _importedVerts = new List<WireframeVertex>();
        private readonly List<WireframeEdge> _importedEdges = new List<WireframeEdge>();
        private readonly List<WireframeFace> _importedFaces = new List<WireframeFace>();

        public WireframeObject ImportedObject { get; private set; }

        public ImportPlanarGeometryCommand(WireframeModel pWireframe,
                                           IPlanarGeometricGraphExt<TVertex> pGeometry, IPlanarGeometryConverter pConverter,
                                           WireframeObject destinationObject = null)
            : base(pWireframe, true)
        {
            _sourceGraph = pGeometry;
            _converter = pConverter;
            ImportedObject = destinationObject;
        }

        protected override bool FirstExecuteCore()
        {
            if (ImportedObject == null)
            {
                ImportedObject = new WireframeObject();
                _ownsObject = true;
                mModel.RootGroup.AddGroupImpl(ImportedObject);
            }

            _converter.Init(_sourceGraph);

            // These maps link source graph elements to the created ones, so edges can find their
            // end vertices and regions can find their vertices and edges. A source element listed
            // twice makes Add throw, and an element not yet mapped makes the indexer throw.
            var verts = new Dictionary<IVertex2, WireframeVertex>(_sourceGraph.VertexCount);
            var edges = new Dictionary<IEdge2, WireframeEdge>(_sourceGraph.EdgeCount);

            foreach (var v in _sourceGraph.Vertices)
            {
                var _v = _converter.CreateVertex(v);
                verts.Add(v, _v);
                mModel.AddVertexImpl(_v);
                _importedVerts.Add(_v);
                _v.SetGroupImpl(ImportedObject);
                ImportedObject.AddElementImpl(_v);
                _v.Group = ImportedObject;
            }

            foreach (var edge in _sourceGraph.Edges)
            {
                var _e = _converter.CreateEdge(verts[edge.StartVertex], verts[edge.EndVertex], edge);
                edges.Add(edge, _e);
                mModel.AddEdgeImpl(_e, false);
                _importedEdges.Add(_e);
                _e.SetGroupImpl(ImportedObject);
                ImportedObject.AddElementImpl(_e);
            }

            foreach (var reg in _sourceGraph.Regions)
            {
                var verts2 = reg.Vertices.Select(vx2 => verts[vx2]).ToArray();
                var edges2 = reg.Edges.Select(edge2 => edges[edge2]).ToArray();
                var _f = _converter.CreateFace(verts2, edges2, reg);
                mModel.AddFaceImpl(_f);
                _importedFaces.Add(_f);
                _f.SetGroupImpl(ImportedObject);
                ImportedObject.AddElementImpl(_f);
            }

            _converter.FinalizeIt();
            return true;
        }

        protected override bool ExecuteCore()
        {
            if (_ownsObject)
            {
                mModel.RootGroup.AddGroupImpl(ImportedObject);
            }
            foreach (var v in _importedVerts)
            {
                mModel.AddVertexImpl(v);
            }

            foreach (var e in _importedEdges)
            {
                mModel.AddEdgeImpl(e, false);
            }

            foreach (var f in _importedFaces)
            {
                mModel.AddFaceImpl(f);
            }
            return true;
        }

        protected override void UnexecuteCore()
        {
            // Each loop enumerates a snapshot copy, so it keeps a fixed list even if the removal
            // calls change the recorded lists.
            foreach (var f in new List<WireframeFace>(_importedFaces))
            {
                mModel.RemoveFaceImpl(f);
            }

            foreach (var e in new List<WireframeEdge>(_importedEdges))
            {
                mModel.RemoveEdgeImpl(e, false);
            }

            foreach (var v in new List<WireframeVertex>(_importedVerts))
            {
                mModel.RemoveVertexImpl(v);
            }
            // The root group is detached only when the command created the object.
            if (_ownsObject)
            {
                mModel.RootGroup.RemoveGroupImpl(ImportedObject);
            }
        }
    }
}
