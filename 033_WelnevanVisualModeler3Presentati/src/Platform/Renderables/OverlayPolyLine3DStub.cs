/*
 * Scene node stub that builds one RenderableOverlayPolyLine3D from 3D points and registers it as
 * the node's only renderable item.
 */
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Renderables;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal class OverlayPolyLine3DStub : NodeStub
    {
        public RenderableOverlayPolyLine3D OverlayPolyLine3D { get; }

        public OverlayPolyLine3DStub(Vect3F[] points,
            bool isClosed,
            OverlayPen overlayPen,
            ref Matrix4F transform,
            VisualMaterial material)
        {
            // The transform is handed over by value, and the renderable moves the points into
            // world space at construction.
            OverlayPolyLine3D = new RenderableOverlayPolyLine3D(points, isClosed, overlayPen, transform, material);
            RenderableItems = new RenderableItem[] { OverlayPolyLine3D };
        }

        public override void ChangeMaterials(int[] indices, VisualMaterial[] materials)
        {
            // The indices are ignored and only the first material is used; an empty array makes
            // First throw.
            OverlayPolyLine3D.Material = materials.First();
        }
    }
}
