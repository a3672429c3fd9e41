/*
 * Overlay polyline defined in 3D. Its points are moved into world space once, at construction.
 * Each Render clips them against the camera's near plane, projects every remaining piece to
 * viewport coordinates, and draws it with the overlay pen.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal class RenderableOverlayPolyLine3D : RenderableItem
    {
        private readonly Vect3F[] _pointsInWorld;
        private readonly OverlayPen _overlayPen;
        private readonly bool _isClosed;

        public VisualMaterial Material { get; internal set; }

        public RenderableOverlayPolyLine3D(Vect3F[] points, bool isClosed,
            OverlayPen overlayPen, Matrix4F world, VisualMaterial material)
            : base(RenderableType.OverlayShape)
        {
            // Because the points are transformed once here, the matrix given at construction stays
            // fixed for the life of the item.
            _pointsInWorld = world.HomogeneTransformAll(points);
            _overlayPen = overlayPen;
            Material = material;
            _isClosed = isClosed;
        }

        internal override void Render(IEffect effect, IRenderData renderData)
        {
            // Clipping can split the polyline into several parts, each drawn separately; an empty
            // result draws nothing.
            var clipped = Welnevan.VisualModeler3.Presentation.PresentationUtils.ClipPolylineWithNearPlane(_pointsInWorld, _isClosed, renderData.Camera);
            // The material is set once and shared by every clipped part.
            effect.SetMaterial(Material);

            foreach (var polylinePart in clipped)
            {
                var pts = Welnevan.VisualModeler3.Presentation.PresentationUtils.ProjectAllToViewport(renderData, polylinePart);
                effect.RenderOverlayPolyline(new System.ArraySegment<Vect2F>(pts), _overlayPen);
            }
        }
    }
}
