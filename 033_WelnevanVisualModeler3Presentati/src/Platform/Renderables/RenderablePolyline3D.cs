/*
 * Draws a 3D polyline with one baked vertex color, as solid, as dashed, or switching between the
 * two by camera direction. The constructor converts the vertices to XNA vertices and calls
 * SetStyle, which builds the dashed vertex list only for the styles that use it. Render then picks
 * the solid or the dashed array. Dashing puts a dash of dashLength at each end of every edge and
 * spaces equal inner dashes and gaps between them.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation.Xna;
using Welnevan.VisualModeler3.SceneGraph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.Presentation.Platform;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal class RenderablePolyline3D : RenderableItem
    {
        /// <summary>
        /// Tolerance used only to decide whether the camera-dependent dot product counts as
        /// negative.
        /// </summary>
        static readonly ApproximateComparerF Apx = new ApproximateComparerF(0.01f);

        /// <summary>
        /// Kept as a writable instance field because it is passed by ref as the normal transform,
        /// which a readonly field could not be.
        /// </summary>
        private Matrix _identityMatrix = Matrix.Identity;

        protected VertexPositionColor[] _verticesSolid;
        protected VertexPositionColor[] _verticesDashed;
        protected Matrix _worldTransform;

        public Vect4F Color { get; }
        public Vect3F ReferenceDir { get; }
        public LineStyle Style { get; private set; }

        public RenderablePolyline3D(Vect3F[] vertices, Vect4F color, float dashLength, Vect3F referenceDir, LineStyle style, ref Matrix4F worldTransform)
            : base(RenderableType.Polyline3D)
        {
            Color = color;
            ReferenceDir = referenceDir;

            _worldTransform = worldTransform.ToXna();
            // Every vertex gets the same color; the dashed list built later reuses Color.
            _verticesSolid = vertices.Select(v => new VertexPositionColor(v.ToXna(), color.ToXnaColor())).ToArray();
            SetStyle(style, dashLength);
        }

        internal override void Render(IEffect effect, IRenderData renderData)
        {
            effect.SetWorldTransform(ref _worldTransform, ref _identityMatrix);

            switch (Style)
            {
                case LineStyle.Solid:
                    effect.RenderPolyLine(_verticesSolid, true);
                    break;

                case LineStyle.Dashed:
                    effect.RenderPolyLine(_verticesDashed, false);
                    break;

                case LineStyle.CameraDependent:
                    {
                        // The dot product of the look direction with ReferenceDir chooses the
                        // form: a value that is negative beyond the 0.01 tolerance draws solid,
                        // anything else draws dashed.
                        float dot = renderData.Camera.LookDirection * ReferenceDir;
                        if (Apx.IsNegative(dot))
                            effect.RenderPolyLine(_verticesSolid, true);
                        else
                            effect.RenderPolyLine(_verticesDashed, false);
                    }
                    break;
            }
        }

        public void SetStyle(LineStyle style, float dashLength = 0)
        {
            // A dash length of about zero forces Solid, so no dashed list is needed; this includes
            // calls that omit dashLength.
            if (ApproximateComparerF.Default.IsZero(dashLength))
                style = LineStyle.Solid;

            Style = style;

            switch (style)
            {
                case LineStyle.Dashed:
                case LineStyle.CameraDependent:
                    CreateDashedLines(dashLength);
                    break;

                default: break;
            }
        }

        /// <summary>
        /// Replaces _verticesDashed with vertex pairs, one pair per dash, for each edge of the
        /// solid polyline; with fewer than two vertices the list is empty.
        /// </summary>
        private void CreateDashedLines(float dashLength)
        {
            var dashed = new List<VertexPositionColor>(_verticesSolid.Length);

            for (int i = 0; i < _verticesSolid.Length - 1; i++)
            {
                var size = _verticesSolid[i + 1].Position - _verticesSolid[i].Position;
                // Length left after reserving an end dash of dashLength at each end of the edge.
                var sizeSansSlack = size.Length() - 2 * dashLength;

                // Number of inner dashes. For example, an edge of length 10 with dashLength 1
                // gives sizeSansSlack 8 and floor(7 / 2) = 3.
                int segments = (int)System.Math.Floor((sizeSansSlack - dashLength) / (dashLength * 2));

                // An edge too short for even one inner dash is emitted as a single dash covering
                // the whole edge.
                if (segments < 1)
                {
                    dashed.Add(new VertexPositionColor(_verticesSolid[i].Position, Color.ToXnaColor()));
                    dashed.Add(new VertexPositionColor(_verticesSolid[i + 1].Position, Color.ToXnaColor()));
                    continue;
                }

                // The remaining length is split into inner dashes and gaps of equal size, one more
                // gap than dashes. In the example that is 8 / 7 ≈ 1.14, and 2 × 1 + 7 × 1.14
                // brings the walk back to the edge's end at length 10.
                float segmentSize = sizeSansSlack / (segments * 2 + 1);
                var v = _verticesSolid[i].Position;
                dashed.Add(new VertexPositionColor(v, Color.ToXnaColor()));
                size.Normalize();
                // First pair: the leading end dash of dashLength.
                v += size * dashLength;
                dashed.Add(new VertexPositionColor(v, Color.ToXnaColor()));

                for (int j = 0; j < segments; j++)
                {
                    v += size * segmentSize;
                    dashed.Add(new VertexPositionColor(v, Color.ToXnaColor()));
                    v += size * segmentSize;
                    dashed.Add(new VertexPositionColor(v, Color.ToXnaColor()));
                }

                // Steps over the last gap, so the closing end dash finishes exactly at the edge's
                // end point.
                v += size * segmentSize;
                dashed.Add(new VertexPositionColor(v, Color.ToXnaColor()));
                v += size * dashLength;
                dashed.Add(new VertexPositionColor(v, Color.ToXnaColor()));
            }

            _verticesDashed = dashed.ToArray();
        }

        public override int CompareTo(RenderableItem other)
        {
            // All polylines compare equal to each other; other kinds use the base ordering.
            return other is RenderablePolyline3D ? 0 : base.CompareTo(other);
        }
    }
}
