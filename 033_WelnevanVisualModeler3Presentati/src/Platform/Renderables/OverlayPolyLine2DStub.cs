/*
 * Scene node stub that builds one RenderableOverlayPolyLine2D from 2D points, pen, draw mode,
 * transform and optional spatial anchor, and registers it as the node's only renderable item.
 */
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Renderables;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal class OverlayPolyLine2DStub : NodeStub
    {
        public RenderableOverlayPolyLine2D OverlayPolyLine2D { get; }

        public OverlayPolyLine2DStub(Vect2F[] points,
            OverlayPen overlayPen,
            DrawMode pathStyle,
            ref Matrix3F transform,
            Vect3F? spatialPosition,
            Vect3F? xDirOverload,
            VisualMaterial material)
        {
            OverlayPolyLine2D = new RenderableOverlayPolyLine2D(points, overlayPen, pathStyle, ref transform, spatialPosition, xDirOverload, material);
            RenderableItems = new RenderableItem[] { OverlayPolyLine2D };
        }

        public override void ChangeMaterials(int[] indices, VisualMaterial[] materials)
        {
            // The indices are ignored and only the first material is applied, since the stub has
            // one item; an empty array makes First throw.
            OverlayPolyLine2D.Material = materials.First();
        }
    }
}
