/*
 * Holds one 2D vertex position and a list of weighted joint influences, where joints are
 * identified by index into a caller-supplied array. It blends those joints' current vertex
 * transforms into one matrix to compute the deformed position. Weights are stored unnormalized,
 * and a running sum is updated on every add or remove. Each weight is divided by that sum only
 * when it is used. CalculateSkinnedPosition reads each joint's CurrentVertexTransform, so its
 * result reflects whatever pose the joints were last updated to.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Skinning
{
    public struct VertexWeight{
        public int JointIndex;
        public double Weight;

        public VertexWeight(int jointIndex, double weight)
        {
            JointIndex = jointIndex;
            Weight = weight;
        }

        public override string ToString()
        {
            return string.Format("Joint {0}: {1}", JointIndex, Weight);
        }
    }

    /// <summary>
    /// Class that takes control over a certain vertex in the mesh.
    /// </summary>
    public class SkinnedVertex
    {
        private readonly List<VertexWeight> _weights = new List<VertexWeight>();
        /// <summary>
        /// Running total of every weight in _weights; it must change in step with each add and
        /// removal, since normalization divides by it.
        /// </summary>
        private double _sumOfWeights;

        public readonly Vect2 Position;

        public SkinnedVertex(Vect2 position)
        {
            Position = position;
        }

        /// <summary>
        /// Takes the current transformation matrix of the joint (will be set by AnimatedTriangleMesh).
        /// </summary>
        /// <param name="joints"></param>
        /// <returns></returns>
        public Vect2 CalculateSkinnedPosition(Joint2[] joints)
        {
            // With no influences, or weights summing to about zero, normalizing would divide by
            // zero, so the origin is returned instead.
            if (ApproximateComparer.Default.IsZero(_sumOfWeights))
                return Vect2.Zero;

            var result = Matrix3x3.Zero;
            foreach (var weight in _weights)
            {
                // Example: weights 1 and 3 give a sum of 4, so the joints contribute 0.25 and 0.75
                // of the blended matrix.
                var weightPct = weight.Weight/_sumOfWeights;
                // JointIndex must be a valid index into joints, or the array access throws.
                result += joints[weight.JointIndex].CurrentVertexTransform * weightPct;
            }

            return result.HomogeneTransform(Position);
        }

        public void AddInfluence(int jointIdx, double weight = 1.0)
        {
            // The same joint may be added more than once; each entry counts separately toward the
            // sum.
            _weights.Add(new VertexWeight( jointIdx, weight));
            _sumOfWeights += weight;
        }
        
        public bool RemoveInfluence(int jointIdx)
        {
            // Only the first entry for jointIdx is removed; later duplicates stay.
            for (var i = 0; i < _weights.Count; i++)
            {
                var w = _weights[i];
                if (jointIdx != w.JointIndex)
                    continue;
                
                _sumOfWeights -= w.Weight;
                _weights.RemoveAt(i);
                return true;
            }
            return false;
        }

        public void RemoveTooSmallInfluences(ref ApproximateComparer thresholdApx)
        {
            for (var i = 0; i < _weights.Count; i++)
            {
                var w = _weights[i];
                // The ratio uses the current sum, which shrinks as entries are removed, so later
                // entries are judged against the smaller total.
                if (!thresholdApx.IsZero(w.Weight/_sumOfWeights))
                    continue;

                _sumOfWeights -= w.Weight;
                _weights.RemoveAt(i);
                // Step back so the element that shifted into slot i is checked too.
                i--;
            }
        }

        public override string ToString()
        {
            if (_weights.Count == 1)
                return string.Format("{0}, Joint {1}: {2}",
                    Position, _weights[0].JointIndex, _weights[0].Weight/_sumOfWeights);

            return string.Format("{0}, JointCount: {1}",
                Position,
                _weights.Count);
        }
    }
}
