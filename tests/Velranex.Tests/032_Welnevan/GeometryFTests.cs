/*
 * Tests for the Welnevan math code. They cover oriented bounding boxes fitted to triangles and
 * then transformed, plane comparison, line-plane intersection, 3D transforms, 2D transform stacks
 * and chains with change events, a debug range assertion, triangulation with a hole that collapses
 * to a point, and an encrypting stream resolver round trip. Each test builds a small input whose
 * expected result is worked out by hand in its comments and compares it within 9 decimals, or 5
 * for float types.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.MathF;
using Welnevan.MathF.Crypto;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.MathF.Utils;
using Welnevan.MathF.Utils.Debug;
using Welnevan.MathF.Utils.Intersection;
using Welnevan.ModelMapping.Data;
using Welnevan.NativeUtils;
using Welnevan.ProductModeling;
using Xunit;

namespace Velranex.Tests.WelnevanMathF
{
    public class GeometryFTests
    {
        [Fact]
        public unsafe void ObbFromTrianglesOfAnAxisAlignedBoxIsThatBox()
        {
            // The surface of [1,3] x [2,6] x [-1,7], twelve outward triangles.
            var min = new Vect3(1, 2, -1);
            var max = new Vect3(3, 6, 7);
            // The three low bits of i pick min or max for x, y and z; for example i = 5 (binary
            // 101) gives (3, 2, 7).
            var points = Enumerable.Range(0, 8).Select(i => new Vect3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y,
                (i & 4) == 0 ? min.z : max.z)).ToArray();
            // Six faces of four corner indices each; the first face, 0 2 3 1, has bit 2 clear in
            // every index, so it is the z = -1 face.
            int[] quads = { 0, 2, 3, 1, 4, 5, 7, 6, 0, 1, 5, 4, 2, 6, 7, 3, 0, 4, 6, 2, 1, 3, 7, 5 };
            var indices = new int[36];
            for (int q = 0; q < 6; q++)
            {
                int[] c = { quads[4 * q], quads[4 * q + 1], quads[4 * q + 2], quads[4 * q + 3] };
                // Each face is split into the triangles (c0,c1,c2) and (c0,c2,c3), filling six
                // slots per face and 36 in total.
                new[] { c[0], c[1], c[2], c[0], c[2], c[3] }.CopyTo(indices, 6 * q);
            }
            // All twelve triangles are used.
            var triangles = Enumerable.Range(0, 12).ToArray();
            TriangleUtil util;
            // The arrays are pinned only for the TriangleUtil constructor, which takes the Vect3
            // array as raw doubles; the finally block frees both handles even if construction
            // throws.
            var hv = GCHandle.Alloc(points, GCHandleType.Pinned);
            var hi = GCHandle.Alloc(indices, GCHandleType.Pinned);
            try
            {
                util = new TriangleUtil((double*)hv.AddrOfPinnedObject(), (int*)hi.AddrOfPinnedObject(), 12);
            }
            finally
            {
                hv.Free();
                hi.Free();
            }

            OBB3 box = OBB3.FromTriangles(points, indices, triangles, util);

            // The centre is the midpoint of each range: (1+3)/2 = 2, (2+6)/2 = 4 and (-1+7)/2 = 3.
            Assert.Equal(0, Vect3.Distance(new Vect3(2, 4, 3), box.Center), 9);
            // Axes by falling spread: z (8), y (4), x (2).
            var axes = new[] { box.Orientation.Column1, box.Orientation.Column2, box.Orientation.Column3 };
            var sizes = new[] { box._size1, box._size2, box._size3 };
            var expected = new[] { Vect3.UnitZ, Vect3.UnitY, Vect3.UnitX };
            var expectedSizes = new[] { 8.0, 4.0, 2.0 };
            for (int k = 0; k < 3; k++)
            {
                // Checking the absolute dot product against 1 accepts an axis pointing either way.
                Assert.Equal(1, System.Math.Abs(Vect3.Dot(axes[k], expected[k])), 9);
                Assert.Equal(expectedSizes[k], sizes[k], 9);
            }
            // Every corner must lie inside the input's x and z ranges within 1e-9.
            Assert.True(box.Corners.All(c => c.x >= min.x - 1e-9 && c.x <= max.x + 1e-9 && c.z >= min.z - 1e-9 && c.z <= max.z + 1e-9));
        }

        [Fact]
        public void ObbFromTrianglesWithoutAHelperFitsARectangle()
        {
            // A 4 by 2 rectangle in the z = 0 plane, given as two triangles and fitted without a
            // helper.
            var points = new[] { new Vect3(0, 0, 0), new Vect3(4, 0, 0), new Vect3(4, 2, 0), new Vect3(0, 2, 0) };

            OBB3 box = OBB3.FromTriangles(points, new[] { 0, 1, 2, 0, 2, 3 }, new[] { 0, 1 });

            Assert.Equal(0, Vect3.Distance(new Vect3(2, 1, 0), box.Center), 9);
            // The third size is 0 because the points are flat; rounding to 9 places removes
            // rounding noise before the exact comparison.
            Assert.Equal(new[] { 4.0, 2.0, 0.0 }, new[] { box._size1, box._size2, box._size3 }.Select(size => System.Math.Round(size, 9)));
        }

        [Fact]
        public void ParallelPlanesFAreApproximatelyEqualOnlyAtTheSameOffset()
        {
            // z = 1 and z = 2; (0,0,2 | -2) is z = 1 again.
            var lower = new PlaneF(0, 0, 1, -1);
            var upper = new PlaneF(0, 0, 1, -2);
            Assert.False(lower.ApproximateEquals(upper));
            // The ref overload must give the same answer as the by-value one.
            Assert.False(lower.ApproximateEquals(ref upper));
            // (0,0,2,-2) divided by 2 is (0,0,1,-1), so the comparison is expected to treat scaled
            // coefficients as the same plane.
            Assert.True(lower.ApproximateEquals(new PlaneF(0, 0, 2, -2)));
        }

        [Fact]
        public void BoxTurnedAndShiftedHasItsCentreTurnedAndShifted()
        {
            // A quarter turn about z takes (1,0,0) to (0,1,0), and the shift then adds (0,0,5).
            var m = Matrix4x4.CreateRotationZ(System.Math.PI / 2) * Matrix4x4.CreateTranslation(0, 0, 5);
            // A box centred at (1,0,0) with identity orientation and sizes 2, 4 and 6; only its
            // centre is checked after the transform.
            var box = new OBB3(new Vect3(1, 0, 0), Matrix3x3.Identity, 2, 4, 6);
            Assert.Equal(0, Vect3.Distance(new Vect3(0, 1, 5), box.Transform(ref m).Center), 9);
            // The double matrix is converted to float, and the float box is checked to 5 decimals.
            var mF = (Matrix4F)m;
            var boxF = new OBB3F(new Vect3F(1, 0, 0), Matrix3F.Identity, 2, 4, 6);
            Assert.Equal(0, Vect3F.Distance(new Vect3F(0, 1, 5), boxF.Transform(ref mF).Center), 5);
        }

        [Fact]
        public void AffineTransformScalesBeforeItTurns()
        {
            // (1,0,0) scaled by (2,1,1) is (2,0,0), which a quarter turn about z takes to (0,2,0).
            var affine = new AffineTransform3D(new Vect3(2, 1, 1), Vect3.Zero, Vect3.UnitZ, System.Math.PI / 2);
            Assert.Equal(0, Vect3.Distance(new Vect3(0, 2, 0), affine.Apply(new Vect3(1, 0, 0))), 9);
            // Inverse3D undoes both steps: it maps (0,2,0) back to (1,0,0).
            Assert.Equal(0, Vect3.Distance(new Vect3(1, 0, 0), affine.Inverse3D.Apply(new Vect3(0, 2, 0))), 9);
        }

        [Fact]
        public void CompositeTransformScalesTheWholeTurn()
        {
            // A quarter turn about z with scale 2 takes (1,0,0) to (0,2,0).
            var composite = new CompositeTransform3D(2, Vect3.Zero, Vect3.UnitZ, System.Math.PI / 2);
            Assert.Equal(0, Vect3.Distance(new Vect3(0, 2, 0), composite.Apply(new Vect3(1, 0, 0))), 9);
        }

        [Fact]
        public void DuplicatedTransformStackAppliesItsStepsInTheSameOrder()
        {
            // The turn, pushed last, acts first: (1,0) turns to (0,1) and is then shifted to (5,1).
            var stack = new Transform2DStack().PushTranslation(5, 0).PushRotation(System.Math.PI / 2);
            // The copy must keep the order of the steps, not only the steps themselves.
            var copy = DuplicationContext.DuplicateSingle(stack);
            Assert.Equal(0, Vect2.Distance(new Vect2(5, 1), stack.Apply(new Vect2(1, 0))), 9);
            Assert.Equal(0, Vect2.Distance(new Vect2(5, 1), copy.Apply(new Vect2(1, 0))), 9);
        }

        [Fact]
        public void TransformChainReportsAChangedStepAndADroppedOne()
        {
            var shift = new Translation2D(1, 0);
            // The chain holds the same Translation2D instance that is changed below, so it sees
            // the change.
            var chain = new TransformChain2D(new Transform2D[] { shift, new Rotation2D(0.5) });
            int changes = 0;
            chain.Changed += t => changes++;
            // Changing a step inside the chain raises Changed once.
            shift.Translation = new Vect2(2, 0);
            Assert.Equal(1, changes);
            chain.DropLast();
            // Dropping the last step raises Changed again, bringing the count to 2.
            Assert.Equal(2, changes);
        }

        [Fact]
        public void ValueOutOfRangeFailsTheAssertionNamingTheRange()
        {
            // The range is half-open, so 3 falls outside [0,3[; Enumerable.Range(2, 2) yields 2
            // and 3 and fails for the same reason.
            var e = Assert.Throws<AssertationFailedException>(() => DbgAssert.AllInRange(new[] { 0, 3 }, 0, 3));
            Assert.Contains("[0,3[", e.Message);
            e = Assert.Throws<AssertationFailedException>(() => DbgAssert.AllInRange(Enumerable.Range(2, 2), 0, 3));
            Assert.Contains("[0,3[", e.Message);
        }

        [Fact]
        public void LineWithOneEndOnThePlaneHasTheOtherEndOnItsOwnSide()
        {
            var plane = new PlaneF(0, 0, 1, 0);
            var apx = ApproximateComparerF.Default;
            // ip receives the intersection point.
            Vect3F ip;
            // From a point on z = 0 up to z = 3: the end on the plane is the one behind.
            Assert.Equal(Line2PlaneIntersectionType.PointApex0Behind,
                Intersection.Line2Plane(new Vect3F(1, 2, 0), new Vect3F(1, 2, 3), ref plane, out ip, ref apx));
            // The intersection is the end that lies on the plane.
            Assert.Equal(new Vect3F(1, 2, 0), ip);
            // With the ends swapped, the end on the plane is apex 1.
            Assert.Equal(Line2PlaneIntersectionType.PointApex1Behind,
                Intersection.Line2Plane(new Vect3F(1, 2, 3), new Vect3F(1, 2, 0), ref plane, out ip, ref apx));
        }

        [Fact]
        public void HoleThatCollapsesToAPointIsLeftOutOfTheTriangulation()
        {
            var outer = new[] { new Vect2(0, 0), new Vect2(4, 0), new Vect2(4, 4), new Vect2(0, 4) }.Select(p => new SimpleVertex2(p)).ToArray();
            // Three copies of (2,2) make a hole with no area.
            var hole = Enumerable.Repeat(new SimpleVertex2(new Vect2(2, 2)), 3).ToArray();

            var triangles = Triangulator.Triangulate(Triangulator.Create(), outer, new[] { hole }, new SimpleVertex2[0]);

            // Six vertices make two triangles, which together cover the square.
            Assert.Equal(6, triangles.Length);
            // Every vertex comes from the outer ring, so the collapsed hole adds no points.
            Assert.All(triangles, v => Assert.Contains(v, outer));
        }

        [Fact]
        public void EncryptedStreamReadsBackWithItsPasswordOnly()
        {
            // A unique folder holds everything the resolver writes and is deleted recursively at
            // the end.
            var dir = Path.Combine(Path.GetTempPath(), "Velranex.Tests.Crypto." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var file = Path.Combine(dir, "data.bin");
                // The bytes wrap modulo 256; for example, i = 37 gives 259, which is stored as 3.
                var data = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();
                using (var writer = new EncryptedStreamResolver(new FileStreamResolver()) { Password = "first secret" })
                using (var s = writer.OpenWrite(file))
                {
                    s.Write(data, 0, data.Length);
                    // FlushOutputStream is called on the open stream before it is disposed, so the
                    // encrypted output is complete before it is read.
                    writer.FlushOutputStream(s);
                }
                // The folder must hold exactly one file, and its first 1000 raw bytes must differ
                // from the plain data.
                Assert.False(File.ReadAllBytes(Directory.GetFiles(dir).Single()).Take(data.Length).SequenceEqual(data));

                Assert.Equal(data, Read(file, "first secret"));
                byte[] other;
                // A wrong password may either throw CryptographicException or return other bytes;
                // both count as failing to read the data.
                try
                {
                    other = Read(file, "second secret");
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                    other = null;
                }
                // The null from the exception path is also unequal to the data.
                Assert.NotEqual(data, other);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Decrypts the whole file with the given password by copying the read stream into memory.
        /// </summary>
        private static byte[] Read(string file, string password)
        {
            using (var reader = new EncryptedStreamResolver(new FileStreamResolver()) { Password = password })
            using (var s = reader.OpenRead(file))
            using (var copy = new MemoryStream())
            {
                s.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }
}
