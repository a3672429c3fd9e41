/*
 * Draws overlay polylines in screen pixels with a vertex-coloured BasicEffect. BeginRenderingItems
 * saves the device's blend, rasterizer and depth states, then switches to alpha blending, no
 * culling and no depth test, and sets up a pixel projection. EndRenderingItems puts the saved
 * states back, so the two calls must bracket every draw. SetMaterial sets the colour that goes
 * into each vertex, and each polyline is turned into two-triangle strips and drawn in one call.
 * The scene's other IEffect calls do nothing here.
 */
using System;
using System.Collections.Generic;
using LilyPath.Utility;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
    /// <summary>
    /// Draws overlays: polylines in viewport pixels, on top of the scene, as strips of the pen's
    /// thickness in the material's colour; a dashed pen draws dashes and gaps of its dash length.
    /// </summary>
    internal class DrawBatchEffect : DisposableBase, IEffect
    {
        private readonly GraphicsDevice _device;
        private readonly BasicEffect _effect;
        private Color _color = Color.White;
        /// <summary>
        /// Device states in force before BeginRenderingItems, which EndRenderingItems restores.
        /// </summary>
        private BlendState _previousBS;
        private RasterizerState _previousRS;
        private DepthStencilState _previousDSS;

        public DrawBatchEffect(GraphicsDevice graphicsDevice)
        {
            _device = graphicsDevice;
            _effect = new BasicEffect(graphicsDevice) { VertexColorEnabled = true, LightingEnabled = false, TextureEnabled = false };
        }

        public void BeginRenderingItems(RenderingContext renderSession)
        {
            _previousBS = _device.BlendState;
            _previousRS = _device.RasterizerState;
            _previousDSS = _device.DepthStencilState;
            _device.BlendState = BlendState.AlphaBlend;
            _device.RasterizerState = RasterizerState.CullNone;
            _device.DepthStencilState = DepthStencilState.None;

            // Viewport pixels, origin top left, y down.
            _effect.World = Matrix.Identity;
            _effect.View = Matrix.CreateLookAt(new Vector3(0, 0, 1), Vector3.Zero, Vector3.Up);
            // Bottom is the viewport height and top is 0, which flips y so that it grows
            // downwards. The camera sits at z 1 looking at the origin, so points at z 0 are 1
            // deep, inside the 0.1 to 1000 range.
            _effect.Projection = Matrix.CreateOrthographicOffCenter(0, renderSession.ViewportWidth, renderSession.ViewportHeight, 0, 0.1f, 1000f);
            // Applied once for the whole batch; SetMaterial changes only the vertex colour, so the
            // pass needs no reapply.
            _effect.CurrentTechnique.Passes[0].Apply();
        }

        public void EndRenderingItems()
        {
            _device.BlendState = _previousBS;
            _device.RasterizerState = _previousRS;
            _device.DepthStencilState = _previousDSS;
        }

        public void SetMaterial(VisualMaterial material)
        {
            // The colour goes into every vertex built after this call; vertices already built keep
            // their colour.
            _color = new Color(material.DiffuseColor.x, material.DiffuseColor.y, material.DiffuseColor.z, material.Alpha);
        }

        public void RenderOverlayPolyline(ArraySegment<Vect2F> path, OverlayPen overlayPen)
        {
            var segments = new List<LineSegment2>();
            // N points give N - 1 segments, each joining point i to point i + 1 within the
            // segment's window into its array; fewer than two points give none.
            for (int i = path.Offset; i + 1 < path.Offset + path.Count; i++)
                segments.Add(new LineSegment2(new Vect2(path.Array[i].x, path.Array[i].y), new Vect2(path.Array[i + 1].x, path.Array[i + 1].y)));
            RenderOverlayPolyline(segments.ToArray(), overlayPen);
        }

        public void RenderOverlayPolyline(LineSegment2[] segments, OverlayPen overlayPen)
        {
            // The pooled list may still hold earlier vertices, hence the Clear, and it goes back
            // to the pool even when drawing throws.
            var vertices = Pools<List<VertexPositionColor>>.Obtain();
            try
            {
                vertices.Clear();
                // A dashed pen without a positive dash length draws solid, which also keeps the
                // dash loop from stepping by zero.
                bool dashed = overlayPen.PenStyle == PenStyle.Dashed && overlayPen.DashLength > 0;
                foreach (var segment in segments)
                {
                    if (!dashed)
                    {
                        AddStrip(vertices, segment.Start, segment.End, overlayPen.Thickness);
                        continue;
                    }
                    double length = (segment.End - segment.Start).Length;
                    Vect2 direction = (segment.End - segment.Start) / length;
                    // A dash starts every two dash lengths and the last one is cut at the
                    // segment's end: length 8 and dash 3 give dashes from 0 to 3 and from 6 to 8.
                    for (double from = 0; from < length; from += 2 * overlayPen.DashLength)
                        AddStrip(vertices, segment.Start + direction * from, segment.Start + direction * System.Math.Min(length, from + overlayPen.DashLength), overlayPen.Thickness);
                }
                if (vertices.Count > 0)
                    _device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices.ToArray(), 0, vertices.Count / 3);
            }
            finally
            {
                Pools<List<VertexPositionColor>>.Release(vertices);
            }
        }

        /// <summary>
        /// Two triangles covering the line from a to b, thickness wide.
        /// </summary>
        private void AddStrip(List<VertexPositionColor> vertices, Vect2 a, Vect2 b, float thickness)
        {
            Vect2 along = b - a;
            // A zero-length piece has no direction and adds nothing.
            if (along.Length == 0)
                return;
            // Turns the along vector a quarter turn and scales it to half the thickness: along (4,
            // 0) with thickness 2 gives across (0, 1), one pixel on each side.
            Vect2 across = new Vect2(-along.y, along.x) / along.Length * (thickness / 2);
            var a0 = Corner(a + across);
            var a1 = Corner(a - across);
            var b0 = Corner(b + across);
            var b1 = Corner(b - across);
            // Triangles a0 b0 a1 and a1 b0 b1 share the b0 to a1 diagonal; with culling off, their
            // winding does not matter.
            vertices.Add(a0);
            vertices.Add(b0);
            vertices.Add(a1);
            vertices.Add(a1);
            vertices.Add(b0);
            vertices.Add(b1);
        }

        private VertexPositionColor Corner(Vect2 p)
        {
            return new VertexPositionColor(new Vector3((float)p.x, (float)p.y, 0), _color);
        }

        public void ChangeRenderableType(RenderableType typeBefore, RenderableType currentType, RenderingContext renderSession) { }

        public void SetCullMode(CullMode cullMode) { }

        public void SetWorldTransform(ref Matrix transform, ref Matrix normalTransformation) { }

        public void SetShadowMaps(Texture2D opaqueShadowMap, Texture2D transparentShadowMap) { }

        public void SetMesh(GPUMesh mesh) { }

        public void RenderMeshpart(int startIdx, int triangleCount, bool receiveShadows) { }

        public void RenderLines(VertexPositionColor[] vertices) { }

        public void RenderPolyLine(VertexPositionColor[] vertices, bool strip = false) { }

        public void RenderText(string text, SpriteFont font, Vector3 pos, Color color, float rotationAngle, Vect2F scale) { }

        protected override void DisposeManaged()
        {
            _effect.Dispose();
        }
    }
}
