/*
 * Builds common simple polygons: axis-aligned rectangles and squares, regular n-gons and regular
 * stars. Overloads without an origin or center delegate with Vect2.Zero. N-gons and stars step
 * polar angles counterclockwise from the positive x-axis and convert each spoke to Cartesian
 * coordinates around the center. They then repeat the first vertex to close the list before
 * passing it to SimplePolygon2 with true. Rectangles pass just four vertices to the
 * single-argument constructor.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Utils
{
    public static class SimplePolygon2s
    {
        public static Geometry.SimplePolygon2 Square(double width = 100.0)
        {
            return Rectangle(Vect2.Zero, width, width);
        }

        public static Geometry.SimplePolygon2 Square(Vect2 origin, double width = 100.0)
        {
            return Rectangle(origin, width, width);
        }

        public static Geometry.SimplePolygon2 Rectangle(double width = 100.0, double height = 100.0)
        {
            return Rectangle(Vect2.Zero, width, height);
        }

        public static Geometry.SimplePolygon2 Rectangle(Vect2 origin, double width = 100.0, double height = 100.0)
        {
            var horizontal = new Vect2(width, 0.0);
            var vertical = new Vect2(0.0, height);

            // Order is origin, right, upper-right, up; for example, width 100 and height 50 at
            // (0,0) give (0,0), (100,0), (100,50), (0,50), counterclockwise for positive sizes.
            return new Geometry.SimplePolygon2(new []
            {
                origin, origin + horizontal, origin + horizontal + vertical, origin + vertical
            });
        }

        public static Geometry.SimplePolygon2 RegularNGon(int n = 3, double radius = 50.0)
        {
            return RegularNGon(Vect2.Zero, n, radius);
        }

        public static Geometry.SimplePolygon2 RegularNGon(Vect2 center, int n = 3, double radius = 50.0)
        {
            // One extra slot holds the closing copy of the first vertex.
            var verts = new List<Vect2>(n + 1);

            // Example: n = 4 and radius 50 give a step of π/2 and vertices near (50,0), (0,50),
            // (-50,0), (0,-50).
            var stepAngle = 2.0*System.Math.PI/n;
            var currentAngle = 0.0;
            var i = 0;
            while (i < n)
            {
                var spoke = new PolarCoords(currentAngle, radius);
                verts.Add(center + spoke.ToCartesian());
                ++i;
                currentAngle += stepAngle;
            }
            // Repeats the first vertex so the ring is explicitly closed.
            verts.Add(verts[0]);

            return new Geometry.SimplePolygon2(verts, true);
        }

        /// <summary>
        /// Creates a star with <c>nCorners</c> by rotating two spokes of certain length around the center point
        /// starting with on unit vector on the x-axis. The first spoke has length <c>radiusOfOuterCircle</c>, 
        /// the scond one <c>radiusOfInnerCircle</c>.
        /// If both radii are equal, a regular n-gon is returned.
        /// </summary>
        /// <param name="nCorners"></param>
        /// <param name="radiusOfInnerCircle"></param>
        /// <param name="radiusOfOuterCircle"></param>
        /// <returns></returns>
        public static Geometry.SimplePolygon2 RegularStar(int nCorners, double radiusOfInnerCircle = 50.0,
            double radiusOfOuterCircle = 100.0)
        {
            return RegularStar(Vect2.Zero, nCorners, radiusOfInnerCircle, radiusOfOuterCircle);
        }

        public static Geometry.SimplePolygon2 RegularStar(Vect2 center, int nCorners = 3,
            double radiusOfInnerCircle = 50.0, double radiusOfOuterCircle = 100.0)
        {
            // An inner radius larger than the outer one, beyond the default tolerance, is
            // rejected.
            if (ApproximateComparer.Default.IsGreater(radiusOfInnerCircle, radiusOfOuterCircle))
                throw new ArgumentOutOfRangeException("radiusOfInnerCircle", radiusOfInnerCircle,
                    "Radius of inner circle must be less or equal than radius of outer circle");
            // Approximately equal radii would put the inner points on the outer circle, so a plain
            // n-gon with nCorners vertices is returned instead.
            if(ApproximateComparer.Default.Equals(radiusOfInnerCircle, radiusOfOuterCircle))
                return RegularNGon(center, nCorners, radiusOfInnerCircle);

            // Two vertices per corner plus the closing duplicate.
            var verts = new List<Vect2>(nCorners * 2 + 1);

            var stepAngleCorner = 2 * System.Math.PI / nCorners;
            // Inner points sit halfway between neighbouring outer points; with five corners, outer
            // points lie at 0°, 72°, 144°… and inner points at 36°, 108°….
            var stepAngleRot = stepAngleCorner / 2.0;
            var currentAngle = 0.0;
            var i = 0;
            while (i < nCorners)
            {
                var outerSpoke = new PolarCoords(currentAngle, radiusOfOuterCircle);
                var innerSpoke = new PolarCoords(currentAngle + stepAngleRot, radiusOfInnerCircle);
                verts.Add(center + outerSpoke.ToCartesian());
                verts.Add(center + innerSpoke.ToCartesian());

                ++i;
                currentAngle += stepAngleCorner;
            }
            // Closes the ring by repeating the first outer vertex.
            verts.Add(verts[0]);

            return new Geometry.SimplePolygon2(verts, true);
        }
    }
}
