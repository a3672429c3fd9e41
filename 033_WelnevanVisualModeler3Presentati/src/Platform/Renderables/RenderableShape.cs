/*
 * Billboard item that draws a 2D triangle mesh. On each Render it takes a copy of the world
 * transform and lets the base hook adjust it or cancel drawing. It then draws every triangle of
 * the mesh with the item's material and no face culling.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal class RenderableShape : BillboardItem
    {
        public GPUMesh2D Mesh { get; }
        public VisualMaterial Material { get; set; }

        public RenderableShape(GPUMesh2D shapeGeometry, ref Matrix3F transformation, 
                Vect3F? spatialPosition, VisualMaterial material, Vect3F? xDirOverload)
            : base(spatialPosition, xDirOverload, ref transformation, RenderableType.Shape)
        {
            Mesh = shapeGeometry;
            Material = material;
        }

        internal override void Render(IEffect effect, IRenderData renderData)
        {
            var tx = _worldTransform;

            if (!ModifyTransformationByCustomHack(renderData, ref tx))
                return;

            // No culling, so the shape is drawn whichever way it faces.
            effect.SetCullMode(CullMode.None);
            effect.SetWorldTransform(ref tx, ref _identityMatrix);
            effect.SetMaterial(Material);
            effect.SetMesh(Mesh);
            // Draws all triangles from the start of the index buffer, e.g. 12 indices give 4
            // triangles, with texture-alpha discard off.
            effect.RenderMeshpart(0, Mesh.IndexBuffer.IndexCount / 3, false);
        }

        public override int CompareTo(RenderableItem other)
        {
            var other2 = other as RenderableShape;
            if (other2 == null)
                return base.CompareTo(other);

            // Same rule as mesh parts: more opaque shapes sort first, and exactly equal alphas
            // give 0.
            if (Material.Alpha == other2.Material.Alpha)
                return 0;

            return Material.Alpha > other2.Material.Alpha ? -1 : 1;
        }
    }
}
