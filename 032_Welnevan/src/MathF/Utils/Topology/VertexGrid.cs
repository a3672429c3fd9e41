using System;
using System.Collections.Generic;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Topology;

namespace Welnevan.MathF.Utils.Topology
{
    internal class HorizontalComponent<TVertex> where TVertex : class, IVertex2F
    {
        private ApproximateComparerF _apx;
        private SortedDictionary<float, TVertex> _vertices;

        public HorizontalComponent(ref ApproximateComparerF apx)
        {
            _apx = apx;
            // The keys are compared with tolerance, so a lookup of x finds any stored key the
            // comparer treats as equal. The sorted dictionary assumes this comparison is
            // consistent.
            _vertices = new SortedDictionary<float, TVertex>(_apx);
        }

        public TVertex this[float x]
        {
            get
            {
                TVertex res;
                _vertices.TryGetValue(x, out res);
                return res;
            }
        }

        /// <summary>
        /// Tries to find a vertex at the given position. If no such vertex is found a new one is created with the given
        /// function and associated with its position.
        /// </summary>
        /// <returns>True if a vertex already existed BEFORE this function call, false if a new one was created.</returns>
        public bool FindOrCreate(float x, Func<TVertex> creatorFunc, out TVertex result)
        {
            if (_vertices.TryGetValue(x, out result))
            {
                return true;
            }
            result = creatorFunc();
            // The entry is stored under the created vertex's own x, not under the x that was
            // looked up, so a creator must return a vertex at that position.
            _vertices[result.Position.x] = result;
            return false;
        }

        public bool TryAdd(TVertex vertex)
        {
            TVertex existing;
            if (!_vertices.TryGetValue(vertex.Position.x, out existing))
            {
                _vertices[vertex.Position.x] = vertex;
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Maintains a two-dimensional sorted set of non-overlapping vertices, i.e. every vertex occupies EXACTLY ONE slot
    /// in the vertex grid (not more, not less).
    /// </summary>
    public class VertexGrid<TVertex> where TVertex : class, IVertex2F
    {
        private ApproximateComparerF _apx;
        /// <summary>
        /// Rows are keyed by y, and each row is keyed by x, both with tolerance. A position is
        /// matched only when both coordinates fall within tolerance.
        /// </summary>
        private SortedDictionary<float, HorizontalComponent<TVertex>> _horComponents;

        /// <summary>
        /// Creates a new grid using the given tolerance to compare positions.
        /// </summary>
        public VertexGrid(float eps) : this(new ApproximateComparerF(eps))
        {
        }

        /// <summary>
        /// Creates a new grid using the given approximate comparer to compare positions.
        /// </summary>
        public VertexGrid(ApproximateComparerF apx)
        {
            _apx = apx;
            _horComponents = new SortedDictionary<float, HorizontalComponent<TVertex>>(_apx);
        }

        public TVertex this[Vect2F p]
        {
            get
            {
                HorizontalComponent<TVertex> comp;
                if (_horComponents.TryGetValue(p.y, out comp))
                {
                    return comp[p.x];
                }

                // Returns null when no vertex lies at the position, because TVertex is constrained
                // to a class.
                return default(TVertex);
            }
        }

        /// <summary>
        /// Finds an existing vertex at the given position or creates a new vertex instance with the given function and adds it.
        /// This method assumes no more than one vertex to be at the same position.
        /// </summary>
        public TVertex FindOrCreate(Vect2F p, Func<TVertex> creatorFunc)
        {
            TVertex result;
            FindOrCreate(p, creatorFunc, out result);
            return result;
        }


        public bool FindOrCreate(Vect2F p, Func<TVertex> creatorFunc, out TVertex result)
        {
            HorizontalComponent<TVertex> comp;
            // A row is created even when the lookup then finds nothing. Rows are never removed.
            if (!_horComponents.TryGetValue(p.y, out comp))
            {
                comp = new HorizontalComponent<TVertex>(ref _apx);
                _horComponents[p.y] = comp;
            }

            return comp.FindOrCreate(p.x, creatorFunc, out result);
        }


        public bool TryAdd(TVertex vertex)
        {
            HorizontalComponent<TVertex> comp;
            if (!_horComponents.TryGetValue(vertex.Position.y, out comp))
            {
                comp = new HorizontalComponent<TVertex>(ref _apx);
                _horComponents[vertex.Position.y] = comp;
            }

            // Returns false, and leaves the grid unchanged apart from a possibly new empty row,
            // when a vertex already occupies the slot.
            return comp.TryAdd(vertex);
        }
    }
}
