/*
 * Billboard overlay polyline given in 2D local coordinates. On each Render it takes a copy of the
 * world transform and lets the base hook adjust it or cancel drawing. It then maps the points
 * through that transform, cuts them into segments according to the draw mode, and hands them to
 * the effect with the item's material and pen.
 */
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Microsoft.Xna.Framework;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal partial class RenderableOverlayPolyLine2D : BillboardItem
    {
        private readonly Vector2[] _points;
        private readonly OverlayPen _overlayPen;
        private readonly DrawMode _pathStyle;

        public VisualMaterial Material { get; internal set; }

        public RenderableOverlayPolyLine2D(Vect2F[] points,
            OverlayPen overlayPen,
            DrawMode pathStyle,
            ref Matrix3F transform,
            Vect3F? spatialPosition,
            Vect3F? xDirOverload,
            VisualMaterial material)
            : base(spatialPosition, xDirOverload, ref transform, RenderableType.OverlayShape)
        {
            // Stored as XNA Vector2 values through the base ReinterpretCast, so that
            // Vector2.Transform can work on them directly.
            _points = ReinterpretCast<Vect2F[], Vector2[]>(points);
            _overlayPen = overlayPen;
            _pathStyle = pathStyle;
            Material = material;
        }

        internal override void Render(IEffect effect, IRenderData renderData)
        {
            var tx = _worldTransform;

            // Works on a copy of the world transform, which the base hook may adjust; a false
            // result skips drawing for this call.
            if (!ModifyTransformationByCustomHack(renderData, ref tx))
                return;

            // A fresh array on every call keeps the stored points in local coordinates.
            var points = new Vector2[_points.Length];
            Vector2.Transform(_points, ref tx, points);
            // Splits the transformed points into line pieces according to the path style before
            // they reach the effect.
            var lines = OverlayUtil.CutTheSegments(renderData, points, _pathStyle);
            effect.SetMaterial(Material);
            effect.RenderOverlayPolyline(lines.ToArray(), _overlayPen);
        }
    }
}
