using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// Decides at which vertices of a path or loop the surface of an extrusion runs on smoothly
    /// (one shared normal) and at which it breaks into an edge (a normal for each side).
    /// </summary>
    [Serializable]
    public abstract class SmoothingTechnique
    {
        /// <summary>
        /// One flag a vertex: true where the vertex is smooth. For an open path the end vertices
        /// have a single neighbour; for a closed loop the last vertex joins the first.
        /// </summary>
        public abstract bool[] GetSmoothMask(IList<Vect3> vertices, bool closed);
    }

    /// <summary>
    /// The same flag at every vertex.
    /// </summary>
    [Serializable]
    internal sealed class HomogeneSmoothing : SmoothingTechnique, IEquatable<HomogeneSmoothing>
    {
        public bool Smooth { get; }

        public HomogeneSmoothing(bool smooth)
        {
            Smooth = smooth;
        }

        public override bool[] GetSmoothMask(IList<Vect3> vertices, bool closed)
        {
            var mask = new bool[vertices.Count];
            for (int i = 0; i < mask.Length; i++)
                mask[i] = Smooth;
            return mask;
        }

        public bool Equals(HomogeneSmoothing other) { return other != null && other.Smooth == Smooth; }

        public override bool Equals(object obj) { return Equals(obj as HomogeneSmoothing); }

        public override int GetHashCode() { return Smooth.GetHashCode(); }

        public override string ToString() { return Smooth ? "Smooth everywhere" : "Rude"; }
    }

    /// <summary>
    /// The flags given one a vertex; vertices beyond the mask are not smooth.
    /// </summary>
    [Serializable]
    public sealed class SmoothByMask : SmoothingTechnique, IEquatable<SmoothByMask>
    {
        private readonly bool[] _mask;

        public SmoothByMask(bool[] mask)
        {
            _mask = (bool[])mask.Clone();
        }

        public override bool[] GetSmoothMask(IList<Vect3> vertices, bool closed)
        {
            var mask = new bool[vertices.Count];
            for (int i = 0; i < mask.Length && i < _mask.Length; i++)
                mask[i] = _mask[i];
            return mask;
        }

        public bool Equals(SmoothByMask other)
        {
            if (other == null || other._mask.Length != _mask.Length)
                return false;
            for (int i = 0; i < _mask.Length; i++)
                if (other._mask[i] != _mask[i])
                    return false;
            return true;
        }

        public override bool Equals(object obj) { return Equals(obj as SmoothByMask); }

        public override int GetHashCode()
        {
            int h = _mask.Length;
            foreach (bool b in _mask)
                h = unchecked(h * 31 + (b ? 1 : 0));
            return h;
        }
    }

    /// <summary>
    /// A vertex is smooth where the path turns by less than the angle limit (radians) there;
    /// the ends of an open path are not smooth.
    /// </summary>
    [Serializable]
    public sealed class SmoothByAngleLimit : SmoothingTechnique, IEquatable<SmoothByAngleLimit>
    {
        public float AngleLimit { get; }

        /// <summary>
        /// Callers give the angle in radians as a double.
        /// </summary>
        public SmoothByAngleLimit(double angleLimit)
        {
            AngleLimit = (float)angleLimit;
        }

        public override bool[] GetSmoothMask(IList<Vect3> vertices, bool closed)
        {
            int n = vertices.Count;
            var mask = new bool[n];
            for (int i = 0; i < n; i++)
            {
                if (!closed && (i == 0 || i == n - 1))
                    continue;
                Vect3 incoming = vertices[i] - vertices[(i + n - 1) % n];
                Vect3 outgoing = vertices[(i + 1) % n] - vertices[i];
                mask[i] = Vect3.EnclosingAngle(incoming, outgoing) < AngleLimit;
            }
            return mask;
        }

        public bool Equals(SmoothByAngleLimit other) { return other != null && other.AngleLimit == AngleLimit; }

        public override bool Equals(object obj) { return Equals(obj as SmoothByAngleLimit); }

        public override int GetHashCode() { return AngleLimit.GetHashCode(); }
    }

    public static class SmoothingTechniques
    {
        /// <summary>
        /// No vertex is smooth.
        /// </summary>
        public static readonly SmoothingTechnique Rude = new HomogeneSmoothing(false);

        /// <summary>
        /// Every vertex is smooth.
        /// </summary>
        public static readonly SmoothingTechnique Everywhere = new HomogeneSmoothing(true);

        public static SmoothingTechnique GetHomogene(bool smooth)
        {
            return smooth ? Everywhere : Rude;
        }
    }
}
