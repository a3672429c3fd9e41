/*
 * Holds a texture URL and its placement settings, and derives a 3x3 texture-coordinate transform
 * from scale, rotation and translation. Equality compares every field exactly. The serialization
 * proxy replaces the URL with an attachment id obtained from the H3D context.
 */
using System;
using Welnevan.H3D;
using Welnevan.Math;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Serialization.Attributes;

namespace Welnevan.VisualModeler3.Appearance
{
    public class TextureData : IEquatable<TextureData>, IH3DSerializable
    {
        [Child(AcceptNames = "_textureUrl")]
        public string TextureUrl { get; set; }
        public Vect2F TextureScale { get; set; }
        public float TextureRotation { get; set; }
        public Vect2F TextureTranslation { get; set; }
        public bool MixColor { get; set; }
        public bool IsTransparent { get; set; }

        public TextureAddressingMode TextureAddressingMode { get; set; }

        public Matrix3F TextureCoordTransform
        {
            get
            {
                // A zero scale on either axis would divide by zero below, so identity is returned
                // instead.
                if (ApproximateComparer.Default.IsZero(TextureScale.x) || ApproximateComparer.Default.IsZero(TextureScale.y))
                    return Matrix3F.Identity;
                // Rotation is negated, scale inverted and translation divided by scale; e.g. scale
                // (2,2) and translation (4,2) give scale factors 0.5 and a translation term of
                // (-2,-1).
                return Matrix3F.CreateRotation(-TextureRotation) * Matrix3F.CreateScale(1f / TextureScale.x, 1f / TextureScale.y) * Matrix3F.CreateTranslation(-new Vect2F(TextureTranslation.x / TextureScale.x, TextureTranslation.y / TextureScale.y));
            }
        }

        /// <summary>
        /// Defaults are unit scale, no rotation or translation, wrap addressing and color mixing
        /// on; IsTransparent stays false.
        /// </summary>
        public TextureData()
        {
            TextureScale = Vect2F.One;
            TextureRotation = 0;
            TextureTranslation = Vect2F.Zero; ;
            TextureAddressingMode = TextureAddressingMode.Wrap;
            MixColor = true; ;
        }

        public override string ToString()
        {
            return string.Format("TextureUrl: {0}, TextureScale: {1}", TextureUrl, TextureScale);
        }

        public TextureData Clone()
        {
            return new TextureData
            {
                TextureUrl = TextureUrl,
                TextureAddressingMode = TextureAddressingMode,
                TextureRotation = TextureRotation,
                TextureScale = TextureScale,
                TextureTranslation = TextureTranslation,
                MixColor = MixColor,
                IsTransparent = IsTransparent,
            };
        }

        /// <summary>
        /// Null-tolerant helper: two nulls are equal, and a null and a non-null are not.
        /// </summary>
        internal static bool Equals(TextureData td1, TextureData td2)
        {
            return td1 == null ? td2 == null : td1.Equals(td2);
        }

        public bool Equals(TextureData other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Floats are compared exactly, so values that differ only by rounding count as
            // different.
            return other.TextureUrl == TextureUrl && other.TextureScale.EqualsExactly(TextureScale) &&
                   other.TextureTranslation.EqualsExactly(TextureTranslation) && TextureRotation == other.TextureRotation && TextureAddressingMode == other.TextureAddressingMode &&
                   MixColor == other.MixColor && IsTransparent == other.IsTransparent;
        }

        public override int GetHashCode()
        {
            // Only URL and scale feed the hash; the other fields are checked in Equals alone.
            return (TextureUrl?.GetHashCode() ?? 0) ^ TextureScale.GetHashCode();
        }

        public IH3DProxy ToProxy(H3DSerializationContextBase context)
        {
            // Requires the concrete H3DSerializationContext; any other context type makes this
            // cast throw.
            H3DSerializationContext h3dContext = (H3DSerializationContext) context;

            // The proxy stores no URL, only the attachment id the context assigns to it.
            return new TextureDataProxy
            {
                MixColor = MixColor,
                TextureAddressingMode = (int)TextureAddressingMode,
                TextureRotation = TextureRotation,
                TextureScale = TextureScale,
                TextureTranslation = TextureTranslation,
                TextureAttachmentId = h3dContext.GetAttachmentIdForTexture(TextureUrl)
            };
        }
    }
}
