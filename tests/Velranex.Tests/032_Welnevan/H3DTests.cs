/*
 * Round-trips transforms through H3DSerializationContextBase and H3DDeserializationContextBase on
 * a MemoryStream. The test checks that values, concrete types and the results of applying the
 * transforms match the originals. A second test attaches a FileInfo to the stream and expects
 * reading it back to throw SerializationException.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Welnevan.H3D;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Xunit;

namespace Velranex.Tests.WelnevanMathF
{
    public class H3DTests
    {
        [Fact]
        public void TransformChainSurvivesAnH3DRoundTrip()
        {
            // Five transform kinds, each serialized into its own stream by RoundTrip.
            Transform3D[] chain =
            {
                new CompositeTransform3D(2, new Vect3(1, 2, 3), new Vect3(0, 0, 1), 0.5),
                new AffineTransform3D(new Vect3(1, 2, 3), new Vect3(-1, 0, 4), new Vect3(1, 1, 0), 1.2),
                new Rotation3D(new Vect3(0, 1, 0), 0.3),
                new MatrixTransform3D(Matrix4x4.CreateTranslation(5, 6, 7)),
                new IdentityTransform3D()
            };
            var read = chain.Select(RoundTrip).ToArray();

            for (int i = 0; i < chain.Length; i++)
                Assert.True(ApproximateComparer.Default.Equals(chain[i].GetValue(), read[i].GetValue()));
            Assert.IsType<CompositeTransform3D>(read[0]);
            Assert.IsType<AffineTransform3D>(read[1]);
            Assert.IsType<IdentityTransform3D>(read[4]);
            var p = new Vect3(1, -2, 0.5);
            // Applying all five transforms in order to the same point must give the same result
            // for the originals and the copies.
            Assert.Equal(0, Vect3.Distance(chain.Aggregate(p, (q, t) => t.Apply(q)), read.Aggregate(p, (q, t) => t.Apply(q))), 9);
        }

        [Fact]
        public void AnH3DStreamNamingAForeignTypeIsRefused()
        {
            using (var stream = new MemoryStream())
            {
                var writer = new H3DSerializationContextBase();
                // The attachment stored under "file" holds a FileInfo, a type the reader is
                // expected to refuse.
                writer.StoreAttachment("file", new FileInfo("model.h3d"));
                writer.Serialize(new IdentityTransform3D(), stream);
                // The stream is rewound so that the reader starts at the first byte written.
                stream.Position = 0;

                Assert.Throws<SerializationException>(() => new H3DDeserializationContextBase().Deserialize<Transform3D>(stream));
            }
        }

        /// <summary>
        /// Writes one transform to a fresh stream, rewinds it and reads it back as a Transform3D.
        /// </summary>
        private static Transform3D RoundTrip(Transform3D transform)
        {
            using (var stream = new MemoryStream())
            {
                new H3DSerializationContextBase().Serialize(transform, stream);
                stream.Position = 0;
                return new H3DDeserializationContextBase().Deserialize<Transform3D>(stream);
            }
        }
    }
}
