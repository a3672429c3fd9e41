/*
 * Checks the vector and matrix conventions with small exact cases: handedness of cross products,
 * the counterclockwise direction and [0, 2π) range of angles, and the order in which matrix
 * products apply. It also checks inversion, determinant, decomposition and agreement with
 * quaternion rotation. The Near helpers compare component by component to nine decimal places.
 */
using System;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.Welnevan
{
    public class LinearAlgebraTests
    {
        private static void Near(double expected, double actual) { Assert.Equal(expected, actual, 9); }

        private static void Near(Vect2 expected, Vect2 actual) { Near(expected.x, actual.x); Near(expected.y, actual.y); }

        private static void Near(Vect3 expected, Vect3 actual) { Near(expected.x, actual.x); Near(expected.y, actual.y); Near(expected.z, actual.z); }

        [Fact]
        public void CrossProductsAreRightHandedAndAnglesRunCounterclockwise()
        {
            Assert.Equal(Vect3.UnitZ, Vect3.Cross(Vect3.UnitX, Vect3.UnitY));
            // The | operator takes the cross product: Y × X is the negative of Z.
            Assert.Equal(-Vect3.UnitZ, Vect3.UnitY | Vect3.UnitX);
            Assert.True(Vect2.Cross(Vect2.UnitX, Vect2.UnitY) > 0);
            // A point left of the direction (0,0)->(1,0) is left; one below is not.
            Assert.True(Vect2.IsLeft(Vect2.UnitX, new Vect2(0.5, 1)));
            Assert.False(Vect2.IsLeft(Vect2.UnitX, new Vect2(0.5, -1)));

            Near(System.Math.PI / 2, Vect2.EnclosingAngleCounterClockwise(Vect2.UnitX, Vect2.UnitY));
            // Going counterclockwise from Y back to X takes the long way round, 3π/2.
            Near(3 * System.Math.PI / 2, Vect2.EnclosingAngleCounterClockwise(Vect2.UnitY, Vect2.UnitX));
            // (0,-2) points straight down, which is 3π/2 in a 0 to 2π range.
            Near(3 * System.Math.PI / 2, Vect2.GetAngle(new Vect2(0, -2)));
            Near(System.Math.PI / 2, Vect3.EnclosingAngleCounterClockwise(Vect3.UnitX, Vect3.UnitY, Vect3.UnitZ));
            // Flipping the reference normal to -Z reverses the turning sense, so the same pair
            // gives 3π/2.
            Near(3 * System.Math.PI / 2, Vect3.EnclosingAngleCounterClockwise(Vect3.UnitX, Vect3.UnitY, -Vect3.UnitZ));
            Near(new Vect2(-1, 0), Vect2.Rotate(Vect2.UnitY, System.Math.PI / 2));
            Near(Vect3.UnitY, Vect3.Rotate(Vect3.UnitX, System.Math.PI / 2, Vect3.UnitZ));
        }

        [Fact]
        public void Matrix3x3ComposesInWrittenOrderInvertsAndKeepsDirectionsFree()
        {
            // Rotate a quarter turn, then move by (10, 0): (1, 0) -> (0, 1) -> (10, 1).
            var m = Matrix3x3.CreateRotation(System.Math.PI / 2) * Matrix3x3.CreateTranslation(new Vect2(10, 0));
            Near(new Vect2(10, 1), m.HomogeneTransform(Vect2.UnitX));
            // Without the translation, the direction (1,0) is only rotated, to (0,1).
            Near(new Vect2(0, 1), m.AffineTransformWithoutTranslation(Vect2.UnitX));
            Near(Vect2.UnitX, m.Inverse.HomogeneTransform(new Vect2(10, 1)));
            Assert.True(ApproximateComparer.Default.Equals(Matrix3x3.Identity, m * Matrix3x3.Invert(m)));

            var about = new Vect2(1, 1);
            // (2,1) is the offset (1,0) from the centre (1,1). A quarter turn makes it (0,1),
            // which puts the point at (1,2).
            Near(new Vect2(1, 2), Matrix3x3.CreateRotation(ref about, System.Math.PI / 2).HomogeneTransform(new Vect2(2, 1)));
            // The result matches a reflection across the vertical line x = 1, so (2,2) lands on
            // (0,2).
            Near(new Vect2(0, 2), Matrix3x3.CreateMirror(new Vect2(1, 0), Vect2.UnitY).HomogeneTransform(new Vect2(2, 2)));
            // Flipping one axis gives determinant -1 * 1 = -1.
            Near(-1, Matrix3x3.CreateScale(-1, 1).Det);
        }

        [Fact]
        public void Matrix4x4TransformsPointsAndDirectionsInvertsAndDecomposes()
        {
            var m = Matrix4x4.CreateScale(2) * Matrix4x4.CreateRotationZ(System.Math.PI / 2) * Matrix4x4.CreateTranslation(1, 2, 3);
            // (1,0,0) is scaled to (2,0,0), turned to (0,2,0) and moved to (1,4,3), applied left
            // to right as written.
            Near(new Vect3(1, 4, 3), m.HomogeneTransform(Vect3.UnitX));
            Near(new Vect3(0, 2, 0), m.AffineTransformWithoutTranslation(Vect3.UnitX));
            Near(Vect3.UnitX, Matrix4x4.Invert(m).HomogeneTransform(new Vect3(1, 4, 3)));
            Assert.True(ApproximateComparer.Default.Equals(Matrix4x4.Identity, m.Inverse * m));

            // The rotation about an axis agrees with the quaternion of that rotation.
            var axis = new Vect3(1, 1, 0);
            var r = Matrix4x4.CreateRotation(axis, 0.7);
            Near(Quat.CreateRotationAxis(axis, 0.7).Rotate(Vect3.UnitZ), r.AffineTransformWithoutTranslation(Vect3.UnitZ));

            // Decompose recovers the factors from the product: uniform scale 2, the move (1,2,3),
            // and the quarter turn that takes X to Y.
            Assert.True(m.Decompose(out Vect3 scale, out Quat rotation, out Vect3 translation));
            Near(new Vect3(2, 2, 2), scale);
            Near(new Vect3(1, 2, 3), translation);
            Near(Vect3.UnitY, rotation.Rotate(Vect3.UnitX));

            // A camera frame: the local axes map onto the given ones.
            var frame = Matrix4x4.CreateTransform(Vect3.UnitY, -Vect3.UnitX, Vect3.UnitZ, new Vect3(5, 0, 0));
            Near(new Vect3(5, 1, 0), frame.HomogeneTransform(Vect3.UnitX));
        }
    }
}
