/*
 * Exception for a failed topology algorithm that carries the planar graph involved, along with a
 * message and optional inner exception.
 */
using System;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;


namespace Welnevan.Math.Topology
{
    public class TopologyAlgorithmException<TPlanarGraph> : MathAlgorithmException
    {
        public TPlanarGraph Graph
        {
            get;
        }
        public TopologyAlgorithmException(TPlanarGraph topology, String message, Exception innerException = null)
            : base(message, innerException)
        {
            Graph = topology;
        }
    }
}
