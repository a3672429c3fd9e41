using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation
{
    /// <summary>
    /// Vertex of the cut graph: its position projected onto the cut surface's plane of projection,
    /// its position in space, and the edges linked to it.
    /// </summary>
    internal class CSVertex : IVertex2
    {
        public bool FoundByBFS;

        private readonly List<CSEdge> _edges = new List<CSEdge>();

        /// <summary>
        /// Index of the vertex in the cut surface's vertex list.
        /// </summary>
        public int Id { get; set; }

        public Vect2 Pos2 { get; }

        public Vect3 Pos3 { get; }

        public CSVertex(int id, Vect2F pos2, ref Vect3 pos3)
            : this(id, (Vect2) pos2, pos3)
        {
        }

        internal CSVertex(int id, Vect2 pos2, Vect3 pos3)
        {
            Id = id;
            Pos2 = pos2;
            Pos3 = pos3;
        }

        public IEnumerable<CSEdge> Edges
        {
            get { return _edges; }
        }

        public int EdgeCount
        {
            get { return _edges.Count; }
        }

        internal void LinkEdge(CSEdge edge)
        {
            if (!_edges.Contains(edge))
                _edges.Add(edge);
        }

        Vect2 IVertex2.Position
        {
            get { return Pos2; }
        }

        IEnumerable<IEdge2> IVertex2.Edges
        {
            get { return _edges; }
        }

        IEnumerable<IGraphEdge> IGraphVertex.Edges
        {
            get { return _edges; }
        }

        public override string ToString()
        {
            return $"(V {Id} {Pos2})";
        }
    }
}
