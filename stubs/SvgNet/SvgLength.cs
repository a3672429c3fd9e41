// Replacement for SvgNet's SvgTypes.SvgLength: an SVG length (number and unit) as written in an attribute.
using System.Globalization;

namespace SvgNet.SvgTypes
{
    public struct SvgLength
    {
        public float Value;
        public string Unit;

        /// <summary>Parses a length such as "210mm", "100%" or "800".</summary>
        public SvgLength(string s)
        {
            s = (s ?? "").Trim();
            int i = 0;
            while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || s[i] == '-' || s[i] == '+' || s[i] == 'e' || s[i] == 'E')
                   && !(s[i] == 'e' && i + 1 < s.Length && s[i + 1] == 'm') && !(s[i] == 'e' && i + 1 < s.Length && s[i + 1] == 'x'))
                i++;
            Value = float.Parse(s.Substring(0, i), NumberStyles.Float, CultureInfo.InvariantCulture);
            Unit = s.Substring(i).Trim();
        }

        public SvgLength(float value)
        {
            Value = value;
            Unit = "";
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + Unit;
        }
    }
}
