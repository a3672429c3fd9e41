/*
 * Captures a wireframe vertex before an edit: its coordinates and a cloned copy of its resource
 * collection. The clone is wrapped in a ProxyVertexResource owned by the memento rather than by
 * the live vertex. Edge mementos are attached afterwards through LinkEdge. The same edge list is
 * exposed through IVertex3 and IGraphVertex, so the memento can act as a graph node in place of
 * the vertex.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.Collections;
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;

namespace RenviRen.Tools.GridManager.ResourcePreservation
{
    /// <summary>
    /// Memento is a snapshot of graph info
    /// </summary>
    class VertexMemento : IVertex3, IWireframeResourceOwner
    {
        #region Properties

        /// <summary>
        /// Clone of element's wireframe resource
        /// </summary>
        public WireframeResourceCollection WireframeResourceCollection { get; set; }

        public Vect3 Coords { get; private set; }
        #endregion
        /// <summary>
        /// ctor, takes vertex to clone info from it
        /// </summary>
        public VertexMemento(WireframeVertex vertex)
        {
            Coords = vertex.Coords;
            // Cloning keeps later edits to the live vertex's resources from leaking into the
            // snapshot.
            var wr = new ProxyVertexResource(this, vertex.ResourceCollection.Clone());
            WireframeResourceCollection = new WireframeResourceCollection(
                vertex.ResourceCollection.ViewContext, new[] { wr });
        }

        public IEnumerable<EdgeMemento> Edges { get
        {
            return _edges;
        }}
        readonly List<EdgeMemento> _edges = new List<EdgeMemento>();

        /// <summary>
        /// No duplicate check; each call appends, so EdgeCount counts every link.
        /// </summary>
        internal void LinkEdge(EdgeMemento edge)
        {
            _edges.Add(edge);
        }

        public override string ToString()
        {
            return string.Format("[VMEMENTO {0}]", Coords);
        }

        /// <summary>
        /// Explicit interface members return the same list as Edges, so graph code sees the linked
        /// edge mementos.
        /// </summary>
        IEnumerable<IEdge3> IVertex3.Edges
        {
            get { return _edges; }
        }

        public int EdgeCount
        {
            get {  return _edges.Count;}
        }

        IEnumerable<IGraphEdge> IGraphVertex.Edges
        {
            get { return _edges; }
        }
    }
}
