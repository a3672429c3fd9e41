/*
 * Pairs a geometric Arc with the list of wireframe edges given as its segments. It also holds
 * references to the owning wireframe and to a covering plane, and both of those can be set only
 * through protected internal setters.
 */
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;

namespace Welnevan.Wireframe
{
    public class WireframeSegmentedArc : WireframeComponent
    {
        #region props

        public Arc Arc { get; }

        [Ref]
        public WireframeModel Wireframe { get; protected internal set; }

        [Ref]
        public CoveringPlane CoveringPlane { get; protected internal set; }

        #endregion

        #region fields

        [WeakCollection(WeaknessMode.ContainsStrong)]
        protected List<WireframeEdge> _edges;

        #endregion

        #region ctor

        protected internal WireframeSegmentedArc()
        {
        }

        /// <summary>
        /// The segments are copied into a new list here, so later changes to the passed sequence do
        /// not alter Edges or EdgeCount.
        /// </summary>
        protected internal WireframeSegmentedArc(Arc arc, IEnumerable<WireframeEdge> segments)
        {
            Arc = arc;
            _edges = new List<WireframeEdge>(segments);
        }

        #endregion

        #region IEdgeCollection

        public IEnumerable<WireframeEdge> Edges => _edges;
        public int EdgeCount => _edges.Count;

        #endregion
    }
}
