/*
 * Turns one PolygonalFace into Slapi loop inputs and adds it to a geometry input. The constructor
 * builds an outer loop from the contour and one inner loop per hole, mapping halfedges to vertex
 * indices through the halfedges table. InitEdges then flags each loop edge from the per-halfedge
 * edge types, and CreateFaceRef adds the outer loop as a face and attaches the inner loops to it.
 */
using System;
using System.Linq;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.ImportExport.Sketchup
{
  internal class FaceBuilder
  {
    public Slapi.Ref[] InnerLoopRefs;
    public PolygonalFace Face;
    public Slapi.Ref OuterLoopRef;

    public FaceBuilder(PolygonalFace face, int[] halfedges)
    {
      Face = face;
      OuterLoopRef = SlapiUtil.CreateLoopInput(halfedges, face.Contour);
      InnerLoopRefs = face.Holes.Select(hole => SlapiUtil.CreateLoopInput(halfedges, hole)).ToArray();
    }

    public void InitEdges(EdgeData edgeData)
    {
      var edgeTypes = edgeData.EdgeTypes;
      InitEdges(edgeTypes, Face.Contour, OuterLoopRef);
      // Holes are visited in the same order as the Select in the constructor, so holeIndex pairs
      // each hole with its own loop.
      var holeIndex = 0;
      foreach (var holeLoop in Face.Holes)
        InitEdges(edgeTypes, holeLoop, InnerLoopRefs[holeIndex++]);
    }

    private void InitEdges(EdgeType[] edgeTypes, int[] loopHalfedges, Slapi.Ref loopRef)
    {
      // Edge position i in the loop takes the type stored for the loop's i-th halfedge number, not
      // the type at index i.
      for (var i = 0; i < loopHalfedges.Length; i++)
      {
        var edgeType = edgeTypes[loopHalfedges[i]];
        SetEdgeType(loopRef, (UIntPtr) i, edgeType);
      }
    }

    /// <summary>
    /// Returns the face's index in the geometry input; the result of each Slapi call is passed to
    /// SlapiUtil.Check together with the call's name.
    /// </summary>
    public UIntPtr CreateFaceRef(Slapi.Ref geometryInput)
    {
      UIntPtr faceIndex;
      var error = Slapi.SUGeometryInputAddFace(geometryInput, ref OuterLoopRef, out faceIndex);
      SlapiUtil.Check("SUGeometryInputAddFace", error);

      for (var i = 0; i < InnerLoopRefs.Length; i++)
      {
        error = Slapi.SUGeometryInputFaceAddInnerLoop(geometryInput, faceIndex, ref InnerLoopRefs[i]);
        SlapiUtil.Check("SUGeometryInputFaceAddInnerLoop", error);
      }

      return faceIndex;
    }

    /// <summary>
    /// Smooth edges become soft and smooth, hidden edges hidden; other types keep the default
    /// visible edge.
    /// </summary>
    private static void SetEdgeType(Slapi.Ref loop, UIntPtr idx, EdgeType edgeType)
    {
      switch (edgeType)
      {
        case EdgeType.Smooth:
          Slapi.SULoopInputEdgeSetSoft(loop, idx, true);
          Slapi.SULoopInputEdgeSetSmooth(loop, idx, true);
          break;
        case EdgeType.Hidden:
          Slapi.SULoopInputEdgeSetHidden(loop, idx, true);
          break;
      }
    }
  }
}
