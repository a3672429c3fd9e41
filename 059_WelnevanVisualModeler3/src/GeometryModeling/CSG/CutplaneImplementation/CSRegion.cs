/*
 * A polygon region on a cut surface: a vertex ring owned by an island, with child islands whose
 * contours act as holes. It exposes the ring through IRegion2 and tests points by winding number.
 * It flips the ring to counter-clockwise order by signed area. It triangulates into a caller's
 * list, with a shortcut for plain triangles. Triangulation failures are rethrown as
 * CutplaneTopologyException naming the owner island.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Welnevan.Collections;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.MathF;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils;
using Welnevan.Utils;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation
{
    internal class CSRegion : IRegion2
    {
        /// <summary>
        /// Logger used to record triangulation failures before they are rethrown.
        /// </summary>
        private static readonly ILog Log = Welnevan.Utils.Log.ForClass<CSRegion>();
        private readonly List<CSIsland> _childIslands = new List<CSIsland>();
        public CSVertex[] Vertices { get; }
        public CSIsland OwnerIsland { get; }

        public IEnumerable<CSIsland> ChildIslands => _childIslands;

        internal void AddChildIsland(CSIsland childIsland)
        {
            _childIslands.Add(childIsland);
        }

        IVertex2 IRegion2.this[int index] => Vertices[index];

        /// <summary>
        /// Passed to the triangulator as its last argument.
        /// </summary>
        private static readonly CSVertex[] EmptyVertexArray = { };

        IEnumerable<IVertex2> IRegion2.Vertices => Vertices;
        /// <summary>
        /// If the first and last vertices coincide in 3D the ring is already closed; otherwise the
        /// first vertex is appended, e.g. three distinct vertices yield four entries.
        /// </summary>
        IEnumerable<IVertex2> IRegion2.VerticesLastRepeated => 
            ApproximateComparer.Default.Equals(Vertices[0].Pos3, Vertices[Vertices.Length - 1].Pos3) 
            ? Vertices 
            : (Vertices.Concat(new[]{Vertices[0]}));
        /// <summary>
        /// Distinct drops edges reached from more than one vertex.
        /// </summary>
        IEnumerable<IEdge2> IRegion2.Edges => Vertices.SelectMany(v=>v.Edges).Distinct();
        int IRegion2.VertexCountLastRepeated => ApproximateComparer.Default.Equals(Vertices[0].Pos3, Vertices[Vertices.Length - 1].Pos3) ? Vertices.Length : Vertices.Length + 1;

        public CSRegion(CSIsland ownerIsland, CSVertex[] vertices)
        {
            Vertices = vertices;
            OwnerIsland = ownerIsland;
        }

        /// <summary>
        /// Only consecutive pairs are checked, without wrapping from the last vertex back to the
        /// first, so the ring is expected to end with a copy of its first vertex. An upward
        /// crossing with the point on the left adds one, and a downward crossing with it on the
        /// right subtracts one. For the square (0,0),(1,0),(1,1),(0,1),(0,0) and point (0.5,0.5),
        /// only the edge up x=1 counts, giving 1, so the result is true. A clockwise ring gives a
        /// negative number and false.
        /// </summary>
        public bool ContainsPoint(Vect2 point)
        {
            int windingNumber = 0;
            for (int i = 0; i < Vertices.Length-1; i++)
            {
                Vect2 p0 = Vertices[i].Pos2;
                Vect2 p1 = Vertices[i+1].Pos2;
                if (p0.y <= point.y)
                {
                    if (p1.y > point.y && !IsRight(p0, p1, point)) ++windingNumber;
                }
                else
                {
                    if (p1.y <= point.y && IsRight(p0, p1, point)) --windingNumber;
                }
            }
            return windingNumber > 0;
        }

        private static bool IsRight(Vect2 p0, Vect2 p1, Vect2 p2)
        {
            // Sign of the 2D cross product of p0→p1 and p0→p2; negative means p2 lies to the
            // right, and collinear counts as not right.
            return (p1.x - p0.x) * (p2.y - p0.y) - (p2.x - p0.x) * (p1.y - p0.y) < 0;
        }

        internal void OrientCCW()
        {
            // A negative signed area means clockwise, so reversing in place makes it
            // counter-clockwise.
            if (TopologyUtils.SignedPolygonArea(Vertices) < 0)
                Array.Reverse(Vertices);
        }

        internal void Triangulate(ref ExtendableFastList<CSVertex> triangles)
        {
            // Four entries and no holes are taken as a triangle whose fourth entry closes the
            // ring; only the first three are emitted.
            if (Vertices.Length == 4 && _childIslands.Count == 0)
            {
                Vect2 v1 = Vertices[1].Pos2 - Vertices[0].Pos2;
                Vect2 v2 = Vertices[2].Pos2 - Vertices[1].Pos2;
                // The cross product of the first two edges decides the order. For
                // (0,0),(1,0),(0,1) it is 1, so the order is kept; otherwise it is reversed to
                // emit counter-clockwise.
                if (Vect2.Cross(v1, v2) > 0)
                {
                    triangles.Add(Vertices[0]);
                    triangles.Add(Vertices[1]);
                    triangles.Add(Vertices[2]);
                }
                else
                {
                    triangles.Add(Vertices[2]);
                    triangles.Add(Vertices[1]);
                    triangles.Add(Vertices[0]);;
                }
                return;
            }

            // Each child island's contour becomes a hole; with no islands the triangulator
            // receives null.
            CSVertex[][] childContours = null;
            if (_childIslands.Count > 0)
            {
                childContours = new CSVertex[_childIslands.Count][];
                for (int i = 0; i < childContours.Length; i++)
                {
                    childContours[i] = _childIslands[i].Contour;
                }
            }

            try
            {
                if (ProfileShape.LogBeforeTriangulation)
                {
                    // NOTE: ##tessellation
                    Welnevan.Utils.Log.Debug("***************************** ENTERING CSRegion Triangulator *****************************");
                }

                // A null result adds nothing to the list.
                var res = Triangulator.Triangulate(OwnerIsland.CutSurface.Triangulator, Vertices, childContours, EmptyVertexArray);
                if(res != null)
                    triangles.AddArray(res);
            }
            catch (TriangulationUtilsException e)
            {
                // failsave if super-polygon not found
                Log.Debug("Triangulation failed in CSRegion!");
                Log.Debug(e.Message);
                Log.Debug(e.StackTrace);
                Exception innerEx = e.InnerException;
                if (innerEx != null)
                {
                    Log.Debug("Inner Ex:");
                    Log.Debug(innerEx.Message);
                    Log.Debug(innerEx.StackTrace);
                }

                // The owner island travels with the exception so callers can tell which island
                // failed.
                throw new CutplaneTopologyException(OwnerIsland, e.Message, e);
            }
            catch (KeyNotFoundException kEx)
            { 
                // A missing key or a native fault during triangulation is wrapped the same way,
                // with a generic message.
                throw new CutplaneTopologyException(OwnerIsland, "Triangulation failed!", kEx);
            }
            catch (SEHException sehEx)
            {
                throw new CutplaneTopologyException(OwnerIsland, "Triangulation failed!", sehEx);
            }
        }
    }
}
