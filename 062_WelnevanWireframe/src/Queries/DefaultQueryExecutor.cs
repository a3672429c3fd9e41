/*
 * Answers point and segment hit queries over a group's wireframe by scanning three private lists
 * of vertices, edges and faces, which change only through the Add and Remove methods. A point
 * query tries vertices first, then edges, then faces, and stops at the first kind that gives any
 * hit. When the filter asks for them, it adds the edges and faces that touch those hits. Vertex
 * and bounding-box tests use the model's general tolerance, while edge and face containment use
 * the face-detection tolerance. Results stay lazy LINQ queries until the result struct's
 * constructor deduplicates and copies them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Wireframe.Queries
{
    [Obsolete(
        "This class will be removed, since it's almost identical to AdvancedQueryExecutor. The latter one is a bit faster and well... a bit more advanced.")
    ]
    public class DefaultQueryExecutor
        : IWireframeQueryExecutor
    {
        #region members

        private readonly WireframeGroup _ownerGroup;
        private readonly List<WireframeVertex> VertexList;
        private readonly List<WireframeEdge> EdgeList;
        private readonly List<WireframeFace> FaceList;
        /// <summary>
        /// These fields are not readonly because the queries pass the comparers by ref, which C#
        /// rejects for readonly fields outside a constructor.
        /// </summary>
        private ApproximateComparer FaceApx;
        private ApproximateComparer EdgeApx;
        private ApproximateComparer DefaultApx;

        #endregion

        public DefaultQueryExecutor(WireframeGroup ownerGroup)
        {
            EdgeApx = WireframeModel.FaceDetectionApx;
            FaceApx = WireframeModel.FaceDetectionApx;
            DefaultApx = WireframeModel.Apx;
            VertexList = new List<WireframeVertex>();
            EdgeList = new List<WireframeEdge>();
            FaceList = new List<WireframeFace>();
            _ownerGroup = ownerGroup;
        }

        #region IWireframeQueryExecutor Members

        public WireframeGroup OwnerGroup { get { return _ownerGroup; } }

        [Obsolete("This function doesn't take plusFilter into account. Use AdvancedQueryExecutor instead!")]
        public WireframeQueryResult FindAll(Vect3 position, ElementKind resultElementFilter, GiveMeAnInformativeNamePlease plusFilter,
            bool omitHiddenElements)
        {
            var vertexResult = Enumerable.Empty<WireframeVertex>();
            var edgeResult = Enumerable.Empty<WireframeEdge>();
            var faceResult = Enumerable.Empty<WireframeFace>();

            if (resultElementFilter.ContainsVert())
            {
                // This deferred query runs once inside Any and again when the result is built.
                vertexResult = VertexList.Where(v => DefaultApx.IsZero2(Vect3.SquaredDistance(v.Coords, position)));
                // Any vertex hit ends the query here, so edges and faces passing through the point
                // are not searched. The edges and faces returned are those incident to the hit
                // vertices, and only the visible ones when omitHiddenElements is set.
                if (vertexResult.Any())
                {
                    if (resultElementFilter.ContainsEdge())
                        edgeResult = vertexResult.SelectMany(
                            v => omitHiddenElements ? v.EdgesVisible : v.AllEdges);
                    if (resultElementFilter.ContainsFace())
                        faceResult = vertexResult.SelectMany(
                            v => omitHiddenElements ? v.FacesVisible : v.AllFaces);
                    return new WireframeQueryResult(vertexResult, edgeResult, faceResult);
                }
            }

            if (resultElementFilter.ContainsEdge())
            {
                // The cheap box test runs first and, through &&, skips the exact segment test for
                // edges whose box misses the point.
                edgeResult = EdgeList.Where(
                    e => e.Segment.BoundingBox.Contains(position, ref DefaultApx) && e.Segment.ContainsPoint(position, ref EdgeApx)
                    );
                if (edgeResult.Any())
                {
                    if (resultElementFilter.ContainsFace())
                        faceResult = edgeResult.SelectMany(
                            e => omitHiddenElements ? e.FacesVisible : e.AllFaces);
                    return new WireframeQueryResult(vertexResult, edgeResult, faceResult);
                }
            }

            // Reached only when the filter excludes vertices and edges or neither gives a hit; for
            // example, a point well inside a face returns that face alone.
            if (resultElementFilter.ContainsFace()) faceResult = FaceList.Where(f => f.ContainsPoint(ref position, ref FaceApx));

            return new WireframeQueryResult(vertexResult, edgeResult, faceResult);
        }

        [Obsolete("This function doesn't take plusFilter into account. Use AdvancedQueryExecutor instead!")]
        public WireframeQueryResult FindAll(LineSegment3 segment, ElementKind resultElementFilter, GiveMeAnInformativeNamePlease plusFilter, bool omitHiddenElements)
        {
            var vertexResult = Enumerable.Empty<WireframeVertex>();
            var edgeResult = Enumerable.Empty<WireframeEdge>();
            var faceResult = Enumerable.Empty<WireframeFace>();

            if (resultElementFilter.ContainsVert())
            {
                // Vertices lying on the segment within tolerance; as with points, any hit returns
                // at once with the incident edges and faces.
                vertexResult =
                    VertexList.Where(
                        v => segment.BoundingBox.Contains(v.Coords, ref DefaultApx) && segment.ContainsPoint(v.Coords, ref EdgeApx));

                if (vertexResult.Any())
                {
                    if (resultElementFilter.ContainsEdge())
                        edgeResult = vertexResult.SelectMany(
                            v => omitHiddenElements ? v.EdgesVisible : v.AllEdges);
                    if (resultElementFilter.ContainsFace())
                        faceResult = vertexResult.SelectMany(
                            v => omitHiddenElements ? v.FacesVisible : v.AllFaces);
                    return new WireframeQueryResult(vertexResult, edgeResult, faceResult);
                }
            }

            if (resultElementFilter.ContainsEdge())
            {
                throw new NotImplementedException("Gotta think about this. IntersectionInfo kinda makes it non-trivial.");
            }

            if (resultElementFilter.ContainsFace())
            {
                throw new NotImplementedException("Gotta think about this. IntersectionInfo kinda makes it non-trivial.");
            }

            return new WireframeQueryResult(vertexResult, edgeResult, faceResult);
        }

        public WireframeVertex FindVertex(Vect3 position)
        {
            // Returns the earliest added vertex within tolerance, or null when none is; unlike
            // FindAll, no filter or visibility applies.
            return VertexList.FirstOrDefault(v => DefaultApx.IsZero(Vect3.Distance(v.Coords, position)));
        }

        public void Update()
        {
        }

        public void Invalidate()
        {
        }

        #endregion

        #region friends

        /// <summary>
        /// There is no duplicate check: adding an element twice stores it twice. FindAll's Distinct
        /// hides the second copy, and a single Remove then drops only one of them.
        /// </summary>
        public void AddVertex(WireframeVertex vertex)
        {
            VertexList.Add(vertex);
        }

        public void RemoveVertex(WireframeVertex pVertex)
        {
            // List.Remove drops the first matching entry and returns false without throwing when
            // the element is absent.
            VertexList.Remove(pVertex);
        }

        public void AddEdge(WireframeEdge pEdge)
        {
            EdgeList.Add(pEdge);
        }

        public void RemoveEdge(WireframeEdge pEdge)
        {
            EdgeList.Remove(pEdge);
        }

        public void AddFace(WireframeFace pFace)
        {
            FaceList.Add(pFace);
        }

        public void RemoveFace(WireframeFace pFace)
        {
            FaceList.Remove(pFace);
        }

        #endregion
    }
}
