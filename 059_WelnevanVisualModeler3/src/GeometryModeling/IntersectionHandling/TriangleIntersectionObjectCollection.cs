/*
 * Per-triangle record of everything found to meet the triangle: its offset, its three vertices and
 * plane, and lists of intersection lines, points and inner triangles. Items arrive through the Add
 * overloads as 3D points, as 2D projections on ProjectionAxis, or as both. Each GetAll method
 * copies its list to an array once, and for lines and points fills in the missing form. All adds
 * and joins must come before the first GetAll call for a list, since later items never reach the
 * cached array.
 */
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;


namespace Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling
{
    public class TriangleIntersectionObjectCollection
    {
        /// <summary>
        /// Holds the offset into the index array, not a running triangle number;
        /// PolyhedronIntersectionCollection stores this record under it.
        /// </summary>
        public int Triangle;

        public Plane3 Plane;

        public Vect3 Vertex0, Vertex1, Vertex2;

        /// <summary>
        /// Set once in the constructor from the plane normal; every projection and unprojection
        /// here uses this single axis.
        /// </summary>
        public Axis ProjectionAxis;

        /// <summary>
        /// The lists gather items; the arrays below are built from them on the first GetAll call
        /// and returned unchanged on every later call.
        /// </summary>
        private readonly List<IntersectionLine> _lines;
        private readonly List<IntersectionPoint> _points;
        private readonly List<InnerTriangle> _innerTriangles;

        private IntersectionLine[] _linesArray;
        private IntersectionPoint[] _pointsArray;
        private InnerTriangle[] _trianglesArray;


        /// <summary>
        /// HasIntersections is a flag set by callers such as IntersectAllTriangles, while
        /// ReallyHasIntersections checks whether any list holds an item, so the two can differ.
        /// </summary>
        public bool HasIntersections;
        public bool ReallyHasIntersections { get { return _lines.Count > 0 || _points.Count > 0 || _innerTriangles.Count > 0; } }


        /// <summary>
        /// triangleIdx is an offset into indices whose next three entries name the vertices:
        /// triangleIdx 6 reads indices[6], indices[7] and indices[8].
        /// </summary>
        public TriangleIntersectionObjectCollection(Vect3[] vertices, int[] indices, int triangleIdx)
        {
            Triangle = triangleIdx;

            Vertex0 = vertices[indices[triangleIdx]];
            Vertex1 = vertices[indices[triangleIdx + 1]];
            Vertex2 = vertices[indices[triangleIdx + 2]];

            Plane = new Plane3(Vertex0, Vertex1, Vertex2);

            _lines = new List<IntersectionLine>();
            _points = new List<IntersectionPoint>();
            _innerTriangles = new List<InnerTriangle>();

            // Must run after Plane is built, since it reads that plane's normal.
            ProjectionAxis = Welnevan.Math.BaseMath.GetMaxCoordAxis(ref Plane.Normal);
        }

        public void AddIntersecionLine(IntersectionLine intersectionLine)
        {
            _lines.Add(intersectionLine);
        }

        /// <summary>
        /// The line overloads differ in which form of the ends they store: 3D, 2D, or both.
        /// GetAllIntersectionLines later fills in the other form for lines marked Projected or
        /// Spatial.
        /// </summary>
        public void AddIntersectionLine(TriangleIntersectionKind kind, int targetTriIdx, ref Vect3 p1, ref Vect3 p2,
            int topologyInfo1, int topologyInfo2)
        {
            _lines.Add(new IntersectionLine(kind, targetTriIdx, ref p1, ref p2, topologyInfo1, topologyInfo2));
        }

        public void AddIntersectionLine(TriangleIntersectionKind kind, int targetTriIdx, Vect2 projP1, Vect2 projP2,
            int topologyInfo1, int topologyInfo2)
        {
            _lines.Add(new IntersectionLine(kind, targetTriIdx, projP1, projP2, topologyInfo1, topologyInfo2));
        }

        public void AddIntersectionLine(TriangleIntersectionKind kind, int targetTriIdx, ref Vect3 p1, ref Vect3 p2,
            Vect2 projP1, Vect2 projP2, int topologyInfo1, int topologyInfo2)
        {
            _lines.Add(new IntersectionLine(kind, targetTriIdx, ref p1, ref p2, projP1, projP2, topologyInfo1, topologyInfo2));
        }



        public void AddInnerTriangle(InnerTriangle tri)
        {
            _innerTriangles.Add(tri);
        }

        public void AddInnerTriangle(int targetTriIdx, ref Vect3 p0, ref Vect3 p1, ref Vect3 p2, Vect2 projP0, Vect2 projP1, Vect2 projP2, 
            int ti0, int ti1, int ti2)
        {
            _innerTriangles.Add(new InnerTriangle(targetTriIdx, ref p0, ref p1, ref p2, projP0, projP1, projP2, ti0, ti1, ti2));
        }



        public void AddIntersectionPoint(IntersectionPoint point)
        {
            _points.Add(point);
        }

        public void AddIntersectionPoint(int otherTriangle, ref Vect3 point, int topologyInfo)
        {
            _points.Add(new IntersectionPoint(otherTriangle, ref point, topologyInfo));
        }

