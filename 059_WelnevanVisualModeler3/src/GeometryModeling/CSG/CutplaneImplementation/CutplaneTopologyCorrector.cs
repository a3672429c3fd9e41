using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation
{
    /// <summary>
    /// Merges the vertices of a cut surface that lie within its tolerance of each other into one
    /// vertex at their mean, and rebuilds the edges between the merged vertices, dropping the ones
    /// that collapse or repeat.
    /// </summary>
    internal class CutplaneTopologyCorrector
    {
        private readonly CutSurface _cutSurface;
        private readonly List<List<CSVertex>> _groups = new List<List<CSVertex>>();
        private readonly List<CSVertex> _newVertices = new List<CSVertex>();
        private readonly List<CSEdge> _newEdges = new List<CSEdge>();

        public CutplaneTopologyCorrector(CutSurface cutSurface)
        {
            _cutSurface = cutSurface;
        }

        public int GroupsCount
        {
            get { return _groups.Count; }
        }

        public IEnumerable<CSVertex> AllNewVertices
        {
            get { return _newVertices; }
        }

        public IEnumerable<CSEdge> AllNewEdges
        {
            get { return _newEdges; }
        }

        /// <summary>
        /// A vertex joins the first group holding a vertex near to it, so a chain of near vertices
        /// ends up in one group.
        /// </summary>
        public void FindGroups()
        {
            _groups.Clear();
            var apx = _cutSurface.Apx;
            foreach (var vertex in _cutSurface.Vertices)
            {
                var pos = vertex.Pos2;
                var near = _groups.Where(g => g.Any(v => apx.Equals(v.Pos2, pos))).ToList();
                if (near.Count == 0)
                {
                    _groups.Add(new List<CSVertex> { vertex });
                    continue;
                }
                near[0].Add(vertex);
                foreach (var other in near.Skip(1))
                {
                    near[0].AddRange(other);
                    _groups.Remove(other);
                }
            }
        }

        public void CreateSimplifiedTopology()
        {
            _newVertices.Clear();
            _newEdges.Clear();
            var map = new Dictionary<CSVertex, CSVertex>();
            foreach (var group in _groups)
            {
                var pos2 = new Vect2(group.Average(v => v.Pos2.x), group.Average(v => v.Pos2.y));
                var pos3 = new Vect3(group.Average(v => v.Pos3.x), group.Average(v => v.Pos3.y), group.Average(v => v.Pos3.z));
                var merged = new CSVertex(_newVertices.Count, pos2, pos3);
                _newVertices.Add(merged);
                foreach (var vertex in group)
                    map[vertex] = merged;
            }

            foreach (var edge in _cutSurface.Edges)
            {
                var start = map[edge.StartVertex];
                var end = map[edge.EndVertex];
                if (start == end || _newEdges.Any(e => e.IsEdgeOf(start, end)))
                    continue;
                _newEdges.Add(new CSEdge(start, end));
            }
        }
    }
}
