using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// An evaluated open path in space: its vertices and, one a vertex, whether the extrusion runs
    /// smoothly over it. A path is its own evaluation (ConcretePathDefinition).
    /// </summary>
    [Serializable]
    public class Path : IEvaluatedPath
    {
        private Vect3[] _pathVertices;
        private SmoothingTechnique _smoothing;
        private bool[] _smoothMask;

        /// <summary>
        /// No smoothing technique (null) means no vertex is smooth.
        /// </summary>
        public Path(IEnumerable<Vect3> vertices, SmoothingTechnique smoothing)
        {
            _pathVertices = vertices.ToArray();
            ChangeSmoothing(smoothing);
        }

        /// <summary>
        /// For derived loops, which set their vertices and smoothing themselves.
        /// </summary>
        protected Path() { }

        public Vect3[] PathVertices
        {
            get { return _pathVertices; }
            protected set { _pathVertices = value; }
        }

        public bool[] SmoothMask
        {
            get { return _smoothMask; }
            protected set { _smoothMask = value; }
        }

        public SmoothingTechnique Smoothing { get { return _smoothing; } }

        public virtual bool Closed { get { return false; } }

        public virtual IDefinitionManager PathDefinition { get { return ConcretePathDefinition.Instance; } }

        public void ChangeSmoothing(SmoothingTechnique smoothingTechnique)
        {
            _smoothing = smoothingTechnique ?? SmoothingTechniques.Rude;
            _smoothMask = _smoothing.GetSmoothMask(_pathVertices, Closed);
        }

        /// <summary>
        /// Runs the path the other way round; the smoothing flags go with their vertices.
        /// </summary>
        public virtual bool TryReverse()
        {
            Array.Reverse(_pathVertices);
            Array.Reverse(_smoothMask);
            return true;
        }

        public virtual object Duplicate(DuplicationContext context)
        {
            var copy = (Path)MemberwiseClone();
            copy._pathVertices = (Vect3[])_pathVertices.Clone();
            copy._smoothMask = (bool[])_smoothMask.Clone();
            return copy;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Path;
            return other != null && other.GetType() == GetType() && other._pathVertices.SequenceEqual(_pathVertices)
                && other._smoothMask.SequenceEqual(_smoothMask);
        }

        public override int GetHashCode()
        {
            int h = _pathVertices.Length;
            foreach (var v in _pathVertices)
                h = unchecked(h * 31 + v.GetHashCode());
            return h;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1} vertices)", GetType().Name, _pathVertices.Length);
        }
    }
}
