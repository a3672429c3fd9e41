/*
 * Supplies a work plane as a renderable. The node stub owns the WorkPlane and one
 * RenderableWorkplane that reads it back through the stub on every draw, so assigning a new
 * WorkPlane affects the next frame. Each Render rebuilds the whole grid as vertex pairs, one pair
 * per line across the plane's bounds. It adds the small-step grid only when the plane reports
 * being subdivided for the camera's eye location, and issues a single line draw.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.Presentation.Renderables;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal class WorkplaneNodeStub : NodeStub
    {
        public WorkPlane WorkPlane { get; internal set; }
                       
        public WorkplaneNodeStub(WorkPlane workplane, Vect4F largeGridColor, Vect4F smallGridColor)
        {
            WorkPlane = workplane;
            // The renderable keeps a back reference to this stub rather than a copy of the work
            // plane.
            RenderableItems = new RenderableItem[] { new RenderableWorkplane(this, largeGridColor, smallGridColor) };
        }
    }

    internal class RenderableWorkplane : RenderableItem
    {
        public WorkplaneNodeStub WorkplaneNodeStub { get; }

        public Color LargeGridColor { get; }
        public Color SmallGridColor { get; }
        public WorkPlane WorkPlane => WorkplaneNodeStub.WorkPlane;

        public RenderableWorkplane(WorkplaneNodeStub wpNodeStub, Vect4F largeGridColor, Vect4F smallGridColor)
            : base(RenderableType.Workplane)
        {
            WorkplaneNodeStub = wpNodeStub;
            // Grid colors are converted to XNA colors once, not on every frame.
            LargeGridColor = largeGridColor.ToXnaColor();
            SmallGridColor = smallGridColor.ToXnaColor();
        }

        internal override void Render(IEffect effect, IRenderData renderData)
        {
            // Consecutive vertices form pairs, each pair one grid line running from one bound to
            // the other.
            var pts = new List<VertexPositionColor>();
            double x, y;

            // Small-step lines are added first, so in the array they come before the large-step
            // lines.
            if (WorkPlane.IsSubdivided((Vect3)renderData.Camera.EyeLocation))
            {
                // The start is snapped to a multiple of the step by truncation toward zero: Min.x
                // = -2.5 with step 1 gives (int)(-2.5) = -2. The loop includes Max.x itself, and
                // the step must be positive for it to end.
                x = (int)(WorkPlane.Bounds.Min.x / WorkPlane.SmallStep) * WorkPlane.SmallStep;
                while (x <= WorkPlane.Bounds.Max.x)
                {
                    // Points are built in plane coordinates with z = 0, mapped into world space by
                    // the plane's transform, then narrowed to float.
                    pts.Add(new VertexPositionColor(((Vect3F)WorkPlane.Transform.HomogeneTransform(new Vect3(x, WorkPlane.Bounds.Min.y, 0))).ToXna(), SmallGridColor));
                    pts.Add(new VertexPositionColor(((Vect3F)WorkPlane.Transform.HomogeneTransform(new Vect3(x, WorkPlane.Bounds.Max.y, 0))).ToXna(), SmallGridColor));
                    x += WorkPlane.SmallStep;
                }

                y = (int)(WorkPlane.Bounds.Min.y / WorkPlane.SmallStep) * WorkPlane.SmallStep;
                while (y <= WorkPlane.Bounds.Max.y)
                {
                    pts.Add(new VertexPositionColor(((Vect3F)WorkPlane.Transform.HomogeneTransform(new Vect3(WorkPlane.Bounds.Min.x, y, 0))).ToXna(), SmallGridColor));
                    pts.Add(new VertexPositionColor(((Vect3F)WorkPlane.Transform.HomogeneTransform(new Vect3(WorkPlane.Bounds.Max.x, y, 0))).ToXna(), SmallGridColor));
                    y += WorkPlane.SmallStep;
                }
            }

            // Large-step lines are added whether or not the plane is subdivided.
            x = (int)(WorkPlane.Bounds.Min.x / WorkPlane.LargeStep) * WorkPlane.LargeStep;
            while (x <= WorkPlane.Bounds.Max.x)
            {
                pts.Add(new VertexPositionColor(((Vect3F)WorkPlane.Transform.HomogeneTransform(new Vect3(x, WorkPlane.Bounds.Min.y, 0))).ToXna(), LargeGridColor));
                pts.Add(new VertexPositionColor(((Vect3F)WorkPlane.Transform.HomogeneTransform(new Vect3(x, WorkPlane.Bounds.Max.y, 0))).ToXna(), LargeGridColor));
                x += WorkPlane.LargeStep;
            }

            y = (int)(WorkPlane.Bounds.Min.y / WorkPlane.LargeStep) * WorkPlane.LargeStep;
            while (y <= WorkPlane.Bounds.Max.y)
            {
                pts.Add(new VertexPositionColor(((Vect3F)WorkPlane.Transform.HomogeneTransform(new Vect3(WorkPlane.Bounds.Min.x, y, 0))).ToXna(), LargeGridColor));
                pts.Add(new VertexPositionColor(((Vect3F)WorkPlane.Transform.HomogeneTransform(new Vect3(WorkPlane.Bounds.Max.x, y, 0))).ToXna(), LargeGridColor));
                y += WorkPlane.LargeStep;
            }

            // Skips the draw when no line was generated.
            if (pts.Count > 1)
                effect.RenderLines(pts.ToArray());
        }

        public override int CompareTo(RenderableItem other)
        {
            // Work planes compare equal to each other; other kinds use the base ordering.
            return other is RenderableWorkplane ? 0 : base.CompareTo(other);
        }
    }
}
