/*
 * Builds a translucent, filled scene object for a wireframe face. The outline and holes are
 * flattened to 2D with the face's inverse transform and clipped. The largest resulting polygon
 * becomes the outer loop and all the others become holes of one flat Face primitive. The object's
 * transform is then set to the face transform, which places it back in 3D. A thin prism can
 * optionally mark the normal.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.CustomGeometry;
using Welnevan.Wireframe;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.Math.Geometry;

namespace RenviRen.Tools
{
  public class FaceObject : VisualObjectX<MatrixTransform3D>
  {
    const int magicConstant = 1;
    readonly WireframeFace _face;
    readonly bool _showNormal;

    /// <summary>
    /// This property is virtual and read from the constructor, so an override runs before a derived
    /// constructor's body and must not rely on that class's fields. The same applies to
    /// SpecularPower.
    /// </summary>
    protected virtual Vect3F SpecularColor
    {
      get { return new Vect3F(1, 1, 1); }
    }

    protected virtual float SpecularPower
    {
      get { return 2; }
    }

    public FaceObject(WireframeFace face, bool showNormal = false)
      : base(false)
    {
      _face = face;
      _showNormal = showNormal;

      VisualMaterial mat = Materials.Default;
      mat.DiffuseColor = new Vect3(181.0 / 255.0, 224.0 / 255.0, 228.0 / 255.0);
      mat.SpecularColor = SpecularColor;
      mat.SpecularPower = SpecularPower;
      mat.EmissiveColor = new Vect3(0, 0, 0);
      // Hidden faces become fully transparent, while visible ones use an alpha of 0.35.
      mat.Alpha = _face.IsHidden ? 0 : 0.35f;
      CreatePrimitives(mat);

      VisualMaterial mat2 = Materials.Default;
      mat2.DiffuseColor = _face.IsHidden ? new Vect3(200.0 / 255.0, 200 / 255.0, 0) * magicConstant : new Vect3(140 / 255.0, 0 / 255.0, 1 / 255.0) * magicConstant;
      mat2.Alpha = 0.5f;
      SelectedMaterial = mat2;
    }

    void CreatePrimitives(IVisualMaterial material)
    {
      Matrix4x4 im = _face.InverseTransform;
      SimplePolygon2 p = _face.GetPolygon2D(im);
      List<SimplePolygon2> holes = _face.Holes.Select(hole => hole.GetPolygon2D(im)).ToList();
      // The code expects ClipPoly to return at least one polygon, because polys[0] is read
      // unconditionally.
      List<SimplePolygon2> polys = SimplePolygon2.ClipPoly(p, holes);

      // This is a scan for the largest area. Because the comparison is strict, a tie keeps the
      // earlier polygon.
      int maxIndex = 0;
      double maxArea = polys[0].Area;
      for (int i = 1; i < polys.Count; i++)
      {
        double area = polys[i].Area;
        if (area > maxArea)
        {
          maxIndex = i;
          maxArea = area;
        }
      }

      p = polys[maxIndex];
      // After this removal, polys holds only the polygons that become holes.
      polys.RemoveAt(maxIndex);

      Vect2[] vectors = new Vect2[p.Vertices.Count];
      for (int i = 0; i < p.Vertices.Count; i++)
        vectors[i] = p.Vertices[i];

      Loop l = new Loop(vectors, SmoothingTechniques.Rude);
      Loop[] holeLoops = new Loop[polys.Count];
      for (int i = 0; i < polys.Count; i++)
      {
        var holeVectors = new Vect2[polys[i].Vertices.Count];
        for (int j = 0; j < polys[i].Vertices.Count; j++)
          holeVectors[j] = polys[i].Vertices[j];
        
        Loop hole = new Loop(holeVectors, SmoothingTechniques.Rude);
        holeLoops[i] = hole;
      }
      
      ProfileShape profile = new ProfileShape(l, holeLoops);
      FaceParameters parameters = new FaceParameters(profile, true);
      var face = new Face(parameters, material);
      Add(face);

      if (_showNormal)
      {
        VisualMaterial mat = new VisualMaterial();
        mat.DiffuseColor = new Vect3(0, 0, 1);

        SimplePolygon2 p1 = _face.GetPolygon2D(_face.InverseTransform);
        Vect2 pointInCenter = Vect3.Transform(_face.Center, _face.InverseTransform).XY;
        // Each vertex is pulled toward the face centre to 1/19 of its distance, so a vertex 190
        // units from the centre ends 10 units away. The result is a narrow prism, 300 long,
        // standing on the face.
        for (int i = 0; i < p1.Vertices.Count; i++)
          p1.Vertices[i] = (p1.Vertices[i] - pointInCenter) / 19.0 + pointInCenter;
        ProfileShape shape = new ProfileShape(new Loop(p1, false));
        Prism prism = new Prism(shape, 300, new[] { mat });
        Add(prism);
      }


      // This transform maps the 2D face-plane geometry back to the face's 3D position.
      Transform.Value = _face.Transform;
    }
  }
}
