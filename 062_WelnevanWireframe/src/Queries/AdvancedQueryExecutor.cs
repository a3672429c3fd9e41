/*
 * Answers spatial hit-test queries against one wireframe group. Given a point or a line segment
 * plus bit flags, it returns the matching vertices, edges and faces as a WireframeQueryResult. It
 * keeps its own lists of the group's vertices, edges and faces, copied at construction and kept
 * current through the Add and Remove methods. A tolerance-keyed VectorMap from coordinates to
 * vertices answers position lookups while vertexMapSynchronized is true; otherwise lookups fall
 * back to a linear scan. Each FindAll tries the element kinds in the order vertex, edge, face, and
 * FilterEdges narrows segment-query edges by how each edge meets the segment. Most results are
 * lazy LINQ sequences, so they read the lists when enumerated, not when FindAll returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Welnevan.Collections;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Wireframe.Queries
{
    /// <summary>
    /// Query executor bound to one WireframeGroup. Its lists are snapshots, so the group's later
    /// changes reach it only through AddVertex, RemoveVertex, AddEdge, RemoveEdge, AddFace and
    /// RemoveFace, plus Invalidate and Update for the vertex map.
    /// </summary>
    public class AdvancedQueryExecutor : IWireframeQueryExecutor
    {
        #region Data

        /// <summary>
        /// Coordinate-to-vertex index built with DefaultApx, so a lookup matches within that
        /// tolerance rather than by exact equality. It is trusted only while vertexMapSynchronized
        /// is true; otherwise it may be empty or partial.
        /// </summary>
        private readonly VectorMap<Vect3, WireframeVertex> VertexMap;
        /// <summary>
        /// Own copies made with ToList in the constructor. Adding to or removing from them does not
        /// touch the group's collections, and the reverse is also true.
        /// </summary>
        private readonly List<WireframeVertex> VertexList;
        private readonly List<WireframeEdge> EdgeList;
        private readonly List<WireframeFace> FaceList;

        /// <summary>
        /// The three comparers are not readonly because every query passes them by ref, and C#
        /// forbids passing a readonly field by ref outside a constructor. FaceApx and EdgeApx both
        /// start from WireframeModel.FaceDetectionApx.
        /// </summary>
        private ApproximateComparer FaceApx;
        private ApproximateComparer EdgeApx;
        /// <summary>
        /// Tolerance used for vertex coincidence, bounding-box containment and the VertexMap keys.
        /// It starts as WireframeModel.Apx.
        /// </summary>
        private ApproximateComparer DefaultApx;
        /// <summary>
        /// True only while VertexMap holds exactly the vertices of VertexList. It starts false, so
        /// the constructor's Update always builds the map. RemoveVertex and Invalidate can clear
        /// it, and RebuildVertexMap sets it again.
        /// </summary>
        private bool vertexMapSynchronized;

        #endregion

        #region Constructor

        /// <summary>
        /// The tolerances must be assigned before VertexMap is created, because the map takes
        /// DefaultApx at creation. The lists must be filled before Update, because the rebuild
        /// reads VertexList.
        /// </summary>
        public AdvancedQueryExecutor(WireframeGroup ownerGroup)
        {
            OwnerGroup = ownerGroup;
            EdgeApx = WireframeModel.FaceDetectionApx;
            FaceApx = WireframeModel.FaceDetectionApx;
            DefaultApx = WireframeModel.Apx;
            // The map captures DefaultApx as it is at this point. Later changes to the field do
            // not re-key entries that already exist.
            VertexMap = new VectorMap<Vect3,WireframeVertex>(DefaultApx);
            VertexList = ownerGroup.Verts.ToList();
            EdgeList = OwnerGroup.Edges.ToList();
            FaceList = OwnerGroup.Faces.ToList();
            // The flag is still false here, so this call always runs RebuildVertexMap and the
            // executor starts with a synchronized map.
            Update();
        }

        /// <summary>
        /// Repopulates the index from scratch. Clearing first drops entries left by earlier
        /// AddVertex calls or by vertices that have since moved or been removed. Setting the flag
        /// last means it is raised only after every vertex is in.
        /// </summary>
        private void RebuildVertexMap()
        {
            VertexMap.Clear();
            foreach( WireframeVertex v in VertexList )
                VertexMap[v.Coords] = v;
            vertexMapSynchronized = true;
        }
        #endregion

        #region EdgeFilter

        /// <summary>
        /// Narrows candidate edges by the relation between each edge and the query segment. The six
        /// flag bits give 64 combinations, and each one returns a single lazy Where. When many bits
        /// are set, the branch excludes the relations that were not asked for. When few are set, it
        /// includes only the requested ones. Example: with only SegmentXCrossEdge set, control
        /// reaches the third block and returns edges where MeetInXPose holds.
        /// </summary>
        private IEnumerable<WireframeEdge> FilterEdges(IEnumerable<WireframeEdge> input, LineSegment3 segment, GiveMeAnInformativeNamePlease filter)
        {
            // Relations used below: SegmentInsideEdge means the edge's segment contains the query
            // segment, EdgeInsideSegment means the reverse, the X, T and L bits mean MeetInXPose,
            // MeetInTPose and MeetInLPose, and hooks means HooksInSegment. All tests use EdgeApx.
            bool segInEdge = (filter & GiveMeAnInformativeNamePlease.SegmentInsideEdge) != 0;
            bool edgeInSeg = (filter & GiveMeAnInformativeNamePlease.EdgeInsideSegment) != 0;
            bool segXEdge = (filter & GiveMeAnInformativeNamePlease.SegmentXCrossEdge) != 0;
            bool segTEdge = (filter & GiveMeAnInformativeNamePlease.SegmentTCrossEdge) != 0;
            bool segLEdge = (filter & GiveMeAnInformativeNamePlease.SegmentLCrossEdge) != 0;
            bool hooksInEdge = (filter & GiveMeAnInformativeNamePlease.SegmentHooksInEdge) != 0;

            #region First if : segInEdge
            // Every path inside this block returns. So each later block runs only when all the
            // bits tested by the blocks before it are clear; for example, the third block assumes
            // both containment bits are off.
            if( segInEdge )
            {
                #region Segment inside edge and edge inside segment
                // With both containment bits set, the branches below drop only the edges whose
                // crossing kinds were not requested. Example: with all six bits set, the input
                // comes back unchanged.
                if( edgeInSeg )
                {
                    if( segXEdge )
                    {
                        if( segTEdge )
                        {
                            if( segLEdge )
                            {
                                // Here all five relation bits other than hooking are set, so the
                                // only edges removed are those that hook into the segment.
                                if( !hooksInEdge )
                                    return input.Where(e => !e.Segment.HooksInSegment(segment, ref EdgeApx));
                                else
                                    return input;
                            }
                            else
                            {
                                if( !hooksInEdge )
                                    return input.Where(e => !e.Segment.HooksInSegment(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !e.Segment.MeetInLPose(segment, ref EdgeApx));
                            }
                        }
                        else
                        {
                            if( segLEdge )
                            {
                                if( !hooksInEdge )
                                    return input.Where(e => !e.Segment.MeetInTPose(segment, ref EdgeApx)
                                                            && !e.Segment.HooksInSegment(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !e.Segment.MeetInTPose(segment, ref EdgeApx));
                            }
                            else
                            {
                                if( !hooksInEdge )
                                    return input.Where(e => !e.Segment.HooksInSegment(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInTPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !e.Segment.MeetInTPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                            }
                        }
                    }
                    else
                    {
                        if( segTEdge )
                        {
                            if( segLEdge )
                            {
                                if( !hooksInEdge )
                                    return input.Where(e => !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                            && !e.Segment.HooksInSegment(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !e.Segment.MeetInXPose(segment, ref EdgeApx));
                            }
                            else
                            {
                                if( !hooksInEdge )
                                    return input.Where(e => !e.Segment.HooksInSegment(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                            }
                        }
                        else
                        {
                            if( segLEdge )
                            {
                                if( !hooksInEdge )
                                    return input.Where(e => !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInTPose(segment, ref EdgeApx)
                                                            && !e.Segment.HooksInSegment(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInTPose(segment, ref EdgeApx));
                            }
                            else
                            {
                                // Both containment bits are set and none of the others, so this
                                // branch switches to the inclusive form: it keeps only edges where
                                // one of the two segments contains the other.
                                if( !hooksInEdge )
                                    return input.Where(
                                        e => e.Segment.ContainsSegment(segment, ref EdgeApx)
                                             || segment.ContainsSegment(e.Segment, ref EdgeApx));
                                else
                                    return input.Where(e => !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInTPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                            }
                        }
                    }
                }
                #endregion

                #region Segment inside edge only
                else
                {
                    // In this half only SegmentInsideEdge of the two containment bits is set. The
                    // exclusion forms therefore always add !segment.ContainsSegment(e.Segment), so
                    // edges lying inside the query segment are dropped.
                    if( segXEdge )
                    {
                        if( segTEdge )
                        {
                            if( segLEdge )
                            {
                                if( !hooksInEdge )
                                    return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                            && !e.Segment.HooksInSegment(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx));
                            }
                            else
                            {
                                if( !hooksInEdge )
                                    return input.Where(e => !e.Segment.HooksInSegment(segment, ref EdgeApx)
                                                            && !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                            && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                            && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                            }
                        }
                        else
                        {
                            if( segLEdge )
                            {
                                if( !hooksInEdge )
                                    return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                            && !e.Segment.MeetInTPose(segment, ref EdgeApx)
                                                            && !e.Segment.HooksInSegment(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                            && !e.Segment.MeetInTPose(segment, ref EdgeApx));
                            }
                            else
                            {
                                if( !hooksInEdge )
                                    return input.Where(
                                        e => e.Segment.ContainsSegment(segment, ref EdgeApx) || e.Segment.MeetInXPose(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                            && !e.Segment.MeetInTPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                            }
                        }
                    }
                    else
                    {
                        if( segTEdge )
                        {
                            if( segLEdge )
                            {
                                if( !hooksInEdge )
                                    return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                            && !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                            && !e.Segment.HooksInSegment(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                            && !e.Segment.MeetInXPose(segment, ref EdgeApx));
                            }
                            else
                            {
                                if( !hooksInEdge )
                                    return input.Where(
                                        e => e.Segment.ContainsSegment(segment, ref EdgeApx) || e.Segment.MeetInTPose(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                            && !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                            }
                        }
                        else
                        {
                            if( segLEdge )
                            {
                                if( !hooksInEdge )
                                    return input.Where(
                                        e => e.Segment.ContainsSegment(segment, ref EdgeApx) || e.Segment.MeetInLPose(segment, ref EdgeApx));
                                else
                                    return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                            && !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                            && !e.Segment.MeetInTPose(segment, ref EdgeApx));
                            }
                            else
                            {
                                // Only SegmentInsideEdge is set: the result is the edges whose
                                // segment fully contains the query segment. With the hook bit also
                                // set, hooking edges are added to that set.
                                if( !hooksInEdge )
                                    return input.Where(e => e.Segment.ContainsSegment(segment, ref EdgeApx));
                                else
                                    return input.Where(
                                        e => e.Segment.ContainsSegment(segment, ref EdgeApx) || e.Segment.HooksInSegment(segment, ref EdgeApx));
                            }
                        }
                    }
                }
                #endregion
            }
            #endregion

            #region Second if : edgeInSeg
            // Reached with SegmentInsideEdge clear. The exclusion forms here always reject
            // e.Segment.ContainsSegment(segment), and the inclusion forms start from edges that
            // lie inside the query segment.
            if( edgeInSeg )
            {
                if( segXEdge )
                {
                    if( segTEdge )
                    {
                        if( segLEdge )
                        {
                            if( !hooksInEdge )
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                        && !e.Segment.HooksInSegment(segment, ref EdgeApx));
                            else
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx));
                        }
                        else
                        {
                            if( !hooksInEdge )
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                        && !e.Segment.HooksInSegment(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                            else
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                        }
                    }
                    else
                    {
                        if( segLEdge )
                        {
                            if( !hooksInEdge )
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInTPose(segment, ref EdgeApx)
                                                        && !e.Segment.HooksInSegment(segment, ref EdgeApx));
                            else
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInTPose(segment, ref EdgeApx));
                        }
                        else
                        {
                            if( !hooksInEdge )
                                return input.Where(e => segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                        || e.Segment.MeetInXPose(segment, ref EdgeApx));
                            else
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInTPose(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                        }
                    }
                }
                else
                {
                    if( segTEdge )
                    {
                        if( segLEdge )
                        {
                            if( !hooksInEdge )
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                        && !e.Segment.HooksInSegment(segment, ref EdgeApx));
                            else
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInXPose(segment, ref EdgeApx));
                        }
                        else
                        {
                            if( !hooksInEdge )
                                return input.Where(e => segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                        || e.Segment.MeetInTPose(segment, ref EdgeApx));
                            else
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                        }
                    }
                    else
                    {
                        if( segLEdge )
                        {
                            if( !hooksInEdge )
                                return input.Where(e => segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                        || e.Segment.MeetInLPose(segment, ref EdgeApx));
                            else
                                return input.Where(e => !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                        && !e.Segment.MeetInTPose(segment, ref EdgeApx));
                        }
                        else
                        {
                            if( !hooksInEdge )
                                return input.Where(e => segment.ContainsSegment(e.Segment, ref EdgeApx));
                            else
                                return input.Where(e => segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                        || e.Segment.HooksInSegment(segment, ref EdgeApx));
                        }
                    }
                }
            }
            #endregion

            #region Third if : segXEdge
            // Both containment bits are clear from here on. With X, T and L all set, only the two
            // containment relations, and hooking when its bit is absent, are excluded.
            if( segXEdge )
            {
                if( segTEdge )
                {
                    if( segLEdge )
                    {
                        if( !hooksInEdge )
                            return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                    && !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                    && !e.Segment.HooksInSegment(segment, ref EdgeApx));
                        else
                            return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                    && !e.Segment.ContainsSegment(segment, ref EdgeApx));
                    }
                    else
                    {
                        // X and T without L or hook gives the inclusive union of edges crossing in
                        // an X pose or a T pose. Adding the hook bit switches to excluding
                        // containment and L pose instead.
                        if( !hooksInEdge )
                            return input.Where(e => e.Segment.MeetInXPose(segment, ref EdgeApx)
                                                    || e.Segment.MeetInTPose(segment, ref EdgeApx));
                        else
                            return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                    && !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                    && !e.Segment.MeetInLPose(segment, ref EdgeApx));
                    }
                }
                else
                {
                    if( segLEdge )
                    {
                        if( !hooksInEdge )
                            return input.Where(e => segment.MeetInLPose(e.Segment, ref EdgeApx)
                                                    || e.Segment.MeetInXPose(segment, ref EdgeApx));
                        else
                            return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                    && !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                    && !e.Segment.MeetInTPose(segment, ref EdgeApx));
                    }
                    else
                    {
                        if( !hooksInEdge )
                            return input.Where(e => e.Segment.MeetInXPose(segment, ref EdgeApx));
                        else
                            return input.Where(e => segment.MeetInXPose(e.Segment, ref EdgeApx)
                                                    || e.Segment.HooksInSegment(segment, ref EdgeApx));
                    }
                }
            }
            #endregion

            #region Fourth if : segTEdge
            // X is also clear here, so the T block picks from the T, L and hook tests. With T and
            // L set and no hook bit, the result is the union of the T-pose and L-pose tests.
            if( segTEdge )
            {
                if( segLEdge )
                {
                    if( !hooksInEdge )
                        return input.Where(e => segment.MeetInTPose(e.Segment, ref EdgeApx)
                                                || e.Segment.MeetInLPose(segment, ref EdgeApx));
                    else
                        return input.Where(e => !segment.ContainsSegment(e.Segment, ref EdgeApx)
                                                && !e.Segment.ContainsSegment(segment, ref EdgeApx)
                                                && !e.Segment.MeetInXPose(segment, ref EdgeApx));
                }
                else
                {
                    if( !hooksInEdge )
                        return input.Where(e => e.Segment.MeetInTPose(segment, ref EdgeApx));
                    else
                        return input.Where(e => segment.MeetInTPose(e.Segment, ref EdgeApx)
                                                || e.Segment.HooksInSegment(segment, ref EdgeApx));
                }
            }
            #endregion

            #region Fifth if : segLEdge
            // Only L and possibly hook remain. With L alone, the result is the edges meeting the
            // segment in an L pose.
            if( segLEdge )
            {
                if( !hooksInEdge )
                    return input.Where(e => e.Segment.MeetInLPose(segment, ref EdgeApx));
                else
                    return input.Where(e => segment.MeetInLPose(e.Segment, ref EdgeApx)
                                            || e.Segment.HooksInSegment(segment, ref EdgeApx));
            }
            #endregion

            #region Sixth if : hooksInEdge
            // The hook bit alone keeps the edges that hook into the segment.
            if( hooksInEdge )
                return input.Where(e => e.Segment.HooksInSegment(segment, ref EdgeApx));
            #endregion

            // No relation bit was set, so nothing matches. This is also the result for a filter
            // carrying only bits that this method does not read.
            return Enumerable.Empty<WireframeEdge>();
        }

        #endregion

        #region FaceFilter

        private IEnumerable<WireframeFace> FilterFaces(IEnumerable<WireframeFace> input, LineSegment3 segment,GiveMeAnInformativeNamePlease filter)
        {
            return input;
        }

        #endregion
     
        #region Queryfunctions

        /// <summary>
        /// Group whose elements were copied into the lists. It is set once in the constructor.
        /// </summary>
        public WireframeGroup OwnerGroup { get; private set; }

        /// <summary>
        /// Point query. If the Vertex bit is set, the method returns from the vertex section,
        /// whether or not a vertex was found. Otherwise it returns from the edge section if the
        /// Edge bit is set, and only then considers faces on their own. Flags in plusFilter choose
        /// which point-to-element relations count. omitHiddenElements swaps the All* collections
        /// for the *Visible ones where adjacency is used.
        /// </summary>
        public WireframeQueryResult FindAll(Vect3 position, ElementKind resultElementFilter, GiveMeAnInformativeNamePlease plusFilter, bool omitHiddenElements)
        {
            // Every category starts empty, so kinds that are not requested, or flag combinations
            // that no branch handles, come back as empty sequences rather than null.
            IEnumerable<WireframeVertex> verts = Enumerable.Empty<WireframeVertex>();
            IEnumerable<WireframeEdge> edges = Enumerable.Empty<WireframeEdge>();
            IEnumerable<WireframeFace> faces = Enumerable.Empty<WireframeFace>();

            // Vertex-first path: a vertex at the position decides the edges and faces through
            // adjacency, with no geometric test.
            if( (resultElementFilter & ElementKind.Vertex) != 0 )
            {
                WireframeVertex vert;

                // A map miss also falls through to the linear scan, so a stale or partial map
                // cannot hide a vertex that is in the list.
                if( vertexMapSynchronized && VertexMap.TryGetValue(position, out vert) )
                    verts = new[] {vert};
                else
                {
                    // Fallback scan over every vertex, matching when the distance is zero within
                    // DefaultApx. Only the first match is taken, so coincident duplicates yield
                    // one vertex.
                    vert = VertexList.FirstOrDefault
                            (v => DefaultApx.IsZero(Vect3.Distance(v.Coords, position)));
                    if( vert != null )
                        verts = new[] {vert};
                }

                // The vertex array is eager, so this check is cheap and decides between adjacency
                // lookup and geometric edge search.
                if( verts.Any() )
                {
                    if( (resultElementFilter & ElementKind.Edge) != 0 )
                    {
                        // The PointOnEdgeEnd bit selects the InEdges collections, PointOnEdgeStart
                        // selects the OutEdges ones, and both together select the combined
                        // collections. With neither bit set, edges stay empty. Example:
                        // PointOnEdgeEnd alone gives InEdgesVisible, or AllInEdges when hidden
                        // elements are kept.
                        bool edgeStartOnVertex = (plusFilter & GiveMeAnInformativeNamePlease.PointOnEdgeEnd)
                                                 != GiveMeAnInformativeNamePlease.None;
                        bool edgeEndOnVertex = (plusFilter & GiveMeAnInformativeNamePlease.PointOnEdgeStart)
                                               != GiveMeAnInformativeNamePlease.None;
                        // Each pair below differs only in reading the visible or the full
                        // collections.
                        if( omitHiddenElements )
                        {
                            if( edgeStartOnVertex )
                            {
                                if( edgeEndOnVertex )
                                    edges = verts.SelectMany(v => v.EdgesVisible);
                                else
                                    edges = verts.SelectMany(v => v.InEdgesVisible);
                            }
                            else if( edgeEndOnVertex )
                                edges = verts.SelectMany(v => v.OutEdgesVisible);
                        }
                        else
                        {
                            if( edgeStartOnVertex )
                            {
                                if( edgeEndOnVertex )
                                    edges = verts.SelectMany(v => v.AllEdges);
                                else
                                    edges= verts.SelectMany(v => v.AllInEdges);
                            }
                            else if( edgeEndOnVertex )
                                edges = verts.SelectMany(v => v.AllOutEdges);
                        }
                    }

                    // Faces around the vertex are returned only when the PointOnEdgeEnds mask
                    // shares a bit with plusFilter. A face-only request without that mask gets no
                    // faces on this path.
                    if( (resultElementFilter & ElementKind.Face) != 0 && (plusFilter & GiveMeAnInformativeNamePlease.PointOnEdgeEnds) != 0)
                    {
                        if( omitHiddenElements )
                        {
                            faces = verts.SelectMany(v => v.FacesVisible);
                        }
                        else
                            faces = verts.SelectMany(v => v.AllFaces);
                    }
                }
                else
                {
                    // No vertex sits at the position, so edges are searched geometrically. This
                    // happens only when the point may lie inside an edge.
                    if( (resultElementFilter & ElementKind.Edge) != 0 && (plusFilter & GiveMeAnInformativeNamePlease.PointOnEdgeInside) != 0 )
                    {
                        // The bounding-box test runs first as a cheap reject, and the exact
                        // ContainsPoint runs only for edges whose box holds the point.
                        edges =
                            EdgeList.Where(
                                e =>
                                e.Segment.BoundingBox.Contains(position, ref DefaultApx) &&
                                e.Segment.ContainsPoint(position, ref EdgeApx));

                        // Any() runs the edge filter once here, and the returned sequence runs it
                        // again each time it is enumerated.
                        if( edges.Any() )
                        {
                            if( (resultElementFilter & ElementKind.Face) != 0 &&
                                (plusFilter & GiveMeAnInformativeNamePlease.PointOnEdgeInside) != 0 )
                            {
                                if( omitHiddenElements )
                                {
                                    faces = edges.SelectMany(e => e.FacesVisible);
                                }
                                else
                                    faces = edges.SelectMany(e => e.AllFaces);
                            }
                        }

                        else if( (resultElementFilter & ElementKind.Face) != 0 && (plusFilter & GiveMeAnInformativeNamePlease.PointOnFaceInside) != 0 )
                        {
                            // No edge holds the point, so faces that strictly contain it inside
                            // are tried.
                            faces = FaceList.Where(f => f.ContainsPointInside(ref position, ref FaceApx));
                        }
                    }
                    
                    else if ((resultElementFilter & ElementKind.Face) !=0 && (plusFilter & GiveMeAnInformativeNamePlease.PointOnFace) != 0)
                    {
                        // Edges were not requested, or PointOnEdgeInside was not set, so faces are
                        // matched by ContainsPoint alone.
                        faces = FaceList.Where(f => f.ContainsPoint(ref position,ref FaceApx));
                    }

                }
                // Returned even when nothing matched, so the edge and face branches below never
                // run when the Vertex bit is set.
                return new WireframeQueryResult(verts, edges, faces);
            }

           
            
            // Edge-only path without a vertex lookup. The three bits choose which parts of each
            // edge count as a hit: start point, interior or end point. Each combination becomes
            // one predicate behind a bounding-box prefilter.
            if( ( resultElementFilter & ElementKind.Edge ) != 0 )
            {
                bool edgeInside = ( plusFilter & GiveMeAnInformativeNamePlease.PointOnEdgeInside ) != 0;
                bool edgeStartOnPos = ( plusFilter & GiveMeAnInformativeNamePlease.PointOnEdgeStart ) != 0;
                bool edgeEndOnPos = ( plusFilter & GiveMeAnInformativeNamePlease.PointOnEdgeEnd ) != 0;

                // If none of the three bits is set, edges stay empty and faces can come only from
                // the PointOnFaceInside fallback below.
                if( edgeStartOnPos )
                {
                    if( edgeInside )
                    {
                        if( edgeEndOnPos )
                        {
                            // All three parts are requested, so the closed segment test
                            // ContainsPoint covers start, interior and end in one call.
                            edges =
                                EdgeList.Where(
                                    e =>
                                    e.Segment.BoundingBox.Contains(position, ref DefaultApx) &&
                                    e.Segment.ContainsPoint(position, ref EdgeApx));
                        }
                        else
                        {
                            // The start endpoint or the interior counts, but an edge touching the
                            // position only at its End does not.
                            edges =
                                EdgeList.Where(
                                    e =>
                                    e.Segment.BoundingBox.Contains(position, ref DefaultApx) &&
                                    (e.Segment.Start.ApproximateEquals(ref position) ||
                                     e.Segment.ContainsPointInside(position, ref EdgeApx)));
                        }
                    }
                    else if( edgeEndOnPos )
                    {
                        // Endpoints only: the position must coincide with Start or End, and lying
                        // in the middle of the edge does not count.
                        edges =
                            EdgeList.Where(
                                e =>
                                e.Segment.BoundingBox.Contains(position, ref DefaultApx) &&
                                (e.Segment.Start.ApproximateEquals(ref position) ||
                                 e.Segment.End.ApproximateEquals(ref position)));
                    }
                    else
                    {
                        edges =
                            EdgeList.Where(
                                e =>
                                e.Segment.BoundingBox.Contains(position, ref DefaultApx) &&
                                e.Segment.Start.ApproximateEquals(ref position));
                    }
                }
                else if( edgeInside )
                {
                    if( edgeEndOnPos )
                    {
                        edges =
                            EdgeList.Where(
                                e =>
                                e.Segment.BoundingBox.Contains(position, ref DefaultApx) &&
                                (e.Segment.End.ApproximateEquals(ref position) ||
                                 e.Segment.ContainsPointInside(position, ref EdgeApx)));
                    }
                    else
                    {
                        edges =
                            EdgeList.Where(
                                e =>
                                e.Segment.BoundingBox.Contains(position, ref DefaultApx) &&
                                e.Segment.ContainsPointInside(position, ref EdgeApx));
                    }
                }
                else if (edgeEndOnPos)
                {
                    edges =
                            EdgeList.Where(
                                e =>
                                e.Segment.BoundingBox.Contains(position, ref DefaultApx) &&
                                e.Segment.End.ApproximateEquals(ref position));
                }

                // Faces come from the edges found, through adjacency. Only when no edge matched
                // does the method fall back to testing face interiors directly.
                if( edges.Any() )
                {
                    if( ( resultElementFilter & ElementKind.Face ) != 0 )
                    {
                        if( omitHiddenElements )
                        {
                            faces = edges.SelectMany(e => e.FacesVisible);
                        }
                        else
                            faces = edges.SelectMany(e => e.AllFaces);
                    }
                }
                else if( ( resultElementFilter & ElementKind.Face ) != 0 &&
                         ( plusFilter & GiveMeAnInformativeNamePlease.PointOnFaceInside ) != 0 )
                {
                    faces = FaceList.Where(f => f.ContainsPointInside(ref position, ref FaceApx));
                }

                // The face-only section below is skipped once edges were requested.
                return new WireframeQueryResult(verts, edges, faces);
            }

            // Face-only path. The three bits decide whether touching a face at a vertex, on an
            // edge interior or inside its area counts. Example: PointOnFaceInside alone gives
            // faces whose interior strictly holds the point.
            if( ( resultElementFilter & ElementKind.Face ) != 0 )
            {
                bool pointInFace = ( plusFilter & GiveMeAnInformativeNamePlease.PointOnFaceInside ) != 0;
                // The PointOnEdgeEnds mask is set when plusFilter shares any of its bits, so
                // either endpoint flag turns this on.
                bool pointOnEdgeEnd = ( plusFilter & GiveMeAnInformativeNamePlease.PointOnEdgeEnds )
                                      != GiveMeAnInformativeNamePlease.None;
                bool pointInEdge = ( plusFilter & GiveMeAnInformativeNamePlease.PointOnEdgeInside )
                                   != GiveMeAnInformativeNamePlease.None;

                // omitHiddenElements matters here only where faces are matched through their
                // edges; the VertexPositions and ContainsPoint tests read the face as a whole.
                if( pointOnEdgeEnd )
                {
                    if( pointInEdge )
                    {
                        if( pointInFace )
                        {
                            faces = FaceList.Where(f => f.ContainsPoint(ref position, ref FaceApx));
                        }
                        else
                            if( omitHiddenElements )
                                faces =
                                    FaceList.Where(
                                        f =>
                                        f.EdgesVisible.Any(edge => edge.Segment.ContainsPoint(position, ref EdgeApx)));
                            else
                                faces =
                                    FaceList.Where(f => f.AllEdges.Any(
                                                            edge =>
                                                            edge.Segment.ContainsPoint(position, ref EdgeApx)));
                    }
                    else
                    {
                        // A face matches when the position is one of its vertex positions, found
                        // by the collection's Contains, or when it lies strictly inside the face.
                        if( pointInFace )
                            faces = FaceList.Where(f => f.VertexPositions.Contains(position) || f.ContainsPointInside(ref position, ref FaceApx));

                        else
                            faces = FaceList.Where(f => f.VertexPositions.Contains(position));
                    }
                }
                else if( pointInEdge )
                {
                    // Edge interiors count but vertex positions do not, so a point that lies
                    // exactly on a face's corner does not match through the edge test.
                    if( pointInFace )
                    {
                        if( omitHiddenElements )
                            faces =
                                FaceList.Where(
                                    f => f.EdgesVisible.Any(
                                        edge => edge.Segment.ContainsPointInside(position, ref EdgeApx)) ||
                                         f.ContainsPointInside(ref position, ref FaceApx));
                        else
                            faces =
                                FaceList.Where(
                                    f => f.AllEdges.Any(
                                        edge => edge.Segment.ContainsPointInside(position, ref EdgeApx)) ||
                                         f.ContainsPointInside(ref position, ref FaceApx));
                            
                    }
                    else if( omitHiddenElements )
                        faces =
                            FaceList.Where(
                                f =>
                                f.EdgesVisible.Any(edge => edge.Segment.ContainsPointInside(position, ref EdgeApx)));
                    else
                        faces =
                            FaceList.Where(
                                f =>
                                f.AllEdges.Any(edge => edge.Segment.ContainsPointInside(position, ref EdgeApx)));
                }
                else if( pointInFace )
                {
                    // Only interior hits count, so points on a face's edges or corners are
                    // excluded.
                    faces = FaceList.Where(f => f.ContainsPointInside(ref position, ref FaceApx));
                }
            }
            // Reached with only the Face bit, or with no recognized kind bit, in which case all
            // three sequences are empty.
            return new WireframeQueryResult(verts, edges, faces);
        }

        /// <summary>
        /// Segment query, with the same vertex, edge, face order as the point query. A vertex found
        /// on the segment supplies candidate edges by adjacency, and otherwise every edge whose
        /// bounding box meets the segment's box is a candidate. FilterEdges then applies the
        /// relation bits of plusFilter in both cases, so the edge result depends on both flag
        /// groups.
        /// </summary>
        public WireframeQueryResult FindAll(LineSegment3 segment, ElementKind resultElementFilter, GiveMeAnInformativeNamePlease plusFilter, bool omitHiddenElements)
        {
            IEnumerable<WireframeVertex> verts = Enumerable.Empty<WireframeVertex>();
            IEnumerable<WireframeEdge> edges = Enumerable.Empty<WireframeEdge>();
            IEnumerable<WireframeFace> faces = Enumerable.Empty<WireframeFace>();

            // Vertex section. The SegmentStartOnVertex, SegmentInsideOnVertex and
            // SegmentEndOnVertex bits choose which part of the segment a vertex may lie on. With
            // none set, no vertex is found, and control continues to the geometric edge search
            // below.
            if( ( resultElementFilter & ElementKind.Vertex ) != 0 )
            {
                bool inSegment = ( plusFilter & GiveMeAnInformativeNamePlease.SegmentInsideOnVertex ) != 0;
                bool atStart = ( plusFilter & GiveMeAnInformativeNamePlease.SegmentStartOnVertex ) != 0;
                bool atEnd = ( plusFilter & GiveMeAnInformativeNamePlease.SegmentEndOnVertex ) != 0;
                
                if( atStart )
                {
                    if( inSegment )
                    {
                        if( atEnd )
                        {
                            // Iterates the map's values when it is synchronized and the raw list
                            // otherwise. The closed segment test accepts vertices at either end or
                            // in between.
                            verts =
                                ( !vertexMapSynchronized ? VertexList : VertexMap.Values ).Where(
                                    v =>
                                    segment.BoundingBox.Contains(v.Coords, ref DefaultApx) &&
                                    segment.ContainsPoint(v.Coords, ref EdgeApx));
                        }
                        else
                        {
                            // C# binds && tighter than ||, so a vertex matches if it equals Start,
                            // or if it passes both the bounding-box test and the strict interior
                            // test.
                            verts =
                                ( !vertexMapSynchronized ? VertexList : VertexMap.Values ).Where(
                                    v =>
                                    v.Coords.ApproximateEquals(segment.Start) ||
                                    segment.BoundingBox.Contains(v.Coords, ref DefaultApx) &&
                                    segment.ContainsPointInside(v.Coords, ref EdgeApx));
                        }
                    }
                    else if( atEnd )
                    {
                        // Endpoints only: a vertex matches at Start or at End, with no
                        // bounding-box prefilter since only two points are compared.
                        verts =
                            ( !vertexMapSynchronized ? VertexList : VertexMap.Values ).Where(
                                v => segment.Start.ApproximateEquals(v.Coords) || segment.End.ApproximateEquals(v.Coords));
                    }
                    else
                    {
                        WireframeVertex v;

                        // Single-vertex lookup at Start, with the same map-then-scan fallback as
                        // the point query.
                        if( vertexMapSynchronized && VertexMap.TryGetValue(segment.Start, out v) )
                            verts = new[] {v};
                        else
                        {
                            v = VertexList.FirstOrDefault
                                (w => DefaultApx.IsZero(Vect3.Distance(w.Coords, segment.Start)));
                            if( v != null )
                                verts = new[] {v};
                        }
                    }
                }
                else if( inSegment )
                {
                    if( atEnd )
                    {
                        verts =
                            ( !vertexMapSynchronized ? VertexList : VertexMap.Values ).Where(
                                v =>
                                v.Coords.ApproximateEquals(segment.End) ||
                                segment.BoundingBox.Contains(v.Coords, ref DefaultApx) &&
                                segment.ContainsPointInside(v.Coords, ref EdgeApx));
                    }
                    else
                    {
                        verts =
                            ( !vertexMapSynchronized ? VertexList : VertexMap.Values ).Where(
                                v =>
                                segment.BoundingBox.Contains(v.Coords, ref DefaultApx) &&
                                segment.ContainsPointInside(v.Coords, ref EdgeApx));
                    }
                }
                else if( atEnd )
                {
                    // Mirror of the Start-only case, looking up the vertex at End.
                    WireframeVertex v;
                    if( vertexMapSynchronized && VertexMap.TryGetValue(segment.End, out v) )
                        verts = new[] {v};
                    else
                    {
                        v = VertexList.FirstOrDefault(w => DefaultApx.IsZero(Vect3.Distance(w.Coords, segment.End)));
                        if( v != null )
                            verts = new[] {v};
                    }
                }

                // SelectMany below concatenates each matched vertex's lists, so an edge or face
                // reachable from two matched vertices appears once for each.
                if( verts.Any() )
                {
                    if( ( resultElementFilter & ElementKind.Edge ) != 0 )
                    {
                        if( omitHiddenElements )
                        {

                            // Adjacent edges are the candidates, and FilterEdges keeps those whose
                            // relation to the segment matches plusFilter. With no relation bits
                            // set, this yields no edges.
                            edges =
                                FilterEdges(
                                    verts.SelectMany(v => v.EdgesVisible), segment, plusFilter);
                            // When FilterEdges leaves nothing, faces around the matched vertices
                            // are used instead of faces of the edges.
                            if( ( resultElementFilter & ElementKind.Face ) != 0 )
                            {
                                if( edges.Any() )
                                {
                                    faces =
                                        
                                            edges.SelectMany(
                                                e => e.FacesVisible);
                                }
                                else
                                    faces = verts.SelectMany(v => v.FacesVisible);
                            }
                        }
                        else
                        {
                            // Same as the visible case, but the edges and faces include hidden
                            // elements.
                            edges =
                                FilterEdges(verts.SelectMany(v => v.AllEdges), segment,
                                            plusFilter);
                            if( ( resultElementFilter & ElementKind.Face ) != 0 )
                            {
                                if( edges.Any() )
                                {
                                    faces =

                                            edges.SelectMany(e => e.AllFaces);
                                }
                                else
                                    faces = verts.SelectMany(v => v.AllFaces);
                            }
                        }
                    }
                    else if( ( resultElementFilter & ElementKind.Face ) != 0 )
                    {
                        // Edges were not requested, so faces come directly from vertex adjacency.
                        if( omitHiddenElements )
                            faces = verts.SelectMany(v => v.FacesVisible);
                        else
                            faces = verts.SelectMany(v => v.AllFaces);
                    }

                    // The vertex section returns here when a vertex was found; otherwise it
                    // continues with the geometric edge search below.
                    return new WireframeQueryResult(verts, edges, faces);
                }

                // No vertex matched, so edges are searched geometrically within the vertex
                // section, and this section still returns on its own.
                if( ( resultElementFilter & ElementKind.Edge ) != 0 )
                {
                    // The bounding-box overlap under EdgeApx cheaply rejects distant edges before
                    // FilterEdges runs its exact relation tests.
                    edges = FilterEdges(EdgeList.Where(e => e.BoundingBox.Intersect(
                        segment.BoundingBox, ref EdgeApx)),
                                        segment, plusFilter);
                    if( ( resultElementFilter & ElementKind.Face ) != 0 )
                    {
                        if( edges.Any() )
                        {
                            if( omitHiddenElements )
                            {
                                faces =
                                
                                        edges.SelectMany(
                                            e => e.FacesVisible);
                            }
                            else
                                faces =
                                    
                                        edges.SelectMany(
                                            e => e.AllFaces);
                        }

                        else
                        {
                            // With no matching edge, a face matches only if both segment endpoints
                            // lie strictly inside it, which is meant for a segment lying within
                            // one face.
                            faces =
                                FaceList.Where(f => f.ContainsPointInside(segment.Start, ref FaceApx)
                                                    && f.ContainsPointInside(segment.End, ref FaceApx));
                        }
                    }
                }
                else if( ( resultElementFilter & ElementKind.Face ) != 0 &&
                         ( plusFilter & GiveMeAnInformativeNamePlease.SegmentPlanarFace ) != 0 )
                {
                    // Used only when the SegmentPlanarFace bit is set. A face matches when its box
                    // overlaps the segment's box and at least one of its edges intersects the
                    // segment in some way.
                    if( omitHiddenElements )
                    {
                        // Each face's edges are intersected with the segment, and any
                        // IntersectionType other than None counts as a hit.
                        faces =
                            FaceList.Where(
                                f =>
                                f.BoundingBox.Intersect(segment.BoundingBox, ref FaceApx) &&
                                f.EdgesVisible.Any(e => e.Segment.Intersect(segment).IntersectionType !=
                                                        IntersectionType.None));

                    }
                    else
                    {
                        faces =
                            FaceList.Where(
                                f =>
                                f.BoundingBox.Intersect(segment.BoundingBox, ref FaceApx) &&
                                f.AllEdges.Any(e => e.Segment.Intersect(segment).IntersectionType !=
                                                    IntersectionType.None));
                    }
                }

                // Returns whenever the Vertex bit was set, so the sections below handle only
                // requests without it.
                return new WireframeQueryResult(verts, edges, faces);
            }
            
            // Edge path without vertices: the bounding-box prefilter, then FilterEdges. Faces then
            // come only from the surviving edges, with no interior fallback.
            if( ( resultElementFilter & ElementKind.Edge ) != 0 )
            {
                edges = FilterEdges(EdgeList.Where(e => e.BoundingBox.Intersect(
                    segment.BoundingBox, ref EdgeApx)), segment, plusFilter);
                if( ( resultElementFilter & ElementKind.Face ) != 0 )
                {
                    if( omitHiddenElements )
                        faces = edges.SelectMany(e => e.FacesVisible);
                    else
                        faces = edges.SelectMany(e => e.AllFaces);
                }
                return new WireframeQueryResult(verts, edges, faces);
            }

            // Face-only path, with the same box-plus-edge-intersection test as the
            // SegmentPlanarFace case but without needing that bit.
            if( ( resultElementFilter & ElementKind.Face ) != 0 )
            {
                if( omitHiddenElements )
                    faces =
                        FaceList.Where(
                            f =>
                            f.BoundingBox.Intersect(segment.BoundingBox, ref FaceApx) &&
                            f.EdgesVisible.Any(
                                e => e.Segment.Intersect(segment).IntersectionType != IntersectionType.None));
                else
                    faces =
                        FaceList.Where(
                            f =>
                            f.BoundingBox.Intersect(segment.BoundingBox, ref FaceApx) &&
                            f.AllEdges.Any(
                                e => e.Segment.Intersect(segment).IntersectionType != IntersectionType.None));
            }
            // Empty result when the filter named no element kind.
            return new WireframeQueryResult(verts, edges, faces);
        }

        /// <summary>
        /// Returns the vertex at the position, or null. While the map is synchronized, a map miss
        /// returns null immediately, whereas FindAll then goes on to scan the list.
        /// </summary>
        public WireframeVertex FindVertex(Vect3 position)
        {
            if( vertexMapSynchronized )
            {
                WireframeVertex result;
                if( !VertexMap.TryGetValue(position, out result) )
                    return null;
                return result;
            }

            // Stale map: linear scan with the DefaultApx distance test. The first match wins.
            return VertexList.FirstOrDefault
                (v => DefaultApx.IsZero(Vect3.Distance(v.Coords, position)));
        }

        /// <summary>
        /// Rebuilds the map only when it is not synchronized. Call it after RemoveVertex or
        /// Invalidate so that lookups go back to the map.
        /// </summary>
        public void Update()
        {
            if( !vertexMapSynchronized )
                RebuildVertexMap();
        }

        /// <summary>
        /// Keeps the map in step with the list without touching the flag. If the map is stale, this
        /// entry sits in it unused until the next rebuild clears it and adds it again.
        /// </summary>
        public void AddVertex(WireframeVertex pVertex)
        {
            VertexList.Add(pVertex);
            VertexMap[pVertex.Coords] = pVertex;
        }

        /// <summary>
        /// Removing one entry from the tolerance map is not attempted; the whole map is cleared.
        /// Example: removing one of three vertices leaves two in the list, an empty map and the
        /// flag false, so lookups scan until Update. Removing the last vertex makes the empty map
        /// correct, so the flag becomes true.
        /// </summary>
        public void RemoveVertex(WireframeVertex pVertex)
        {
            VertexList.Remove(pVertex);
            VertexMap.Clear();
            vertexMapSynchronized = VertexList.Count == 0;
        }

        /// <summary>
        /// Edges have no index, so adding one only extends the list that the edge searches scan.
        /// The same holds for RemoveEdge, AddFace and RemoveFace.
        /// </summary>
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

        /// <summary>
        /// Marks the map stale without clearing it. Lookups then use the linear scan, and the next
        /// Update rebuilds the map from VertexList.
        /// </summary>
        public void Invalidate()
        {
            vertexMapSynchronized = false;
        }
        #endregion
    }
}
