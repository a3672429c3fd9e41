using System.Globalization;

namespace Kernel.dotnet
{
    public static class StringExtensions
    {
        /// <summary>
        /// The number the text holds, read with a point or a comma as decimal separator; 0 for a
        /// text that is no number.
        /// </summary>
        public static double ToDouble(this string text)
        {
            double value;
            return double.TryParse((text ?? string.Empty).Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0.0;
        }
    }
}
