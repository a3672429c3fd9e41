/*
 * Snaps a mouse position to 3D geometry by projecting it into the viewport through the given
 * renderer and testing it against a 5-pixel range. Points and vertices match on the first one
 * whose projection is within range. Edges are first tested as screen bands, then snapped either to
 * a nearby endpoint or to the point where a plane through the pixel's view ray cuts the edge.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils.CameraMatching
{
    class Snap3D
    {
        public static readonly int SnapRange = 5;
        public static readonly double Eps = 0.01;

        public static bool Snap(IEnumerable<Vect3F> pPoints, Vect2F pMousepos, 
            out Vect3F pSnapPoint, IRenderer pRenderer)
        {
            pSnapPoint = new Vect3F();
            // Returns the first point within range in enumeration order, not the nearest one.
            var comparer = new ApproximateComparerF(SnapRange);

            foreach (Vect3F point in pPoints)
            {
                Vect2F pt = PresentationUtils.ProjectToViewport(pRenderer,
                    point);

                if (comparer.Equals(pt, pMousepos))
                {
                    pSnapPoint = point;
                    return true;
                }
            }
            return false;
        }

        public static bool Snap(IEnumerable<IVertex3> pPoints, Vect2F pMousepos,
            out IVertex3 pSnapPoint, IRenderer pRenderer)
        {
            // Same test applied to vertex coordinates, returning the vertex itself.
            pSnapPoint = null;
            var comparer = new ApproximateComparerF(SnapRange);

            foreach (IVertex3 point in pPoints)
            {
                Vect2F pt = PresentationUtils.ProjectToViewport(pRenderer,
                    (Vect3F)point.Coords);

                if (comparer.Equals(pt, pMousepos))
                {
                    pSnapPoint = point;
                    return true;
                }
            }
            return false;
        }

        public static bool Snap(IEnumerable<IEdge3> pEdges, Vect2 pMousepos,
            out Vect3 pSnapPoint, out IEdge3 pEdge, IRenderer pRenderer)
        {
            pEdge = null;
            pSnapPoint = new Vect3();
            foreach (IEdge3 edge in pEdges)
            {
                Vect2F st = PresentationUtils.ProjectToViewport(pRenderer, (Vect3F)edge.StartVertex.Coords);
                Vect2F end = PresentationUtils.ProjectToViewport(pRenderer, (Vect3F)edge.EndVertex.Coords);
                Vect2 startVect2 = new Vect2(st.x, st.y);
                Vect2 endVect2 = new Vect2(end.x, end.y);
                // Builds a 2D frame with its origin at the projected start, x along the edge and y
                // perpendicular to it. The inverse maps the mouse into this frame, so dest.x is
                // the distance along the edge and dest.y the distance off it. Example: edge
                // (100,100)-(200,100) and mouse (150,103) give (50,3), which is within range.
                Vect2 e1 = endVect2 - startVect2;
                double mylen = e1.Length;
                e1.Normalize();
                Vect2 e2 = new Vect2(-e1.y, e1.x);
                Matrix3x3 inverse = Matrix3x3.Invert(Matrix3x3.CreateTransform(e1, e2, startVect2));
                Vect2 dest = inverse.HomogeneTransform(pMousepos);
                if (System.Math.Abs(dest.y) < SnapRange)
                {
                    // The band reaches 5 pixels past each end of the edge.
                    if (dest.x > -SnapRange && dest.x < mylen + SnapRange)
                    {
                        // pEdge is set for the first edge whose band holds the cursor, even when
                        // the method then returns false.
                        pEdge = edge;
                        if (Vect2.Distance(pMousepos, startVect2) < SnapRange)
                        {
                            pSnapPoint = edge.StartVertex.Coords;
                            return true;
                        }
                        if (Vect2.Distance(pMousepos, endVect2) < SnapRange)
                        {
                            pSnapPoint = edge.EndVertex.Coords;
                            return true;
                        }

                        // An edge within 45 degrees of screen horizontal is cut with the plane
                        // holding the view ray and the camera up direction. Any other edge is cut
                        // with the plane holding the ray and the camera's sideways axis, so the
                        // plane crosses the edge instead of lying along it.
                        bool horizontalPlane = false;
                        double angle = e1.Angle;
                        if ((angle >= 0 && angle < System.Math.PI/4) || (angle > System.Math.PI/2 + System.Math.PI/4 && angle < System.Math.PI + System.Math.PI/4)
                            || (angle > System.Math.PI*2 - System.Math.PI/4 && angle < System.Math.PI * 2))
                        {
                            horizontalPlane = true;
                        }
                        Intersection locInter = IntersectionUtil.Intersect(
                            horizontalPlane ? GetVerticalPlaneForPixel(pMousepos, pRenderer) : GetHorizontalPlaneForPixel(pMousepos, pRenderer), edge);

                        if (locInter == IntersectionType.Intersection)
                        {
                            pSnapPoint = locInter.GetVect3();
                            return true;
                        }

                        // The first edge under the cursor decides the result; later edges are not
                        // tried.
                        return false;
                    }
                }
            }
            return false;
        }

        private static Plane3 GetHorizontalPlaneForPixel(Vect2 pMousepos, IRenderData pRenderer)
        {
            var mousepos = new Vect3F(pMousepos.x, pMousepos.y, 0);
            // The pixel is unprojected at depth coordinate 0 to give a point on its view ray.
            Vect3F intersection = PresentationUtils.Unproject(pRenderer, mousepos);
            Vect3F camLoc = pRenderer.Camera.EyeLocation;
            // The look vector is LookDirection minus the eye location.
            Vect3F look = pRenderer.Camera.LookDirection - camLoc;
            look.Normalize();
            Vect3F up = pRenderer.Camera.UpDir;
            up.Normalize();
            // Crossing look with up gives the sideways axis, and crossing that with the ray gives
            // the normal of the plane holding both.
            Vect3F norm = Vect3F.Cross(Vect3F.Cross(look, up), intersection - camLoc);
            norm.Normalize();
            return new Plane3((Vect3)intersection, (Vect3)norm);
        }

        private static Plane3 GetVerticalPlaneForPixel(Vect2 pMousepos, IRenderData pRenderer)
        {
            var mousepos = new Vect3F(pMousepos.x, pMousepos.y, 0);
            Vect3F intersection = PresentationUtils.Unproject(pRenderer, mousepos);
            Vect3F camLoc = pRenderer.Camera.EyeLocation;
            Vect3F up = pRenderer.Camera.UpDir;
            up.Normalize();
            // Normal of the plane that holds the ray and the up direction.
            Vect3F norm = Vect3F.Cross(intersection - camLoc, up);
            norm.Normalize();
            return new Plane3((Vect3)intersection, (Vect3)norm);
        }
    }
}
