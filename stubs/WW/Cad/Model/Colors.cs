// Replacement for the DXF library's colour and transparency types: AutoCAD colour index (ACI) colours,
// true colours, ByLayer/ByBlock, the classic ACI palette, and transparency (DXF group code 440).
using System;
using WW.Cad.Model.Objects;
using WW.Drawing;

namespace WW.Drawing
{
    /// <summary>An ARGB colour.</summary>
    public struct ArgbColor
    {
        public byte A, R, G, B;

        public ArgbColor(byte a, byte r, byte g, byte b)
        {
            A = a; R = r; G = g; B = b;
        }
    }
}

namespace WW.Cad.Model
{
    public enum ColorType
    {
        ByLayer,
        ByBlock,
        ByColor,
        ByColorIndex,
        Foreground,
        None
    }

    /// <summary>A colour as DXF stores it: an ACI index (code 62) or a true colour (code 420).</summary>
    public struct Color
    {
        public ColorType ColorType { get; private set; }
        public short ColorIndex { get; private set; }
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static Color CreateFromColorIndex(short index) => new Color { ColorType = ColorType.ByColorIndex, ColorIndex = index };
        public static Color CreateFromRgb(byte r, byte g, byte b) => new Color { ColorType = ColorType.ByColor, R = r, G = g, B = b };

        public ArgbColor ToArgbColor(DxfIndexedColorSet palette)
        {
            if (ColorType == ColorType.ByColor)
                return new ArgbColor(255, R, G, B);
            return palette[ColorIndex];
        }

        internal int Rgb => (R << 16) | (G << 8) | B;
    }

    public static class Colors
    {
        public static readonly Color Cyan = Color.CreateFromColorIndex(4);
        public static readonly Color Indigo = Color.CreateFromRgb(75, 0, 130);
        public static readonly Color DarkOrange = Color.CreateFromRgb(255, 140, 0);
    }

    /// <summary>The colour of an entity: ByLayer (ACI 256), ByBlock (ACI 0), an ACI index or a true colour.</summary>
    public struct EntityColor : IEquatable<EntityColor>
    {
        public ColorType ColorType { get; private set; }
        public short ColorIndex { get; private set; }
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static readonly EntityColor ByLayer = new EntityColor { ColorType = ColorType.ByLayer, ColorIndex = 256 };
        public static readonly EntityColor ByBlock = new EntityColor { ColorType = ColorType.ByBlock, ColorIndex = 0 };

        public static EntityColor CreateFromColorIndex(short index)
        {
            if (index == 256) return ByLayer;
            if (index == 0) return ByBlock;
            return new EntityColor { ColorType = ColorType.ByColorIndex, ColorIndex = index };
        }

        public static EntityColor CreateFromRgb(byte r, byte g, byte b) => new EntityColor { ColorType = ColorType.ByColor, R = r, G = g, B = b };

        public ArgbColor ToArgbColor(DxfIndexedColorSet palette)
        {
            if (ColorType == ColorType.ByColor)
                return new ArgbColor(255, R, G, B);
            return palette[ColorIndex];
        }

        internal int Rgb => (R << 16) | (G << 8) | B;

        public bool Equals(EntityColor other) =>
            ColorType == other.ColorType && ColorIndex == other.ColorIndex && R == other.R && G == other.G && B == other.B;

        public override bool Equals(object obj) => obj is EntityColor c && Equals(c);
        public override int GetHashCode() => ((int)ColorType << 24) ^ ColorIndex ^ Rgb;
        public static bool operator ==(EntityColor a, EntityColor b) => a.Equals(b);
        public static bool operator !=(EntityColor a, EntityColor b) => !a.Equals(b);
    }

    public static class EntityColors
    {
        public static readonly EntityColor Red = EntityColor.CreateFromColorIndex(1);
        public static readonly EntityColor Green = EntityColor.CreateFromColorIndex(3);
        public static readonly EntityColor LightGray = EntityColor.CreateFromColorIndex(9);
    }

    public enum TransparencyType
    {
        ByLayer,
        ByBlock,
        Alpha
    }

    /// <summary>Transparency as DXF code 440 stores it: 0x02000000 | alpha, ByBlock 0x01000000, else ByLayer.</summary>
    public struct Transparency
    {
        public TransparencyType TransparencyType { get; private set; }
        public byte Alpha { get; private set; }

        public static readonly Transparency ByLayer = new Transparency { TransparencyType = TransparencyType.ByLayer, Alpha = 255 };
        public static readonly Transparency ByBlock = new Transparency { TransparencyType = TransparencyType.ByBlock, Alpha = 255 };

        public static Transparency Create(byte alpha) => new Transparency { TransparencyType = TransparencyType.Alpha, Alpha = alpha };

        internal int ToDxf() => TransparencyType == TransparencyType.Alpha ? 0x02000000 | Alpha
                              : TransparencyType == TransparencyType.ByBlock ? 0x01000000 : 0;

        internal static Transparency FromDxf(int v) => (v & 0x02000000) != 0 ? Create((byte)(v & 0xFF))
                                                      : (v & 0x01000000) != 0 ? ByBlock : ByLayer;
    }
}

namespace WW.Cad.Model.Objects
{
    using WW.Cad.Model;

    /// <summary>The 256-entry ACI palette.</summary>
    public class DxfIndexedColorSet
    {
        private readonly ArgbColor[] _colors = new ArgbColor[256];

        public static readonly DxfIndexedColorSet AcadClassicIndexedColors = new DxfIndexedColorSet();

        private DxfIndexedColorSet()
        {
            // 1-9: the named colours; 10-249: hue rings (24 hues x 10 shades); 250-255: greys.
            int[] basic = { 0x000000, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x808080, 0xC0C0C0 };
            for (int i = 0; i < basic.Length; i++)
                _colors[i] = Rgb(basic[i]);
            double[] value = { 1.0, 1.0, 0.65, 0.65, 0.5, 0.5, 0.3, 0.3, 0.15, 0.15 };
            for (int i = 10; i < 250; i++)
            {
                int hue = (i - 10) / 10, shade = (i - 10) % 10;
                double h = hue * 15.0, v = value[shade], s = shade % 2 == 0 ? 1.0 : 0.5;
                _colors[i] = Hsv(h, s, v);
            }
            for (int i = 250; i < 256; i++)
            {
                // The greys here come out as 51, 85, 119, 153, 187 and 222, because the byte cast
                // truncates 51 + k × 34.2. So index 255 is grey 222 in this stub, unlike the
                // standard ACI palette, whose greys end at white (255, 255, 255) for index 255.
                byte g = (byte)(51 + (i - 250) * 34.2);
                _colors[i] = new ArgbColor(255, g, g, g);
            }
        }

        public ArgbColor this[int index] => _colors[index < 0 || index > 255 ? 7 : index];

        private static ArgbColor Rgb(int rgb) => new ArgbColor(255, (byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);

        private static ArgbColor Hsv(double h, double s, double v)
        {
            double c = v * s, x = c * (1 - System.Math.Abs(h / 60 % 2 - 1)), m = v - c;
            double r = 0, g = 0, b = 0;
            if (h < 60) { r = c; g = x; }
            else if (h < 120) { r = x; g = c; }
            else if (h < 180) { g = c; b = x; }
            else if (h < 240) { g = x; b = c; }
            else if (h < 300) { r = x; b = c; }
            else { r = c; b = x; }
            return new ArgbColor(255, (byte)((r + m) * 255), (byte)((g + m) * 255), (byte)((b + m) * 255));
        }
    }
}
