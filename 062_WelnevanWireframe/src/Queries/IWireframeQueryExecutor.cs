using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;

namespace Welnevan.Wireframe.Queries
{
    /// <summary>
    /// Spatial lookup for one group's elements, kept current by the Add and Remove calls.
    /// </summary>
    public interface IWireframeQueryExecutor
    {
        WireframeGroup OwnerGroup { get; }

        /// <summary>
        /// Rebuilds any index; runs after an edit when UpdateQueryExecutor is set.
        /// </summary>
        void Update();

        /// <summary>
        /// Finds the vertex at the position.
        /// </summary>
        WireframeVertex FindVertex(Vect3 position);

        /// <summary>
        /// Finds vertices, edges and faces at the specified position and filter.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="resultElementFilter">The result element filter.</param>
        /// <param name="plusFilter">The plus filter.</param>
        /// <param name="omitHiddenElements">if set to <c>true</c> [omit hidden elements].</param>
        WireframeQueryResult FindAll(Vect3 position, ElementKind resultElementFilter = ElementKind.Vertex | ElementKind.Edge | ElementKind.Face,
                                     GiveMeAnInformativeNamePlease plusFilter = GiveMeAnInformativeNamePlease.All,
                                     bool omitHiddenElements = false);

        /// <summary>
        /// Finds vertices, edges and faces at the specified segment and filter.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="resultElementFilter">The result element filter.</param>
        /// <param name="plusFilter">The plus filter.</param>
        /// <param name="omitHiddenElements">if set to <c>true</c> [omit hidden elements].</param>
        WireframeQueryResult FindAll(LineSegment3 segment, ElementKind resultElementFilter = ElementKind.Vertex | ElementKind.Edge | ElementKind.Face,
                                     GiveMeAnInformativeNamePlease plusFilter = GiveMeAnInformativeNamePlease.All,
                                     bool omitHiddenElements = false);

        /// <summary>
        /// Each element must be added once and removed with the same instance, or queries keep
        /// returning stale elements.
        /// </summary>
        void AddVertex(WireframeVertex pVertex);
        void RemoveVertex(WireframeVertex pVertex);

        void AddEdge(WireframeEdge pEdge);
        void RemoveEdge(WireframeEdge pEdge);
        void AddFace(WireframeFace pFace);
        void RemoveFace(WireframeFace pFace);

        /// <summary>
        /// Marks the index stale; implementations may do nothing if they keep no index.
        /// </summary>
        void Invalidate();
    }
}
