using Welnevan.Math.Topology;

namespace Welnevan.MathF.Utils.Topology
{
    /// <summary>
    /// Handles exceptional cases for TopologyCorrector explicitly.
    /// </summary>
    public class TopologyCorrectionFailedException : TopologyAlgorithmException<IPlanarGeometricGraph>
    {
        /// <summary>
        /// Gets the edge that caused the failure.
        /// </summary>
        public IEdge2 Edge { get; }

        /// <summary>
        /// Created a new TopologyCorrectionFailedException.
        /// </summary>
        public TopologyCorrectionFailedException(IEdge2 edge, IPlanarGeometricGraph topology)
            : base(topology, "Triangle wireframe simplification failed: an intersection edge must be collapsed!", null)
        {
            // Edge holds the edge that caused the failure, so callers can find it.
            Edge = edge;
        }
    }
}
