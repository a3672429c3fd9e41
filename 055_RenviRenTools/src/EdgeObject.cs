/*
 * Builds the 3D scene object for one wireframe edge. Edges whose Data holds an "Import" key become
 * a single red line between the two vertices. Every other edge becomes a triangular prism laid
 * along the edge by a matrix built from the edge direction, with an optional pair of blocks
 * marking its direction. The edge's group and hidden flag pick the normal and selected colours,
 * and the static fields are shared settings read when each object is constructed.
 */
using System;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.CustomGeometry;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Visual3 = Welnevan.VisualModeler3;
using PartCon = Welnevan.ProductConfigurator;
using Welnevan.MathF.Extrusion;

namespace RenviRen.Tools
{
  public class EdgeObject : VisualObjectX<MatrixTransform3D>
  {
    public static float NormalThickness = 30;
    public static float GuideLineThickness = 5;
    public static bool ShowDirection = false;
    /// <summary>
    /// Evaluated once when the type is initialised, giving 30 * 5 = 150; changing NormalThickness
    /// later does not update it.
    /// </summary>
    public static float DirectionSymbolSize = NormalThickness * 5;
    public static float DirectionSymbolLengthMul = 3;

    private static readonly Vect4F Color = Vect4F.Red;

    const int _magicConstant = 5;
    public EdgeObject(WireframeEdge edge)
      : base(false)
    {

      bool guideLine = edge.Data.ContainsKey("Import");
      if (guideLine)
      {
        var ln = new Line3D((Vect3F)edge.StartVertex.Coords, (Vect3F)edge.EndVertex.Coords, Color);
        Add(ln);

        // selected material
        VisualMaterial selectedMaterial = Materials.Default;
        selectedMaterial.DiffuseColor = new Vect3(0.5490196078431373, 0.11764705882352941, 0.11764705882352941) * _magicConstant;
        SelectedMaterial = selectedMaterial;
      }
      else
      {
        float thickness = guideLine ? GuideLineThickness : NormalThickness;
        // The profile is a triangle centred on the local Z axis. For a thickness of 30 its corners
        // are (-15,-15), (15,-15) and (0,15).
        Loop loop = new Loop(new[] { new Vect2(-thickness * 0.5, -thickness * 0.5), new Vect2(thickness * 0.5, -thickness * 0.5), new Vect2(0, thickness * 0.5) }, SmoothingTechniques.Rude);
        ProfileShape profile = new ProfileShape(loop);

        // The length is read before normalising, so len is the full distance between the vertices
        // and is used as the prism length.
        Vect3 dir = edge.EndVertex.Coords - edge.StartVertex.Coords;
        double len = dir.Length;
        dir.Normalize();
        Vect3 aux = new Vect3(0, 1, 0);
        // If dir is parallel to Y in either sense, crossing it with Y would give a near-zero
        // vector, so Z is used as the helper axis instead.
        if (ApproximateComparer.Default.IsZero(dir - aux) || ApproximateComparer.Default.IsZero(dir + aux))
        {
          aux = new Vect3(0, 0, 1);

        }
        // This gives a right-handed orthonormal frame. For example, dir (1,0,0) with aux (0,1,0)
        // gives binormal (0,0,1) and normal (0,1,0).
        Vect3 binormal = Vect3.Normalize(Vect3.Cross(dir, aux));
        Vect3 normal = Vect3.Normalize(Vect3.Cross(binormal, dir));
        // The rows send local X to binormal, local Y to normal and local Z to dir, and the fourth
        // row translates to the start vertex. Geometry of length len along local Z therefore runs
        // from the start vertex to the end vertex.
        Matrix4x4 mat = new Matrix4x4(binormal.x, binormal.y, binormal.z, 0,
                                      normal.x, normal.y, normal.z, 0,
                                      dir.x, dir.y, dir.z, 0,
                                      edge.StartVertex.Coords.x, edge.StartVertex.Coords.y, edge.StartVertex.Coords.z, 1);


        VisualMaterial mat1 = Materials.Default;
        // Edges in a WireframeObject group get colours scaled by _magicConstant. Other edges get
        // grey when hidden and black otherwise.
        if (edge.Group != null && edge.Group is WireframeObject)
          mat1.DiffuseColor = edge.IsHidden ? new Vect3(0.5490196078431373, 0.5490196078431373, 1) * _magicConstant : new Vect3(0, 0, 0.5490196078431373) * _magicConstant;
        else
          mat1.DiffuseColor = edge.IsHidden ? new Vect3(0.5882352941176471, 0.5882352941176471, 0.5882352941176471) : Vect3.Zero;
        Prism block = new Prism(profile, len, new[] { mat1 });
        Add(block);

        Transform.Value = mat;

        // selected material
        VisualMaterial selectedMaterial = Materials.Default;
        selectedMaterial.DiffuseColor = edge.IsHidden ? new Vect3(0.5490196078431373, 0.11764705882352941, 0.11764705882352941) * _magicConstant : new Vect3(0.5490196078431373, 0, 0) * _magicConstant;
        SelectedMaterial = selectedMaterial;

        if (ShowDirection)
        {
          float radius = DirectionSymbolSize;
          float radius2 = DirectionSymbolSize * 0.5f;
          Block<CompositeTransform3D> b = new Block<CompositeTransform3D>(radius, radius, radius, new[] { Materials.Green });
          // The cube is offset by half its width in x and y to centre it on the axis, and it ends
          // exactly at the midpoint len / 2. With the defaults it has a side of 150 and spans z
          // from len/2 - 150 to len/2.
          b.Transform.Translation = new Vect3(-radius * 0.5, -radius * 0.5, len * 0.5 - radius);

          Block<CompositeTransform3D> b2 = new Block<CompositeTransform3D>(radius2, radius2, radius2 * DirectionSymbolLengthMul, new[] { Materials.Red });
          // The smaller block starts at the midpoint and extends along the edge direction. With
          // the defaults it measures 75 x 75 x 225.
          b2.Transform.Translation = new Vect3(-radius2 * 0.5, -radius2 * 0.5, len * 0.5);
          Add(b, b2);
        }
      }

    }
  }

}
