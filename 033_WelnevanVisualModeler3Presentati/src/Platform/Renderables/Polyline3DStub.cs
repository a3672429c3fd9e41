/*
 * Scene node stub that wraps a single RenderablePolyline3D, built from vertices, color, dash
 * length, reference direction, line style and world transform, and exposes it as the node's only
 * renderable item.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Presentation.Renderables;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal class Polyline3DStub : NodeStub
    {
        public RenderablePolyline3D Polyline { get; }

        public Polyline3DStub(Vect3F[] vertices, Vect4F color, float dashLength, Vect3F referenceDir, LineStyle style, ref Matrix4F worldTransform)
        {
            Polyline = new RenderablePolyline3D(vertices, color, dashLength, referenceDir, style, ref worldTransform);
            RenderableItems = new RenderableItem[] { Polyline };
        }
    }
}
