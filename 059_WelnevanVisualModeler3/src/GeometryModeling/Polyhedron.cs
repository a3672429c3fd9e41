/*
 * Stores a triangle mesh as halfedges (three consecutive halfedges per triangle) and derives
 * adjacency from them. Halfedge2Vertex and Vertices come first. ConstructOppositeContainer then
 * pairs each halfedge with its twin, and ConstructVertex2HalfedgeContainer picks a start halfedge
 * per vertex, which requires the opposite table. The vertex-fan walks, picking and normals read
 * these shared arrays. FromManifoldMesh builds one from a Mesh by welding near-equal positions,
 * then runs both constructions in that order. Collision queries go through an OBB tree built on
 * demand.
 */
using Welnevan.Collections;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Utils;
using Welnevan.MathF.Utils.Collections;
using Welnevan.VisualModeler3.GeometryModeling.BVH;
using System;
using System.Collections.Generic;


namespace Welnevan.VisualModeler3.GeometryModeling
{
  [Serializable] public class Polyhedron
  {
    /// <summary>
    /// Leaf size and depth limits passed to the lazily built OBB tree in IntersectLazyBuildOBBTree.
    /// </summary>
    public static int OBBTriangleCountLimit = 16;

    public static int OBBMaxDepth = 20;

    public void ConstructOppositeContainerIfNotPresent()
    {
      if (OppositeHalfedges == null)
        ConstructOppositeContainer();
    }


    internal void ConstructOppositeContainer()
    {
      // The fast attempt is tried first; if it reports failure, the general construction fills
      // OppositeHalfedges instead.
      if (GeometryModelingUtils.TryConstructOppositeContainerFast(Halfedge2Vertex, Vertices.Length, out OppositeHalfedges))
        return;
      // we use slower method instead!
      OppositeHalfedges = GeometryModelingUtils.ConstuctOppositeContainer(Halfedge2Vertex);
    }


    public void ConstructVertex2HalfedgeContainerIfNotPresent()
    {
      if (Vertex2Halfedge == null)
        ConstructVertex2HalfedgeContainer();
    }

    /// <summary>
    /// OppositeHalfedges must already exist, since a negative opposite marks a boundary halfedge
    /// here. Returns false only when checkedReconstruction is set and a vertex starts two boundary
    /// halfedges.
    /// </summary>
    internal bool ConstructVertex2HalfedgeContainer(bool checkedReconstruction = false)
    {
      Vertex2Halfedge = Arrays.Fill(Vertices.Length, -1);
      // Boundary halfedges are preferred as start points, so a CCW walk from them covers the whole
      // open fan before hitting -1. Unchecked, the last boundary halfedge found for a vertex wins.
      for (int i = 0; i < Halfedge2Vertex.Length; ++i)
      {
        int v = Halfedge2Vertex[i];
        if (OppositeHalfedges[i] < 0)
        {
          if (checkedReconstruction && Vertex2Halfedge[v] >= 0)
            return false;
          Vertex2Halfedge[v] = i;
        }
      }
      // Interior vertices get the first halfedge that starts at them. Vertices referenced by no
      // halfedge stay at -1.
      for (int i = 0; i < Halfedge2Vertex.Length; ++i)
      {
        int v = Halfedge2Vertex[i];
        if (Vertex2Halfedge[v] < 0)
          Vertex2Halfedge[v] = i;
      }
      return true;
    }

    /// <summary>
    /// The previous halfedge in the triangle ends at this halfedge's start vertex, so its twin
    /// starts at the same vertex, one triangle further around. The result is negative at a
    /// boundary.
    /// </summary>
    public int NextHalfedgeCCW(int halfedgeIdx) => OppositeHalfedges[GeometryModelingUtils.PrevHalfedge(halfedgeIdx)];

    /// <summary>
    /// Upper bound on fan size, guarding against endless loops on broken topology.
    /// </summary>
    const int OverflowStop = 512;

    public ExtendableFastList<int> HalfedgesAtVertex(int vertexIdx)
    {
      int startIndx = Vertex2Halfedge[vertexIdx];
      if (startIndx < 0)
        throw new Exception("Polyhedron.HalfedgesAtVertex(): No halfedges at vertex " + vertexIdx);
      ExtendableFastList<int> result = new ExtendableFastList<int>(8); // 8 should be reasonable
      int idx = startIndx;
      do
      {
        result.Add(idx);
        // The loop stops on returning to the start (closed fan) or on a negative index (open fan
        // reached the boundary).
        idx = NextHalfedgeCCW(idx);
        if (result.Count > OverflowStop)
          throw new Exception("Topology error at vertex " + vertexIdx);
      }
      while (idx != startIndx && idx >= 0);
      return result;
    }

    /// <summary>
    /// Same walk as above, but returns false instead of throwing when the fan exceeds OverflowStop;
    /// result then holds the partial fan.
    /// </summary>
    public bool HalfedgesAtVertex(int vertexIdx, out ExtendableFastList<int> result)
    {
      int startIndx = Vertex2Halfedge[vertexIdx];
      if (startIndx < 0)
        throw new Exception("Polyhedron.HalfedgesAtVertex(): No halfedges at vertex " + vertexIdx);
      result = new ExtendableFastList<int>(8); // 8 should be reasonable
      int idx = startIndx;
      do
      {
        result.Add(idx);
        idx = NextHalfedgeCCW(idx);
        if (result.Count > OverflowStop)
          return false;
      }
      while (idx != startIndx && idx >= 0);
      return true;
    }

    /// <summary>
    /// Does not check for a vertex without halfedges, and has no OverflowStop guard.
    /// </summary>
    public ExtendableFastList<T> ForEachHalfedgeAtVertex<T>(int vertexIdx, Func<int, T> mappingExpression)
    {
      int startIndx = Vertex2Halfedge[vertexIdx];
      ExtendableFastList<T> result = new ExtendableFastList<T>(8); // 8 should be reasonable
      int idx = startIndx;
      do
      {
        result.Add(mappingExpression(idx));
        idx = NextHalfedgeCCW(idx);
      }
      while (idx != startIndx && idx >= 0);
      return result;
    }


    public Polyhedron() { }

    public Polyhedron(int vertexCount, int triangleCount) { Vertices = new Vect3[vertexCount]; Halfedge2Vertex = new int[triangleCount * 3]; }

    public Polyhedron(Vect3[] vertices, int[] halfedges) { Vertices = vertices; Halfedge2Vertex = halfedges; }

    public Polyhedron DeepCopy() => new Polyhedron()
    {
      Vertices = Arrays.Copy(Vertices),
      Halfedge2Vertex = Arrays.Copy(Halfedge2Vertex),
      SurfaceGroups = TriangleList.DeepCopy(SurfaceGroups),
      OppositeHalfedges = OppositeHalfedges != null ? Arrays.Copy(OppositeHalfedges) : null,
      Vertex2Halfedge = Vertex2Halfedge != null ? Arrays.Copy(Vertex2Halfedge) : null
    };


    public AABB3 CalculateAABB() => new AABB3(Vertices);

    /// <summary>
    /// Without deepCopy the new polyhedron shares the topology arrays and surface groups with this
    /// one, so mutating either affects both. Only the vertex positions are new.
    /// </summary>
    public Polyhedron Transform(ref Matrix4x4 t, bool deepCopy = false)
    {
      Vect3[] newVertices = Matrix4x4.AffineTransformAll(Vertices, ref t);
      return new Polyhedron()
      {
        Vertices = newVertices,
        Halfedge2Vertex = deepCopy ? Arrays.Copy(Halfedge2Vertex) : Halfedge2Vertex,
        OppositeHalfedges = deepCopy ? Arrays.Copy(OppositeHalfedges) : OppositeHalfedges,
        Vertex2Halfedge = deepCopy ? Arrays.Copy(Vertex2Halfedge) : Vertex2Halfedge,
        SurfaceGroups = deepCopy ? TriangleList.DeepCopy(SurfaceGroups) : SurfaceGroups
      };
    }

    public Vect3 StartVertexOf(int halfedgeIndex) => Vertices[Halfedge2Vertex[halfedgeIndex]];

    /// <summary>
    /// For halfedge 7: triangle base 3*(7/3)=6, next slot 6+(8%3)=8, previous slot 6+(9%3)=6.
    /// </summary>
    public Vect3 NextV(int halfedgeIndex) => Vertices[Halfedge2Vertex[3 * (halfedgeIndex / 3) + ((halfedgeIndex + 1) % 3)]];
    public Vect3 PrevV(int halfedgeIndex) => Vertices[Halfedge2Vertex[3 * (halfedgeIndex / 3) + ((halfedgeIndex + 2) % 3)]];
    public static Vect3 NextV(Vect3[] vertices, int[] halfedges, int halfedgeIndex) => vertices[halfedges[3 * (halfedgeIndex / 3) + ((halfedgeIndex + 1) % 3)]];
    public static Vect3 PrevV(Vect3[] vertices, int[] halfedges, int halfedgeIndex) => vertices[halfedges[3 * (halfedgeIndex / 3) + ((halfedgeIndex + 2) % 3)]];

    public int VIdx(int halfedgeIndex) => Halfedge2Vertex[halfedgeIndex];
    public int NextVIdx(int halfedgeIndex) => Halfedge2Vertex[3 * (halfedgeIndex / 3) + ((halfedgeIndex + 1) % 3)];
    public int PrevVIdx(int halfedgeIndex) => Halfedge2Vertex[3 * (halfedgeIndex / 3) + ((halfedgeIndex + 2) % 3)];

    public int OppositeHE(int halfedgeIdx) => OppositeHalfedges[halfedgeIdx];

    public Vect3[] Vertices;

    public int[] Halfedge2Vertex;

    public int[] OppositeHalfedges;
    public int[] Vertex2Halfedge;


    public TriangleList[] SurfaceGroups;

    /// <summary>
    /// Not serialized, so it is null after deserialization until ConstructOBBTree runs again.
    /// DeepCopy does not copy it.
    /// </summary>
    [NonSerialized] public OBBTree OBBTree;


    internal void SetHalfedges(int[] halfedges) => Halfedge2Vertex = halfedges;



    public Vect3 NormalOfTriangle(int halfedgeIdx)
    {
      Vect3 a = StartVertexOf(halfedgeIdx);
      Vect3 da = a - PrevV(halfedgeIdx);
      Vect3 db = a - NextV(halfedgeIdx);
      // Equals Cross(next-a, prev-a): an unnormalized normal, right-handed for the order
      // a,next,prev, with length twice the triangle's area.
      return Vect3.Cross(db, da);
    }

    public void ConstructOBBTree(int maxDepth, int triangleCountLimit)
    {
      OBBTree = new OBBTree(this, maxDepth, triangleCountLimit);
    }

    public static void IntersectLazyBuildOBBTree(Polyhedron polyhedron1, Polyhedron polyhedron2, out GeometryModeling.IntersectionHandling.PolyhedronIntersectionCollection intersections1,
      out GeometryModeling.IntersectionHandling.PolyhedronIntersectionCollection intersections2, ref ApproximateComparer apx)
    {
      OBBTree.CollideLazyBuild(polyhedron1, polyhedron2, OBBMaxDepth, OBBTriangleCountLimit, out intersections1, out intersections2, ref apx);
    }

    public static Vect3 NormalOfTriangle(Vect3[] vertices, int[] halfedges, int halfedgeIdx)
    {
      Vect3 a = vertices[halfedges[halfedgeIdx]];
      Vect3 da = a - PrevV(vertices, halfedges, halfedgeIdx);
      Vect3 db = a - NextV(vertices, halfedges, halfedgeIdx);
      return Vect3.Cross(db, da);
    }

    /// <summary>
    /// Picks triangles from the closest to the camera to the farest
    /// </summary>
    public int[] PickTriangles(Ray3 ray)
    {
      List<int> triangles = new List<int>();
      List<double> distances = new List<double>();
      // Returns the first halfedge index of each hit triangle, so every value is a multiple of 3.
      for (int halfedge = 0; halfedge < Halfedge2Vertex.Length; halfedge += 3)
      {
        Vect3 v1 = StartVertexOf(halfedge), v2 = StartVertexOf(halfedge + 1), v3 = StartVertexOf(halfedge + 2);
        // Only single-point hits count; any other intersection kind is ignored.
        if (GeometryModeling.IntersectionHandling.Intersection.Ray2Triangle(ref ray, ref v1, ref v2, ref v3, out Vect3 resultPoint) == GeometryModeling.IntersectionHandling.RayTriangleIntersectionKind.Point)
        {
          double distToCam = Vect3.SquaredDistance(resultPoint, ray.Start);
          triangles.Add(halfedge);
          distances.Add(distToCam);
        }
      }
      int[] result = triangles.ToArray();
      // Sorts the triangles by the squared distances used as keys, nearest hit first; squaring
      // keeps the order.
      Array.Sort(distances.ToArray(), result);
      return result;
    }

    public int[] GetTriangleIndices() => Arrays.TriangleRange(Halfedge2Vertex.Length / 3);

    public TriangleList GetSurfaceGroupOfTriangle(int tri)
    {
      var sgs = SurfaceGroups;
      for (int i = 0; i < sgs.Length; ++i)
      {
        var sg = sgs[i];
        if (sg.ContainsTriangle(tri))
          return sg;
      }
      // Reached when no surface group contains the triangle.
      throw new Exception("Saaaaaaaaad, triangle :(");
    }

    public static Polyhedron FromManifoldMesh(Mesh mesh, ref ApproximateComparer apx, bool chekedReconstruction = false)
    {
      var mVertices = mesh.Vertices;
      var mIndicees = mesh.Indices;
      VectorMap<MathF.LinearAlgebra.Vect3F, int> verticesDuplCheck = new VectorMap<MathF.LinearAlgebra.Vect3F, int>(apx);
      LimitedFastList<Vect3> vertices = new LimitedFastList<Vect3>(mVertices.Length);
      int[] idxInNewVertices = new int[mVertices.Length];
      // bit array for controlling which vertices have been already added
      FastBitArray vertexQ = new FastBitArray(mVertices.Length);
      for (int i = 0; i < mIndicees.Length; ++i)
      {
        int mIdx = mIndicees[i];
        if (!vertexQ[mIdx])
        {
          MathF.LinearAlgebra.Vect3F v = mVertices[mIdx].Position;
          int newId;
          if (!verticesDuplCheck.TryGetValue(v, out newId))
          {  // did not find the vertex => store it
            vertices.Add(v);
            // Read after Add and before the map insert, so it equals the new vertex's index in
            // vertices. For example, positions A, B, A' with A' within apx of A map to 0, 1, 0.
            newId = verticesDuplCheck.Count;
            verticesDuplCheck[v] = newId;
          }
          idxInNewVertices[mIdx] = newId;
          vertexQ[mIdx] = true;
        }
      }
      int[] newIndices = new int[mIndicees.Length];
      for (int i = 0; i < mIndicees.Length; ++i)
      {
        int mIdx = mIndicees[i];
        // Rewrites each triangle corner to its welded vertex, keeping the original index order and
        // therefore the halfedge layout.
        newIndices[i] = idxInNewVertices[mIdx];
      }

      Polyhedron result = new Polyhedron
      {
        Vertices = vertices.ToArray(),
        Halfedge2Vertex = newIndices,
        SurfaceGroups = TriangleList.DeepCopy(mesh.MeshParts)
      };
      result.ConstructOppositeContainer();

      // Returns null when checked reconstruction finds a vertex with more than one boundary
      // halfedge.
      if (!result.ConstructVertex2HalfedgeContainer(chekedReconstruction))
        return null;
      return result;
    }

    public int IndexOfContainingTriangleList(int tri) => TriangleList.IndexOfContainingTriangleList(SurfaceGroups, tri);

  }
}
