using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
    /// <summary>
    /// What renderables draw through: one Begin/End run a frame, the renderable kind switched in
    /// between, then state (cull mode, material, transforms, mesh) and draw calls. An effect that
    /// does not draw a kind ignores its calls.
    /// </summary>
    internal interface IEffect
    {
        void BeginRenderingItems(RenderingContext renderSession);
        void ChangeRenderableType(RenderableType typeBefore, RenderableType currentType, RenderingContext renderSession);
        void EndRenderingItems();

        void SetCullMode(CullMode cullMode);
        void SetMaterial(VisualMaterial material);
        void SetWorldTransform(ref Matrix transform, ref Matrix normalTransformation);
        void SetShadowMaps(Texture2D opaqueShadowMap, Texture2D transparentShadowMap);
        void SetMesh(GPUMesh mesh);

        void RenderMeshpart(int startIdx, int triangleCount, bool receiveShadows);
        void RenderLines(VertexPositionColor[] vertices);
        void RenderPolyLine(VertexPositionColor[] vertices, bool strip = false);
        void RenderText(string text, SpriteFont font, Vector3 pos, Color color, float rotationAngle, Vect2F scale);
        void RenderOverlayPolyline(ArraySegment<Vect2F> path, OverlayPen overlayPen);
        void RenderOverlayPolyline(Math.Geometry.LineSegment2[] segments, OverlayPen overlayPen);
    }
}
