/*
 * Fills one Slapi geometry input from a Geometry and later copies it, with materials, into an
 * entity list. The constructor takes one of two paths. When the polyhedron, face data and edge
 * data are all present, it exports polygonal faces with holes and edge flags; otherwise it adds
 * every mesh triangle as a face with hidden edges. Both paths set _halfedges and _faceIndices.
 * AddGeometryToEntities walks these to find each face's triangle list, fetch its cached material
 * and set the front material, and with DoubleFace the back one, before filling the entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Utils;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.ImportExport.Sketchup
{
  internal class GeometryExporter
  {
    #region construction

    internal GeometryExporter(Geometry geometry, MaterialRefCache materialCache)
    {
      _mesh = geometry.Mesh;
      _materialCache = materialCache;
      // Material lookups index into these lists, so the materials array passed later must follow
      // the same order: surface groups when a polyhedron exists, mesh parts otherwise.
      _triangleLists = geometry.Polyhedron?.SurfaceGroups ?? geometry.Mesh.MeshParts;

      SlapiUtil.WatchedExec("SUGeometryInputCreate", () => Slapi.SUGeometryInputCreate(out _geometryInput));

      // All three are needed: faces come from FaceData, loop edge flags from EdgeData and vertex
      // positions from the polyhedron.
      _exportFaces = (geometry.Polyhedron != null) &&
                     (geometry.FaceData != null) &&
                     (geometry.EdgeData != null);

      if (_exportFaces)
      {
        ExportFacesAndEdges(geometry.Polyhedron, geometry.FaceData, geometry.EdgeData);
        return;
      }

      ExportTriangles(geometry.Mesh);
    }

    private void ExportTriangles(Mesh mesh)
    {
      var vertices = mesh.Vertices
                         .Select(v => (Vect3) v.Position)
                         .ToArray();

      Slapi.SUGeometryInputSetVertices(_geometryInput, (UIntPtr) vertices.Length, vertices);

      var indices = mesh.Indices;

      // In the triangle path the mesh indices double as the halfedge table, so halfedge h maps
      // straight to vertex indices[h].
      _halfedges = indices;
      // One face slot per triangle; for example, 12 indices give 4 faces.
      _faceIndices = new UIntPtr[(indices.Length / 3)];
      for (var i = 0; i < indices.Length; i += 3)
      {
        AddTriangle(indices, i);
      }
    }

    /// <summary>
    /// All three edges of the triangle are set hidden, and the face index returned by Slapi is
    /// stored in the triangle's slot.
    /// </summary>
    private void AddTriangle(int[] indices, int i)
    {
      var loopRef = SlapiUtil.CreateLoopInput(new[] {indices[i], indices[i + 1], indices[i + 2]});
      Slapi.SULoopInputEdgeSetHidden(loopRef, UIntPtr.Zero, true);
      Slapi.SULoopInputEdgeSetHidden(loopRef, (UIntPtr) 1, true);
      Slapi.SULoopInputEdgeSetHidden(loopRef, (UIntPtr) 2, true);

      Slapi.SUGeometryInputAddFace(_geometryInput, ref loopRef, out _faceIndices[GeometryModelingUtils.TriangleIdx(i)]);
    }

    private void ExportFacesAndEdges(Polyhedron polyhedron, FaceData faceData, EdgeData edgeData)
    {
      // Halfedge numbers in the FaceData contours and holes index this table to get vertex
      // indices.
      _halfedges = polyhedron.Halfedge2Vertex;

      _faces = faceData.Faces;
      var vertices = polyhedron.Vertices;
      Slapi.SUGeometryInputSetVertices(_geometryInput, (UIntPtr) vertices.Length, vertices);

      var faceBuilders = new List<FaceBuilder>();
      for (var i = 0; i < _faces.Length; i++)
      {
        var faceBuilder = new FaceBuilder(_faces[i], _halfedges);
        faceBuilder.InitEdges(edgeData);
        faceBuilders.Add(faceBuilder);
      }

      // Every face builder is created and edge-flagged before any face is added, and _faceIndices
      // keeps the FaceData order so that _faces[i] matches _faceIndices[i].
      _faceIndices = new UIntPtr[faceBuilders.Count];
      for (var i = 0; i < faceBuilders.Count; i++)
      {
        var faceRef = faceBuilders[i].CreateFaceRef(_geometryInput);
        _faceIndices[i] = faceRef;
      }

      // Holds the surface-group index plus one per triangle, with 0 meaning not filled. The table
      // is filled only when there are more than 16 surface groups; with 16 or fewer every entry
      // stays 0 and AddGeometryToEntities falls back to a search. For example, a triangle in
      // surface group 0 stores 1.
      _trianglesSfgIndex = new Int32[_halfedges.Length];
      var sfgDefined = polyhedron.SurfaceGroups;
      if (sfgDefined.Length > 16)
      {
        for (var iSfg = 0; iSfg < sfgDefined.Length; iSfg++)
        {
          var surfaceGroup = sfgDefined[iSfg];
          for (var iTri = GeometryModelingUtils.TriangleIdx(surfaceGroup.FirstTriangleIndex);
               iTri < GeometryModelingUtils.TriangleIdx(surfaceGroup.SupremumTriIndex);
               iTri++)
            _trianglesSfgIndex[iTri] = iSfg + 1;
        }
      }
    }

    #endregion

    #region adding geometry to Scene/Group/Component

    public void AddGeometryToEntities(Slapi.Ref entitiesRef,
                                      VisualMaterial[] materials,
                                      object infoOnError = null)
    {
      // Both handles must be live; a zero handle is rejected before any Slapi call.
      if (entitiesRef.Ptr == IntPtr.Zero)
        throw new Exception("AddGeometryToEntities: entitiesRef is zero!");
      if (_geometryInput.Ptr == IntPtr.Zero)
        throw new Exception("AddGeometryToEntities: _geometryInput is zero!");

      for (var i = 0; i < _faceIndices.Length; i++)
      {
        int iTL;
        if (_exportFaces)
        {
          var attributedFace = _faces[i];

          // Subtracting one turns the stored entry back into a list index, so an unfilled 0
          // becomes -1 and triggers the search by the face's first triangle start halfedge.
          iTL = _trianglesSfgIndex[GeometryModelingUtils.TriangleIdx(attributedFace.FirstTriangleStartHalfedge)] - 1;
          if (iTL < 0)
            iTL = TriangleList.IndexOfContainingTriangleList(_triangleLists, attributedFace.FirstTriangleStartHalfedge);
        }
        else
          iTL = TriangleList.IndexOfContainingTriangleList(_triangleLists, i * 3);
        // materials is indexed by triangle list, so it needs an entry for every list in
        // _triangleLists that a face falls in.
        var materialRef = _materialCache.GetMaterialRef(materials[iTL]);
        var materialInput = CreateMaterialInput(materialRef, materials[iTL], i);
        SlapiUtil.WatchedExec("SUGeometryInputFaceSetFrontMaterial", () =>
                 Slapi.SUGeometryInputFaceSetFrontMaterial(_geometryInput, _faceIndices[i], ref materialInput),
                 infoOnError);
        if (DoubleFace)
          SlapiUtil.WatchedExec("SUGeometryInputFaceSetBackMaterial", () =>
            Slapi.SUGeometryInputFaceSetBackMaterial(_geometryInput, _faceIndices[i], ref materialInput),
            infoOnError);
      }

      // The entities are filled once, after every face has its material.
      SlapiUtil.WatchedExec("SUEntitiesFill", () =>
               Slapi.SUEntitiesFill(entitiesRef, _geometryInput, false),
               infoOnError);
    }

    /// <summary>
    /// Returns the struct layout that matches the process pointer size. Without a texture only the
    /// material is set. With a texture, up to four halfedges of the face are sampled, and each is
    /// paired with its vertex index and its texture coordinate.
    /// </summary>
    private Slapi.ISUMaterialInput CreateMaterialInput(Slapi.Ref materialRef, VisualMaterial material,
                                                                 int faceIndex)
    {
      if (material.TextureData == null)
      {
        switch (IntPtr.Size)
        {
        case 4:return new Slapi32.SUMaterialInput(materialRef);
        case 8:return new Slapi64.SUMaterialInput(materialRef);
        default:
          throw new NotSupportedException($"Supported CPU types are 32 bit and 64 bit. Your CPU appears to be {IntPtr.Size*8} bit.");          
        }
      }

      var vertices = _mesh.Vertices;
      var indices = _mesh.Indices;

      int[] tc;              // texture corresponding halfedge
      if (_exportFaces)
        tc = _faces[faceIndex].Contour;
      else
      {
        var iIndices = faceIndex * 3;
        tc = new[] {iIndices, iIndices + 1, iIndices + 2};
      }

      // Example: a contour of 8 halfedges gives nTC 4 and divisor 2, so positions 0, 2, 4 and 6
      // are used; a contour of 6 gives divisor 1 and positions 0 to 3.
      var nTC = System.Math.Min(tc.Length, 4);  // max. 4 texture corresponding points for a face
      var divisor = tc.Length / nTC;
      // Takes nTC samples, e.g. a triangle gives corners 0, 1 and 2.
      tc = Enumerable.Range(0, nTC).Select(i => tc[i * divisor]).ToArray();

      // Texture coordinates are read through _mesh.Indices at the same halfedge numbers, so the
      // faces path relies on polyhedron halfedges and mesh indices sharing one numbering.
      var indices1 = tc.Select(he => _halfedges[he]).ToArray();
      var textures = tc.Select(he => vertices[indices[he]].Texture).ToArray();
      // Each texture coordinate is transformed by the material's texture transform combined with
      // an X mirror and then converted to Vect2.
      var transformation = material.TextureData.TextureCoordTransform*
                           Matrix3F.CreateMirror(Axis.X);
      var textureCoords = textures
          .Select(e => (Vect2) Vect2F.Transform(e, ref transformation))
          .ToArray();

      switch (IntPtr.Size)
      {
      case 4:
        return new Slapi32.SUMaterialInput(materialRef, textureCoords, indices1);
      case 8:
        return new Slapi64.SUMaterialInput(materialRef, textureCoords, indices1);
      default:
        throw new NotSupportedException($"Supported CPU types are 32 bit and 64 bit. Your CPU appears to be {IntPtr.Size*8} bit.");
      }
    }
    #endregion

    #region member variables

    public bool DoubleFace { get; set; }

    private readonly Mesh _mesh;
    private readonly bool _exportFaces;
    private readonly MaterialRefCache _materialCache;
    private readonly TriangleList[] _triangleLists;
    private Slapi.Ref _geometryInput;
    private int[] _halfedges;
    private PolygonalFace[] _faces;
    private UIntPtr[] _faceIndices;
    private Int32[] _trianglesSfgIndex;

    #endregion
  } // class GeometryExporter
}
