/*
 * Node stub for a GPU mesh that creates one RenderableMeshpart per mesh part, each holding a
 * reference to this stub. The parts read their shared per-node state from the stub: XNA world
 * transform, normal transform and cull mode. SetWorldTransform recomputes all three together, and
 * materials are matched to parts by index.
 */
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Renderables;
using Welnevan.VisualModeler3.Presentation.Xna;
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal class PrimitiveNodeStub : NodeStub
  {
    internal Matrix _worldTransform;

    internal Matrix _normalTransformation;

    internal CullMode _cullMode;

    public PrimitiveNodeStub(GPUMesh3D mesh, ref Matrix4F transform, VisualMaterial[] materials)
    {
      SetWorldTransform(ref transform);

      // The materials array needs at least as many entries as the mesh has parts, or the loop
      // throws IndexOutOfRangeException.
      RenderableItems = new RenderableItem[mesh.MeshParts.Length];
      GPUMeshPart[] gpuMeshParts = mesh.MeshParts;
      for (int i = 0; i < gpuMeshParts.Length; i++)
      {
        RenderableItems[i] = new RenderableMeshpart(this, gpuMeshParts[i], materials[i]);
      }
    }

    public void SetWorldTransform(ref Matrix4F transform)
    {
      _worldTransform = transform.ToXna();

      Matrix4F rotation, reflection;
      transform.DecomposeQR(out rotation, out reflection);
      // The orthogonal factor of the decomposition has determinant +1 or -1. A negative value
      // means the transform mirrors geometry and reverses triangle winding, so the opposite face
      // is culled.
      _cullMode = rotation.Det > 0 ? CullMode.CullClockwiseFace : CullMode.CullCounterClockwiseFace;

      Matrix world = _worldTransform;
      // Clearing the projective column and setting M44 to 1 makes the matrix affine before taking
      // its inverse transpose, which is the standard normal matrix.
      world.M14 = 0.0f;
      world.M24 = 0.0f;
      world.M34 = 0.0f;
      world.M44 = 1.0f;
      Matrix inverted;
      Matrix.Invert(ref world, out inverted);
      Matrix.Transpose(ref inverted, out _normalTransformation);
    }

    public override void ChangeMaterials(int[] indices, VisualMaterial[] materials)
    {
      // indices and materials are parallel arrays, so indices[i] receives materials[i]. The cast
      // holds because the constructor fills RenderableItems only with RenderableMeshpart.
      for (int i = 0; i < indices.Length; i++)
      {
        int partIndex = indices[i];

        ((RenderableMeshpart)RenderableItems[partIndex]).Material = materials[i];
      }
    }
  }
}
