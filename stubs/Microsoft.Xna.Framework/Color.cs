// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): an RGBA colour packed in bytes (components 0..1 are
// clamped).
using System;

namespace Microsoft.Xna.Framework
{
    public struct Color
    {
        private readonly byte _r, _g, _b, _a;

        public Color(float r, float g, float b, float a)
        {
            _r = ToByte(r); _g = ToByte(g); _b = ToByte(b); _a = ToByte(a);
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color White => new Color(1f, 1f, 1f);
        public static Color Black => new Color(0f, 0f, 0f);

        private static byte ToByte(float v) => (byte)Math.Round(Math.Max(0f, Math.Min(1f, v)) * 255f);
    }
}