        /// <summary>
        /// Appends other's items after this record's own. The HasIntersections flags and any cached
        /// arrays are left as they were, so items joined after a GetAll call are missing from the
        /// array it returned.
        /// </summary>
        public void Join(TriangleIntersectionObjectCollection other)
        {
            _lines.AddRange(other._lines);
            _points.AddRange(other._points);
            _innerTriangles.AddRange(other._innerTriangles);
        }

        /// <summary>
        /// On the first call, copies the lines and completes each one in the cached array. A
        /// Projected line gets its 3D ends by unprojecting onto Plane, and a Spatial line gets its
        /// 2D ends from the project method for the two axes other than ProjectionAxis.
        /// </summary>
        public IntersectionLine[] GetAllIntersectionLines()
        {
            if (_linesArray == null)
            {
                var isectLines = _linesArray = _lines.ToArray();
                Plane3 p = Plane;

                Axis axis = ProjectionAxis;

                if (axis == Axis.X)
                {
                    for (int i = 0; i < isectLines.Length; i++)
                    {
                        if (isectLines[i].StoredVertices == StoredVertexKind.Projected)
                        {
                            isectLines[i].UnprojectYZ(ref p);
                        }
                        else if(isectLines[i].StoredVertices == StoredVertexKind.Spatial)
                        {
                            isectLines[i].ProjectYZ();
                        }
                    }
                }
                else if (axis == Axis.Y)
                {
                    for (int i = 0; i < isectLines.Length; i++)
                    {
                        if (isectLines[i].StoredVertices == StoredVertexKind.Projected)
                        {
                            isectLines[i].UnprojectXZ(ref p);
                        }
                        else if (isectLines[i].StoredVertices == StoredVertexKind.Spatial)
                        {
                            isectLines[i].ProjectXZ();
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < isectLines.Length; i++)
                    {
                        if (isectLines[i].StoredVertices == StoredVertexKind.Projected)
                        {
                            isectLines[i].UnprojectXY(ref p);
                        }
                        else if (isectLines[i].StoredVertices == StoredVertexKind.Spatial)
                        {
                            isectLines[i].ProjectXY();
                        }
                    }
                }
            }
            return _linesArray;
        }

        /// <summary>
        /// Inner triangles are unprojected onto Plane on the first call whatever form they were
        /// stored in; later calls return the cached array.
        /// </summary>
        public InnerTriangle[] GetAllInnerTriangles()
        {
            if (_trianglesArray == null)
            {
                var isectTris = _trianglesArray = _innerTriangles.ToArray();
                Plane3 p = Plane;

                Axis axis = ProjectionAxis;

                if (axis == Axis.X)
                {
                    for (int i = 0; i < isectTris.Length; i++)
                    {
                        isectTris[i].UnprojectYZ(ref p);
                    }
                }
                else if (axis == Axis.Y)
                {
                    for (int i = 0; i < isectTris.Length; i++)
                    {
                        isectTris[i].UnprojectXZ(ref p);
                    }
                }
                else
                {
                    for (int i = 0; i < isectTris.Length; i++)
                    {
                        isectTris[i].UnprojectXY(ref p);
                    }
                }
            }
            return _trianglesArray;
        }

        /// <summary>
        /// Same scheme for points, changing the elements of the cached array. Projected points get
        /// Position from ProjPosition through the plane, and Spatial points take ProjPosition from
        /// the two coordinates other than ProjectionAxis, such as Position.YZ for Axis.X.
        /// </summary>
        public IntersectionPoint[] GetAllIntersectionPoints()
        {
            if (_pointsArray == null)
            {
                var isectPts = _pointsArray = _points.ToArray();
                Plane3 p = Plane;

                Axis axis = ProjectionAxis;

                if (axis == Axis.X)
                {
                    for (int i = 0; i < isectPts.Length; i++)
                    {
                        if (isectPts[i].StoredVertices == StoredVertexKind.Projected)
                        {
                            p.UnprojectYZ(isectPts[i].ProjPosition, ref isectPts[i].Position);
                        }
                        else if (isectPts[i].StoredVertices == StoredVertexKind.Spatial)
                        {
                            isectPts[i].ProjPosition = isectPts[i].Position.YZ;
                        }
                    }
                }
                else if (axis == Axis.Y)
                {
                    for (int i = 0; i < isectPts.Length; i++)
                    {
                        if (isectPts[i].StoredVertices == StoredVertexKind.Projected)
                        {
                            p.UnprojectXZ(isectPts[i].ProjPosition, ref isectPts[i].Position);
                        }
                        else if (isectPts[i].StoredVertices == StoredVertexKind.Spatial)
                        { 
                            isectPts[i].ProjPosition = isectPts[i].Position.XZ;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < isectPts.Length; i++)
                    {
                        if (isectPts[i].StoredVertices == StoredVertexKind.Projected)
                        {
                            p.UnprojectXY(isectPts[i].ProjPosition, ref isectPts[i].Position);
                        }
                        else if (isectPts[i].StoredVertices == StoredVertexKind.Spatial)
                        {
                            isectPts[i].ProjPosition = isectPts[i].Position.XY;
                        }
                    }
                }
            }
            return _pointsArray;
        }
    }
}
