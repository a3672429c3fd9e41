/*
 * Builds the scene object for a wireframe vertex. The object is a sphere translated to the vertex
 * coordinates, with a normal and a selected material. Vertices in a WireframeObject group get
 * colours scaled by _magicConstant, while others are grey. Vertices whose Data holds an "Import"
 * key get no geometry and no transform, only a selected material.
 */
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

namespace RenviRen.Tools
{
  public class VertexObject : VisualObjectX<MatrixTransform3D>
  {
    public static float Radius = 40;
    /// <summary>
    /// Evaluated once at type initialisation as 40 * 0.75 = 30; changing Radius later does not
    /// update it.
    /// </summary>
    public static float SmallRadius = Radius * 0.75f;
    public static int Resolution = 12;

    private static readonly int _magicConstant = 5;
    public VertexObject(WireframeVertex vertex) : base(false)
    {
      VisualMaterial mat1 = Materials.Default;
      VisualMaterial mat2 = Materials.Default;
      if (vertex.Group != null && vertex.Group is WireframeObject)
      {
        mat1.DiffuseColor = new Vect3(0, 0, 0.5490196078431373) * _magicConstant;
        mat2.DiffuseColor = new Vect3(0.5490196078431373, 0.0000000000000000, 0.0039215686274510) * _magicConstant;
      }
      else
      {
        mat1.DiffuseColor = new Vect3(0.3, 0.3, 0.3);
        mat2.DiffuseColor = new Vect3(0.5490196078431373, 0.0000000000000000, 0.0039215686274510) * _magicConstant;
      }
      bool guideLine = vertex.Data.ContainsKey("Import");
      if (guideLine)
      {
        mat1.DiffuseColor = new Vect3(1, 0.0000000000000000, 0.0000000000000000) * _magicConstant;
        mat1.Alpha = 0.0f;
        // The selected colour is copied from mat1, so an imported vertex is selected in the same
        // colour.
        mat2.DiffuseColor = mat1.DiffuseColor;
        SelectedMaterial = mat2;
      }
      else
      {
        Add(new Sphere(guideLine ? SmallRadius : Radius, Resolution, mat1));

        // The sphere is built at the origin, so this translation alone places it at the vertex.
        Transform.Value = Matrix4x4.CreateTranslation(vertex.Coords);

        SelectedMaterial = mat2;
      }
    }
  }

}
