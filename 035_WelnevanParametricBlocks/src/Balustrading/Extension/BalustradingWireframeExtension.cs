/*
 * Splits a balustrading wireframe's slab contour into separate lines, then builds each line's rail
 * wireframe from its contour. DetectSeparateSlabLines repeatedly takes one path of edges off the
 * wireframe object and copies it, with fresh vertex resources, into an empty or new group's slab
 * contour. It then removes the originals, and groups left empty at the end are dropped.
 * CreateWireframe copies a group's slab contour into its rail line group, linking each new vertex
 * back to its slab vertex and each new edge to the blocks of collinear contour edges. It then
 * shifts that polyline sideways and moves the ends of slanted edges, inserting a break vertex
 * where needed. Every change runs between BeginOperation on a target group and EndOperation, whose
 * task flags choose the follow-up work such as triangulation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading.Extension
{
    public static class BalustradingWireframeExtension
    {
        /// <summary>
        /// Detects separate closed polylines from slab contour, each becomes a balustrade line.
        /// </summary>
        /// <param name="wireframeObject"></param>
        public static void DetectSeparateSlabLines(this BalustradingWireframeObject wireframeObject)
        {
            // Each pass removes the edges of one path from the object itself, so the loop runs
            // until every edge has been moved into some group.
            while (wireframeObject.Edges.Count() > 0)
            {
                // A group whose slab contour is empty is reused before a new one is created.
                BalustradingWireframeGroup grp = wireframeObject.GetNextEmptyGroup();
                // The path is captured once because the same list drives both the copying and the
                // later removal of the originals.
                List<WireframeEdge> pathEdges = WireframePath.GetPathEdges(wireframeObject);
                wireframeObject.Wireframe.BeginOperation(grp.SlabContourGroup);
                foreach (WireframeEdge edge in pathEdges)
                {
                    // Copies are made before the originals are removed, since the originals supply
                    // the coordinates and the data copied onto each new edge.
                    WireframeEdge edge2 = wireframeObject.Wireframe.AddEdge(edge.StartVertex.Coords, edge.EndVertex.Coords);                    
                    edge2.CopyDataFrom(edge);
                }
                // The group was empty, so its vertices are the copies just made; each starts with
                // no node status and the global handrail overhang.
                foreach (WireframeVertex vertex in grp.SlabContourGroup.Verts)
                {
                    vertex.ResourceCollection.SetValidResource(new BalustradingVertexResource(vertex.ViewContext, 
                        NodeStatuses.None, BalustradingBlock.GlobalBalustradingHandrailOverhang));
                }
                wireframeObject.Wireframe.EndOperation();
                // Removal is a separate operation on the wireframe object itself, begun only after
                // the slab contour operation has ended.
                wireframeObject.Wireframe.BeginOperation(wireframeObject);
                foreach (WireframeEdge edge in pathEdges)
                {
                    wireframeObject.Wireframe.RemoveEdge(edge);
                }
                wireframeObject.Wireframe.EndOperation();
            }

            // Any group that received no path in the loop above still has an empty slab contour
            // and is removed here.
            wireframeObject.WipeOffRemainingUnusedGroups();
        }

        /// <summary>
        /// Gets the next empty group that represents balustrade line, creates one if does not exist
        /// </summary>
        /// <param name="wireframeObject"></param>
        /// <returns></returns>
        public static BalustradingWireframeGroup GetNextEmptyGroup(this BalustradingWireframeObject wireframeObject)
        {
            foreach (BalustradingWireframeGroup group in wireframeObject.LinesGroup.SubGroups)
            {
                if (group.SlabContourGroup.IsEmpty)
                    return group;
            }

            BalustradingWireframeGroup newGroup = new BalustradingWireframeGroup();
            wireframeObject.LinesGroup.AddGroup(newGroup);
            return newGroup;
        }

        /// <summary>
        /// Wipes off empty groups that are not bound with any block
        /// </summary>
        /// <param name="wireframeObject"></param>
        public static void WipeOffRemainingUnusedGroups(this BalustradingWireframeObject wireframeObject)
        {
            // ToArray snapshots the subgroups so groups can be removed from the collection being
            // iterated.
            foreach (BalustradingWireframeGroup group in wireframeObject.LinesGroup.SubGroups.ToArray())
            {
                if (group.SlabContourGroup.IsEmpty)
                    wireframeObject.LinesGroup.RemoveGroup(group);
            }
        }

        /// <summary>
        /// Re-creates wireframe from contour line for all sub-groups
        /// </summary>
        /// <param name="wireframeObject"></param>
        public static void RecreateWireframeFromSlabContour(this BalustradingWireframeObject wireframeObject)
        {
            foreach (BalustradingWireframeGroup group in wireframeObject.LinesGroup.SubGroups)
            {
                // Everything but the slab contour is cleared, so each rebuild starts from the
                // contour and not from an earlier rail line.
                group.ClearGroupsExceptSlabContour();
                group.CreateWireframe();
            }
        }

        /// <summary>
        /// Creates wireframe from slab contour
        /// </summary>
        /// <param name="group"></param>
        public static void CreateWireframe(this BalustradingWireframeGroup group)
        {
            // The order matters: the offset moves the copied polyline, and the break evaluation
            // then measures slanted edges from those moved positions.
            CreateCommonPolyline(group);
            ApplyPolylineOffset(group);
            EvaluateVerticalBreakPositions(group);
        }

        /// <summary>
        /// Creates horizontal polyline from slab contour and add references to correspondent BuildBlocks
        /// </summary>
        /// <param name="grp"></param>
        private static void CreateCommonPolyline(BalustradingWireframeGroup grp)
        {
            grp.Wireframe.BeginOperation(grp.RailLineGroup);
            foreach (WireframeEdge slabEdge in grp.SlabContourGroup.Edges)
            {
                WireframeEdge newEdge = grp.Wireframe.AddEdge(slabEdge.StartVertex.Coords, slabEdge.EndVertex.Coords);                
                // Each rail vertex stores its source slab vertex under SlabVertex, which keeps a
                // path from the offset rail back to the contour.
                newEdge.CopyDataFrom(slabEdge);
                newEdge.StartVertex.Data[BalustradingRefNames.SlabVertex] = slabEdge.StartVertex;
                newEdge.EndVertex.Data[BalustradingRefNames.SlabVertex] = slabEdge.EndVertex;
            }
            grp.Wireframe.EndOperation(EndOperationTasks.RunTriangulation);
            // Block references are attached only after the operation ends, so they are set on the
            // edges that exist once triangulation has run.
            AddBlockReferencesToRailLineEdges(grp);
        }

        /// <summary>
        /// Uses collinearity to attach BuildingBlocks to wireframe generated from SlabContour
        /// </summary>
        /// <param name="grp"></param>
        private static void AddBlockReferencesToRailLineEdges(BalustradingWireframeGroup grp)
        {
            foreach (WireframeEdge poly in grp.RailLineGroup.Edges)
            {
                foreach (WireframeEdge conEdge in grp.SlabContourGroup.Edges)
                {
                    // A rail edge that already resolves to a block through GetBlock is skipped for
                    // every contour edge.
                    if (BalustradingRefNames.GetBlock(poly) != null)
                        continue;
                    if (!poly.IsCollinear(conEdge))
                        continue;

                    BalustradingBlock balustradingBlock = BalustradingRefNames.GetBlock(conEdge);
                    if (balustradingBlock == null)
                        continue;
                    // The list is created lazily and stored in the edge data, so a rail edge
                    // collinear with several contour edges collects each distinct block once.
                    List<BalustradingBlock> balustradingBlocks = BalustradingRefNames.GetBlocks(poly);
                    if (balustradingBlocks == null)
                    {
                        balustradingBlocks = new List<BalustradingBlock>();
                        poly.Data[BalustradingRefNames.BlockReferences] = balustradingBlocks;
                    }
                    if (balustradingBlocks.Contains(balustradingBlock))
                        continue;
                    balustradingBlocks.Add(balustradingBlock);
                }
            }
        }

        /// <summary>
        /// Applies offset of polyline from outer side of wall
        /// </summary>
        /// <param name="grp"></param>
        private static void ApplyPolylineOffset(BalustradingWireframeGroup grp)
        {
            List<WireframeVertex> vertices = WireframePath.GetPathVertices(grp.RailLineGroup);
            // For n path vertices there are n - 1 segment directions; z is dropped, so a slanted
            // segment is offset by its plan direction only.
            Vect3[] segmentVectors = new Vect3[vertices.Count - 1];
            for (int i = 0; i < vertices.Count - 1; i++)
            {
                Vect3 vec = vertices[i + 1].Coords - vertices[i].Coords;
                // All directions are computed before any vertex moves, so moving earlier vertices
                // does not change the offsets of later ones.
                segmentVectors[i] = Vect3.Normalize(new Vect3(vec.x, vec.y, 0));
            }
            grp.Wireframe.BeginOperation(grp.RailLineGroup);
            for (int i = 0; i < vertices.Count; i++)
            {
                Vect3 offset;
                if (i == 0)
                {
                    // (y, -x) is the right-hand normal of the direction; for direction (1, 0) it
                    // is (0, -1). End vertices use the normal of their single segment.
                    offset = new Vect3(segmentVectors[i].y, -segmentVectors[i].x, 0) * BalustradingBlock.GlobalPolylineOffset;
                }
                else if (i == vertices.Count - 1)
                {
                    offset = new Vect3(segmentVectors[i - 1].y, -segmentVectors[i - 1].x, 0) * BalustradingBlock.GlobalPolylineOffset;
                }
                else
                {
                    // The angle is the turn between the incoming and outgoing directions; zero
                    // means the vertex lies on a straight run and takes the plain normal.
                    double angle = System.Math.Acos(Vect3.Dot(segmentVectors[i - 1], segmentVectors[i]));
                    if (ApproximateComparer.Default.IsZero(angle))
                    {
                        offset = new Vect3(segmentVectors[i].y, -segmentVectors[i].x, 0) * BalustradingBlock.GlobalPolylineOffset;
                    }
                    else
                    {
                        // The candidate difference of unit directions has length 2 sin(angle/2),
                        // so the move has length offset / cos(angle/2), the miter at the corner.
                        // For a 90-degree turn from (1,0) to (0,1) the radius equals the offset
                        // and the candidates are offset*(1,-1) and offset*(-1,1); the first is
                        // where both right-shifted segments meet.
                        double radius = BalustradingBlock.GlobalPolylineOffset / System.Math.Sin(angle);
                        if (Vect2.IsLeft(segmentVectors[i].XY, segmentVectors[i - 1].XY))
                            offset = radius * (segmentVectors[i - 1] - segmentVectors[i]);
                        else
                            offset = radius * (segmentVectors[i] - segmentVectors[i - 1]);

                    }
                }
                // The offset has no z part, so every vertex keeps its height.
                grp.Wireframe.MoveVertex(vertices[i], offset);
            }
            grp.Wireframe.EndOperation(EndOperationTasks.RunTriangulation);
        }

        /// <summary>
        /// Evaluates positions of vertical elements that make broken polyline
        /// </summary>
        /// <param name="grp"></param>
        private static void EvaluateVerticalBreakPositions(BalustradingWireframeGroup grp)
        {
            grp.Wireframe.BeginOperation(grp.RailLineGroup);
            // The result starts as Dirty and collects each edge's flags, so triangulation runs if
            // any edge asks for it.
            EndOperationTasks tasks = EndOperationTasks.Dirty;
            // The edge list is a snapshot, so edges added while evaluating are not evaluated in
            // this pass.
            List<WireframeEdge> edges = WireframePath.GetPathEdges(grp.RailLineGroup);
            foreach (WireframeEdge edge in edges)
                tasks |= EvaluateEdge(edge);

            grp.Wireframe.EndOperation(tasks);
        }

        /// <summary>
        /// Evaluates edge on both sides and adds end points if required
        /// </summary>
        /// <param name="slantingEdge"></param>
        /// <returns></returns>
        private static EndOperationTasks EvaluateEdge(WireframeEdge slantingEdge)
        {
            // if edge is horizontal - do nothing
            if (ApproximateComparer.Default.Equals(slantingEdge.EndVertex.Coords.z, slantingEdge.StartVertex.Coords.z))
                return EndOperationTasks.Dirty;

            // valid prev edge is horizontal and exists means node was created by other edge already
            WireframeEdge prevEdge = WireframePath.NextEdge(slantingEdge.EndVertex);
            // Evaluation continues only when the edge leaving the end vertex is missing or level;
            // otherwise the edge is left unchanged.
            if (prevEdge != null)
            {
                if (!ApproximateComparer.Default.Equals(prevEdge.EndVertex.Coords.z, prevEdge.StartVertex.Coords.z))
                    return EndOperationTasks.Dirty;
            }

            bool attachStartPoint = false;
            double evaluatedLength = 166.67;
            BalustradingStairBlock balustrading = BalustradingRefNames.GetStairBlock(slantingEdge);
            if (balustrading != null)
            {
                evaluatedLength = balustrading.HalfStepLength;
                // A stair block replaces the default length with its half step length, and moves
                // the lower end along the edge when it is not connected on its left, has stairs
                // and has positive height.
                attachStartPoint = !balustrading.IsConnectedOnLeft && balustrading.HaveStairs && balustrading.Height > 0;
            }

            // start is the higher vertex and end the lower one whichever way the edge is stored,
            // so edgeVector always points downhill.
            bool normalOrientation = slantingEdge.EndVertex.Coords.z > slantingEdge.StartVertex.Coords.z;
            WireframeVertex start = normalOrientation ? slantingEdge.EndVertex : slantingEdge.StartVertex;
            WireframeVertex end = normalOrientation ? slantingEdge.StartVertex : slantingEdge.EndVertex;
            Vect3 edgeVector = end.Coords - start.Coords;
            Vect3 vDiff1 = Vect3.UnitZ * BalustradingBlock.GlobalD1;

            LineSegment3 undergroundPath = new LineSegment3(start.Coords, start.Coords + edgeVector);
            Line3 undergroundLine = new Line3(undergroundPath);
            Vect3 normalXYProj = Vect3.Normalize(new Vect3(edgeVector.XY, 0));
            Vect3 normalProj = Vect3.Normalize(edgeVector);

            // A lower vertex with only one edge is the end of the path, and it too is moved along
            // the edge.
            attachStartPoint |= end.EdgeCount == 1;

            while (true)
            {
                if (evaluatedLength < BalustradingBlock.GlobalMinimumStairPostOffset)
                {
                    // Nic nie da, nie dotyka podziemnego elementu
                    Vect3 endOffset = -normalXYProj * BalustradingBlock.GlobalMinimumStairPostOffset;
                    // The higher vertex always moves back horizontally; the lower one moves along
                    // the edge direction only when attachStartPoint is set.
                    Vect3 startOffset = attachStartPoint ? -normalProj * BalustradingBlock.GlobalMinimumStairPostOffset : endOffset;
                    ApplySlantingEdgeOffset(slantingEdge, startOffset, endOffset);
                    break;
                }

                Vect3 virtualStart = start.Coords - normalXYProj * evaluatedLength;
                // The trial line is the edge shifted back uphill by evaluatedLength in plan and
                // raised by D1, so it stays parallel to the edge.
                LineSegment3 virtualVertical = new LineSegment3(virtualStart + vDiff1, virtualStart + edgeVector + vDiff1);
                Line3 virtualVerticalLine = new Line3(virtualVertical);

                Intersection i = IntersectionUtil.Intersect(virtualVerticalLine, new Line3(start.Coords, Vect3.UnitZ));
                if (i.IntersectionType == IntersectionType.PointExists)
                {
                    // Above the higher vertex, the trial line's height is that vertex's height
                    // plus D1 minus the edge's drop over evaluatedLength of plan distance, so this
                    // test passes only while D1 exceeds that drop.
                    if (i.GetVect3().z > start.Coords.z)
                    {
                        // Once the height test passes, the gap between the parallel lines shrinks
                        // as evaluatedLength grows, so the first length accepted is the largest
                        // tried that satisfies both tests.
                        if (Line3.Distance(virtualVerticalLine, undergroundLine) > BalustradingBlock.GlobalD3)
                        {
                            Vect3 endOffset = -normalXYProj * evaluatedLength;
                            Vect3 startOffset = attachStartPoint ? -normalProj * evaluatedLength : endOffset;
                            ApplySlantingEdgeOffset(slantingEdge, startOffset, endOffset);
                            break;
                        }
                    }
                }

                // Lengths step down by 10 until one is accepted or the minimum is passed; from
                // 166.67 with a minimum of 100, the trials are 166.67 down to 106.67, then 96.67
                // takes the minimum branch.
                evaluatedLength -= 10;
            }
            // Edges that move their lower end along the edge report only Dirty; the rest ask for
            // triangulation.
            return attachStartPoint ? EndOperationTasks.Dirty : EndOperationTasks.RunTriangulation;
        }

        /// <summary>
        /// offset is applied to the lower vertex and endOffset to the higher one, matching the
        /// startOffset and endOffset computed by EvaluateEdge.
        /// </summary>
        private static void ApplySlantingEdgeOffset(WireframeEdge slantingEdge, Vect3 offset, Vect3 endOffset)
        {
            WireframeModel wf = slantingEdge.Group.Wireframe;
            bool normalOrientation = slantingEdge.EndVertex.Coords.z > slantingEdge.StartVertex.Coords.z;
            WireframeVertex start = normalOrientation ? slantingEdge.EndVertex : slantingEdge.StartVertex;
            WireframeVertex end = normalOrientation ? slantingEdge.StartVertex : slantingEdge.EndVertex;

            wf.MoveVertex(start, endOffset);
            // At the end of the path the lower vertex simply moves, since no other edge depends on
            // its old position.
            if (end.EdgeCount == 1)
            {
                wf.MoveVertex(end, offset);
                return;
            }

            Vect3 startCoords = end.Coords;
            wf.MoveVertex(end, offset);
            // A new vertex with the lower vertex's data takes its old position, so the
            // neighbouring edges keep their geometry while the slanted edge moves.
            WireframeVertex animpointVertex = wf.AddVertex(startCoords);
            animpointVertex.CopyDataFrom(end);
            // ToArray is needed because ReplaceEdge changes the vertex's edge list during the
            // loop.
            foreach (WireframeEdge e in end.AllEdges.ToArray())
            {
                if (e != slantingEdge)
                {
                    if (e.StartVertex == end)
                        wf.ReplaceEdge(e, animpointVertex, e.EndVertex);
                    else
                        wf.ReplaceEdge(e, e.StartVertex, animpointVertex);
                }
            }

            // The connecting edge is oriented so the path runs new vertex, moved lower vertex,
            // higher vertex in the slanted edge's own direction.
            if (normalOrientation)
                wf.AddEdge(animpointVertex, end);
            else
                wf.AddEdge(end, animpointVertex);
        }

        private static void CreateCoveringPlanes(BalustradingWireframeGroup grp)
        {
            WireframeModel wf = grp.Wireframe;
            // Builds a ladder in the surface group: a vertical edge of the balustrading height at
            // each rail vertex, plus matching bottom and top edges between consecutive vertices.
            Vect3 offset = Vect3.UnitZ * BalustradingBlock.GlobalBalustradingHeight;
            wf.BeginOperation(grp.SurfaceGroup);

            WireframeVertex v1 = WireframePath.GetStartVertex(grp.RailLineGroup);
            WireframeVertex v2 = wf.AddVertex(v1.Coords + offset);
            wf.AddEdge(v1.Coords, v2.Coords);

            WireframeVertex v3 = WireframePath.NextVertex(v1);
            while (v3 != null)
            {
                WireframeVertex v4 = wf.AddVertex(v3.Coords + offset);
                wf.AddEdge(v3.Coords, v3.Coords + offset);
                wf.AddEdge(v1.Coords, v3.Coords);
                wf.AddEdge(v1.Coords + offset, v3.Coords + offset);
                v1 = v3;
                v2 = v4;
                v3 = WireframePath.NextVertex(v1);
            }

            // The surface operation ends with the boundary operation and division evaluation
            // instead of plain triangulation.
            wf.EndOperation(EndOperationTasks.RunBoundaryOperationAndEvaluateDivision);
        }
    }
}
