/*
 * Treats a group's visible edges as a directed path, with each edge running from StartVertex to
 * EndVertex. Neighbour lookups take the first matching visible edge at a vertex. GetStartVertex
 * walks backwards to the start, or around to the first vertex on a loop; the path walkers go
 * forward from there. Angle and break-point tests compare the two arms at a vertex, and the vertex
 * edits rebuild edges through the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Wireframe;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public static class WireframePath
    {
        /// <summary>
        /// Returns the first visible edge that starts at vx, or null at a path end; with several
        /// candidates, the EdgesVisible order decides.
        /// </summary>
        public static WireframeEdge NextEdge(this WireframeVertex vx)
        {
            foreach (WireframeEdge edge in vx.EdgesVisible)
            {
                if (vx == edge.StartVertex)
                    return edge;
            }
            return null;
        }

        public static WireframeVertex NextVertex(this WireframeVertex vx)
        {
            WireframeEdge edge = vx.NextEdge();
            return edge == null ? null : edge.EndVertex;
        }

        public static WireframeEdge PreviousEdge(this WireframeVertex vx)
        {
            foreach (WireframeEdge edge in vx.EdgesVisible)
            {
                if (vx == edge.EndVertex)
                    return edge;
            }
            return null;
        }

        public static WireframeVertex PreviousVertex(this WireframeVertex vx)
        {
            WireframeEdge edge = vx.PreviousEdge();
            return edge == null ? null : edge.StartVertex;
        }

        /// <summary>
        /// A straight pass-through gives a dot of −1 and returns false, e.g. prev (0,0,0), vx
        /// (1,0,0), next (2,0,0). A right-angle turn gives 0 and returns true.
        /// </summary>
        public static bool IsPathBreakPoint(this WireframeVertex vx)
        {
            // With fewer than two visible edges the vertex is a path end, which is never reported
            // as a break point.
            if (vx.EdgesVisible.Count() < 2)
                return false;
            
            var dot = Vect3.Dot(Vect3.Normalize(vx.PreviousVertex().Coords - vx.Coords), Vect3.Normalize(vx.NextVertex().Coords - vx.Coords));
            return !ApproximateComparer.Default.Equals(-1d, dot);
        }

        public static bool IsVerticalBreakPoint(this WireframeVertex vx)
        {
            // A break point counts as vertical when either arm changes height.
            return vx.IsPathBreakPoint() && (!ApproximateComparer.Default.Equals(vx.Coords.z, vx.PreviousVertex().Coords.z) || !ApproximateComparer.Default.Equals(vx.NextVertex().Coords.z, vx.Coords.z));
        }

        public static WireframeVertex GetStartVertex(this WireframeGroup grp)
        {
            
            // The walk begins from whichever vertex Verts yields first.
            var firstVertex = grp.Verts.FirstOrDefault();
            var vx = firstVertex;
            if (vx == null)
                throw new Exception("WireframeGroup has no vertices.");

            while (vx.PreviousEdge() != null)
            {
                vx = vx.PreviousVertex();
                // Stopping on a return to the first vertex ends the walk on a closed loop, which
                // then starts at that vertex.
                if (vx == firstVertex)
                {
                    break;
                }
            }
            return vx;
        }

        /// <summary>
        /// On a closed loop the start vertex appears once and is not repeated at the end.
        /// </summary>
        public static List<WireframeVertex> GetPathVertices(this WireframeGroup grp)
        {
            var vertices = new List<WireframeVertex>();

            var startvx = grp.GetStartVertex();

            var vx = startvx;
            do
            {
                vertices.Add(vx);
                vx = vx.NextVertex();
            } while (vx != null && vx != startvx);

            return vertices;
        }

        /// <summary>
        /// An open path of n vertices yields n−1 edges; a closed loop of n vertices yields n,
        /// including the edge back to the start.
        /// </summary>
        public static List<WireframeEdge> GetPathEdges(this WireframeGroup grp)
        {
            var edges = new List<WireframeEdge>();

            var startvx = grp.GetStartVertex();

            var vx = startvx;
            while (vx.NextEdge() != null)
            {
                edges.Add(vx.NextEdge());
                vx = vx.NextVertex();
                if (vx == startvx)
                {
                    break;
                }
            }
            return edges;
        }

        /// <summary>
        /// Drops z: the polygon uses the XY of each path vertex, in path order.
        /// </summary>
        public static SimplePolygon2 GetPathPoly(this WireframeGroup grp)
        {
            var pts = new List<Vect2>();
            foreach (var vx in grp.GetPathVertices())
                pts.Add(vx.Coords.XY);

            return new SimplePolygon2(pts);
        }

        public static bool IsPathClosed(this WireframeGroup grp)
        {
            var edgeList = grp.GetPathEdges();
            // On an open path the first edge's start and the last edge's end differ. A
            // single-vertex group gives an empty list, and First throws.
            return edgeList.First().StartVertex == edgeList.Last().EndVertex;
        }

        public static double GetInnerAngle(this WireframeVertex vx)
        {
            // A vertex with a single edge returns 0 without measuring.
            if (vx.Degree == 1) return 0;

            var previousVertex = vx.PreviousVertex();
            var nextVertex = vx.NextVertex();

            // Acos gives the angle between the two arms at vx in XY; the side
            // test maps it onto 0 to 2π.
            var angle = System.Math.Acos(Vect2.Dot(Vect2.Normalize(nextVertex.Coords.XY - vx.Coords.XY), Vect2.Normalize(previousVertex.Coords.XY - vx.Coords.XY)));
            // When IsLeft is false the result is 2π minus the Acos angle, so a right-angle corner
            // gives π/2 on one side and 3π/2 on the other.
            return Vect2.IsLeft((nextVertex.Coords - vx.Coords).XY, (vx.Coords - previousVertex.Coords).XY) ? angle : 2 * System.Math.PI - angle;
        }

        public static double GetOuterAngle(this WireframeVertex vx)
        {
            if (vx.Degree == 1) return 0;
            // Inner plus outer is 2π, except at degree-1 vertices, where both are 0.
            return 2 * System.Math.PI - vx.GetInnerAngle();
        }

        public static void RemoveInternalVertex(WireframeVertex vx)
        {
            if (vx.Degree != 2)
                throw new WireframeException("Vertex to remove must be internal.");

            WireframeModel model = vx.Model;
            var nextVertex = vx.NextVertex();
            // The neighbours are read before removal because they are found through vx's edges.
            // The replacement edge keeps the path's direction from previous to next.
            var previousVertex = vx.PreviousVertex();

            model.RemoveVertex(vx);
            model.AddEdge(previousVertex, nextVertex);
        }

        public static void InsertVertex(Vect3 point, WireframeGroup grp)
        {
            // A point already on the path, within approximate tolerance, leaves the path
            // unchanged.
            if (grp.Verts.Any(v => v.Coords.ApproximateEquals(ref point)))
                return;

            WireframeModel model = grp.Wireframe;
            var vx = grp.GetStartVertex();
            // The step sets e to null once an edge ends back at the start vertex, so each edge of
            // a closed loop is visited once.
            for (var e = vx.NextEdge(); e != null; e = e.EndVertex == vx ? null : e.EndVertex.NextEdge())
            {
                // Only the first edge whose segment contains the point is split. If none contains
                // it, nothing is added.
                if (e.Segment.ContainsPoint(point))
                {
                    model.RemoveEdge(e);
                    var vx2 = model.AddVertex(point);
                    // The two new edges keep the original direction: start → point → end.
                    model.AddEdge(e.StartVertex, vx2);
                    model.AddEdge(vx2, e.EndVertex);
                    return;
                }
            }
        }



    }
}
