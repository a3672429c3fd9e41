/*
 * Scene node stub that owns one RenderableShape and exposes it as its only renderable item,
 * forwarding material and transform changes to it.
 */
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Renderables;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal class ShapeNodeStub : NodeStub
    {
        private readonly RenderableShape _renderable;

        public ShapeNodeStub(GPUMesh2D mesh, ref Matrix3F transformation,
            Vect3F? spatialPosition, VisualMaterial material, Vect3F? xDirOverload)
        {
            _renderable = new RenderableShape(mesh, ref transformation, spatialPosition, material, xDirOverload);
            RenderableItems = new RenderableItem[] { _renderable };
        }

        public override void ChangeMaterials(int[] indices, VisualMaterial[] materials)
        {
            // The indices are ignored and only the first material is applied; an empty array makes
            // First throw.
            _renderable.Material = materials.First();
        }

        /// <summary>
        /// Passes the new 2D transform straight to the renderable, so the next Render uses it.
        /// </summary>
        internal void SetWorldTransform(ref Matrix3F transform)
        {
            _renderable.SetWorldTransform(ref transform);
        }
    }
}
