/*
 * Holds an ordered list of cutting planes, each paired by index with a relative epsilon, and cuts
 * a mesh with them one after another so that each cut works on the previous result. Transform
 * returns a new collection with every plane mapped by a matrix and the epsilons kept unchanged.
 * Add appends a pair and clears the cached hash. Equals rejects on plane count and cached hash
 * first, then compares planes and epsilons pair by pair. The hash covers only the planes and is
 * computed lazily on first request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    public class CutplaneCollection : IEnumerable<PlaneF>, IDuplicatable
    {
        public CutplaneCollection()
            : this(Enumerable.Empty<PlaneF>(), Enumerable.Empty<float>())
        {
        }

        /// <summary>
        /// Both sequences are copied into new lists, so later Add calls change only this collection
        /// and never the caller's sequences.
        /// </summary>
        public CutplaneCollection(IEnumerable<PlaneF> cutplanes, IEnumerable<float> epsilons)
            : this(cutplanes.ToList(), epsilons.ToList())
        {
        }

        /// <summary>
        /// Takes the given lists as they are, without copying, so the two public paths each pass
        /// lists that nothing else holds.
        /// </summary>
        private CutplaneCollection(List<PlaneF> cutplanes, List<float> epsilons)
        {
            _planes = cutplanes;
            _relativeEpsilons = epsilons;
        }

        public CutplaneCollection Transform(ref Matrix4F matrix)
        {
            // The planes are mapped into a new list and the epsilons are copied into another, so
            // the result shares no list with this collection.
            var transformed = new List<PlaneF>(_planes.Count);
            foreach (var plane in _planes) transformed.Add(plane.Transformed(ref matrix));
            return new CutplaneCollection(transformed, new List<float>(_relativeEpsilons));
        }

        public void Add(PlaneF plane, float relativeEpsilon)
        {
            _planes.Add(plane);
            _relativeEpsilons.Add(relativeEpsilon);
            // Clearing the flag makes the next GetHashCode recompute the hash, now including the
            // new plane.
            _hashCalculated = false;
        }

        internal Mesh ApplyToMesh(Mesh mesh)
        {
            Mesh result = mesh;

            // Add keeps the lists the same length, but the public constructor accepts two
            // independent sequences, so any mismatch is caught here before indexing.
            if (_planes.Count != _relativeEpsilons.Count)
            {
                throw new Exception("CutplaneCollection: _cutplanes.Count != _relativeEpsilons.Count");
            }

            // The cuts run in list order, each on the mesh the previous cut produced; with no
            // planes the input mesh itself is returned.
            for (int i = 0; i < _planes.Count; i++)
            {
                var cutOffExecutor = new Cutplane2MeshExecutor(result, _planes[i], _relativeEpsilons[i]);
                cutOffExecutor.Execute();
                result = cutOffExecutor.ResultMesh;
            }

            return result;
        }

        public IEnumerator<PlaneF> GetEnumerator()
        {
            return _planes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _planes.GetEnumerator();
        }

        public object Duplicate(DuplicationContext context)
        {
            var planes = context.Duplicate(_planes);
            var eps = context.Duplicate(_relativeEpsilons);

            // The cached hash state is carried over, so the duplicate does not recompute it.
            return new CutplaneCollection(planes, eps) { _hashCalculated = _hashCalculated, _hashCode = _hashCode };
        }

        public override bool Equals(object obj)
        {
            var that = obj as CutplaneCollection;
            // Count and hash are cheap rejections. Because the hash ignores the epsilons, the loop
            // still has to compare them.
            if (that == null || that._planes.Count != _planes.Count || that.GetHashCode() != GetHashCode()) return false;
            var thatPlanes = that._planes;
            var thatEpsilons = that._relativeEpsilons;
            for (int i = 0; i < _planes.Count; i++)
            {
                if (!_planes[i].ExactEquals(thatPlanes[i])) return false;
                if (_relativeEpsilons[i] != thatEpsilons[i]) return false;
            }

            return true;
        }

        private readonly object _monitor = new object();

        public override int GetHashCode()
        {
            // The outer check skips the lock once the hash is known; the inner check stops two
            // threads that both passed the outer check from computing it twice.
            if (!_hashCalculated)
            {
                lock (_monitor)
                {
                    if (!_hashCalculated)
                    {
                        _hashCode = CalcHashImpl();
                        _hashCalculated = true;
                    }
                }
            }

            return _hashCode;
        }

        private int CalcHashImpl()
        {
            // For example, an empty collection hashes to 17, and one plane with hash h gives
            // (1+1)*17*31 + h = 1054 + h.
            var hc = (_planes.Count + 1) * 17;
            foreach (var result in _planes)
            {
                hc = (hc * 31) + result.GetHashCode();
            }
            return hc;
        }

        private bool _hashCalculated = false;
        private int _hashCode = 0;
        private readonly List<PlaneF> _planes;
        private readonly List<float> _relativeEpsilons;

        public int Count { get { return _planes.Count; } }
    }
}
