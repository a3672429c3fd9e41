using System;

namespace Welnevan
{
    public static class StringExtensions
    {
        /// <summary>
        /// The string without the suffix, when it ends with it.
        /// </summary>
        public static string RemoveSuffix(this string str, string suffix)
        {
            return str.EndsWith(suffix, StringComparison.Ordinal) ? str.Substring(0, str.Length - suffix.Length) : str;
        }
    }
}
