/*
 * Maps the points of a 2D overlay polyline into viewport coordinates relative to a billboard
 * group. `TryGetWorldTransform` projects the group's position into the viewport. If the group has
 * an X-direction override, it also projects that point and builds a rotation about the projected
 * position; otherwise it builds a plain translation. The extension method applies that transform
 * to each point. Without a group, it returns the points only converted to `Vect2`.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;

namespace Welnevan.VisualModeler3.Utils
{
    internal static class SceneVisitiorUtils
    {
        public static Vect2[] GetWorldCoordinateOverlayPolyline2D(this OverlayPolyLine2D overlayPolyLine2D, BillboardGroup billboardGroup, IPresentationAdapter adapter)
        {
            Transform2D worldTrafo;
            if (TryGetWorldTransform(billboardGroup, adapter, out worldTrafo))
            {
                Vect2[] result = new Vect2[overlayPolyLine2D.Points.Length];
                for (var i = 0; i < overlayPolyLine2D.Points.Length; i++)
                {
                    result[i] = worldTrafo.Apply((Vect2) overlayPolyLine2D.Points[i]);
                }
                return result;
            }
            return Vect2F.ToVect2Array(overlayPolyLine2D.Points);
        }

        public static bool TryGetWorldTransform(BillboardGroup billboardGroup, IPresentationAdapter adapter, out Transform2D worldTrafo)
        {
            // `worldTrafo` stays null whenever the method returns false.
            worldTrafo = null;
            if (billboardGroup != null)
            {
                Vect3F position = billboardGroup.Position;
                Vect2 orthogonalizePos = (Vect2) PresentationUtils.ProjectToViewport(adapter, position);
                if (billboardGroup.XDirOverload != null)
                {
                    Vect2 orthogonalizeX = (Vect2) PresentationUtils.ProjectToViewport(adapter, billboardGroup.XDirOverload.Value);
                    // The direction runs from the projected X point to the projected position. Its
                    // counter-clockwise angle from the unit X axis is passed to the
                    // `CompositeTransform2D` constructor, together with 1 and the projected
                    // position.
                    Vect2 derivationOrthogonalizeX = orthogonalizePos - orthogonalizeX;
                    double angleFromXAxis = Vect2.EnclosingAngleCounterClockwise(Vect2.UnitX, derivationOrthogonalizeX);
                    worldTrafo = new CompositeTransform2D(1, angleFromXAxis, orthogonalizePos);
                }
                else
                {
                    worldTrafo = new Translation2D(orthogonalizePos);
                }
                return true;
            }

            return false;
        }
    }
}
